/*
 * Backs the trainer request dialog. The bound properties hold the form input, and CloseCmd can run
 * only once every field is filled and both confirmations are ticked. CloseCmd then sends targetId,
 * the description, the version and the chosen distribution through akjb and waits for an HTTP
 * status. On OK it sets Result and calls CloseAction. On any other status it shows a message and
 * keeps the dialog open. IsRequesting blocks both commands while a send is under way.
 */
using System;
using System.Collections.Generic;
using System.Net;
using System.Threading.Tasks;

namespace App;

public sealed class TrainerRequestViewModel : ViewModelBase, IDialog<bool>
{
    /// <summary>
    /// Must be set by the owner before sending, because it is always the first request argument.
    /// </summary>
    internal int targetId;

    private List<DistributionPlatform> distributions;
    public List<DistributionPlatform> Distributions
    {
        get { return distributions; }
        // Like every setter here, it returns early on an equal value, so yjn runs only when the
        // value actually changes.
        set
        {
            if (value == distributions)
                return;
            
            distributions = value;
            OnPropertyChanged(ResourceStringTable.GetString(104990357));
        }
    }

    private DistributionPlatform? selectedDistribution;
    /// <summary>
    /// Null means nothing is chosen. CloseCmd's can-execute check keeps the send from reading
    /// .Value while this is null.
    /// </summary>
    public DistributionPlatform? SelectedDistribution
    {
        get { return selectedDistribution; }
        set
        {
            if (value == selectedDistribution)
                return;
            
            selectedDistribution = value;
            OnPropertyChanged(ResourceStringTable.GetString(104990377));
        }
    }

    private string description;
    public string Description
    {
        get { return description; }
        set
        {
            if (value == description)
                return;
            
            description = value;
            OnPropertyChanged(ResourceStringTable.GetString(105021336));
        }
    }

    private string version;
    public string Version
    {
        get { return version; }
        set
        {
            if (value == version)
                return;
            
            version = value;
            OnPropertyChanged(ResourceStringTable.GetString(105005251));
        }
    }

    private bool testedTrainer;
    public bool TestedTrainer
    {
        get { return testedTrainer; }
        set
        {
            if (value == testedTrainer)
                return;
            
            testedTrainer = value;
            OnPropertyChanged(ResourceStringTable.GetString(104990404));
        }
    }
    
    private bool penaltyAccepted;
    public bool PenaltyAccepted
    {
        get { return penaltyAccepted; }
        set
        {
            if (value == penaltyAccepted)
                return;
            
            penaltyAccepted = value;
            OnPropertyChanged(ResourceStringTable.GetString(104990424));
        }
    }

    private bool isRequesting;
    public bool IsRequesting
    {
        get { return isRequesting; }
        set
        {
            if (value == isRequesting)
                return;
            
            isRequesting = value;
            OnPropertyChanged(ResourceStringTable.GetString(104990450));
        }
    }
    
    /// <summary>
    /// Becomes true only after a send that returns OK. Cancel leaves it at its current value.
    /// </summary>
    public bool Result { get; set; }

    public Action CloseAction { get; set; }
    
    /// <summary>
    /// Sets IsRequesting for the whole send, waits a fixed 3000 ms, then makes the call. It returns
    /// true only for HttpStatusCode.OK, so any other status counts as failure.
    /// </summary>
    private async Task<bool> SendRequestAsync()
    {
        IsRequesting = true;
        try
        {
            await Task.Delay(3000);
            // The call receives the arguments in this fixed order: target id, description, version,
            // distribution.
            var args = new object[] { targetId, Description, Version, SelectedDistribution.Value };
            // The result of akjb is cast to Task<HttpStatusCode> and awaited.
            var res = await (Task<HttpStatusCode>)EmbeddedResources.Instance().akjb(EmbeddedResources.GetResourceStream(), ";\"F,Gp@n2^", args);
            return res == HttpStatusCode.OK;
        }
        catch (Exception)
        {
            return false;
        }
        finally
        {
            IsRequesting = false;
        }
    }

    public RelayCommand CloseCmd
    {
        get
        {
            // Each read of the property builds a new command instance.
            return new RelayCommand(
                async _ =>
                {
                    if (!await SendRequestAsync())
                    {
                        // The message call is not awaited, and neither Result nor CloseAction is
                        // touched, so the user can correct the form and send again.
                        ConverterLoaders.TryGetValueAsync(ResourceStringTable.GetString(104990482), DialogChoice.Ok, null);
                    }
                    else
                    {
                        // Result is set before CloseAction runs, so the owner reads true once the
                        // dialog closes.
                        Result = true;
                        CloseAction?.Invoke();
                    }
                },
                _ =>
                {
                    // All six conditions must hold. Empty text, no distribution, an unticked
                    // confirmation or a send in progress each disable the command.
                    return !string.IsNullOrEmpty(Version) && !string.IsNullOrEmpty(Description) && SelectedDistribution != null && TestedTrainer && PenaltyAccepted && !IsRequesting;
                });
        }
    }

    public RelayCommand CancelCmd
    {
        get
        {
            return new RelayCommand(
                _ =>
                {
                    // Closes without touching Result.
                    CloseAction?.Invoke();
                },
                _ =>
                {
                    // Cancel is unavailable while a request is being sent.
                    return !IsRequesting;
                });
        }
    }
}
