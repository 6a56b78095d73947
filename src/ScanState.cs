/*
 * Keeps scan progress, a result count, a busy flag and elapsed time as bindable state. Each
 * property setter raises OnPropertyChanged only when the new value differs from the stored one.
 */
using System;
using System.Text;

public sealed class ScanState : ViewModelBase
{
    private double progress;
    public uint ResultCount;
    private bool isBusy;
    private TimeSpan scanTime;
    private string totalScanResultsString = ResourceStringTable.GetString(105050601);
    public ScanState() { }
    /// <summary>
    /// Turns current out of target into a percentage; a target of zero or less gives 0 instead of
    /// dividing by zero. For example, 30 of 120 gives 25. A result of exactly 100 is set back to 0,
    /// but values above 100 are kept.
    /// </summary>
    public void UpdateProgress(int current, int target)
    {
        Progress = target <= 0 ? 0 : ((double)current / (double)target * 100);
        if (Progress == 100)
            Progress = 0;
    }
    /// <summary>
    /// Clears the results text to an empty string rather than to its initial resource string, and
    /// leaves ResultCount unchanged.
    /// </summary>
    public void Reset()
    {
        Progress = 0;
        TotalScanResultsString = string.Empty;
        IsBusy = false;
        ScanTime = TimeSpan.Zero;
    }

    public double Progress { get => progress; set { if (value != progress) { progress = value; OnPropertyChanged(ResourceStringTable.GetString(105116725)); } } }
    public string TotalScanResultsString { get => totalScanResultsString; set { if (value != totalScanResultsString) { totalScanResultsString = value; OnPropertyChanged(ResourceStringTable.GetString(105116740)); } } }
    public bool IsBusy { get => isBusy; set { if (value != isBusy) { isBusy = value; OnPropertyChanged(ResourceStringTable.GetString(105116769)); } } }
    public TimeSpan ScanTime { get => scanTime; set { if (value != scanTime) { scanTime = value; OnPropertyChanged(ResourceStringTable.GetString(105116786)); } } }
    public string FormattedScanTime => ScanTime.ToString(ResourceStringTable.GetString(105116797));
}
