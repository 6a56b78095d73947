/*
 * Holds one preview video entry for System.Text.Json, mapping the JSON keys id, name, thumbnail,
 * webm, mp4 and highlight onto properties. The properties are backed by plain fields and do no
 * validation.
 */
using System.Text.Json.Serialization;

public sealed class VideoInfo
{
  private int id;

  private string name;

  private string thumbnail;

  private ThumbnailOptions webm;

  private ThumbnailOptions mp4;

  private bool isHighlight;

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

  [JsonPropertyName("name")]
  public string Name
  {
    get
    {
      return name;
    }
    set
    {
      name = value;
    }
  }

  [JsonPropertyName("thumbnail")]
  public string Thumbnail
  {
    get
    {
      return thumbnail;
    }
    set
    {
      thumbnail = value;
    }
  }

  [JsonPropertyName("webm")]
  public ThumbnailOptions Webm
  {
    get
    {
      return webm;
    }
    set
    {
      webm = value;
    }
  }

  [JsonPropertyName("mp4")]
  public ThumbnailOptions Mp4
  {
    get
    {
      return mp4;
    }
    set
    {
      mp4 = value;
    }
  }

  /// <summary>
  /// The JSON key is highlight, not isHighlight.
  /// </summary>
  [JsonPropertyName("highlight")]
  public bool IsHighlight
  {
    get
    {
      return isHighlight;
    }
    set
    {
      isHighlight = value;
    }
  }
}
