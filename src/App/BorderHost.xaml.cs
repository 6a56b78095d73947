/*
 * Code-behind for an empty Border subclass; the constructor only loads its markup.
 */
using System.Windows.Controls;

namespace App;

public sealed partial class BorderHost : Border
{
  public BorderHost()
  {
    InitializeComponent();
  }
}
