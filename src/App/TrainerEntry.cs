/*
 * One favourite trainer (UserSettings.FavoriteTrainers): the game, its stores, the name shown, and
 * for a trainer file on disk (offline) its path. Two entries are equal when they name the same
 * game, stores, kind and file, whatever their name or last access, so the favourites list can
 * find and remove an entry built afresh from a trainer.
 */
using System;
using System.Linq;
using System.Text.Json.Serialization;

namespace App
{
    public sealed class TrainerEntry : IEquatable<TrainerEntry>
    {
        [JsonConstructor]
        public TrainerEntry(int gameID, DistributionPlatform[] distributions, string gameName, bool isOffline, string filePath, long lastAccessed)
        {
            GameID = gameID;
            Distributions = distributions ?? Array.Empty<DistributionPlatform>();
            GameName = gameName;
            IsOffline = isOffline;
            FilePath = filePath;
            LastAccessed = lastAccessed;
        }

        public int GameID { get; }

        public DistributionPlatform[] Distributions { get; }

        public string GameName { get; set; }

        public bool IsOffline { get; }

        public string FilePath { get; }

        /// <summary>When the trainer was last started (Unix seconds); -1 for never.</summary>
        public long LastAccessed { get; set; }

        public bool Equals(TrainerEntry other)
        {
            return other != null && GameID == other.GameID && IsOffline == other.IsOffline
                && string.Equals(FilePath, other.FilePath, StringComparison.OrdinalIgnoreCase)
                && Distributions.SequenceEqual(other.Distributions);
        }

        public override bool Equals(object obj) => Equals(obj as TrainerEntry);

        public override int GetHashCode() => HashCode.Combine(GameID, IsOffline, FilePath?.ToUpperInvariant());
    }
}
