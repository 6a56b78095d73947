/*
 * The shell's stock icon ids (SHSTOCKICONID) that SHGetStockIconInfo takes.
 */
public static partial class ShellNativeMethods
{
    public enum StockIconId
    {
        DocumentNoAssociation = 0,
        DocumentWithAssociation = 1,
        Application = 2,
        Folder = 3,
    }
}
