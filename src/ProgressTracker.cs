/*
 * Keeps one shared, static list of achievement entries, and every handler changes those entries in
 * place. SyncProgressAsync copies saved progress into the list and only then sets IsLoaded. Every
 * other handler first awaits PollUntilReadyAsync, so none of them changes anything until that sync
 * has succeeded. A handler either marks a fixed entry complete, raises its CurrentValue, or walks
 * a chain of tiered entries and updates the first one not yet complete. Entries are looked up by
 * ID with Single, so each ID a handler names must appear exactly once in the list.
 */
using System.Linq;

internal static class ProgressTracker
{
    #region 实例-变量
    /// <summary>
    /// Only SyncProgressAsync sets this, and only after every saved item has been copied. It is
    /// never cleared here, so a successful sync happens once per process.
    /// </summary>
    internal static bool IsLoaded;
    /// <summary>
    /// The IDs are not contiguous: 2, 3, 20 and 21 are absent. Handlers therefore find entries by
    /// ID and never by position in the list.
    /// </summary>
    private static readonly System.Collections.Generic.List<AchievementProgress> Entries = new()
    {
        new AchievementProgress(0, ResourceStringTable.GetString(105039489), ResourceStringTable.GetString(105039508), 1),
        new AchievementProgress(1, ResourceStringTable.GetString(105039546), ResourceStringTable.GetString(105039567), 1),
        new AchievementProgress(4, ResourceStringTable.GetString(105039588), ResourceStringTable.GetString(105039609), 1),
        new AchievementProgress(5, ResourceStringTable.GetString(105039384), ResourceStringTable.GetString(105039411), 1),
        new AchievementProgress(6, ResourceStringTable.GetString(105039443), ResourceStringTable.GetString(105039463), 1),
        new AchievementProgress(7, ResourceStringTable.GetString(105038213), ResourceStringTable.GetString(105038238), 1),
        new AchievementProgress(8, ResourceStringTable.GetString(105038264), ResourceStringTable.GetString(105038303), 50),
        new AchievementProgress(9, ResourceStringTable.GetString(105038329), ResourceStringTable.GetString(105038102), 100),
        new AchievementProgress(10, ResourceStringTable.GetString(105038129), ResourceStringTable.GetString(105038147), 100),
        new AchievementProgress(11, ResourceStringTable.GetString(105038187), ResourceStringTable.GetString(105038201), 25),
        new AchievementProgress(12, ResourceStringTable.GetString(105037987), ResourceStringTable.GetString(105038009), 50),
        new AchievementProgress(13, ResourceStringTable.GetString(105038051), ResourceStringTable.GetString(105037826), 100),
        new AchievementProgress(14, ResourceStringTable.GetString(105037861), ResourceStringTable.GetString(105037876), 1),
        new AchievementProgress(15, ResourceStringTable.GetString(105037901), ResourceStringTable.GetString(105037926), 1),
        new AchievementProgress(16, ResourceStringTable.GetString(105038723), ResourceStringTable.GetString(105038739), 1000000),
        new AchievementProgress(17, ResourceStringTable.GetString(105038780), ResourceStringTable.GetString(105038807), 100000000),
        new AchievementProgress(18, ResourceStringTable.GetString(105038598), ResourceStringTable.GetString(105038615), 10),
        new AchievementProgress(19, ResourceStringTable.GetString(105038659), ResourceStringTable.GetString(105038695), 25),
        new AchievementProgress(22, ResourceStringTable.GetString(105038473), ResourceStringTable.GetString(105038504), 1),
        new AchievementProgress(23, ResourceStringTable.GetString(105038547), ResourceStringTable.GetString(105038562), 5),
        new AchievementProgress(24, ResourceStringTable.GetString(105038347), ResourceStringTable.GetString(105038367), 1),
        new AchievementProgress(25, ResourceStringTable.GetString(105038407), ResourceStringTable.GetString(105038427), 1),
        new AchievementProgress(26, ResourceStringTable.GetString(105053615), ResourceStringTable.GetString(105053635), 25),
        new AchievementProgress(27, ResourceStringTable.GetString(105053664), ResourceStringTable.GetString(105053684), 50),
        new AchievementProgress(28, ResourceStringTable.GetString(105053461), ResourceStringTable.GetString(105053480), 75),
        new AchievementProgress(29, ResourceStringTable.GetString(105053513), ResourceStringTable.GetString(105053534), 100)
    };
    /// <summary>
    /// Once cancellation is requested, PollUntilReadyAsync returns false at its next check, so
    /// every waiting handler exits without touching progress.
    /// </summary>
    internal static readonly System.Threading.CancellationTokenSource Cancellation = new();
    #endregion
    /// <summary>
    /// Returns the live list, not a copy, so a caller that changes it changes what every handler
    /// sees.
    /// </summary>
    public static System.Collections.Generic.List<AchievementProgress> GetEntries()
    {
        return Entries;
    }
    #region 方法
    /// <summary>
    /// Resolves to true only when IsLoaded is set. It returns false at once if NoInternetConnection() is true, and
    /// also returns false once cancellation is requested. The flag is checked every 500 ms, so a
    /// handler may start up to half a second after the sync finishes. If the sync never succeeds,
    /// the loop runs until cancellation.
    /// </summary>
    internal static async System.Threading.Tasks.Task<bool> PollUntilReadyAsync()
    {
        try
        {
            if (LicenseManager.Connectivity.NoInternetConnection())
                return false;
            while (!IsLoaded)
            {
                if (Cancellation.IsCancellationRequested)
                    return false;
                await System.Threading.Tasks.Task.Delay(500);
            }
            return true;
        }
        catch (System.Threading.Tasks.TaskCanceledException)
        {
            return false;
        }
    }
    /// <summary>
    /// Being async void, this cannot be awaited by the caller. The IsCompleted guard means repeated
    /// calls leave an already completed entry as it is.
    /// </summary>
    internal static async void CompleteEntryZeroAsync()
    {
        if (!await PollUntilReadyAsync())
            return;
        var entry = GetEntries().Single(e => e.ID == 0);
        if (!entry.IsCompleted)
            entry.IsCompleted = true;
    }
    internal static async void CompleteEntryOneAsync()
    {
        if (!await PollUntilReadyAsync())
            return;
        var entry = GetEntries().Single(e => e.ID == 1);
        if (!entry.IsCompleted)
            entry.IsCompleted = true;
    }
    /// <summary>
    /// Two thresholds apply to the same count. For example, 150,000 completes ID 5 only, while
    /// 1,000,000 or more completes both 5 and 6 in one call.
    /// </summary>
    internal static async void CompleteByCountAsync(int count)
    {
        if (!await PollUntilReadyAsync())
            return;
        var entry = GetEntries().Single(e => e.ID == 5);
        if (!entry.IsCompleted && count >= 100000)
            entry.IsCompleted = true;
        entry = GetEntries().Single(e => e.ID == 6);
        if (!entry.IsCompleted && count >= 1000000)
            entry.IsCompleted = true;
    }
    internal static async void CompleteEntryFourAsync()
    {
        if (!await PollUntilReadyAsync())
            return;
        var entry = GetEntries().Single(e => e.ID == 4);
        if (!entry.IsCompleted)
            entry.IsCompleted = true;
    }
    /// <summary>
    /// Assigns rather than adds, so the caller must pass a running total. A value smaller than the
    /// stored one lowers the progress.
    /// </summary>
    internal static async void SetEntryValueAsync(int value)
    {
        if (!await PollUntilReadyAsync())
            return;
        var entry = GetEntries().Single(e => e.ID == 23);
        if (entry.IsCompleted)
            return;
        entry.CurrentValue = value;
    }
    /// <summary>
    /// Adds exactly one per call, and stops changing the entry once it is completed.
    /// </summary>
    internal static async void IncrementEntryEighteenAsync()
    {
        if (!await PollUntilReadyAsync())
            return;
        var entry = GetEntries().Single(e => e.ID == 18);
        if (entry.IsCompleted)
            return;
        entry.CurrentValue++;
    }
    /// <summary>
    /// With flag false, ID 24 is completed and the method returns. With flag true, ID 25 is
    /// completed only if 24 was already complete; otherwise nothing changes.
    /// </summary>
    internal static async void CompleteFlaggedAsync(bool flag)
    {
        if (!await PollUntilReadyAsync())
            return;
        var entry = GetEntries().Single(e => e.ID == 24);
        if (!flag && !entry.IsCompleted)
            entry.IsCompleted = true;
        if (!flag || !entry.IsCompleted)
            return;
        entry = GetEntries().Single(e => e.ID == 25);
        if (!entry.IsCompleted)
            entry.IsCompleted = true;
    }
    /// <summary>
    /// Unlike the other handlers, this one does not wait on PollUntilReadyAsync, because it is what
    /// sets IsLoaded.
    /// </summary>
    internal static async void SyncProgressAsync()
    {
        if (IsLoaded)
            return;
        // A null result leaves IsLoaded false. A later call can then try the load again, and the
        // waiting handlers keep polling in the meantime.
        var saved = await (System.Threading.Tasks.Task<System.Collections.Generic.List<AchievementProgress2>>)EmbeddedResources.Instance().akjb(EmbeddedResources.GetResourceStream(), "'_1\\_p@n2)", null);
        if (saved == null)
            return;
        foreach (var item in saved)
        {
            // Saved items whose ID is not in the list are skipped instead of throwing.
            var entry = GetEntries().FirstOrDefault(e => e.ID == item.AchievementId);
            if (entry == null)
                continue;
            entry.CurrentValue = item.CurrentValue;
            // Both fields are overwritten with the saved values, even if a value in memory is
            // higher.
            entry.IsCompleted = item.IsAchieved;
        }
        IsLoaded = true;
    }
    /// <summary>
    /// Completes ID 22 once at least 24 hours have passed since Start2. Both times are compared in
    /// UTC. For example, 23.5 hours does nothing, while 24 or more completes the entry.
    /// </summary>
    internal static async void DailyResetAsync()
    {
        if (!await PollUntilReadyAsync())
            return;
        if (System.DateTime.UtcNow.Subtract(App.UsageStatistics.Instance.Start2.ToUniversalTime()).TotalHours < 24d)
            return;
        var entry = GetEntries().Single(e => e.ID == 22);
        if (entry.IsCompleted)
            return;
        entry.IsCompleted = true;
    }
    /// <summary>
    /// Uses exact equality, so only 0 completes ID 14 and only 1 completes ID 15. Any other value,
    /// such as 0.5 or 2, does nothing.
    /// </summary>
    internal static async void CompleteByValueAsync(double value)
    {
        if (!await PollUntilReadyAsync())
            return;
        if (value == 0)
        {
            var entry = GetEntries().Single(e => e.ID == 14);
            if (!entry.IsCompleted)
                entry.IsCompleted = true;
        }
        else if (value == 1)
        {
            var entry = GetEntries().Single(e => e.ID == 15);
            if (!entry.IsCompleted)
                entry.IsCompleted = true;
        }
    }
    internal static async void IncrementEntryNineteenAsync()
    {
        if (!await PollUntilReadyAsync())
            return;
        var entry = GetEntries().Single(e => e.ID == 19);
        if (entry.IsCompleted)
            return;
        entry.CurrentValue++;
    }
    /// <summary>
    /// ID 29 is raised only here and is not part of the 26–28 chain in HandleEventAsync.
    /// </summary>
    internal static async void IncrementLastEntryAsync()
    {
        if (!await PollUntilReadyAsync())
            return;
        var entry = GetEntries().Single(e => e.ID == 29);
        if (entry.IsCompleted)
            return;
        entry.CurrentValue++;
    }
    /// <summary>
    /// Only the first matching branch runs, so a name that would match several branches is handled
    /// by the earliest one. The name must not be null, because Contains would throw.
    /// </summary>
    internal static async void HandleEventAsync(string name, int? amount)
    {
        if (!await PollUntilReadyAsync())
            return;
        // Walks the tiers 26, 27 and 28 and increments only the first one that is not complete.
        // When all three are complete, the event is ignored.
        if (name.Contains(ResourceStringTable.GetString(105039856)))
        {
            var entry = GetEntries().Single(e => e.ID == 26);
            if (entry.IsCompleted)
                entry = GetEntries().Single(e => e.ID == 27);
            if (entry.IsCompleted)
                entry = GetEntries().Single(e => e.ID == 28);
            if (entry.IsCompleted)
                return;
            entry.CurrentValue++;
        }
        else if (name == ResourceStringTable.GetString(105039618) || name == ResourceStringTable.GetString(105039636))
        {
            var entry = GetEntries().Single(e => e.ID == 7);
            if (entry.IsCompleted)
                return;
            // The call is awaited before the entry is marked. If it throws, IsCompleted stays
            // false and a later event can try again.
            try
            {
                await (System.Threading.Tasks.Task<bool>)EmbeddedResources.Instance().akjb(EmbeddedResources.GetResourceStream(), "=RknNp@n28", new object[] { entry.ID, (int?)null, (bool?)true });
            }
            catch (System.Exception)
            {
                return;
            }
            entry.IsCompleted = true;
        }
        else if (name.Contains(ResourceStringTable.GetString(105039655)))
        {
            // Same pattern over two tiers: ID 8 first, then ID 9 once 8 is complete.
            var entry = GetEntries().Single(e => e.ID == 8);
            if (entry.IsCompleted)
                entry = GetEntries().Single(e => e.ID == 9);
            if (entry.IsCompleted)
                return;
            entry.CurrentValue++;
        }
        else if (name == ResourceStringTable.GetString(105039666) || name == ResourceStringTable.GetString(105039686))
        {
            var entry = GetEntries().Single(e => e.ID == 11);
            if (entry.IsCompleted)
                entry = GetEntries().Single(e => e.ID == 12);
            if (entry.IsCompleted)
                entry = GetEntries().Single(e => e.ID == 13);
            if (entry.IsCompleted)
                return;
            entry.CurrentValue++;
        }
        else if (name.Contains(ResourceStringTable.GetString(105039703)) || name.Contains(ResourceStringTable.GetString(105039714)))
        {
            var entry = GetEntries().Single(e => e.ID == 10);
            if (entry.IsCompleted)
                return;
            entry.CurrentValue++;
        }
        else if ((name.Contains(ResourceStringTable.GetString(105039726)) || name.Contains(ResourceStringTable.GetString(105039738))) && amount is not null)
        {
            var entry = GetEntries().Single(e => e.ID == 16);
            if (entry.IsCompleted)
                entry = GetEntries().Single(e => e.ID == 17);
            if (entry.IsCompleted)
                return;
            entry.CurrentValue += amount.Value;
        }
    }
    #endregion
}
