/*
 * Keeps a whole number with an editable text form. StringValue takes new text, and GetValidationError,
 * asked for the key the setter raises, parses it over the full long range. Unless parsing yields a
 * message, the handlers may reject the number, and only a null or empty answer stores it.
 */
using System;
using System.Threading;

internal sealed class NumericValue : ViewModelBase
{
	private FallbackHandler fallbackHandler;

	private long objectValue;

	private string stringValue = string.Empty;

	public NumericValue (long num)
	{
		ObjectValue = num;
		stringValue = NumberParser.Format(num, true);
	}

	public void AddFallback (FallbackHandler obj)
	{
		// Compare-and-swap loop: it retries whenever another thread replaced the field in between,
		// so concurrent adds and removes are not lost.
		FallbackHandler val = fallbackHandler;
		FallbackHandler val2;
		do
		{
			val2 = val;
			FallbackHandler value = (FallbackHandler)Delegate.Combine(val2, obj);
			val = Interlocked.CompareExchange(ref fallbackHandler, value, val2);
		}
		while ((object)val != (object)val2);
	}

	public void RemoveFallback (FallbackHandler obj)
	{
		FallbackHandler val = fallbackHandler;
		FallbackHandler val2;
		do
		{
			val2 = val;
			FallbackHandler value = (FallbackHandler)Delegate.Remove(val2, obj);
			val = Interlocked.CompareExchange(ref fallbackHandler, value, val2);
		}
		while ((object)val != (object)val2);
	}

	public long ObjectValue
	{
		get
		{
			return objectValue;
		}
		set
		{
			objectValue = value;
		}
	}

	public string StringValue
	{
		get
		{
			return stringValue;
		}
		set
		{
			if (value == null)
			{
				throw new ArgumentNullException(ResourceStringTable.GetString(105091948));
			}
			// Assigning equal text does nothing, so the change is raised only on a real change.
			if (stringValue != value)
			{
				stringValue = value;
				OnPropertyChanged(ResourceStringTable.GetString(105091888));
			}
		}
	}

	protected override string GetValidationError (string str)
	{
		if (str == ResourceStringTable.GetString(105091888))
		{
			string result;
			long num = NumberParser.ParseInt64(stringValue, long.MinValue, long.MaxValue, out result);
			if (result == null)
			{
				if (fallbackHandler != null)
				{
					// With several handlers attached, only the last one's return value decides
					// acceptance.
					result = fallbackHandler(this, num);
				}
				if (string.IsNullOrEmpty(result))
				{
					ObjectValue = num;
				}
			}
			UpdateErrors();
			return result;
		}
		return string.Empty;
	}

	public delegate string FallbackHandler (NumericValue value, long number);
}
