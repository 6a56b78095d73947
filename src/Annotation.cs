/*
 * One post of an organization's forum board: who wrote it (Alias), when, and its text (Comment,
 * with the board's [b]/[quote]... tags).
 */
using System;
using System.Text.Json.Serialization;

public sealed class Annotation
{
    [JsonPropertyName("id")]
    public int Id { get; set; }

    [JsonPropertyName("alias")]
    public string Alias { get; set; }

    [JsonPropertyName("comment")]
    public string Comment { get; set; }

    [JsonPropertyName("date")]
    public DateTime Date { get; set; }
}
