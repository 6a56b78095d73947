/*
 * Maps two JSON keys to thumbnail URLs: "480" fills Size and "max" fills MaxSize.
 */
using System;
using System.Text.Json.Serialization;

public sealed class ThumbnailOptions
{
	private String _480;
	
	private String _max;
	
	/// <summary>
	/// A key missing from the JSON leaves its property null.
	/// </summary>
	[JsonPropertyName("480")]
	public String Size
	{
		get
		{
			String _480 = this._480;
			return _480;
		}
		set
		{
			this._480 = value;
		}
	}
	
	[JsonPropertyName("max")]
	public String MaxSize
	{
		get
		{
			String _max = this._max;
			return _max;
		}
		set
		{
			this._max = value;
		}
	}
}
