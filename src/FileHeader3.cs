/// <summary>
/// Fixed-layout file header read from a stream in order: a 32-bit value cast to App.FileVersion,
/// then a 32-bit payload size, a 32-bit entry count, and a Guid via ReaderExtensions.ReadGuid. All
/// setters are private, so Read is where values are assigned; a default instance has zero version
/// and counts and an empty Guid. The calls in Read follow the stream order, so reordering them
/// changes how every later field is interpreted.
/// </summary>
public struct FileHeader3 {
    private App.FileVersion version;
    private uint payloadSize;
    private uint entryCount;
    private System.Guid fileId;

    public App.FileVersion Version {
        readonly get {
            return version;
        }
        private set {
            version = value;
        }
    }

    public readonly uint GetPayloadSize() {
        return payloadSize;
    }


    private void SetPayloadSize(uint value) {
        payloadSize = value;
    }


    public readonly uint GetEntryCount() {
        return entryCount;
    }


    private void SetEntryCount(uint value) {
        entryCount = value;
    }


    public readonly System.Guid GetFileId() {
        return fileId;
    }


    private void SetFileId(System.Guid value) {
        fileId = value;
    }


    public static FileHeader3 Read(IBinaryStream stream) {
        FileHeader3 header = default;
        header.Version = (App.FileVersion)stream.ReadUInt32();
        header.SetPayloadSize(stream.ReadUInt32());
        header.SetEntryCount(stream.ReadUInt32());
        header.SetFileId(ReaderExtensions.ReadGuid(stream));

        return header;
    }
}
