using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Diagnostics;
using System.Drawing;
using System.Linq;
using System.Runtime.CompilerServices;
using System.Runtime.InteropServices;
using System.Threading.Tasks;
using App;

internal sealed partial class AccountViewModel : ViewModelBase
{
    /// <summary>
    /// The resource text is what the page shows until LoadPincode assigns a value.
    /// </summary>
    private string value = ResourceStringTable.GetString(105016769);

    /// <summary>
    /// The load is started but not awaited, so the constructor returns before Pincode is set.
    /// </summary>
    public AccountViewModel()
    {
        this.LoadPincode();
    }

    public string UserID
    {
        get
        {
            // Read from the session on every get; nothing shown raises a change notification for
            // this property.
            return UserSession.GetCurrentUser().Id.ToString();
        }
    }

    public string Pincode
    {
        get
        {
            return this.value;
        }
        set
        {
            // Assigning an equal string returns early and raises no notification.
            if (value == this.value)
            {
                return;
            }
            this.value = value;
            this.OnPropertyChanged(ResourceStringTable.GetString(105016788));
        }
    }

    /// <summary>
    /// When not connected, awaits ConnectAsync and takes MobilePassword only if that returns true,
    /// otherwise a resource fallback text. When already connected, it reads MobilePassword straight
    /// away. Each result goes through the setter, so the view is notified.
    /// </summary>
    private async void LoadPincode()
    {
        if (!ActiveViewLocator.GetViewDataContext().MobileVM2.ServerConnected)
        {
            if (await ActiveViewLocator.GetViewDataContext().MobileVM2.ConnectAsync())
            {
                this.Pincode = ActiveViewLocator.GetViewDataContext().MobileVM2.MobilePassword;
            }
            else
            {
                this.Pincode = ResourceStringTable.GetString(105016748);
            }
        }
        else
        {
            this.Pincode = ActiveViewLocator.GetViewDataContext().MobileVM2.MobilePassword;
        }
    }

    public RelayCommand ChangeMobilePasswordCommand
    {
        get
        {
            // Each get builds a new RelayCommand bound to ChangeMobilePassword.
            return new RelayCommand(new Action<object>(this.ChangeMobilePassword), null);
        }
    }
}
