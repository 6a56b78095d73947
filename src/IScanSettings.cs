/// <summary>What a memory scan is given: the value kind and the values made ready for it.</summary>
internal interface IScanSettings
{
	ValueKind ValueType { get; set; }

	void ApplyValues();
}
