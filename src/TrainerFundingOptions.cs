/*
 * Maps three integer settings to and from JSON under snake_case names. Keys missing from the JSON
 * leave the matching property at 0, and no range is enforced, so values outside 0–100 pass through
 * unchanged.
 */
using System.Text.Json.Serialization;

internal sealed class TrainerFundingOptions
{
    private int requestedTrainersPercentage;
    private int boostsPercentage;
    private int percentageRequestFunded;
    [JsonPropertyName("requested_trainers_percentage")]
    public int RequestedTrainersPercentage
    {
        get
        {
            return requestedTrainersPercentage;
        }
        set
        {
            requestedTrainersPercentage = value;
        }
    }
    [JsonPropertyName("boosts_percentage")]
    public int BoostsPercentage
    {
        get
        {
            return boostsPercentage;
        }
        set
        {
            boostsPercentage = value;
        }
    }
    [JsonPropertyName("percentage_request_funded")]
    public int PercentageRequestFunded
    {
        get
        {
            return percentageRequestFunded;
        }
        set
        {
            percentageRequestFunded = value;
        }
    }
}
