/*
 * Builds one list row as a WPF Grid. A 48-pixel status icon spans both rows on the left, and on
 * the right a bold title sits above a smaller description in a stretching column. The icon's
 * appearance comes from the shared StatusTemplateConverter, which turns the integer status into a
 * ControlTemplate.
 */
using System.Windows;
using System.Windows.Controls;

internal static class EntryPanelFactory
{
    /// <summary>
    /// This one converter instance is shared by every row that is built.
    /// </summary>
    public static App.StatusTemplateConverter converter = new App.StatusTemplateConverter();

	public static object BuildEntryPanel(string name, string desc, int status)
    {
        TextBlock lbl, info;
        ContentControl icon;

        // The first column is Auto, so it sizes to the icon. The Star column takes the remaining
        // width, which lets long text trim with an ellipsis instead of overflowing.
        var layout = new Grid() { Height = 60 };
        layout.ColumnDefinitions.Add(new ColumnDefinition() { Width = GridLength.Auto });
        layout.ColumnDefinitions.Add(new ColumnDefinition() { Width = new GridLength(1, GridUnitType.Star) });
        layout.RowDefinitions.Add(new RowDefinition());
        layout.RowDefinitions.Add(new RowDefinition());
        layout.HorizontalAlignment = HorizontalAlignment.Stretch;

        lbl = new TextBlock();
        // The name is shown after a fixed prefix taken from the resource table.
        lbl.Text = ResourceStringTable.GetString(105039843) + name;
        lbl.FontWeight = FontWeights.Bold;
        lbl.TextTrimming = TextTrimming.CharacterEllipsis;
        lbl.HorizontalAlignment = HorizontalAlignment.Left;
        lbl.Margin = new Thickness(0, 10, 0, 0);

        info = new TextBlock();
        info.Text = desc;
        info.FontSize = 12;
        info.TextTrimming = TextTrimming.CharacterEllipsis;
        info.VerticalAlignment = VerticalAlignment.Top;
        info.HorizontalAlignment = HorizontalAlignment.Left;
        info.Margin = new Thickness(0, 0, 0, 0);

        icon = new ContentControl();
        icon.Width = 48;
        icon.Height = 48;
        icon.Margin = new Thickness(10);
        icon.HorizontalAlignment = HorizontalAlignment.Left;
        icon.HorizontalContentAlignment = HorizontalAlignment.Left;
        // Only the status value is passed to Convert. The result is cast straight to
        // ControlTemplate, so a result of any other type would make the cast throw.
        icon.Template = (ControlTemplate)converter.Convert(status, null, null, null);

        layout.Children.Add(icon);
        layout.Children.Add(lbl);
        layout.Children.Add(info);
        Grid.SetRow(lbl, 0);
        Grid.SetRow(info, 1);
        Grid.SetColumn(lbl, 1);
        Grid.SetColumn(info, 1);
        // The icon keeps its default column 0 and spans both rows, so the two text lines sit
        // beside it.
        Grid.SetRowSpan(icon, 2);

        return layout;
    }
}
