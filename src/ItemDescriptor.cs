/*
 * Holds the settings of one configurable item: level, kind, revision, enabled flag, name, path,
 * label, tooltip, tag, prefix, suffix, description and a list of strings. Each field has a plain
 * getter and setter with no checks. The constructor routes every argument through those setters.
 */
using System.Collections.Generic;

public sealed class ItemDescriptor
{
	/// <summary>
	/// Unsigned, so a revision can never be negative.
	/// </summary>
	private uint revision;

	private string name;

	private string description;

	private string path;

	private bool isEnabled;

	private string label;

	private string tooltip;

	private ItemKind3 kind;

	private int level;

	private string tag;

	/// <summary>
	/// Stored by reference, so changes made through the caller's list or through GetItems show up
	/// here.
	/// </summary>
	private List<string> items;

	private string prefix;

	private string suffix;

	/// <summary>
	/// No argument is validated, so null strings or a null list are stored as given.
	/// </summary>
	public ItemDescriptor(int level, bool isEnabled, uint revision, string name, string path, string tooltip, string label, List<string> items, string prefix, string suffix, string tag, string description)
	{
		SetLevel(level);
		// Kind starts as the level cast to ItemKind3, so the two fields begin in step. A later
		// SetLevel leaves kind unchanged, and a later SetKind leaves level unchanged.
		SetKind((ItemKind3)level);
		SetIsEnabled(isEnabled);
		SetRevision(revision);
		SetName(name);
		SetPath(path);
		SetTooltip(tooltip);
		SetLabel(label);
		SetItems(items);
		SetPrefix(prefix);
		SetSuffix(suffix);
		SetTag(tag);
		SetDescription(description);
	}

	public uint GetRevision()
	{
		return revision;
	}

	public void SetRevision(uint value)
	{
		revision = value;
	}

	public string GetName()
	{
		return name;
	}

	public void SetName(string value)
	{
		name = value;
	}

	public string GetDescription()
	{
		return description;
	}

	public void SetDescription(string value)
	{
		description = value;
	}

	public string GetPath()
	{
		return path;
	}

	public void SetPath(string value)
	{
		path = value;
	}

	public bool GetIsEnabled()
	{
		return isEnabled;
	}

	public void SetIsEnabled(bool value)
	{
		isEnabled = value;
	}

	public string GetLabel()
	{
		return label;
	}

	public void SetLabel(string value)
	{
		label = value;
	}

	public string GetTooltip()
	{
		return tooltip;
	}

	public void SetTooltip(string value)
	{
		tooltip = value;
	}

	public ItemKind3 GetKind()
	{
		return kind;
	}

	public void SetKind(ItemKind3 value)
	{
		kind = value;
	}

	public int GetLevel()
	{
		return level;
	}

	public void SetLevel(int value)
	{
		level = value;
	}

	public string GetTag()
	{
		return tag;
	}

	public void SetTag(string value)
	{
		tag = value;
	}

	public List<string> GetItems()
	{
		return items;
	}

	public void SetItems(List<string> value)
	{
		items = value;
	}

	public string GetPrefix()
	{
		return prefix;
	}

	public void SetPrefix(string value)
	{
		prefix = value;
	}

	public string GetSuffix()
	{
		return suffix;
	}

	public void SetSuffix(string value)
	{
		suffix = value;
	}
}
