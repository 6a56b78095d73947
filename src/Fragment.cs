namespace App
{
    /// <summary>
    /// The id of one LED as the lighting device numbers it; the ids come from the device's LED
    /// position table, so this enum names only the "no LED" value.
    /// </summary>
    public enum Fragment
    {
        Invalid = 0
    }
}
