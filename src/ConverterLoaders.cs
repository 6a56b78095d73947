/*
 * Builds string-to-value delegates for any type T from the converter that TypeDescriptor supplies
 * for it. CreateConverter returns a function that parses text with the invariant culture.
 * CreateValidator returns a function that gives an empty string for valid text and a resource
 * message otherwise. Each delegate is bound to its own holder object, which carries the converter.
 */
using System;
using System.ComponentModel;

public static class ConverterLoaders
{
    private static Func<string, T> CreateConverter<T>()
    {
        InvariantConverter<T> converter = new InvariantConverter<T>();
        converter.typeConverter = TypeDescriptor.GetConverter(typeof(T));
        return new Func<string, T>(converter.Convert);
    }

    private static Func<string, string> CreateValidator<T>()
    {
        StringValidator<T> validator = new StringValidator<T>();
        validator.typeConverter = TypeDescriptor.GetConverter(typeof(T));
        return new Func<string, string>(validator.Validate);
    }

    private sealed class FuncHolder<T>
    {
        public Func<string, T> Converter;

        /// <summary>
        /// Returns the typed result as object, so a typed converter can serve where an untyped one
        /// is expected.
        /// </summary>
        internal object Invoke(string text)
        {
            return Converter(text);
        }
    }

    private sealed class StringValidator<T>
    {
        public TypeConverter typeConverter;

        internal string Validate(string text)
        {
            if (typeConverter.IsValid(text))
            {
                return string.Empty;
            }
            return ResourceStringTable.GetString(105034268);
        }
    }

    private sealed class InvariantConverter<T>
    {
        public TypeConverter typeConverter;

        internal T Convert(string text)
        {
            // Parsing is culture-independent, so "1.5" reads the same under any user locale;
            // conversion failures reach the caller as exceptions.
            return (T)typeConverter.ConvertFromInvariantString(text);
        }
    }
}
