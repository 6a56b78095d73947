using App.Controls;
using Xunit;

public class CatalogTests
{
    [Fact]
    public void TitleAgeCountsDaysThenWholeYears()
    {
        var tenDays = new GameTitle { AddedDate = DateTime.Now.AddDays(-10) };
        Assert.Equal("10" + ResourceStringTable.GetString(105038890), tenDays.LastAddedString);

        var future = new GameTitle { AddedDate = DateTime.Now.AddDays(5) };
        Assert.Equal(ResourceStringTable.GetString(105038902), future.LastAddedString);

        var old = new GameTitle { AddedDate = DateTime.Now.AddDays(-400) };
        Assert.Equal(ResourceStringTable.GetString(105038914) + "1" + ResourceStringTable.GetString(105038922), old.LastAddedString);
    }

    [Fact]
    public void TitlePlatformsFollowTheFixedOrder()
    {
        var title = new GameTitle { DistGog = true, DistSteam = true, DistEpic = 0, DistOculus = true };
        Assert.Equal(new[] { DistributionPlatform.Steam, DistributionPlatform.Gog, DistributionPlatform.Oculus }, title.Distributions);
    }

    [Fact]
    public void SearchKeepsTitlesHoldingEveryWordAndFlagsALoneInactiveMatch()
    {
        var souls = new GameTitle { Name = "Dark Souls III", ActiveStatus = 1 };
        var sector = new GameTitle { Name = "Dark Sector", ActiveStatus = 0 };
        App.SessionState.AllGamesList.Add(souls);
        App.SessionState.AllGamesList.Add(sector);
        try
        {
            var search = new GameSearchViewModel { GameName = "dark" };
            Assert.Equal(2, search.AllGamesList.Count);
            search.GameName = "sector DARK";
            Assert.Equal("Dark Sector", Assert.Single(search.AllGamesList).Name);
            Assert.True(search.GameIsNotSupported);
            search.GameName = "souls  dark";
            Assert.False(search.GameIsNotSupported);
        }
        finally
        {
            App.SessionState.AllGamesList.Remove(souls);
            App.SessionState.AllGamesList.Remove(sector);
        }
    }

    /// <summary>
    /// Gives each message its resource name: the program's resource reader needs WPF, which the
    /// tests don't load.
    /// </summary>
    private sealed class ResourceNames : System.Resources.ResourceManager
    {
        public override string GetString(string name, System.Globalization.CultureInfo culture) => name;
    }

    [Fact]
    public void ExecutableNameCheck()
    {
        var messages = typeof(App.Localization.Resources).GetField("resourceManager", System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.Static);
        messages.SetValue(null, new ResourceNames());
        try
        {
            Assert.False(new GameSearchViewModel { GameName = "my game.exe" }.HasError);
            Assert.False(new GameSearchViewModel { GameName = "Game_x64-Shipping.bin" }.HasError);
            Assert.True(new GameSearchViewModel { GameName = "game" }.HasError);
            Assert.True(new GameSearchViewModel { GameName = "a.exe\n" }.HasError);
        }
        finally
        {
            messages.SetValue(null, null);
        }
    }

    [Fact]
    public void AnOpenedGameIsItsCatalogueTitleElseOneMadeFromTheIdAndTheTrainersTitle()
    {
        var listed = new GameTitle { Titleid = 90417, Name = "Hollow Knight" };
        App.SessionState.AllGamesList.Add(listed);
        try
        {
            Assert.Same(listed, GameTitle.Find(90417, "Hollow Knight v1.5"));

            GameTitle made = GameTitle.Find(90418, "Celeste v1.4");
            Assert.Equal(90418, made.Titleid);
            Assert.Equal("Celeste v1.4", made.Name);
        }
        finally
        {
            App.SessionState.AllGamesList.Remove(listed);
        }
    }
}
