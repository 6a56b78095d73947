/// <summary>
/// The thread the snapshot was taken from, by id; results are kept one per thread by it. Not a
/// register, so a property grid leaves it out.
/// </summary>
public readonly partial struct RegisterSnapshot
{
    private readonly ulong _id;

    [System.ComponentModel.Browsable(false)]
    public ulong Id => _id;
}
