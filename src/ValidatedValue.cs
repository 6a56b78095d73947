/*
 * A value edited as text: StringValue holds what the user typed, ParseText turns it into the value,
 * and WPF asks GetValidationError (through IDataErrorInfo) whether the text is good. Subclasses say
 * how text is parsed and what ObjectValue is.
 */
public abstract class ValidatedValue : ViewModelBase
{
	private string stringValue;

	public abstract object ObjectValue { get; set; }

	public string StringValue
	{
		get
		{
			return stringValue;
		}
		set
		{
			if (value == stringValue)
			{
				return;
			}
			stringValue = value;
			OnPropertyChanged(nameof(StringValue));
			UpdateErrors();
			OnTextChanged();
		}
	}

	/// <summary>Sets the text without notifying anyone, e.g. when the value itself was set.</summary>
	public void SetTextSilently(string text)
	{
		stringValue = text;
	}

	/// <summary>Null or empty when the text is good, else a message; value is the parsed value.</summary>
	public abstract string ParseText(out object value);

	/// <summary>Null or empty when StringValue parses.</summary>
	protected virtual string GetValidationError()
	{
		return ParseText(out _);
	}

	protected override string GetValidationError(string propertyName)
	{
		if (propertyName == nameof(StringValue))
		{
			return GetValidationError() ?? string.Empty;
		}
		return string.Empty;
	}

	public override bool HasError => !string.IsNullOrEmpty(GetValidationError());

	/// <summary>Runs after the user's text changed.</summary>
	protected virtual void OnTextChanged()
	{
	}
}
