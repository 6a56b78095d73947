/*
 * How SnapshotArchive runs a settings file: which Lua library modules the file may use. The
 * default gives a settings file no access to files, the operating system or loading other code.
 */
using MoonSharp.Interpreter;

internal sealed class FlagSet
{
    internal CoreModules Modules;

    public static FlagSet CreateDefault()
    {
        return new FlagSet { Modules = CoreModules.Preset_HardSandbox };
    }
}
