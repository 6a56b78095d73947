/*
 * The community's game requests as one answer of the server.
 */
using System.Collections.Generic;

public sealed class RequestBatch
{
    public List<GameFundingEntry> Requests { get; set; } = new List<GameFundingEntry>();
}
