/*
 * The dialog that funds a game request with credits; its data context is a CreditRequestViewModel.
 */
using System.Windows.Controls;

namespace App
{
    public sealed partial class CreditRequestView : UserControl
    {
        public CreditRequestView()
        {
            InitializeComponent();
        }
    }
}
