using System;
using System.IO;
using System.IO.Pipes;
using Microsoft.Win32.SafeHandles;

internal sealed partial class PipeConnection
{
	/// <summary>How long a client waits for the pipe's server, in milliseconds.</summary>
	private const int ConnectTimeout = 5000;

	/// <summary>
	/// Opens the link anew after an idle timeout: a client stream connects to the pipe named _name
	/// on this machine; a server stream wraps the pipe handle it was given, or else creates the
	/// pipe and waits for its client. On success the link is connected again, takes part in the
	/// idle timer again and the timer restarts; on failure the stream is closed, false returned and
	/// the next call tries again.
	/// Called with the shared lock held.
	/// </summary>
	private bool Connect()
	{
		try
		{
			if (_usePipeServer)
			{
				_server?.Dispose();
				if (_pipeHandle != IntPtr.Zero)
				{
					_server = new NamedPipeServerStream(PipeDirection.InOut, false, true, new SafePipeHandle(_pipeHandle, false));
				}
				else
				{
					_server = new NamedPipeServerStream(_name, PipeDirection.InOut, 1);
					_server.WaitForConnection();
				}
			}
			else
			{
				_client?.Dispose();
				_client = new NamedPipeClientStream(".", _name, PipeDirection.InOut);
				_client.Connect(ConnectTimeout);
			}
		}
		catch (Exception ex) when (ex is IOException || ex is TimeoutException || ex is UnauthorizedAccessException)
		{
			Close(true, true);
			return false;
		}

		_mreset = false;
		_timer.Elapsed -= OnTimeout;
		_timer.Elapsed += OnTimeout;
		IsConnected = true;
		ResetTimer();
		return true;
	}
}
