/*
 * Holds a mod profile's name, description, author, optional platform, tags and cheat references in
 * plain mutable fields.
 */
using System.Collections.Generic;

public sealed class CheatProfile {
    private List<NameRef> _cheats;
    private string _author;
    private DistributionPlatform? _platform;
    private string _name;
    private List<string> _tags;
    private string _description;
    public CheatProfile(string name, string description, string author, DistributionPlatform? platform, string[] tags, NameRef[] cheats)
    {
        SetName(name);
        SetDescription(description);
        SetAuthor(author);
        SetPlatform(platform);
        // The arrays are copied into new lists, so later changes to the caller's arrays leave the
        // profile unchanged. A null array leaves the list null rather than empty.
        SetTags(tags != null ? new List<string>(tags) : null);
        SetCheats(cheats != null ? new List<NameRef>(cheats) : null);
    }

    /// <summary>
    /// Returns the stored list itself, so a caller that changes it changes the profile. SetCheats
    /// and SetTags likewise keep the list they are given without copying it.
    /// </summary>
    public List<NameRef> GetCheats() {
        return _cheats;
    }
    
    public void SetCheats(List<NameRef> cheats) {
        _cheats = cheats;
    }
    
    public string GetAuthor() {
        return _author;
    }
    
    public void SetAuthor(string author) {
        _author = author;
    }
    
    public DistributionPlatform? GetPlatform() {
        return _platform;
    }
    
    public void SetPlatform(DistributionPlatform? platform) {
        _platform = platform;
    }
    
    public string GetName() {
        return _name;
    }
    
    public void SetName(string name) {
        _name = name;
    }

    public List<string> GetTags() {
        return _tags;
    }

    public void SetTags(List<string> tags) {
        _tags = tags;
    }

    public string GetDescription() {
        return _description;
    }
    
    public void SetDescription(string description) {
        _description = description;
    }
}
