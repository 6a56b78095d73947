/*
 * Whether the program runs inside a XAML designer, read once.
 */
using System;
using System.ComponentModel;
using System.Windows;

internal static class DesignModeCache
{
    private static readonly Lazy<bool> inDesignMode = new Lazy<bool>(
        () => DesignerProperties.GetIsInDesignMode(new DependencyObject()));

    public static bool IsInDesignMode() => inDesignMode.Value;
}
