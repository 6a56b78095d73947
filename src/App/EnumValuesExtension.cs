/*
 * Markup extension that, given an enumeration type or a nullable one, yields an array of EnumItem
 * objects pairing each value with its description, leaving out values that IsVisible rejects.
 */
using System;
using System.Linq;
using System.Windows.Markup;

namespace App;

public sealed partial class EnumValuesExtension : MarkupExtension
{
	private Type enumType;

	public EnumValuesExtension(Type enumType)
	{
		SetEnum(enumType ?? throw new ArgumentNullException(ResourceStringTable.GetString(105089460)));
	}

	public Type GetEnumType()
	{
		return enumType;
	}

	private void SetEnum(Type enumType)
	{
		// Setting the same type again returns early, so the enum check below runs only for a new
		// type.
		if (this.enumType == enumType)
		{
			return;
		}
		if (!(Nullable.GetUnderlyingType(enumType) ?? enumType).IsEnum)
		{
			throw new ArgumentException(ResourceStringTable.GetString(105089479));
		}
		this.enumType = enumType;
	}

	public override object ProvideValue(IServiceProvider serviceProvider)
	{
		// A new array is built on every call, in the order Enum.GetValues returns, which is by
		// underlying value.
		return Enum.GetValues(GetEnumType()).Cast<object>().Where(this.IsIncluded)
			.Select(this.CreateItem)
			.ToArray();
	}

	private bool IsIncluded(object value)
	{
		return IsVisible(value);
	}

	private EnumItem CreateItem(object value)
	{
		return new EnumItem
		{
			Value = value,
			Description = GetDescription(value)
		};
	}

	/// <summary>
	/// A value is left out of the list when its field carries [Browsable(false)].
	/// </summary>
	private bool IsVisible(object value)
	{
		System.Reflection.FieldInfo field = value.GetType().GetField(value.ToString());
		System.ComponentModel.BrowsableAttribute browsable = (System.ComponentModel.BrowsableAttribute)field?.GetCustomAttributes(typeof(System.ComponentModel.BrowsableAttribute), false).FirstOrDefault();
		return browsable == null || browsable.Browsable;
	}

	/// <summary>
	/// The text of the field's [Description], or the value's name when it has none.
	/// </summary>
	private string GetDescription(object value)
	{
		System.Reflection.FieldInfo field = value.GetType().GetField(value.ToString());
		System.ComponentModel.DescriptionAttribute description = (System.ComponentModel.DescriptionAttribute)field?.GetCustomAttributes(typeof(System.ComponentModel.DescriptionAttribute), false).FirstOrDefault();
		return description?.Description ?? value.ToString();
	}

	public sealed class EnumItem
	{
		public string Description { get; set; }

		public object Value { get; set; }
	}
}
