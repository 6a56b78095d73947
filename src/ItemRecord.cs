/*
 * Item record whose Id and Description map to the lowercase JSON names "id" and "description".
 */
using System.Text.Json.Serialization;

public sealed class ItemRecord
{
	private int id;

	private string description;

	[JsonPropertyName("id")]
	public int Id
	{
		get
		{
			return id;
		}
		set
		{
			id = value;
		}
	}

	[JsonPropertyName("description")]
	public string Description
	{
		get
		{
			return description;
		}
		set
		{
			description = value;
		}
	}
}
