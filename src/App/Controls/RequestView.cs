/*
 * The lists of the requests page (Controls/RequestView.xaml); the page's TrainersView is its data
 * context. The XAML compiler generates its InitializeComponent.
 */
using System.Windows.Controls;
namespace App.Controls
{
    public sealed partial class RequestView : UserControl
    {
        public RequestView()
        {
            InitializeComponent();
        }
    }
}
