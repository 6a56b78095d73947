/*
 * The trainer entries of one game, one per store edition and version, as the catalogue server
 * lists them; GameTrainerViewModel chooses among them by store.
 */
using System.Collections.Generic;
using System.Text.Json.Serialization;

public sealed class TrainerListResponse
{
    [JsonPropertyName("Trainers")]
    public List<GameInfo> TrainerResponses { get; set; }
}
