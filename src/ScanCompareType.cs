/// <summary>How the first scan picks values: equal to the search value, any value, or within two bounds.</summary>
public enum ScanCompareType
{
	ExactValue,
	UnknownValue,
	ValueBetween,
}
