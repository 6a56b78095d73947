/*
 * Stand-in for the requests page's calls to the program's own server: the community's game
 * requests, the trainer queue and the boost of a queued trainer. That server and its addresses are
 * not in the repository, so no request is made: the requests and the queue are not found (null,
 * and no status for the queue), and a boost gets no status, which is not OK. The page then shows
 * its "could not load" messages, and a boost its message for an unexpected status.
 */
using System.Net;
using System.Threading.Tasks;

internal static class Extensions
{
    public static Task<RequestBatch> GetCachedTitleIdRequestsAsync() => Task.FromResult<RequestBatch>(null);

    public static Task<(BoostLists, HttpStatusCode)> GetTrainerQueueAsync() => Task.FromResult<(BoostLists, HttpStatusCode)>((null, default));

    public static Task<HttpStatusCode> StartTrainerBoostRequestAsync(int titleId) => Task.FromResult(default(HttpStatusCode));
}
