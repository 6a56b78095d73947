/*
 * Base class for script commands that take typed arguments. Subclasses register parameter lists as
 * overloads. TryParseArguments converts raw strings against one chosen overload through
 * ArgumentConverter and returns the typed values, or null.
 */
using System;
using System.Collections.Generic;

internal abstract class ParameterizedCommand
{
    public abstract RuleRegistry.Command GetDescriptor();
    public abstract string Name { get; }

    private readonly List<ArgumentConverter.ParameterSpec[]> overloads = new List<ArgumentConverter.ParameterSpec[]>();

    protected ParameterizedCommand() { }

    public List<ArgumentConverter.ParameterSpec[]> GetOverloads() => overloads;

    internal object[] TryParseArguments(int overload, string[] args, out string error)
    {
        error = null;
        // When the argument count differs from the overload, the method returns null and leaves
        // error null, which tells a count mismatch apart from a conversion failure.
        object[] values = new object[GetOverloads()[overload].Length];
        if (args.Length != GetOverloads()[overload].Length)
            return null;

        bool failed = false;
        for (int i = 0; i < args.Length; i++)
        {
            Tuple<bool, object> converted = ArgumentConverter.Convert(args[i], GetOverloads()[overload][i], out error);
            if (converted.Item1)
            {
                values[i] = converted.Item2;
            }
            else
            {
                // On the first failed conversion, the converter's message is wrapped with the
                // command name and the offending argument. Later arguments are not tried.
                error = $"{StringResources.GetText177()}{ResourceStringTable.GetString(105039753)}{Name}{ResourceStringTable.GetString(105045959)}{StringResources.GetText250()}{ResourceStringTable.GetString(105036129)}{args[i]}{ResourceStringTable.GetString(105045959)}{StringResources.GetText102()}{ResourceStringTable.GetString(105036129)}{error}";
                failed = true;
                break;
            }
        }

        if (failed)
            return null;

        return values;
    }
}
