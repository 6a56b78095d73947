using System;

public sealed class ChainLinkD : ContentOwner
{
	private PackedHeader header;

	private PrimitiveType firstType;

	private PrimitiveType secondType;

	private ulong firstValue;

	private ulong secondValue;

	/// <summary>
	/// Record kinds this link type is read for, ChainLink and ChainLinkD, set once in the static
	/// constructor.
	/// </summary>
	public static readonly RecordKind2[] SupportedKinds;

	public PackedHeader GetHeader()
	{
		return this.header;
	}

	private void SetHeader(PackedHeader value)
	{
		this.header = value;
	}

	public PrimitiveType GetFirstType()
	{
		return this.firstType;
	}

	private void SetFirstType(PrimitiveType value)
	{
		this.firstType = value;
	}

	public PrimitiveType GetSecondType()
	{
		return this.secondType;
	}

	private void SetSecondType(PrimitiveType value)
	{
		this.secondType = value;
	}

	public ulong GetFirstValue()
	{
		return this.firstValue;
	}

	private void SetFirstValue(ulong value)
	{
		this.firstValue = value;
	}

	public ulong GetSecondValue()
	{
		return this.secondValue;
	}

	private void SetSecondValue(ulong value)
	{
		this.secondValue = value;
	}

	/// <summary>
	/// Reads the header, two type tokens and two variants in this fixed order, so the stream must
	/// sit at the header and swapping any read would misassign every later field. Each variant goes
	/// through Convert.ToUInt64, which throws on a value it cannot represent, such as a negative
	/// number.
	/// </summary>
	public static ChainLinkD Read(IBinaryStream stream, RecordKind2 kind)
	{
		ChainLinkD link = new ChainLinkD();
		link.SetContent(kind);
		link.SetHeader(PackedHeader.FromSource(stream));
		link.SetFirstType(PrimitiveType.FromToken(stream));
		link.SetSecondType(PrimitiveType.FromToken(stream));
		link.SetFirstValue(Convert.ToUInt64(ReaderExtensions.ReadVariant(stream)));
		link.SetSecondValue(Convert.ToUInt64(ReaderExtensions.ReadVariant(stream)));
		return link;
	}

	static ChainLinkD()
	{
		SupportedKinds = new RecordKind2[2]
		{
			RecordKind2.ChainLink,
			RecordKind2.ChainLinkD
		};
	}
}
