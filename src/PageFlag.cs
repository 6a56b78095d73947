/// <summary>How a scan treats memory pages with one attribute (writable, executable, copy-on-write, mapped).</summary>
public enum PageFlag
{
	/// <summary>Pages are scanned whether they have the attribute or not.</summary>
	Any = 0,
	/// <summary>Only pages without the attribute are scanned.</summary>
	Excluded = 1,
	/// <summary>Only pages with the attribute are scanned.</summary>
	Required = 2,
}
