/// <summary>
/// Parse reads a header through PrimitiveType.FromToken and then a 16-bit value cast to Body, in
/// that order from the stream. Only Parse can set either field, because the setters are private.
/// </summary>
public sealed class ParsedModule
{
	private PrimitiveType _header;

	private Body _body;

	public PrimitiveType Header()
	{
		return _header;
	}

	private void SetHeader(PrimitiveType header)
	{
		_header = header;
	}

	public Body Body()
	{
		return _body;
	}

	private void SetBody(Body body)
	{
		_body = body;
	}

	public static ParsedModule Parse(IBinaryStream stream)
	{
		ParsedModule module = new ParsedModule();
		module.SetHeader(PrimitiveType.FromToken(stream));
		module.SetBody((Body)stream.ReadUInt16());
		return module;
	}
}
