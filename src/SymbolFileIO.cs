/*
 * Moves script data between LuaTable objects and files. Byte tables can be written whole,
 * appended, or written at a byte offset, and they are read back with one table entry per byte. The
 * text methods pass strings straight through. Every I/O method rethrows any failure as a plain
 * Exception whose message is a resource string followed by the original exception's text.
 */
using System;
using System.Diagnostics;
using System.IO;
using System.Windows;
using App;
using Neo.IronLua;

internal static class SymbolFileIO
{
	public static void WriteLuaTableToFile(string path, LuaTable luaTable)
	{
		try
		{
			// Indices 0 through Length are copied, so the buffer holds Length + 1 bytes, and a
			// table from ReadLuaTableFromFile, keyed from 0, writes back every byte.
			// Convert.ToByte turns a missing (null) entry into 0 and throws for values outside 0
			// to 255; the catch rewraps that error.
			byte[] array = new byte[luaTable.Length + 1];
			for (int j = 0; j <= luaTable.Length; j++)
			{
				array[j] = Convert.ToByte(luaTable[j]);
			}
			File.WriteAllBytes(path, array);
		}
		catch (Exception ex)
		{
			// The original exception survives only as text in the message, not as InnerException,
			// so callers cannot catch it by type.
			throw new Exception($"{ResourceStringTable.GetString(105109793)}{ex}");
		}
	}

	public static void WriteTextToFile(string path, string append)
	{
		try
		{
			File.WriteAllText(path, append);
		}
		catch (Exception ex)
		{
			throw new Exception($"{ResourceStringTable.GetString(105109793)}{ex}");
		}
	}

	public static void AppendLuaTableToFile(string path, LuaTable luaTable)
	{
		try
		{
			byte[] array = new byte[luaTable.Length + 1];
			for (int j = 0; j <= luaTable.Length; j++)
			{
				array[j] = Convert.ToByte(luaTable[j]);
			}
			using (FileStream fileStream = new FileStream(path, FileMode.Append))
			{
				fileStream.Write(array, 0, array.Length);
			}
		}
		catch (Exception ex)
		{
			throw new Exception($"{ResourceStringTable.GetString(105109793)}{ex}");
		}
	}

	public static void AppendTextToFile(string path, string append)
	{
		try
		{
			File.AppendAllText(path, append);
		}
		catch (Exception ex)
		{
			throw new Exception($"{ResourceStringTable.GetString(105109793)}{ex}");
		}
	}

	public static LuaTable ReadLuaTableFromFile(string path)
	{
		try
		{
			byte[] array = File.ReadAllBytes(path);
			LuaTable luaTable = new LuaTable();
			for (int i = 0; i < array.Length; i++)
			{
				// Keys start at 0, so a 3-byte file yields keys 0, 1 and 2, and an empty file
				// yields an empty table.
				luaTable[i] = array[i];
			}
			return luaTable;
		}
		catch (Exception ex)
		{
			throw new Exception($"{ResourceStringTable.GetString(105109793)}{ex}");
		}
	}

	public static string ReadTextFromFile(string path)
	{
		try
		{
			return File.ReadAllText(path);
		}
		catch (Exception ex)
		{
			throw new Exception($"{ResourceStringTable.GetString(105109793)}{ex}");
		}
	}

	public static void WriteLuaTableAtOffset(string path, LuaTable luaTable, int addr)
	{
		try
		{
			byte[] array = new byte[luaTable.Length + 1];
			for (int j = 0; j <= luaTable.Length; j++)
			{
				array[j] = Convert.ToByte(luaTable[j]);
			}
			using BinaryWriter binaryWriter = new BinaryWriter(File.Open(path, FileMode.Open));
			// FileMode.Open requires the file to exist. Bytes overwrite the file from addr without
			// truncating it, and writing past the end extends the file.
			binaryWriter.BaseStream.Position = addr;
			binaryWriter.Write(array);
		}
		catch (Exception ex)
		{
			throw new Exception($"{ResourceStringTable.GetString(105109793)}{ex}");
		}
	}

	public static Version GetFileVersion(string path)
	{
		if (!File.Exists(path))
		{
			return null;
		}
		FileVersionInfo versionInfo = FileVersionInfo.GetVersionInfo(path);
		if (!string.IsNullOrEmpty(versionInfo.FileVersion))
		{
			// A version string that Version.TryParse rejects yields null, as do a missing file and
			// an empty version.
			return Version.TryParse(versionInfo.FileVersion, out Version version) ? version : null;
		}
		return null;
	}

	public static void LoadSymbolOnUiThread(string modulePath, string symbolName, string address)
	{
		try
		{
			// The address is parsed on the calling thread, so parse errors are wrapped here.
			// Dispatcher.Invoke then blocks until the UI thread finishes the load, and exceptions
			// thrown there come back through Invoke into the same catch.
			long symbolAddress = ProcessAnalyzer.ParseHexAddress(CacheHolder.NormalizeNumber(address));
			Application.Current.Dispatcher.Invoke(new Action(() =>
			{
				SymbolCache symbolHandler = ProcessAnalyzer.Instance.SymbolHandler;
				symbolHandler.LoadSymbolFile(modulePath, symbolName, symbolAddress);
			}));
		}
		catch (Exception ex)
		{
			throw new Exception($"{ResourceStringTable.GetString(105109793)}{ex}");
		}
	}
}
