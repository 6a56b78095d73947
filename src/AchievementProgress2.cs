/*
 * Plain data holder for one achievement's progress, filled by System.Text.Json from the JSON names
 * achievementID, currentvalue, achievement_maxvalue and isAchieved, which differ in casing and
 * form from the C# property names, so the attributes do the binding.
 */
using System.Text.Json.Serialization;

internal sealed class AchievementProgress2 {
    private int achievementId;
    private int currentValue;
    private int maxValue;
    private bool isAchieved;


    [JsonPropertyName("achievementID")]
    public int AchievementId {
        get {
            return achievementId;
        }
        set {
            achievementId = value;
        }
    }


    [JsonPropertyName("currentvalue")]
    public int CurrentValue {
        get {
            return currentValue;
        }
        set {
            currentValue = value;
        }
    }


    [JsonPropertyName("achievement_maxvalue")]
    public int MaxValue {
        get {
            return maxValue;
        }
        set {
            maxValue = value;
        }
    }


    /// <summary>
    /// IsAchieved is stored as read and is not derived from CurrentValue and MaxValue.
    /// </summary>
    [JsonPropertyName("isAchieved")]
    public bool IsAchieved {
        get {
            return isAchieved;
        }
        set {
            isAchieved = value;
        }
    }
}
