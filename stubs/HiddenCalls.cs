/*
 * Stand-ins for the program's encrypted-call dispatchers: EmbeddedResources, PriceService and
 * RemoteServices. In the original program their bodies run code that is hidden in data the
 * repository does not hold (sign-in, rating, purchase and submission calls to the program's
 * servers). These stand-ins run no hidden code and reach no server: every call completes at once
 * with the default result of the type the caller awaits — false (failure), no status (not OK),
 * null (nothing found) — so the callers take their failure paths. GetResourceStream hands over
 * no data.
 */
using System.Collections.Generic;
using System.IO;
using System.Net;
using System.Runtime.CompilerServices;
using System.Threading.Tasks;

/// <summary>
/// A finished hidden call. The callers cast it to the task type they expect; each cast gives that
/// task completed with its default result.
/// </summary>
internal sealed class HiddenCallResult
{
    internal static readonly HiddenCallResult Default = new HiddenCallResult();

    public static explicit operator Task<bool>(HiddenCallResult call) => Task.FromResult(false);

    public static explicit operator Task<HttpStatusCode>(HiddenCallResult call) => Task.FromResult(default(HttpStatusCode));

    public static explicit operator Task<(int, int)>(HiddenCallResult call) => Task.FromResult(default((int, int)));

    public static explicit operator Task<List<AchievementProgress2>>(HiddenCallResult call) => Task.FromResult<List<AchievementProgress2>>(null);

    /// <summary>Lets a caller await the call directly, as for an HTTP status.</summary>
    public TaskAwaiter<HttpStatusCode> GetAwaiter() => ((Task<HttpStatusCode>)this).GetAwaiter();
}

internal sealed class EmbeddedResources
{
    private static readonly EmbeddedResources instance = new EmbeddedResources();

    public static EmbeddedResources Instance() => instance;

    /// <summary>The hidden code's data: not in the repository, so an empty stream.</summary>
    public static Stream GetResourceStream() => Stream.Null;

    public HiddenCallResult akjb(Stream data, string token, object[] arguments) => HiddenCallResult.Default;

    public HiddenCallResult Invoke(Stream data, string token, object[] arguments) => HiddenCallResult.Default;

    public HiddenCallResult Call(Stream data, string token, object[] arguments) => HiddenCallResult.Default;
}

internal sealed class PriceService
{
    private static readonly PriceService instance = new PriceService();

    public static PriceService Instance() => instance;

    public static Stream GetResourceStream() => Stream.Null;

    /// <summary>No pricing server is known here.</summary>
    public static string GetServerUrl() => string.Empty;

    public HiddenCallResult akjb(Stream data, string token, object[] arguments) => HiddenCallResult.Default;

    /// <summary>The membership prices: nothing to buy here, so no list.</summary>
    public Task<List<PriceOption>> GetPricesAsync(string serverUrl, string key, object arguments) => Task.FromResult<List<PriceOption>>(null);
}

internal static class RemoteServices
{
    /// <summary>Submitting a game's executable name never succeeds here.</summary>
    public static Task<bool> SubmitExecutableNameAsync(string name, int distribution) => Task.FromResult(false);
}
