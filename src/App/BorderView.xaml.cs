/*
 * Border whose look comes only from its XAML, loaded at construction.
 */
using System.Windows.Controls;

namespace App;

public sealed partial class BorderView : Border
{
    public BorderView()
    {
        this.InitializeComponent();
    }
}
