/*
 * Text label that takes itself out of the nearest panel host's content panel when its caption is
 * left-clicked.
 */
using System.Collections.Generic;
using System.Collections.Immutable;
using System.Runtime.CompilerServices;

namespace App.Controls
{
    public sealed partial class RemovableLabel : System.Windows.Controls.UserControl {
        
        public RemovableLabel() {
            this.InitializeComponent();
        }
        
        private void OnCaptionMouseLeftButtonDown(object sender, System.Windows.Input.MouseButtonEventArgs e)
        {
            // If no host is found the click does nothing, so a label placed elsewhere stays put.
            if (TreeHelper.FindPanelHost(this) is not { } host) return;
            host.GetContentPanel().Children.Remove(this);
        }
    }
}
