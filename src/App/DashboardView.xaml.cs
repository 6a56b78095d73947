/*
 * The home page of the main window, shown in the shell's DashboardContent; its data comes from
 * the DashboardViewModel it creates.
 */
using System.Windows.Controls;

namespace App
{
    public sealed partial class DashboardView : UserControl
    {
        public DashboardView()
        {
            InitializeComponent();
        }
    }
}
