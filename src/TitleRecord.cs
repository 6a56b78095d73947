using System.Text.Json.Serialization;

internal sealed class TitleRecord
{
	[JsonPropertyName("titleID")]
	public int TitleId { get; set; }

	[JsonPropertyName("name")]
	public string Name { get; set; }

	/// <summary>
	/// Nullable, so a missing or null steamID field deserializes to null rather than 0.
	/// </summary>
	[JsonPropertyName("steamID")]
	public int? SteamId { get; set; }
}
