/*
 * Holds references to a group of script settings: each Get returns exactly the object last passed
 * to the matching Set, with no copying or checks, so mutating a returned list or dictionary
 * changes what every other holder of this bundle sees.
 */
using System.Collections.Generic;

public sealed class SettingsBundle
{
    /// <summary>
    /// Every field stays null until its setter runs, so getters return null, not an empty
    /// collection, before then.
    /// </summary>
    private List<string> names;

    private List<SettingEntry> entries;

    private ConfigSection section;

    private Dictionary<string, string> properties;

    private List<CheatProfile> records;

    private ConfigNode root;

    private ItemDescriptor context;

    public List<string> GetNames()
    {
      return this.names;
    }

    /// <summary>
    /// Stores the caller's list itself, so later edits to that list show through GetNames.
    /// </summary>
    public void SetNames(List<string> list)
    {
      this.names = list;
    }

    public List<SettingEntry> GetEntries()
    {
      return this.entries;
    }

    public void SetEntries(List<SettingEntry> list)
    {
      this.entries = list;
    }

    public ConfigSection GetSection()
    {
      return this.section;
    }

    public void SetSection(ConfigSection obj)
    {
      this.section = obj;
    }

    public Dictionary<string, string> GetProperties()
    {
      return this.properties;
    }

    public void SetProperties(Dictionary<string, string> dictionary)
    {
      this.properties = dictionary;
    }

    public List<CheatProfile> GetRecords()
    {
      return this.records;
    }

    public void SetRecords(List<CheatProfile> list)
    {
      this.records = list;
    }

    public ConfigNode GetRoot()
    {
      return this.root;
    }

    public void SetRoot(ConfigNode obj)
    {
      this.root = obj;
    }

    public ItemDescriptor GetContext()
    {
      return this.context;
    }

    public void SetContext(ItemDescriptor obj)
    {
      this.context = obj;
    }
}
