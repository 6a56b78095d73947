/// <summary>
/// Holds one path-segment record read from a binary stream. Create records the record kind through
/// SetContent, then reads in order a 16-bit kind code, a segment token parsed by
/// PrimitiveType.FromToken and a text timing value, which is stored only when it is not empty.
/// </summary>
[ByteTag(1)]
[Bytes(0)]
public sealed class PathSegmentHost : ContentOwner
{
	public ushort GetKindCode()
	{
		return this.kindCode;
	}

	private void SetKindCode(ushort value)
	{
		this.kindCode = value;
	}

	public PrimitiveType GetSegmentData()
	{
		return this.segmentData;
	}

	private void SetSegmentData(PrimitiveType value)
	{
		this.segmentData = value;
	}

	public static PathSegmentHost Create(IBinaryStream stream, RecordKind2 kind)
	{
		PathSegmentHost host = new PathSegmentHost();
		host.SetContent(kind);
		host.SetKindCode(stream.ReadUInt16());
		host.SetSegmentData(PrimitiveType.FromToken(stream));
		PathSegmentHost host2 = host;
		NativeTextValue timing = stream.ReadNativeText();
		if (!timing.IsEmpty())
		{
			host2.Timing = timing;
		}
		return host;
	}

	public NativeTextValue Timing;

	private ushort kindCode;

	private PrimitiveType segmentData;

	public static readonly RecordKind2[] DefaultKinds = new RecordKind2[]
	{
		RecordKind2.PathSegment
	};
}
