using App;
using Xunit;

public class WatchersTests
{
    [Fact]
    public void PairParserReadsValuesNestedBlocksAndKeepsTheFirstOfARepeatedKey()
    {
        var tree = PairParser.ParseObject("\"root\" { \"0\" { \"idItem\" \"3\" } \"1\" { \"idItem\" \"4\" \"valueItem\" \"live\\\\Saves\\\\a\" } } \"v\" \"1\" \"v\" \"2\"");
        Assert.Equal("1", tree.FindValue("v"));
        var root = tree.GetChildren()["root"];
        Assert.Equal(new[] { "0", "1" }, root.GetChildren().Keys);
        Assert.Equal("live\\\\Saves\\\\a", root.GetChildren()["1"].FindValue("valueItem"));
        Assert.Null(root.GetChildren()["0"].FindValue("valueItem"));
    }

    [Fact]
    public void PairParserStopsAtAnUnterminatedBlockAndKeepsWhatCameBefore()
    {
        var tree = PairParser.ParseObject("\"a\" \"1\" \"b\" { \"c\" \"2\"");
        Assert.Equal("1", tree.FindValue("a"));
        Assert.Empty(tree.GetChildren());
    }

    [Fact]
    public void BackupArchiveIsNamedAfterTheLocalTimeWithoutZeroPadding()
    {
        Assert.Equal("2024_3_5" + ResourceStringTable.GetString(105024618) + "9_7_2.zip",
            SavegameBackupManager.GetBackupFileName(new DateTime(2024, 3, 5, 9, 7, 2)));
    }

    [Fact]
    public void PruningKeepsTheNewestBackupsByCountAndThenBySize()
    {
        string dir = Directory.CreateTempSubdirectory().FullName;
        try
        {
            for (int i = 0; i < 4; i++)
            {
                string zip = Path.Combine(dir, i + ".zip");
                File.WriteAllBytes(zip, new byte[600 * 1024]);
                File.SetLastWriteTimeUtc(zip, DateTime.UtcNow.AddHours(i - 10));
            }
            File.WriteAllText(Path.Combine(dir, "EsoLocationFile.txt"), "kept");

            SavegameBackupManager.PruneBackups(dir, "game", 3, 100);
            Assert.Equal(new[] { "1.zip", "2.zip", "3.zip" }, Directory.GetFiles(dir, "*.zip").Select(Path.GetFileName).Order());

            // 1.8 MB against a 1 MB limit: the oldest go until the rest is below it.
            SavegameBackupManager.PruneBackups(dir, "game", 3, 1);
            Assert.Equal(new[] { "3.zip" }, Directory.GetFiles(dir, "*.zip").Select(Path.GetFileName));
            Assert.True(File.Exists(Path.Combine(dir, "EsoLocationFile.txt")));
        }
        finally
        {
            Directory.Delete(dir, true);
        }
    }

    [Fact]
    public void ManifestScanNamesTheGameAfterItsFolderAndSkipsIgnoredIds()
    {
        string dir = Directory.CreateTempSubdirectory().FullName;
        string id = ResourceStringTable.GetString(105039753) + ResourceStringTable.GetString(105052713);
        try
        {
            Directory.CreateDirectory(Path.Combine(dir, "Some Game"));
            File.WriteAllText(Path.Combine(dir, "Some Game", ResourceStringTable.GetString(105052713)), "");
            File.WriteAllText(Path.Combine(dir, "Some Game", "readme.txt"), "");

            var ignored = new List<string>();
            var games = new List<GameItem>();
            InstalledGameScanner.ScanManifestFiles(dir, ignored, games);
            GameItem game = Assert.Single(games);
            Assert.Equal(("Some Game", id, DistributionPlatform.EAPlay), (game.GameName, game.ProductId, game.Distribution));

            ignored.Add(id);
            games.Clear();
            InstalledGameScanner.ScanManifestFiles(dir, ignored, games);
            Assert.Empty(games);
        }
        finally
        {
            Directory.Delete(dir, true);
        }
    }

    [Fact]
    public void GameItemBuildsTheStoreLaunchUrlFromItsProductId()
    {
        static string Uri(DistributionPlatform store, string id) => new GameItem { Distribution = store, ProductId = id }.LaunchUri;

        Assert.Equal("steam://rungameid/440", Uri(DistributionPlatform.Steam, "440"));
        Assert.Null(Uri(DistributionPlatform.Steam, "tf2"));
        Assert.Equal("uplay://launch/635/0", Uri(DistributionPlatform.UbisoftConnect, "635"));
        Assert.Equal("origin://launchgame/Origin.OFR.50.0001", Uri(DistributionPlatform.EAPlay, "Origin.OFR.50.0001"));
        Assert.Equal("com.epicgames.launcher://apps/Fortnite?action=launch&silent=true", Uri(DistributionPlatform.Epic, "Fortnite"));
        Assert.Null(Uri(DistributionPlatform.Gog, "1207658924"));
        Assert.Equal("x://y", new GameItem { Distribution = DistributionPlatform.Steam, ProductId = "440", LaunchUri = "x://y" }.LaunchUri);
    }
}
