/*
 * Sends and reads bytes over a named pipe through either a client or a server stream, depending on
 * _usePipeServer. Each send or read first takes a lock shared by all instances. If the link was
 * dropped after being idle, the call reconnects through Connect; otherwise it restarts the shared
 * ten-second timer. When that timer fires on a connected link with no read waiting, OnTimeout
 * closes and disposes the active stream and sets _mreset, so the next call reconnects. Connection
 * changes are posted to the UI dispatcher, and I/O failures close the stream and mark the link
 * disconnected.
 */
using System;
using System.Buffers;
using System.IO.Pipes;
using System.Text;
using System.Threading;
using System.Windows;
using System.Windows.Threading;
using System.Timers;

internal sealed partial class PipeConnection : ViewModelBase, IDisposable
{
	/// <summary>
	/// One timer and one lock are shared by every instance, so ten seconds without any send or read
	/// on any instance triggers OnTimeout.
	/// </summary>
	private static readonly System.Timers.Timer _timer = new System.Timers.Timer(10000);
	private static readonly object _syncRoot = new();

	/// <summary>
	/// Set after an idle timeout. It makes IsConnected report true and forces the next Send or
	/// ReadByte to reconnect first.
	/// </summary>
	private bool _mreset;
	private readonly string _name;
	private NamedPipeClientStream? _client;
	private NamedPipeServerStream? _server;
	private bool _usePipeServer;
	private IntPtr _pipeHandle;
	private bool _connected;
	/// <summary>
	/// Set while ReadByte waits for the peer, so an idle timeout does not close the stream under it.
	/// </summary>
	private volatile bool _reading;

	public string? displayName = string.Empty;

	public PipeConnection(string name)
	{
		_timer.Elapsed += OnTimeout;
		_name = name;
	}

	public bool IsConnected
	{
		get => _mreset || _connected;
		set
		{
			if (value == _connected)
			{
				return;
			}

			_connected = value;
			// The setter can run on a timer thread, so the notification is posted to the
			// dispatcher to raise it on the UI thread.
			Application.Current.Dispatcher?.BeginInvoke(OnIsConnected);
		}
	}

	private void OnTimeout(object? sender, ElapsedEventArgs e)
	{
		if (!_connected || _reading)
		{
			return;
		}

		var @lock = _syncRoot;
		var lockTaken = false;

		try
		{
			Monitor.Enter(@lock, ref lockTaken);

			IsConnected = false;

			if (_usePipeServer)
			{
				_server?.Close();
				_server?.Dispose();
			}
			else
			{
				_client?.Close();
				_client?.Dispose();
			}

			_mreset = true;
			// Stops this instance from receiving further timer events.
			_timer.Elapsed -= OnTimeout;
		}

		finally
		{
			if (lockTaken)
			{
				Monitor.Exit(@lock);
			}
		}
	}

	private static void ResetTimer()
	{
		_timer.Stop();
		_timer.Start();
	}

	private void Write(ReadOnlySpan<byte> value)
	{
		if (_usePipeServer)
		{
			_server.Write(value);
			return;
		}

		_client.Write(value);
	}

	private int ReadNextByte()
	{
		return _usePipeServer
			? _server.ReadByte()
			: _client.ReadByte();
	}

	/// <summary>
	/// isSerious also disposes the stream. The link is marked disconnected when either flag is set,
	/// so Dispose's call with both false only closes the stream.
	/// </summary>
	private void Close(bool isSerious, bool disconnected)
	{
		if (_usePipeServer)
		{
			_server?.Close();
			if (isSerious)
			{
				_server?.Dispose();
			}
		}
		else
		{
			_client?.Close();
			if (isSerious)
			{
				_client?.Dispose();
			}
		}

		if (disconnected || isSerious)
		{
			IsConnected = false;
		}
	}

	public void Close2()
	{
		if (!IsConnected)
		{
			return;
		}

		Close(true, false);
	}

	public void Dispose()
	{
		Close(false, false);
	}

	private void OnIsConnected()
	{
		OnPropertyChanged(ResourceStringTable.GetString(105117973));
	}

	public void WriteByte(byte value)
	{
		var buffer = new byte[1];
		buffer[0] = value;
		Send(buffer);
	}

	public void WriteString(string value)
	{
		var bytes = Encoding.UTF8.GetBytes(value);
		// The checked cast throws OverflowException above 32767 bytes. For example, "héllo"
		// encodes to 6 bytes, so a two-byte prefix of 6 is sent, followed by a separate send of
		// the 6 bytes.
		var bytesLength = checked((short)bytes.Length);
		Send(BytePatternUtilities.GetBytes(bytesLength));
		Send(bytes);
	}

	public bool Send(ReadOnlySpan<byte> buffer)
	{
		var @lock = _syncRoot;
		var lockTaken = false;

		try
		{
			Monitor.Enter(@lock, ref lockTaken);

			if (_mreset)
			{
				if (!Connect())
				{
					return false;
				}
			}
			else
			{
				ResetTimer();
			}
		}

		finally
		{
			if (lockTaken)
			{
				Monitor.Exit(@lock);
			}
		}

		// This check runs after the lock is released, so any reconnect attempt above happens
		// before the connection is tested. An empty buffer is never written.
		if (buffer == null || buffer.Length == 0 || !IsConnected)
		{
			return false;
		}

		try
		{
			Write(buffer);
		}
		catch (Exception ex)
		{
			// An IOException closes the stream without logging. Any other exception is logged as a
			// warning first, and both paths return false.
			if (ex is System.IO.IOException)
			{
				Close(true, true);
				return false;
			}

			App.Logger.LogWarning(ResourceStringTable.GetString(105116834) + ex);
			Close(true, true);
			return false;
		}

		return IsConnected;
	}

	public byte ReadByte()
	{
		var @lock = _syncRoot;
		var lockTaken = false;

		try
		{
			Monitor.Enter(@lock, ref lockTaken);

			if (_mreset)
			{
				if (!Connect())
				{
					return 0;
				}
			}
			else
			{
				ResetTimer();
			}
		}

		finally
		{
			if (lockTaken)
			{
				Monitor.Exit(@lock);
			}
		}

		try
		{
			_reading = true;
			if (_usePipeServer)
			{
				return (byte)_server.ReadByte();
			}

			return (byte)_client.ReadByte();
		}
		catch (Exception ex)
		{
			LogError(ex is System.IO.IOException ? null : ex);
		}
		finally
		{
			_reading = false;
		}

		// A failed read returns 0, the same value a failed reconnect returns.
		return 0;
	}

	/// <summary>
	/// A null exception, as passed for an IOException, skips logging. The stream is always closed,
	/// disposed and marked disconnected.
	/// </summary>
	private void LogError(Exception? ex)
	{
		if (ex != null)
		{
			App.Logger.LogWarning(ResourceStringTable.GetString(105116834) + ex);
		}

		Close(true, true);
	}
}
