/*
 * Holds the single usage-statistics object, made lazily from a JSON file in the application data
 * folder. Load reads the file and XORs each byte with 0x27 before parsing it. RecordUsage adds the
 * current session to the totals and writes the file back in the same form.
 */
using System;
using System.IO;
using System.Globalization;
using System.Text.Json;
using System.Text.Json.Serialization;

using App;

namespace App
{
    public sealed class UsageStatistics
    {
        private static UsageStatistics instance;

        TimeSpan totalUpTime;
        TimeSpan longestSession;
        [JsonIgnore]
        internal DateTime Start2;
        int version;

        [JsonIgnore]
        internal static string dataFolder = Environment.GetFolderPath(Environment.SpecialFolder.ApplicationData) + ResourceStringTable.GetString(105025451);

        /// <summary>
        /// Calls Load only while no instance exists. If Load leaves instance null (no file, a read
        /// or parse error, or JSON null), a new object with zero totals is created and kept.
        /// </summary>
        public static UsageStatistics Instance
        {
            get
            {
                if (instance == null)
                    Load();

                return instance ?? (instance = new UsageStatistics());
            }
        }

        [JsonPropertyName("TotalUpTime")]
        public TimeSpan TotalUpTime
        {
            get { return totalUpTime; }
            set { totalUpTime = value; }
        }
        [JsonPropertyName("LongestSession")]
        public TimeSpan LongestSession
        {
            get { return longestSession; }
            set { longestSession = value; }
        }
        [JsonPropertyName("Version")]
        public int Version
        {
            get { return version; }
            set { version = value; }
        }

        internal static string GetFilePath()
        {
            return Path.Combine(dataFolder, ResourceStringTable.GetString(105025476));
        }

        public static void Load()
        {
            try
            {
                if (!File.Exists(GetFilePath()))
                    return;

                byte[] data = File.ReadAllBytes(GetFilePath());
                // XOR with the same byte reverses itself, so this loop undoes the one in
                // RecordUsage.
                for (int i = 0; i < data.Length; i++)
                    data[i] ^= 0x27;
                var loaded = JsonSerializer.Deserialize<UsageStatistics>(data);
                // A file with no Version, or Version 0, has its totals reset to zero. Files
                // written by RecordUsage always carry Version 1, so they keep their values.
                if (loaded?.Version == 0)
                {
                    loaded.LongestSession = TimeSpan.Zero;
                    loaded.TotalUpTime = TimeSpan.Zero;
                }
                instance = loaded;
            }
            catch (Exception ex)
            {
                // On any failure the error is logged and instance is left as it was.
                SessionState.LogInfo(ResourceStringTable.GetString(105025503) + ex.Message);
            }
        }

        public static void RecordUsage()
        {
            try
            {
                var now = DateTime.UtcNow;
                // Session length is the time since Start2. For example, a 90-minute session with
                // LongestSession at 60 minutes raises LongestSession to 90 and adds 90 minutes to
                // TotalUpTime.
                var session = now.Subtract(Instance.Start2.ToUniversalTime());
                var minutes = session.TotalMinutes;
                if (minutes > Instance.LongestSession.TotalMinutes)
                    Instance.LongestSession = TimeSpan.FromMinutes(minutes);

                Instance.TotalUpTime = Instance.TotalUpTime.Add(TimeSpan.FromMinutes(minutes));
                Instance.Version = 1;

                int i;
                byte[] data = JsonSerializer.SerializeToUtf8Bytes(Instance);
                for (i = 0; i < data.Length; i++)
                    data[i] ^= 0x27;
                // The folder is created first so the write does not fail on the first run.
                Directory.CreateDirectory(dataFolder);
                File.WriteAllBytes(GetFilePath(), data);
            }
            catch (Exception ex)
            {
                try
                {
                    SessionState.LogInfo(ResourceStringTable.GetString(105025284) + DateTime.Now.ToString(CultureInfo.InvariantCulture) + ResourceStringTable.GetString(105025323) + ex?.ToString());
                }
                catch (Exception) { }
            }
        }
    }
}
