/*
 * Backs the membership purchase screen. The three prices, the selected plan, the email and four
 * status flags are bindable properties, and each raises a change notification only when its value
 * really changes. PayNow hides the plan choice, sets the waiting flag and opens the chosen plan's
 * payment address through the shell, with a suffix added when the session holds a message.
 * AbortPayment leaves closing to the owning panel through its CloseAction.
 */
using App;
using System;
using System.ComponentModel.DataAnnotations;
using System.Diagnostics;

internal sealed class PaymentViewModel : ViewModelBase
{
    /// <summary>
    /// Only its CloseAction is used here, so the panel must assign that delegate before the abort
    /// command runs.
    /// </summary>
    private readonly PricingPanel WindowLogin;


    /// <summary>
    /// All three prices start from the same table entry and keep it until a caller assigns real
    /// values.
    /// </summary>
    private string _MonthlyPrice = ResourceStringTable.GetString(105002524);
    private string _YearlyPrice = ResourceStringTable.GetString(105002524);
    private string _LifetimePrice = ResourceStringTable.GetString(105002524);
    private MembershipPlan _SelectedMembership;
    /// <summary>
    /// Read once at construction: with no account, or an account whose Email is null, the field
    /// starts empty.
    /// </summary>
    private string _EmailAddress = UserSession.GetCurrentUser()?.Email ?? string.Empty;
    private bool _IsUserChoiceVisible = true;
    private bool _WaitingForPayment = false;
    private bool _PaymentReceived = false;
    private bool _PaymentError = false;


    private static readonly EmailAddressAttribute EmailAddressValidator = new();


    public PaymentViewModel(PricingPanel window)
    {
        WindowLogin = window;
    }


    public string MonthlyPrice
    {
        get => _MonthlyPrice;
        set
        {
            // The equality guard stops redundant notifications: assigning "9.99" twice raises the
            // event only once.
            if (value == _MonthlyPrice)
                return;

            _MonthlyPrice = value;

            // The property name comes from the string table, and it must match the bound
            // property's name for WPF bindings to refresh.
            OnPropertyChanged(ResourceStringTable.GetString(105002558));
        }
    }

    public string YearlyPrice
    {
        get => _YearlyPrice;
        set
        {
            if (value == _YearlyPrice)
                return;

            _YearlyPrice = value;

            OnPropertyChanged(ResourceStringTable.GetString(105002573));
        }
    }

    public string LifetimePrice
    {
        get => _LifetimePrice;
        set
        {
            if (value == _LifetimePrice)
                return;

            _LifetimePrice = value;

            OnPropertyChanged(ResourceStringTable.GetString(105002595));
        }
    }

    public MembershipPlan SelectedMembership
    {
        get => _SelectedMembership;
        set
        {
            if (value == _SelectedMembership)
                return;

            _SelectedMembership = value;

            OnPropertyChanged(ResourceStringTable.GetString(105002615));
        }
    }

    public string EmailAddress
    {
        get => _EmailAddress;
        set
        {
            if (value == _EmailAddress)
                return;

            _EmailAddress = value;

            OnPropertyChanged(ResourceStringTable.GetString(105001356));
        }
    }

    public bool IsUserChoiceVisible
    {
        get => _IsUserChoiceVisible;
        set
        {
            if (value == _IsUserChoiceVisible)
                return;

            _IsUserChoiceVisible = value;

            OnPropertyChanged(ResourceStringTable.GetString(105001379));
        }
    }

    public bool WaitingForPayment
    {
        get => _WaitingForPayment;
        set
        {
            if (value == _WaitingForPayment)
                return;

            _WaitingForPayment = value;

            OnPropertyChanged(ResourceStringTable.GetString(105001401));
        }
    }

    public bool PaymentReceived
    {
        get => _PaymentReceived;
        set
        {
            if (value == _PaymentReceived)
                return;

            _PaymentReceived = value;

            OnPropertyChanged(ResourceStringTable.GetString(105001425));
        }
    }

    public bool PaymentError
    {
        get => _PaymentError;
        set
        {
            if (value == _PaymentError)
                return;

            _PaymentError = value;

            OnPropertyChanged(ResourceStringTable.GetString(105001451));
        }
    }


    /// <summary>
    /// Every read of these properties builds a new RelayCommand around the handler.
    /// </summary>
    public RelayCommand PayNowCommand => new(OnPayNow, null);
    public RelayCommand AbortPaymentCommand => new(OnAbortPayment, null);


    private void OnPayNow(object _)
    {
        // Both flags change before the browser is launched, so the view shows the waiting state
        // even when the launch fails, because the catch only reports the error.
        IsUserChoiceVisible = false;

        WaitingForPayment = true;

        // With a null or empty SessionState.Message nothing is appended; otherwise a fixed table
        // prefix is followed by the message, so message "x" gives prefix + "x" after the plan's
        // address.
        string emailArgument = string.IsNullOrEmpty(SessionState.Message) ? string.Empty : (ResourceStringTable.GetString(105001470) + SessionState.Message);

        // Each plan maps to its own base address from the string table, and a value matching none
        // of the three cases opens nothing.
        switch (SelectedMembership)
        {
            case MembershipPlan.Monthly:
                {
                    try
                    {
                        // UseShellExecute = true hands the address to the operating system's
                        // default handler; without it, .NET would try to run the text as an
                        // executable.
                        Process.Start(new ProcessStartInfo(ResourceStringTable.GetString(105001226) + emailArgument) { UseShellExecute = true });
                    }
                    catch (Exception ex)
                    {
                        // Only the exception message is shown, and the method returns normally
                        // with the waiting state left set.
                        ErrorReporter.ShowError(ex.Message, string.Empty);
                    }
                    break;
                }

            case MembershipPlan.Yearly:
                {
                    try
                    {
                        Process.Start(new ProcessStartInfo(ResourceStringTable.GetString(105001276) + emailArgument) { UseShellExecute = true });
                    }
                    catch (Exception ex)
                    {
                        ErrorReporter.ShowError(ex.Message, string.Empty);
                    }
                    break;
                }

            case MembershipPlan.Lifetime:
                {
                    try
                    {
                        Process.Start(new ProcessStartInfo(ResourceStringTable.GetString(105001329) + emailArgument) { UseShellExecute = true });
                    }
                    catch (Exception ex)
                    {
                        ErrorReporter.ShowError(ex.Message, string.Empty);
                    }
                    break;
                }
        }
    }

    private void OnAbortPayment(object _)
    {
        // Invoking a CloseAction that was never assigned throws a NullReferenceException.
        WindowLogin.CloseAction.Invoke();
    }
}
