/// <summary>
/// Event arguments carrying a mutable handled flag, which stays false until a receiver sets it.
/// </summary>
public sealed class StateChangedEventArgs : System.EventArgs {
    private bool handled;

    public bool GetHandled() {
        return handled;
    }


    public void SetHandled(bool value) {
        handled = value;
    }
}
