/*
 * Hosts a single ShellWindow as the whole content of this user control.
 */
using System.Collections.Immutable;
using System.Runtime.CompilerServices;

namespace App.Controls
{
    public sealed partial class ShellView : System.Windows.Controls.UserControl {
        public ShellView()
        {
            InitializeComponent();
        }
    }
}
