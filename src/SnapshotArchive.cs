/*
 * Reads a Lua settings file (a file of saved variables) by running it in a sandboxed MoonSharp
 * interpreter. Run gathers every plain value the file's globals hold, at any depth of nested
 * tables, into Registry()'s values by key: strings as they are, numbers and booleans as text. A key
 * met again keeps its first value. A file that does not parse or run throws.
 */
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using MoonSharp.Interpreter;

internal sealed class SnapshotArchive
{
    private readonly string path;

    private readonly FlagSet flags;

    private readonly NameTree registry = new NameTree();

    public SnapshotArchive(string path, FlagSet flags)
    {
        this.path = path;
        this.flags = flags;
    }

    public void Run()
    {
        var script = new Script(flags.Modules);
        // The globals the interpreter brings along are left out, so only the file's own are read.
        var builtIn = new HashSet<object>();
        foreach (var key in script.Globals.Keys)
            builtIn.Add(key.ToObject());
        script.DoString(File.ReadAllText(path), null, Path.GetFileName(path));
        var visited = new HashSet<Table>();
        foreach (var pair in script.Globals.Pairs)
        {
            if (!builtIn.Contains(pair.Key.ToObject()))
                Collect(pair.Key, pair.Value, visited);
        }
    }

    public NameTree Registry()
    {
        return registry;
    }

    private void Collect(DynValue key, DynValue value, HashSet<Table> visited)
    {
        if (value.Type == DataType.Table)
        {
            // A table that refers back to itself is read once.
            if (!visited.Add(value.Table))
                return;
            foreach (var pair in value.Table.Pairs)
                Collect(pair.Key, pair.Value, visited);
            return;
        }
        string text = value.Type switch
        {
            DataType.String => value.String,
            DataType.Number => value.Number.ToString(CultureInfo.InvariantCulture),
            DataType.Boolean => value.Boolean ? "true" : "false",
            _ => null
        };
        if (text != null && key.Type is DataType.String or DataType.Number)
            registry.GetValues().TryAdd(key.ToPrintString(), text);
    }
}
