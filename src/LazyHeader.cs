/// <summary>
///     Reads its header on first access.
/// </summary>
public sealed partial class LazyHeader : ContentBlock
{
    private ContentFormat.Header? _header;

    public ContentFormat.Header Header {
        get {
            // LoadArchiveHeader is expected to fill _header; if it stays empty, reading Value
            // throws InvalidOperationException.
            if (!_header.HasValue)
                LoadArchiveHeader();
            return _header.Value;
        }
    }
}
