/*
 * Holds a resource dictionary with two merged dictionaries. Slot 0 is the skin dictionary for the
 * current ThemeMode, and slot 1 is a shared common dictionary. Changing Skin or the accent colour
 * rebuilds slot 0 in place and leaves slot 1 alone. When an accent colour is set, it is written
 * into the skin dictionary each time that dictionary is built. The attached Skin property lets an
 * element push a new skin to every ThemeDictionary reachable from its Resources. If there are
 * none, it adds one.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows;
using System.Windows.Media;

public class ThemeDictionary : ResourceDictionary
{
    private ThemeMode skin;
    private Color? accentColor;
    private Uri baseUri;
    private string name;
    private ThemeMode loadedSkin;
    private ResourceDictionary skinDictionary;

    public ThemeDictionary()
    {
        // In design mode, Initialize would return early, so the Dark skin and the shared
        // dictionary are merged directly. This keeps the same slot order.
        if (DesignModeCache.IsInDesignMode())
        {
            this.MergedDictionaries.Add(ResourceLoader.LoadThemeDictionary(ThemeMode.Dark));
            this.MergedDictionaries.Add(ResourceLoader.GetSharedDictionary());
        }
        else
        {
            Initialize();
        }
    }

    /// <summary>
    /// Default is ThemeMode.Default. The callback fires on the element that carries the attached
    /// value, not on a ThemeDictionary.
    /// </summary>
    public static readonly DependencyProperty SkinProperty = DependencyProperty.RegisterAttached(ResourceStringTable.GetString(105058715), typeof(ThemeMode), typeof(ThemeDictionary), new PropertyMetadata(ThemeMode.Default, new PropertyChangedCallback(OnSkinChanged)));
    public virtual ThemeMode Skin
    {
        get { return this.skin; }
        set
        {
            // Setting the same skin again returns early, so no reload or reassignment of slot 0
            // happens.
            if (skin == value)
            {
                return;
            }

            skin = value;
            // This relies on slot 0 already existing, which the constructor guarantees. In an
            // object initializer such as new ThemeDictionary { Skin = x }, the constructor runs
            // before this setter.
            UpdateSkinDictionary();
        }
    }

    private static void OnSkinChanged(System.Windows.DependencyObject target, System.Windows.DependencyPropertyChangedEventArgs e)
    {
        FrameworkElement element = default;
        // Targets that are not FrameworkElements have no Resources to search, so they are ignored.
        if ((target as FrameworkElement) is FrameworkElement candidate)
        {
            element = candidate;
        }
        if (element == null)
        {
            return;
        }

        ThemeMode newSkin = (ThemeMode)e.NewValue;

        List<ThemeDictionary> found = new List<ThemeDictionary>();
        // The search starts at element.Resources itself, so that dictionary counts too if it is a
        // ThemeDictionary.
        CollectThemeDictionaries(element.Resources, ref found);
        if (found.Count > 0)
        {
            foreach (var rd in found)
            {
                rd.Skin = newSkin;
            }
        }
        else
        {
            // When no ThemeDictionary is found, a fresh one is appended. Its Skin setter then
            // rebuilds slot 0 for the new mode.
            element.Resources.MergedDictionaries.Add(new ThemeDictionary { Skin = newSkin });
        }
    }

    /// <summary>
    /// Pre-order, depth-first walk over nested merged dictionaries. Every match at any depth is
    /// appended to the shared list.
    /// </summary>
    private static void CollectThemeDictionaries(ResourceDictionary dictionary, ref List<ThemeDictionary> found)
    {
        ThemeDictionary themeDictionary = default;
        if ((dictionary as ThemeDictionary) is ThemeDictionary candidate)
        {
            themeDictionary = candidate;
        }

        if (themeDictionary != null)
        {
            found.Add(themeDictionary);
        }

        foreach (ResourceDictionary item in dictionary.MergedDictionaries)
        {
            CollectThemeDictionaries(item, ref found);
        }
    }

    public static void SetSkin(DependencyObject target, ThemeMode value)
    {
        target.SetValue(ThemeDictionary.SkinProperty, value);
    }

    public static ThemeMode GetSkin(DependencyObject target)
    {
        return (ThemeMode)target.GetValue(ThemeDictionary.SkinProperty);
    }

    public Color? GetAccentColor()
    {
        return accentColor;
    }

    public void SetAccentColor(Color? color)
    {
        accentColor = color;
        // Clearing the accent drops the cached skin dictionary. The next build then loads a fresh
        // copy, not one that still holds the old colour entries.
        if (accentColor is null)
        {
            skinDictionary = null;
        }

        UpdateSkinDictionary();
    }

    public Uri GetBaseUri()
    {
        // Always null in design mode, whatever was stored.
        return DesignModeCache.IsInDesignMode() ? null : baseUri;
    }

    public void SetBaseUri(Uri uri)
    {
        baseUri = uri;
    }

    public string Name { get { return name; } set { name = value; } }

    public virtual ResourceDictionary BuildSkinDictionary(ThemeMode mode)
    {
        // The cached dictionary is reused only for the same mode. For example, if Dark is loaded
        // and Dark is asked for, the cache is returned. If Light is asked for, a new dictionary is
        // loaded and loadedSkin becomes Light.
        if (skinDictionary == null || loadedSkin != mode)
        {
            skinDictionary = ResourceLoader.LoadThemeDictionary(mode);
            loadedSkin = mode;
        }

        // The accent is written into the dictionary (cached or new) on every build, so it survives
        // skin switches.
        if (GetAccentColor() is Color)
        {
            ApplyAccentColor((Color)GetAccentColor());
        }

        return skinDictionary;
    }

    public static ThemeDictionary FindThemeByName(string targetName, ResourceDictionary dictionary)
    {
        if (string.IsNullOrEmpty(targetName) || dictionary == null)
        {
            return null;
        }

        // Only direct merged children are searched, not nested ones. The first one whose Name
        // matches wins. A null or empty name returns null.
        return dictionary.MergedDictionaries.OfType<ThemeDictionary>().FirstOrDefault((rd) => object.Equals(rd.Name, targetName));
    }

    public virtual ResourceDictionary CreateCommonDictionary()
    {
        return ResourceLoader.GetSharedDictionary();
    }

    private void Initialize()
    {
        if (DesignModeCache.IsInDesignMode())
        {
            return;
        }

        // Clearing first fixes the order: skin at index 0, which UpdateSkinDictionary replaces,
        // and common at index 1.
        this.MergedDictionaries.Clear();
        this.MergedDictionaries.Add(this.BuildSkinDictionary(Skin));
        this.MergedDictionaries.Add(this.CreateCommonDictionary());
    }

    private void ApplyAccentColor(Color color)
    {
        // All four keys get the same colour, overwriting whatever the loaded skin defined for
        // them.
        this.skinDictionary[ResourceStringTable.GetString(105058726)] = color;
        skinDictionary[ResourceStringTable.GetString(105058741)] = color;
        skinDictionary[ResourceStringTable.GetString(105058764)] = color;
        skinDictionary[ResourceStringTable.GetString(105058781)] = color;
    }

    private void UpdateSkinDictionary()
    {
        // Replacing the entry at index 0 swaps the skin resources while keeping the common
        // dictionary at index 1.
        this.MergedDictionaries[0] = this.BuildSkinDictionary(this.Skin);
    }
}
