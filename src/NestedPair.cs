internal struct NestedPair
{
    internal PairOrigin Origin;

    internal int Tag;
}
