/*
 * Collects a game title, a distribution channel and the user's acceptance of a penalty, then sends
 * the title and channel to a remote service. The Close command runs only when a channel is chosen,
 * the penalty is accepted and no request is in progress. Running it awaits SendRequestAsync, which
 * counts only an HTTP 200 status as success. On success it sets Result to true and calls
 * CloseAction. On failure it shows a message dialog and leaves the dialog open. Cancel calls
 * CloseAction without touching Result, so Result stays false.
 */
using System;
using System.Collections.Generic;
using System.Net;
using System.Threading.Tasks;
namespace App.Controls
{
    public sealed class DistributionRequestViewModel : ViewModelBase, IDialog<bool>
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
                    OnPropertyChanged(ResourceStringTable.GetString(1685367372));
                }
            }
        }

        /// <summary>
        /// A new list is built on every read from all the enum values in declaration order, with
        /// ChChoice removed, so that value can never be offered for selection.
        /// </summary>
        public List<DistributionPlatform> Distributions
        {
            get
            {
                List<DistributionPlatform> obj = new List<DistributionPlatform>(Enum.GetValues<DistributionPlatform>());
                obj.Remove(DistributionPlatform.ChChoice);
                return obj;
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
                // The comparison is on nullable values, so a change from null to any channel, or
                // from a channel back to null, counts as a change.
                if (value != selectedDistribution)
                {
                    selectedDistribution = value;
                    OnPropertyChanged(ResourceStringTable.GetString(1685367286));
                }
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
                    OnPropertyChanged(ResourceStringTable.GetString(1685367073));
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
                    OnPropertyChanged(ResourceStringTable.GetString(1685367115));
                }
            }
        }

        /// <summary>
        /// Has no equality check or change notification; it becomes true only after a successful
        /// request in Close.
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
            // IsRequesting is true for the whole remote call, so CanClose and CanCancel both
            // return false and neither command can start while the call is in progress.
            IsRequesting = true;
            string title = GameTitle;
            // Reading Value throws if no channel is selected; CanClose requires a channel before
            // the Close command can run.
            DistributionPlatform value = SelectedDistribution.Value;
            // The remote call receives the arguments in this order: the title first, then the
            // channel.
            object[] args = new object[2] { title, value };
            HttpStatusCode status;
            try
            {
                status = await ((Task<HttpStatusCode>)RemoteServices.dje_zRQLCJX68WWUFH25WKXUR384LJSUDLZ4HK8NDA68EEA2LB8F4G6DGLQKTARHQ_ejd().akio(RemoteServices.lsb(), "e`Z)Xi8N\\`", args));
            }
            catch (Exception)
            {
                return false;
            }
            finally
            {
                IsRequesting = false;
            }
            // Any other status, including other 2xx codes such as 204, is treated as failure.
            return status == HttpStatusCode.OK;
        }

        public RelayCommand CloseCmd => new RelayCommand(Close, CanClose);

        public RelayCommand CancelCmd => new RelayCommand(Cancel, CanCancel);

        private async void Close(object parameter)
        {
            if (await SendRequestAsync())
            {
                Result = true;
                CloseAction?.Invoke();
            }
            else
            {
                MessageDialog.fdo(ResourceStringTable.GetString(1685367476), DialogButtons.Ok, null);
            }
        }

        /// <summary>
        /// Example: with a channel selected, the penalty accepted and no request running, this
        /// returns true; if any one of these is missing, it returns false.
        /// </summary>
        private bool CanClose(object parameter)
        {
            if (SelectedDistribution.HasValue && PenaltyAccepted)
            {
                return !IsRequesting;
            }
            return false;
        }

        private void Cancel(object parameter)
        {
            CloseAction?.Invoke();
        }

        private bool CanCancel(object parameter)
        {
            return !IsRequesting;
        }
    }
}
