/// <summary>
/// Read-only pairing of a ContainerNode with an ArrayItemReader, both fixed at construction. Name
/// and Value are not stored; they are read again from the reader on every access.
/// </summary>
public sealed class SettingItem : bmg
{
    private readonly ContainerNode setting;
    private readonly ArrayItemReader valueSource;

    internal SettingItem(ContainerNode setting, ArrayItemReader valueSource)
    {
        this.setting = setting;
        this.valueSource = valueSource;
    }

    public ContainerNode GetSetting()
    {
        return setting;
    }

    public ArrayItemReader GetValueSource()
    {
        return valueSource;
    }

    public string Name
    {
        get { return GetValueSource().ngj.vla(); }
    }

    public object Value
    {
        get { return GetValueSource().Value; }
    }
}
