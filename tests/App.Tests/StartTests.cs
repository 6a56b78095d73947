using App;
using Xunit;

public class StartTests
{
    [Fact]
    public void NavigateShowsTheViewAndBackReturnsToThePreviousOne()
    {
        var shell = new ShellViewModel();
        Assert.False(shell.NavigateBackCommand.CanExecute(null));

        shell.Navigate("first");
        shell.Navigate("second");
        Assert.Equal("second", shell.CurrentView);

        shell.NavigateBackCommand.Execute(null);
        Assert.Equal("first", shell.CurrentView);
        shell.NavigateBackCommand.Execute(null);
        Assert.Null(shell.CurrentView);
        Assert.False(shell.NavigateBackCommand.CanExecute(null));
    }
}
