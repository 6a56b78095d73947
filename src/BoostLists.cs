/*
 * Holds two JSON-mapped lists of GameBoost entries, boosted and eligible for boost; each stays
 * null until a setter or the deserializer assigns it.
 */
using System.Collections.Generic;
using System.Text.Json.Serialization;

internal sealed class BoostLists
{
	private List<GameBoost> boosted;

	private List<GameBoost> eligibleForBoost;

	[JsonPropertyName("Boosted")]
	public List<GameBoost> Boosted
	{
		get
		{
			return boosted;
		}
		set
		{
			boosted = value;
		}
	}

	[JsonPropertyName("EligibleForBoost")]
	public List<GameBoost> EligibleForBoost
	{
		get
		{
			return eligibleForBoost;
		}
		set
		{
			eligibleForBoost = value;
		}
	}
}
