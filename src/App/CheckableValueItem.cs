/*
 * CornerClipConverter builds a rounded
 * clip rectangle from a bound width, height and corner radius. CheckableValueItem mirrors a value
 * at a process memory address as a checked or unchecked state: Commit reads memory and updates the
 * item on the UI dispatcher, while setting Value writes back to memory unless the item is
 * read-only or has no address.
 */
using System.Windows.Controls;
using System.Windows.Data;
using System.Windows.Input;
using System.Windows;
using System.Windows.Media;
using System;
using System.Globalization;
using System.Text.Json.Serialization;

namespace App
{
	public sealed class CheckableValueItem : ValueEditor
	{
		public int Ordinal;

		private string guid;

		private bool isFocused;

		private string address;

		private bool isChecked;

		private bool readOnly;

		private string description = ResourceStringTable.GetString(104992636);

		private string checkedValue = ResourceStringTable.GetString(105030255);

		private string uncheckedValue = ResourceStringTable.GetString(105050601);

		private ValueKind type = ValueKind.Byte;

		private string value = ResourceStringTable.GetString(105022124);

		[JsonPropertyName(",;.,;..,,.;..,,;,.,;,;..;;;;,;")]
		public string Guid
		{
			get
			{
				// A missing id is created on first read and kept, without a change notification.
				if (string.IsNullOrEmpty(guid))
				{
					guid = global::System.Guid.NewGuid().ToString();
				}
				return guid;
			}
			set
			{
				if (!(value == guid))
				{
					guid = value;
					OnPropertyChanged(ResourceStringTable.GetString(104918611));
				}
			}
		}

		[JsonIgnore]
		public bool IsFocused
		{
			get
			{
				return isFocused;
			}
			set
			{
				isFocused = value;
			}
		}

		[JsonPropertyName("...,,..;..;.,.,,;.,.;.,;.,;..;")]
		public string Description
		{
			get
			{
				return description;
			}
			set
			{
				if (!(value == description))
				{
					description = value;
					OnPropertyChanged(ResourceStringTable.GetString(105021336));
				}
			}
		}

		[JsonPropertyName(",,,,.;.,..,,,..,.;.,;;;;;;;...")]
		public string Address
		{
			get
			{
				return address;
			}
			set
			{
				if (!(value == address))
				{
					address = value;
					OnPropertyChanged(ResourceStringTable.GetString(105045138));
				}
			}
		}

		[JsonPropertyName(".;;...;.;;,.;.,.;,.;,..,;.;;;.")]
		public string CheckedValue
		{
			get
			{
				return checkedValue;
			}
			set
			{
				if (!(value == checkedValue))
				{
					checkedValue = value;
					OnPropertyChanged(ResourceStringTable.GetString(104918622));
				}
			}
		}

		[JsonPropertyName(",,.;.,,,...,..;,,,.;,.,,,.;,;.")]
		public string UnCheckedValue
		{
			get
			{
				return uncheckedValue;
			}
			set
			{
				if (!(value == uncheckedValue))
				{
					uncheckedValue = value;
					OnPropertyChanged(ResourceStringTable.GetString(104918637));
				}
			}
		}

		[JsonPropertyName(",,,,,.;;,;;,.;;;,;;;,.,;,.,;;.")]
		public ValueKind Type
		{
			get
			{
				return type;
			}
			set
			{
				if (value != type)
				{
					type = value;
					OnPropertyChanged(ResourceStringTable.GetString(105037180));
				}
			}
		}

		[JsonIgnore]
		public bool IsChecked
		{
			get
			{
				return isChecked;
			}
			set
			{
				if (value != isChecked)
				{
					isChecked = value;
					// Setting the checked state assigns CheckedValue or UnCheckedValue through the
					// Value setter, which also writes that value to memory.
					Value = (isChecked ? CheckedValue : UnCheckedValue);
					OnPropertyChanged(ResourceStringTable.GetString(105036989));
				}
			}
		}

		[JsonPropertyName(".;;.;;,;,,;,,.,.;,;;,,.;.,.;.,")]
		public bool ReadOnly
		{
			get
			{
				return readOnly;
			}
			set
			{
				if (value != readOnly)
				{
					readOnly = value;
					OnPropertyChanged(ResourceStringTable.GetString(104917382));
				}
			}
		}

		[JsonIgnore]
		public override object ObjectValue => Value;

		public override void Commit()
		{
			// Memory is not polled while the item is focused, so a read does not overwrite a value
			// being edited.
			if (!IsFocused && !ReadOnly && !string.IsNullOrEmpty(Address))
			{
				string current = ProcessMemory.ReadValue(Type, ProcessAnalyzer.ParseHexAddress(Address), 16);
				if (!current.Equals(value))
				{
					// Assigning the field skips the Value setter, so the value just read is not
					// written back to memory.
					value = current;
					Application.Current.Dispatcher?.BeginInvoke(new Action(delegate
					{
						// If the read value matches neither configured value, IsChecked becomes
						// false. If it was true, that assigns UnCheckedValue through Value, which
						// writes it to memory.
						IsChecked = value.Equals(CheckedValue);
						OnPropertyChanged(ResourceStringTable.GetString(105036954));
					}), Array.Empty<object>());
				}
			}
		}

		[JsonPropertyName("Value")]
		public string Value
		{
			get
			{
				return value;
			}
			set
			{
				if (!(value == this.value))
				{
					// Memory is written before the field is stored and before the notification,
					// and only when an address is set and the item is not read-only.
					if (!string.IsNullOrEmpty(Address) && !ReadOnly)
					{
						ProcessMemory.WriteValue(Type, ProcessAnalyzer.ParseHexAddress(Address), string.Empty, value, ProcessMemory.OperationMode.Default);
					}
					this.value = value;
					OnPropertyChanged(ResourceStringTable.GetString(105036954));
				}
			}
		}

		public CheckableValueItem()
		{
		}
	}

	/// <summary>
	/// Expects exactly three bound values, in this order: width, height and a CornerRadius.
	/// </summary>
	public sealed class CornerClipConverter : IMultiValueConverter
	{
		public object Convert(object[] values, Type targetType, object parameter, CultureInfo culture)
		{
			if (values.Length == 3 && values[0] is double)
			{
				double num = (double)values[0];
				if (values[1] is double)
				{
					double num2 = (double)values[1];
					if (values[2] is CornerRadius)
					{
						CornerRadius cornerRadius = (CornerRadius)values[2];
						// A width or height of zero or less yields an empty geometry instead of a
						// rectangle.
						if (num < double.Epsilon || num2 < double.Epsilon)
						{
							return Geometry.Empty;
						}
						// Only the TopLeft radius is used, for both the horizontal and vertical
						// radius, so all four corners are rounded equally. Freezing makes the
						// geometry unmodifiable, so it can be shared.
						RectangleGeometry rectangleGeometry = new RectangleGeometry(new Rect(0.0, 0.0, num, num2), cornerRadius.TopLeft, cornerRadius.TopLeft);
						rectangleGeometry.Freeze();
						return rectangleGeometry;
					}
				}
			}
			// Any other input shape returns UnsetValue, so the binding uses its fallback value.
			return DependencyProperty.UnsetValue;
		}

		public object[] ConvertBack(object value, Type[] targetTypes, object parameter, CultureInfo culture)
		{
			throw new NotSupportedException();
		}
	}
}
