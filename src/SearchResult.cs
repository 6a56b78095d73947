/*
 * Search result record whose Score and Url map to the lowercase JSON names "score" and "url".
 */
using System.Text.Json.Serialization;

public sealed class SearchResult
{
	private int score;

	private string url;

	[JsonPropertyName("score")]
	public int Score
	{
		get
		{
			return score;
		}
		set
		{
			score = value;
		}
	}

	[JsonPropertyName("url")]
	public string Url
	{
		get
		{
			return url;
		}
		set
		{
			url = value;
		}
	}
}
