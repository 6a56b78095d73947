/*
 * Stand-in for the leading part of the record the ASUS Aura SDK's CSharpGetResult fills (read back
 * into NestedPair by ComInterop.QueryInfo). The SDK's layout is not to be had here; nothing in the
 * program reads it, so it is taken as a pair of 32-bit values, like IntPair beside NestedPair.
 */
internal struct PairOrigin
{
    internal int First;

    internal int Second;
}
