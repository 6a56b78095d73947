using System.Text;
using System.Text.Json;
using App;
using Xunit;

public class SettingsTests
{
    private static byte[] Xor(byte[] data) => data.Select(b => (byte)(b ^ 0x27)).ToArray();

    [Fact]
    public void RecordUsageWritesTheXoredFileThatLoadReadsBack()
    {
        string userFolder = UsageStatistics.dataFolder;
        UsageStatistics.dataFolder = Directory.CreateTempSubdirectory().FullName;
        string path = UsageStatistics.GetFilePath();
        try
        {
            UsageStatistics.Instance.Start2 = DateTime.UtcNow.AddMinutes(-90);
            UsageStatistics.RecordUsage();

            using (var json = JsonDocument.Parse(Xor(File.ReadAllBytes(path))))
                Assert.Equal(1, json.RootElement.GetProperty("Version").GetInt32());

            UsageStatistics.Load();
            Assert.True(UsageStatistics.Instance.LongestSession >= TimeSpan.FromMinutes(89));
            Assert.True(UsageStatistics.Instance.TotalUpTime >= TimeSpan.FromMinutes(89));
        }
        finally
        {
            Directory.Delete(UsageStatistics.dataFolder, true);
            UsageStatistics.dataFolder = userFolder;
        }
    }

    [Fact]
    public void LoadKeepsTheTotalsOfAVersionedFileAndResetsAnUnversionedOne()
    {
        string userFolder = UsageStatistics.dataFolder;
        UsageStatistics.dataFolder = Directory.CreateTempSubdirectory().FullName;
        string path = UsageStatistics.GetFilePath();
        try
        {
            File.WriteAllBytes(path, Xor(Encoding.UTF8.GetBytes("{\"TotalUpTime\":\"05:00:00\",\"Version\":1}")));
            UsageStatistics.Load();
            Assert.Equal(TimeSpan.FromHours(5), UsageStatistics.Instance.TotalUpTime);

            File.WriteAllBytes(path, Xor(Encoding.UTF8.GetBytes("{\"TotalUpTime\":\"05:00:00\"}")));
            UsageStatistics.Load();
            Assert.Equal(TimeSpan.Zero, UsageStatistics.Instance.TotalUpTime);
        }
        finally
        {
            Directory.Delete(UsageStatistics.dataFolder, true);
            UsageStatistics.dataFolder = userFolder;
        }
    }

    [Fact]
    public void AFavouriteTrainerSurvivesTheSettingsFileAndMatchesAnEntryBuiltAfresh()
    {
        var saved = new TrainerEntry(42, new[] { DistributionPlatform.Steam }, "Game", false, null, 1700000000);
        var loaded = JsonSerializer.Deserialize<TrainerEntry>(JsonSerializer.SerializeToUtf8Bytes(saved));

        Assert.Equal("Game", loaded.GameName);
        Assert.Equal(1700000000, loaded.LastAccessed);
        Assert.Equal(new TrainerEntry(42, new[] { DistributionPlatform.Steam }, string.Empty, false, null, -1), loaded);
        Assert.NotEqual(new TrainerEntry(42, Array.Empty<DistributionPlatform>(), string.Empty, true, "a.exe", -1), loaded);
    }
}

public class AchievementTests
{
    [Fact]
    public void HandlersCompleteAchievementsByCountByValueAndByFlag()
    {
        // As a successful sync of the saved progress leaves it. Offline, every handler returns before it changes anything.
        ProgressTracker.IsLoaded = true;
        bool online = !LicenseManager.Connectivity.NoInternetConnection();
        bool Completed(int id) => ProgressTracker.GetEntries().Single(entry => entry.ID == id).IsCompleted;

        ProgressTracker.CompleteByCountAsync(150000);
        Assert.Equal((online, false), (Completed(5), Completed(6)));
        ProgressTracker.CompleteByCountAsync(1000000);
        Assert.Equal(online, Completed(6));

        ProgressTracker.CompleteByValueAsync(1);
        Assert.Equal((false, online), (Completed(14), Completed(15)));

        // The second flag completes only after the first.
        ProgressTracker.CompleteFlaggedAsync(true);
        Assert.False(Completed(25));
        ProgressTracker.CompleteFlaggedAsync(false);
        ProgressTracker.CompleteFlaggedAsync(true);
        Assert.Equal((online, online), (Completed(24), Completed(25)));
    }
}
