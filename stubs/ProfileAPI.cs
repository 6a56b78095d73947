/*
 * Stand-in for the client of the organizations' forum server (the roleplay site's profile API).
 * That server can't be reached from here, so reading a board finds nothing and posting fails with
 * ServiceUnavailable; the forum page shows its "failed to fetch" state and the error dialog.
 */
using System.Collections.Generic;
using System.Net;
using System.Threading.Tasks;

internal static class ProfileAPI
{
    internal static class Organization
    {
        public static Task<List<Annotation>> ForumPosts(int organizationId, int characterId) => Task.FromResult<List<Annotation>>(null);

        public static Task<HttpStatusCode> AddForumPost(int organizationId, string message) => Task.FromResult(HttpStatusCode.ServiceUnavailable);
    }
}
