/*
 * Stand-in for NeoLua (Neo.IronLua), the Lua engine the program was written against; the package
 * registry does not serve it. Only the members the program calls are here, and they hand on to
 * MoonSharp, a pure C# Lua interpreter: Lua owns the interpreter, CreateEnvironment gives a global
 * table that runs chunks, LuaTable is a Lua table usable without an environment, and LuaException
 * carries a compile or run error of a chunk.
 */
using System;
using MoonSharp.Interpreter;

namespace Neo.IronLua
{
	public class Lua : IDisposable
	{
		public LuaGlobal CreateEnvironment()
		{
			return new LuaGlobal(new Script(CoreModules.Preset_SoftSandbox));
		}

		public void Dispose()
		{
		}
	}

	public class LuaTable
	{
		internal readonly Table table;

		public LuaTable()
			: this(new Table(null))
		{
		}

		internal LuaTable(Table table)
		{
			this.table = table;
		}

		/// <summary>The border of the array part, as Lua's # operator gives it.</summary>
		public int Length => table.Length;

		public object this[object key]
		{
			get => table.Get(DynValue.FromObject(table.OwnerScript, key)).ToObject();
			set => table.Set(DynValue.FromObject(table.OwnerScript, key), DynValue.FromObject(table.OwnerScript, value));
		}
	}

	public class LuaGlobal : LuaTable
	{
		private readonly Script script;

		internal LuaGlobal(Script script)
			: base(script.Globals)
		{
			this.script = script;
		}

		/// <summary>Compiles and runs code; a syntax or run-time error throws LuaException.</summary>
		public object DoChunk(string code, string name)
		{
			try
			{
				return script.DoString(code, null, name).ToObject();
			}
			catch (InterpreterException ex)
			{
				throw new LuaException(ex.DecoratedMessage ?? ex.Message, ex);
			}
		}
	}

	public class LuaException : Exception
	{
		public LuaException(string message, Exception innerException)
			: base(message, innerException)
		{
		}
	}
}
