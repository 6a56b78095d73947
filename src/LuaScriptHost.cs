/*
 * Runs a trainer entry's Lua script in an environment of its own. Each host owns one Lua engine and
 * one global environment, so globals a script sets are seen by later scripts run on the same host
 * and by no other host. A script that fails to compile or throws while running is logged and
 * reported as false.
 */
using System;
using App;
using Neo.IronLua;

/// <summary>
/// How a script's symbols are treated; the trainer runs every script with the default.
/// </summary>
public enum SymbolMode
{
	Default
}

public sealed class LuaScriptHost : IDisposable
{
	private readonly Lua engine = new Lua();
	private readonly LuaGlobal environment;

	public LuaScriptHost()
	{
		environment = engine.CreateEnvironment();
	}

	public bool RunScript(string script, SymbolMode mode)
	{
		try
		{
			environment.DoChunk(script, nameof(LuaScriptHost));
			return true;
		}
		catch (LuaException ex)
		{
			SessionState.LogError(ex.Message);
			return false;
		}
	}

	public void Dispose()
	{
		engine.Dispose();
	}
}
