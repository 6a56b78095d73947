/*
 * Maps each ReleaseStage value to its display string from the resource string table. Any value
 * other than the four listed members throws.
 */
using System;

public static class ReleaseStageExtensions
{
    public static string ToStageName(this ReleaseStage stage)
    {
        switch (stage)
        {
            case ReleaseStage.Alpha:
                return ResourceStringTable.GetString(104908299);
            case ReleaseStage.Beta:
                return ResourceStringTable.GetString(105063708);
            case ReleaseStage.Final:
                return ResourceStringTable.GetString(105000108);
            case ReleaseStage.Patch:
                return ResourceStringTable.GetString(104908307);
            default:
            // The message is a table string followed by the stage value. An undefined value cast
            // into ReleaseStage, such as 7, shows up as its number.
            throw new Exception($"{ResourceStringTable.GetString(104908315)}{stage}");
        }
    }
}
