/*
 * The first dictionary given a Uri loads it and registers itself in LoadedDictionaries. Later
 * dictionaries with the same Uri merge that registered instance instead of loading it again. In
 * design mode, Source is used directly.
 */
using System;
using System.Collections.Generic;
using System.Windows;

namespace App
{
    public sealed class CachedResourceDictionary : ResourceDictionary
    {
        Uri cachedSource;
        public static Dictionary<Uri, ResourceDictionary> LoadedDictionaries = new Dictionary<Uri, ResourceDictionary>();
        public Uri CachedSource { get => DesignModeCache.IsInDesignMode() ? Source : cachedSource; set { if (value == null) { return; } if (DesignModeCache.IsInDesignMode()) { Source = value; return; } cachedSource = value; if (!LoadedDictionaries.ContainsKey(value)) { Source = value; LoadedDictionaries.Add(value, this); return; } MergedDictionaries.Add(LoadedDictionaries[value]); } }
    }
}
