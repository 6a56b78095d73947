/*
 * Stand-in for the catalogue server: the list of game titles and the dashboard's data (top games
 * and downloads, latest trainers, request figures, cover, messages, achievements). The server and
 * its addresses are not in the repository, so nothing is requested: both answer nothing found, the
 * game list keeps what it holds and the dashboard shows itself offline.
 */
using System.Threading.Tasks;

internal static class CatalogServer
{
    /// <summary>Whether the server lists the latest trainers oldest first.</summary>
    public const bool LatestTrainersOldestFirst = false;

    /// <summary>All game titles of the catalogue: none here.</summary>
    public static Task<TitleListResponse> GetTitlesAsync() => Task.FromResult<TitleListResponse>(null);

    /// <summary>The dashboard's data: none here.</summary>
    public static Task<DashboardData> GetDashboardAsync() => Task.FromResult<DashboardData>(null);
}
