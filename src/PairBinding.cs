/// <summary>
/// Record built by FromSource: it sets the given kind, reads two primitive-type tokens in order,
/// then reads an optional annotation. Annotation keeps its default when that read is empty.
/// </summary>
public sealed class PairBinding : ContentOwner
{
	private PrimitiveType _first;
	private PrimitiveType _second;

	public NativeTextValue Annotation;
	public static readonly RecordKind2[] Defaults = new RecordKind2[]
	{
		RecordKind2.Label
	};

	public PrimitiveType GetFirst()
	{
		return _first;
	}

	private void FirstSetter(PrimitiveType value)
	{
		_first = value;
	}

	public PrimitiveType GetSecond()
	{
		return _second;
	}

	private void SecondSetter(PrimitiveType value)
	{
		_second = value;
	}

	public static PairBinding FromSource(IBinaryStream source, RecordKind2 kind)
	{
		var note = new PairBinding();
		note.SetContent(kind);
		// The first and second values are read one after the other, so their order must match the
		// stream layout.
		note.FirstSetter(PrimitiveType.FromToken(source));
		note.SecondSetter(PrimitiveType.FromToken(source));
		var value = source.ReadNativeText();
		if (!value.IsEmpty()) note.Annotation = value;
		return note;
	}
}
