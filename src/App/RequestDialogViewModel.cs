/*
 * Holds the state of a request dialog: a title, a chosen distribution option, a penalty-accepted
 * flag and an in-flight flag, with each setter skipping unchanged values before calling yjn. The
 * confirm command is enabled only once an option is chosen and the penalty is accepted while no
 * request is running. Running it sends the title and option through PriceService, then either sets
 * Result and invokes CloseAction or shows an Ok message. A converter maps true to a number parsed
 * from the binding parameter and false to NaN.
 */
#region

using System;
using System.Collections.Generic;
using System.Globalization;
using System.Net;
using System.Threading.Tasks;
using System.Windows.Data;

#endregion

namespace App;

public sealed class RequestDialogViewModel : ViewModelBase, IDialog<bool>
{
    private string gameTitle;
    private DistributionPlatform? selectedDistribution;
    private bool penaltyAccepted;
    private bool isRequesting;
    private bool result;
    private Action closeAction;

    public string GameTitle
    {
        get
        {
            return gameTitle;
        }
        set
        {
            if (!(value == gameTitle))
            {
                gameTitle = value;
                OnPropertyChanged(ResourceStringTable.GetString(104989175));
            }
        }
    }

    /// <summary>
    /// Built fresh on every read from the enum's values minus ChChoice, so the offered list never
    /// contains that option.
    /// </summary>
    public List<DistributionPlatform> Distributions
    {
        get
        {
            List<DistributionPlatform> distributions = new List<DistributionPlatform>(Enum.GetValues<DistributionPlatform>());
            distributions.Remove(DistributionPlatform.ChChoice);
            return distributions;
        }
    }

    public DistributionPlatform? SelectedDistribution
    {
        get
        {
            return selectedDistribution;
        }
        set
        {
            DistributionPlatform? newValue = value;
            DistributionPlatform? oldValue = selectedDistribution;
            // Treats the two values as equal only when both are null or both hold the same member;
            // comparing GetValueOrDefault alone would treat null as equal to the enum's default
            // member.
            if (newValue.GetValueOrDefault() == oldValue.GetValueOrDefault() && newValue.HasValue == oldValue.HasValue)
            {
                return;
            }
            selectedDistribution = value;
            OnPropertyChanged(ResourceStringTable.GetString(104990377));
        }
    }

    public bool PenaltyAccepted
    {
        get
        {
            return penaltyAccepted;
        }
        set
        {
            if (value != penaltyAccepted)
            {
                penaltyAccepted = value;
                OnPropertyChanged(ResourceStringTable.GetString(104990424));
            }
        }
    }

    public bool IsRequesting
    {
        get
        {
            return isRequesting;
        }
        set
        {
            if (value != isRequesting)
            {
                isRequesting = value;
                OnPropertyChanged(ResourceStringTable.GetString(104990450));
            }
        }
    }

    /// <summary>
    /// Stays false unless a request succeeds, so cancelling closes the dialog with it unchanged.
    /// </summary>
    public bool Result
    {
        get
        {
            return result;
        }
        set
        {
            result = value;
        }
    }

    /// <summary>
    /// Supplied by whoever shows the dialog; both commands invoke it null-conditionally, so an
    /// unset action closes nothing.
    /// </summary>
    public Action CloseAction
    {
        get
        {
            return closeAction;
        }
        set
        {
            closeAction = value;
        }
    }

    private async Task<bool> SendRequestAsync()
    {
        // Set before the await so that both CanExecute checks return false while the call is
        // outstanding.
        IsRequesting = true;
        // Reading .Value relies on CanExecuteClose having required HasValue; a null selection
        // would throw InvalidOperationException.
        object[] arguments = new object[] { GameTitle, SelectedDistribution.Value };
        HttpStatusCode statusCode;
        try
        {
            statusCode = await PriceService.Instance()
                .akjb(PriceService.GetResourceStream(), "amnljp@n2L", arguments);
        }
        catch (Exception)
        {
            return false;
        }
        finally
        {
            IsRequesting = false;
        }
        // Any other status, such as 201 or 204, counts as failure.
        return statusCode == HttpStatusCode.OK;
    }

    public RelayCommand CloseCmd
    {
        get
        {
            return new RelayCommand(new Action<object>(ExecuteClose), new Predicate<object>(CanExecuteClose));
        }
    }

    public RelayCommand CancelCmd
    {
        get
        {
            return new RelayCommand(new Action<object>(ExecuteCancel), new Predicate<object>(CanExecuteCancel));
        }
    }

    /// <summary>
    /// async void because command handlers return void; Result is set only after the awaited
    /// request reports OK.
    /// </summary>
    private async void ExecuteClose(object parameter)
    {
        if (await SendRequestAsync())
        {
            Result = true;
            CloseAction?.Invoke();
        }
        else
        {
            ConverterLoaders.TryGetValueAsync(ResourceStringTable.GetString(104990319), DialogChoice.Ok, null);
        }
    }

    private bool CanExecuteClose(object parameter)
    {
        if (SelectedDistribution.HasValue && PenaltyAccepted)
        {
            return !IsRequesting;
        }
        return false;
    }

    private void ExecuteCancel(object parameter)
    {
        CloseAction?.Invoke();
    }

    private bool CanExecuteCancel(object parameter)
    {
        return !IsRequesting;
    }
}

public sealed class BoolToDoubleConverter : IValueConverter
{
    public object Convert(object value, Type targetType, object parameter, CultureInfo culture)
    {
        // Casts directly, so a non-bool value throws; false yields NaN, which WPF treats as
        // automatic sizing for Width or Height.
        if (!(bool)value)
        {
            return double.NaN;
        }
        // The parameter must be a numeric string, e.g. "120" gives 120.0; parsing uses the current
        // culture, not the culture argument.
        return double.Parse((string)parameter);
    }

    public object ConvertBack(object value, Type targetType, object parameter, CultureInfo culture)
    {
        // One-way only: every attempt to convert back throws.
        throw new NotSupportedException();
    }
}
