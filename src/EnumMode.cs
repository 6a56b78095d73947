/*
 * The open priority stored under SettingKey.GetPriority(), kept as one byte.
 */
public enum EnumMode : byte
{
    Normal
}
