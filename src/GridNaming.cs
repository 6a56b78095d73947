using System;
using System.Windows;
using System.Windows.Controls;

public sealed class GridNaming
{
    public static readonly DependencyProperty NameProperty = DependencyProperty.RegisterAttached(ResourceStringTable.GetString(105037097), typeof(string), typeof(GridNaming), new PropertyMetadata(null));
    public static readonly DependencyProperty RowNameProperty = DependencyProperty.RegisterAttached(ResourceStringTable.GetString(105071518), typeof(string), typeof(GridNaming), new PropertyMetadata(null, new PropertyChangedCallback(GridNaming.OnRowNameChanged)));
    public static readonly DependencyProperty ColumnNameProperty = DependencyProperty.RegisterAttached(ResourceStringTable.GetString(105071528), typeof(string), typeof(GridNaming), new PropertyMetadata(null, new PropertyChangedCallback(GridNaming.OnColumnNameChanged)));
    public static void SetName(DependencyObject target, string value)
    {
        target.SetValue(GridNaming.NameProperty, value);
    }
    public static string GetName(DependencyObject target)
    {
        return (string)target.GetValue(GridNaming.NameProperty);
    }
    private static void OnRowNameChanged(DependencyObject target, DependencyPropertyChangedEventArgs e)
    {
        bool notElement = !(target is FrameworkElement);
        if (notElement)
        {
            return;
        }
        FrameworkElement element = target as FrameworkElement;
        bool noElement = element == null;
        if (noElement)
        {
            return;
        }
        string rowName = e.NewValue as string;
        bool noName = rowName == null;
        if (noName)
        {
            return;
        }
        bool emptyName = string.IsNullOrEmpty(rowName);
        if (emptyName)
        {
            return;
        }
        Grid grid = element.Parent as Grid;
        bool noGrid = grid == null;
        if (!noGrid)
        {
            for (int i = 0; i < grid.RowDefinitions.Count; i++)
            {
                string text = GridNaming.GetName(grid.RowDefinitions[i]);
                bool matches = !string.IsNullOrEmpty(text) && text.Equals(rowName, StringComparison.Ordinal);
                if (matches)
                {
                    Grid.SetRow(element, i);
                    break;
                }
            }
        }
    }
    public static void SetRowName(DependencyObject target, string value)
    {
        target.SetValue(GridNaming.RowNameProperty, value);
    }
    public static string GetRowName(DependencyObject target)
    {
        return (string)target.GetValue(GridNaming.RowNameProperty);
    }
    private static void OnColumnNameChanged(DependencyObject target, DependencyPropertyChangedEventArgs e)
    {
        bool notElement = !(target is FrameworkElement);
        if (notElement)
        {
            return;
        }
        FrameworkElement element = target as FrameworkElement;
        bool noElement = element == null;
        if (noElement)
        {
            return;
        }
        string columnName = e.NewValue as string;
        bool noName = columnName == null;
        if (noName)
        {
            return;
        }
        bool emptyName = string.IsNullOrEmpty(columnName);
        if (emptyName)
        {
            return;
        }
        Grid grid = element.Parent as Grid;
        bool noGrid = grid == null;
        if (!noGrid)
        {
            for (int i = 0; i < grid.ColumnDefinitions.Count; i++)
            {
                string text = GridNaming.GetName(grid.ColumnDefinitions[i]);
                bool matches = !string.IsNullOrEmpty(text) && text.Equals(columnName, StringComparison.Ordinal);
                if (matches)
                {
                    Grid.SetColumn(element, i);
                    break;
                }
            }
        }
    }
    public static void SetColumnName(DependencyObject target, string value)
    {
        target.SetValue(GridNaming.ColumnNameProperty, value);
    }
    public static string GetColumnName(DependencyObject target)
    {
        return (string)target.GetValue(GridNaming.ColumnNameProperty);
    }
}
