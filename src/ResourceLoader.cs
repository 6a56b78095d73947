/*
 * Finds and loads WPF resource dictionaries: lookups through the running application, a lazily
 * cached shared dictionary, and per-theme dictionaries whose URIs are assembled from strings held
 * in ResourceStringTable.
 */
using System;
using System.Reflection;
using System.Windows;

/// <summary>
///     Contains various utilities for retrieving application resources, such as style information.
/// </summary>
public sealed class ResourceLoader
{
    /// <summary>
    /// Null until the first GetSharedDictionary call, then reused by it and by GetCachedResource.
    /// </summary>
    private static ResourceDictionary mSharedResources;

    /// <summary>
    ///     Find a specified WPF application resource.
    /// </summary>
    /// <param name="id">The resource id of an object.</param>
    /// <typeparam name="T">The type of the resource found, use <see cref="object" /> to ignore this parameter.</typeparam>
    /// <returns>The resource if found; otherwise, <see langword="null" />.</returns>
    public static T FindResource<T>(string id)
    {
        // A missing resource and one of another type both give default, which is null only for
        // reference types.
        object resource = Application.Current.TryFindResource(id);
        if (resource is T t)
        {
            return t;
        }

        return default;
    }

    internal static T GetCachedResource<T>(string id)
    {
        // Reading from the shared dictionary creates and caches it on first use.
        object resource = GetSharedDictionary()[id];
        if (resource is T t)
        {
            return t;
        }

        return default;
    }

    /// <summary>
    ///     Gets a resource dictionary for the specified file and theme, falling back to the default theme on failure.
    /// </summary>
    /// <returns>A new <see cref="ResourceDictionary" /> containing the asset.</returns>
    public static ResourceDictionary LoadAssemblyDictionary(Assembly assembly, string file, ThemeMode theme)
    {
        try
        {
            // The URI wraps the file name and the theme between three table strings.
            Uri source = new Uri($"{ResourceStringTable.GetString(105057086)}{file}{ResourceStringTable.GetString(105056899)}{theme}{ResourceStringTable.GetString(105022975)}", UriKind.Absolute);
            return new ResourceDictionary { Source = source };
        }
        catch
        {
            // Any exception from building the URI or loading the source is retried with the
            // default theme; a failure here is not caught and reaches the caller.
            ResourceDictionary fallback = new ResourceDictionary();
            fallback.Source = new Uri($"{ResourceStringTable.GetString(105057086)}{file}{ResourceStringTable.GetString(105056899)}{ThemeMode.Default}{ResourceStringTable.GetString(105022975)}", UriKind.Absolute);
            return fallback;
        }
    }

    public static ResourceDictionary LoadThemeDictionary(ThemeMode theme)
    {
        ResourceDictionary result = new ResourceDictionary();
        // Unlike LoadAssemblyDictionary, a load failure here is not retried with another theme.
        result.Source = new Uri($"{ResourceStringTable.GetString(105056911)}{theme}{ResourceStringTable.GetString(105022975)}", UriKind.Absolute);
        return result;
    }

    public static ResourceDictionary GetSharedDictionary()
    {
        ResourceDictionary res = mSharedResources;
        if (res is null)
        {
            res = CreateSharedDictionary();
            mSharedResources = res;
        }

        return res;
    }

    /// <summary>
    /// Builds a new dictionary on every call; only GetSharedDictionary keeps one.
    /// </summary>
    public static ResourceDictionary CreateSharedDictionary() => new()
    {
        Source = new Uri(ResourceStringTable.GetString(105056991))
    };
}
