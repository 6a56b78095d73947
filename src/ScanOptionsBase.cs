/*
 * What every memory scan needs, whoever fills it in: the address range, the page filters, the value
 * kind and the search values as bytes (or a byte pattern with wildcards), and how many scans have
 * run. ApplyValues turns the subclass's inputs into those bytes before a scan.
 */
public abstract class ScanOptionsBase : ViewModelBase
{
	public long StartAddressRaw { get; set; }

	public long EndAddressRaw { get; set; } = long.MaxValue;

	public PageFlag Writeable { get; set; }

	public PageFlag Executable { get; set; }

	public PageFlag CopyOnWrite { get; set; }

	public PageFlag Mapped { get; set; }

	public abstract ValueKind ValueType { get; set; }

	/// <summary>The search value in the target's byte order.</summary>
	public byte[] FirstValueBytes { get; set; }

	/// <summary>The upper bound of a range scan.</summary>
	public byte[] SecondValueBytes { get; set; }

	/// <summary>The bytes to find for pattern and string kinds; null entries match any byte.</summary>
	public byte?[] Pattern { get; set; }

	public int NumberOfScans { get; set; }

	public bool HasFirstScanned => NumberOfScans > 0;

	public abstract void ApplyValues();

	protected void RaisePropertyChanged(string propertyName)
	{
		OnPropertyChanged(propertyName);
	}

	/// <summary>Tells bindings that the address range (and whether it is valid) changed.</summary>
	protected void RaiseAddressChanged()
	{
		OnPropertyChanged(nameof(StartAddressRaw));
		OnPropertyChanged(nameof(EndAddressRaw));
		UpdateErrors();
	}

	/// <summary>The error text for one property; empty when it is valid.</summary>
	protected virtual string GetPropertyError(string propertyName)
	{
		return string.Empty;
	}

	protected override string GetValidationError(string propertyName)
	{
		return GetPropertyError(propertyName);
	}
}
