/// <summary>
/// Holds a name and a timeout in seconds-agnostic units; the name stays null until SetName runs,
/// and the timeout starts at 60.
/// </summary>
public sealed class ConnectionSettings
{
    private string _Host;
    private int _MaxWaitTime = 60;


    public ConnectionSettings()
    {
    }


    public string GetName()
    {
        return _Host;
    }

    public void SetName(string host)
    {
        _Host = host;
    }

    public int GetTimeout()
    {
        return _MaxWaitTime;
    }

    public void SetTimeout(int time)
    {
        _MaxWaitTime = time;
    }
}
