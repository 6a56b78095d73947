using System;
using System.Globalization;

/// <summary>
/// One end of the scanner's address range, typed as hex text. Good text updates Value; every edit
/// calls the owner's callback.
/// </summary>
internal sealed class AddressMarker : ValidatedValue
{
	private readonly Action<ValidatedValue> changed;

	private long value;

	public AddressMarker(long value, Action<ValidatedValue> changed)
	{
		this.changed = changed;
		this.value = value;
		SetTextSilently(value.ToString("X", CultureInfo.InvariantCulture));
	}

	public long Value
	{
		get
		{
			return value;
		}
		set
		{
			this.value = value;
			SetTextSilently(value.ToString("X", CultureInfo.InvariantCulture));
			OnPropertyChanged(nameof(StringValue));
			changed?.Invoke(this);
		}
	}

	public override object ObjectValue
	{
		get { return Value; }
		set { Value = Convert.ToInt64(value, CultureInfo.InvariantCulture); }
	}

	/// <summary>Hex digits, with or without "0x".</summary>
	public override string ParseText(out object parsed)
	{
		parsed = null;
		string text = StringValue?.Trim() ?? string.Empty;
		if (text.StartsWith("0x", StringComparison.OrdinalIgnoreCase))
		{
			text = text.Substring(2);
		}
		if (text.Length == 0 || !long.TryParse(text, NumberStyles.AllowHexSpecifier, CultureInfo.InvariantCulture, out long address))
		{
			return StringResources.GetText103();
		}
		parsed = address;
		return null;
	}

	protected override void OnTextChanged()
	{
		if (string.IsNullOrEmpty(ParseText(out object parsed)))
		{
			value = (long)parsed;
		}
		changed?.Invoke(this);
	}
}
