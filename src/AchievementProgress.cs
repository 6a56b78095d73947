/*
 * One of the program's own achievements as ProgressTracker keeps it: a fixed id, a title and text
 * from the string table, and the value at which it is reached. Raising CurrentValue to that value
 * completes it. Once the saved progress has been loaded (ProgressTracker.IsLoaded), every change is
 * sent on to the server through the encrypted-call dispatcher, in the form the id 7 handler uses:
 * id, value, achieved.
 */
public sealed class AchievementProgress : ViewModelBase
{
    private readonly int id;
    private readonly string name;
    private readonly string description;
    private readonly int targetValue;
    private int currentValue;
    private bool isCompleted;

    public AchievementProgress(int id, string name, string desc, int target)
    {
        this.id = id;
        this.name = name;
        this.description = desc;
        this.targetValue = target;
    }

    public int ID => id;

    public string Title => name;

    public string Description => description;

    public int CurrentValue
    {
        get => currentValue;
        set
        {
            if (value == currentValue)
                return;
            currentValue = value;
            OnPropertyChanged(nameof(CurrentValue));
            Report(value, null);
            if (value >= targetValue)
                IsCompleted = true;
        }
    }

    public bool IsCompleted
    {
        get => isCompleted;
        set
        {
            if (value == isCompleted)
                return;
            isCompleted = value;
            OnPropertyChanged(nameof(IsCompleted));
            if (value)
                Report(null, true);
        }
    }

    /// <summary>
    /// Values copied in by the sync are not sent back, because IsLoaded is set only after it.
    /// </summary>
    private void Report(int? value, bool? achieved)
    {
        if (!ProgressTracker.IsLoaded)
            return;
        _ = (System.Threading.Tasks.Task<bool>)EmbeddedResources.Instance().akjb(EmbeddedResources.GetResourceStream(), "=RknNp@n28", new object[] { id, value, achieved });
    }
}
