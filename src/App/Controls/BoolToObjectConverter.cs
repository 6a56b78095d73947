/*
 * Maps a bool to one of two configurable objects for a binding, and maps those objects back to a
 * bool.
 */
using System;
using System.Collections.Immutable;
using System.Runtime.CompilerServices;

namespace App.Controls
{
    [System.Windows.Data.ValueConversion(typeof(bool), typeof(object))]
    public sealed class BoolToObjectConverter : System.Windows.Data.IValueConverter {
        private object trueValue;

        public object TrueValue { 
            get { return trueValue; } 
            set { trueValue = value; }
        }
        
        private object falseValue;

        public object FalseValue { 
            get { return falseValue; } 
            set { falseValue = value; }
        }

        public object Convert(object value, System.Type targetType, object parameter, System.Globalization.CultureInfo culture) {
            // Nulls and non-bool values both produce null rather than either configured value.
            if ((value is bool) == false) return null;
            return (bool)value ? TrueValue : FalseValue;
        }

        public object ConvertBack(object value, System.Type targetType, object parameter, System.Globalization.CultureInfo culture) {
            // TrueValue is tested first, so if both values are equal, converting back always
            // yields true.
            if (AreEqual(value, TrueValue)) return true;
            if (AreEqual(value, FalseValue)) return false;
            return null;
        }
        
        /// <summary>
        /// Plain equality comes first. After that, CompareTo returning 0 also counts as a match,
        /// but only when the value is IComparable. A null value therefore never matches a non-null
        /// comparer.
        /// </summary>
        private static bool AreEqual(object @object, object comparer) {
            if (object.Equals(@object, comparer)) return true;
            return (@object as IComparable)?.CompareTo(comparer) == 0;
        }
    }
}
