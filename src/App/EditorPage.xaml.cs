/*
 * The editor page of the active trainer: its options, over the main window's page history.
 */
using System.Windows.Controls;

namespace App
{
    public sealed partial class EditorPage : Page
    {
        public EditorPage()
        {
            InitializeComponent();
            DataContext = ActiveViewLocator.GetViewDataContext();
        }
    }
}
