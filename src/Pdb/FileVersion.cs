namespace App
{
    /// <summary>
    /// Versions of the PDB info stream (PdbStreamVersion), as the first word of its header.
    /// </summary>
    public enum FileVersion : uint
    {
        VC2 = 19941610,
        VC4 = 19950623,
        VC41 = 19950814,
        VC50 = 19960307,
        VC98 = 19970604,
        VC70Dep = 19990604,
        VC70 = 20000404,
        VC80 = 20030901,
        VC110 = 20091201,
        VC140 = 20140508,
    }
}
