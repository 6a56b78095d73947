/*
 * Stand-in for the program's trainer server: the trainer list of a game title, the latest board
 * posts about it and a trainer's offline file. No server can be reached here, so each answers
 * nothing found.
 */
using System.Collections.Generic;
using System.Threading.Tasks;

internal static class TrainerServer
{
    /// <summary>The catalogue entries of a title's trainers; none here.</summary>
    public static Task<List<GameInfo>> GetTrainersAsync(int titleId) => Task.FromResult(new List<GameInfo>());

    /// <summary>The latest board posts about a title; none here.</summary>
    public static Task<List<ForumTopic>> GetLatestBoardPostsAsync(int titleId) => Task.FromResult(new List<ForumTopic>());

    /// <summary>A trainer's offline file; none here.</summary>
    public static Task<byte[]> DownloadOfflineTrainerAsync(int trainerId) => Task.FromResult<byte[]>(null);
}
