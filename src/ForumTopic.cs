/*
 * Carries one forum topic as read and written by System.Text.Json. Each property maps to the exact
 * JSON key named in its attribute, and one extra flag lives only in memory.
 */
using System;
using System.Text.Json.Serialization;

public sealed class ForumTopic
{
	private int postCount;

	private string titleIdRef;

	private string header;

	private int headId;

	private string alias;

	private int userIdRef;

	private int fileUpdateRequests;

	private int requestOptions;

	private DateTime addedDate;

	private bool isIgnored;

	/// <summary>
	/// The JSON keys differ in casing from the property names. Editing an attribute string stops
	/// that value from being read or written under its current key.
	/// </summary>
	[JsonPropertyName("postcount")]
	public int PostCount
	{
		get
		{
			return postCount;
		}
		set
		{
			postCount = value;
		}
	}

	[JsonPropertyName("titleIDRef")]
	public string TitleIdRef
	{
		get
		{
			return titleIdRef;
		}
		set
		{
			titleIdRef = value;
		}
	}

	[JsonPropertyName("header")]
	public string Header
	{
		get
		{
			return header;
		}
		set
		{
			header = value;
		}
	}

	[JsonPropertyName("headID")]
	public int HeadId
	{
		get
		{
			return headId;
		}
		set
		{
			headId = value;
		}
	}

	[JsonPropertyName("alias")]
	public string Alias
	{
		get
		{
			return alias;
		}
		set
		{
			alias = value;
		}
	}

	[JsonPropertyName("useridref")]
	public int UserIdRef
	{
		get
		{
			return userIdRef;
		}
		set
		{
			userIdRef = value;
		}
	}

	[JsonPropertyName("fileupdaterequests")]
	public int FileUpdateRequests
	{
		get
		{
			return fileUpdateRequests;
		}
		set
		{
			fileUpdateRequests = value;
		}
	}

	[JsonPropertyName("requestoptions")]
	public int RequestOptions
	{
		get
		{
			return requestOptions;
		}
		set
		{
			requestOptions = value;
		}
	}

	/// <summary>
	/// By default System.Text.Json reads this from an ISO 8601 date string, and other formats make
	/// deserialization throw.
	/// </summary>
	[JsonPropertyName("addedDate")]
	public DateTime AddedDate
	{
		get
		{
			return addedDate;
		}
		set
		{
			addedDate = value;
		}
	}

	/// <summary>
	/// This flag is never serialized, so it is false after deserialization until something sets it.
	/// </summary>
	[JsonIgnore]
	public bool IsIgnored
	{
		get
		{
			return isIgnored;
		}
		set
		{
			isIgnored = value;
		}
	}
}
