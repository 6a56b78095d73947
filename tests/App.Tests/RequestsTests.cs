using App;
using Xunit;

public class RequestsTests
{
    [Fact]
    public void NewGameRequestNeedsAStoreAndTheAcceptedPenaltyAndNoRequestRunning()
    {
        var dialog = new RequestDialogViewModel { GameTitle = "Some Game" };
        Assert.DoesNotContain(DistributionPlatform.ChChoice, dialog.Distributions);

        dialog.PenaltyAccepted = true;
        Assert.False(dialog.CloseCmd.CanExecute(null));
        dialog.SelectedDistribution = DistributionPlatform.None;
        Assert.True(dialog.CloseCmd.CanExecute(null));

        dialog.IsRequesting = true;
        Assert.False(dialog.CloseCmd.CanExecute(null));
        Assert.False(dialog.CancelCmd.CanExecute(null));
    }

    [Fact]
    public void TrainerOptionRequestNeedsEveryFieldAndBothConfirmations()
    {
        var dialog = new TrainerRequestViewModel
        {
            Description = "Infinite ammo",
            Version = "1.0",
            SelectedDistribution = DistributionPlatform.Steam,
            TestedTrainer = true,
            PenaltyAccepted = true
        };
        Assert.True(dialog.CloseCmd.CanExecute(null));

        dialog.Version = string.Empty;
        Assert.False(dialog.CloseCmd.CanExecute(null));
        dialog.Version = "1.0";
        dialog.TestedTrainer = false;
        Assert.False(dialog.CloseCmd.CanExecute(null));
    }

    [Fact]
    public void SavegameRequestOffersEachStoreThatTheGameIsSoldOn()
    {
        var request = new SavegameSubmissionViewModel { SelectedGame = new GameTitle { DistDigital = true, DistWindows = true } };
        Assert.True(request.HasRetail);
        Assert.True(request.HasWindowsStore);
        Assert.False(request.HasEA);
    }
}
