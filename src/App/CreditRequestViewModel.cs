/*
 * Holds the credit amount a user picks and submits it, with pending level and request id, through
 * an awaited call returning success. IsSubmitting stays true for the whole call; success refreshes
 * the linked entry, shows a message and runs a shell command.
 */
using System.Threading.Tasks;

namespace App;

public sealed class CreditRequestViewModel : ViewModelBase
{
	private int maxCredits;

	private bool isSubmitting;

	private int credits;

	internal int pendingLevel;

	internal int requestId;

	internal GameFundingEntry fundingEntry;

	public int MaxCredits
	{
		get
		{
			return maxCredits;
		}
		set
		{
			if (value != maxCredits)
			{
				maxCredits = value;
				OnPropertyChanged(ResourceStringTable.GetString(105014956));
			}
		}
	}

	public bool IsSubmitting
	{
		get
		{
			return isSubmitting;
		}
		set
		{
			if (value != isSubmitting)
			{
				isSubmitting = value;
				OnPropertyChanged(ResourceStringTable.GetString(105016330));
			}
		}
	}

	public int Credits
	{
		get
		{
			return credits;
		}
		set
		{
			if (value != credits)
			{
				credits = value;
				OnPropertyChanged(ResourceStringTable.GetString(105014973));
			}
		}
	}

	public RelayCommand SubmitRequestCommand => new RelayCommand(SubmitRequest, null);

	public RelayCommand SetToMaxCommand => new RelayCommand(SetToMax, null);

	private async void SubmitRequest(object arg)
	{
		IsSubmitting = true;
		// Argument order is level, credits, request id; Credits is read at submit time.
		object[] args = new object[3];
		args[0] = pendingLevel;
		args[1] = Credits;
		args[2] = requestId;
		bool succeeded = await (Task<bool>)EmbeddedResources.Instance().Invoke(EmbeddedResources.GetResourceStream(), "@I`jWp@n2e", args);
		if (!succeeded)
		{
			ErrorReporter.ShowError(ResourceStringTable.GetString(105015131), string.Empty);
		}
		else
		{
			// The entry may be null; the refresh is then skipped.
			fundingEntry?.RefreshDataContext();
			ErrorReporter.ShowSuccess(ResourceStringTable.GetString(105014926), string.Empty);
			ShellCommands.ShellCommand12.Execute(null, null);
		}
		IsSubmitting = false;
	}

	private void SetToMax(object arg)
	{
		// Assigning through the property raises the change notification only if the value differs.
		Credits = MaxCredits;
	}
}
