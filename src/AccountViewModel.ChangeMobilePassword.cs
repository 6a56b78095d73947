/*
 * The mobile password change: the relay server hands out a new pairing password on each
 * connection, so the view model connects again and shows the password it gets; when no connection
 * is made the shown one stays.
 */
using App;

internal sealed partial class AccountViewModel
{
    private async void ChangeMobilePassword(object parameter)
    {
        MobileVM2 mobile = ActiveViewLocator.GetViewDataContext().MobileVM2;
        if (await mobile.ConnectAsync())
        {
            this.Pincode = mobile.MobilePassword;
        }
    }
}
