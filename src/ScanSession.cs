/*
 * A keyboard watch for one trainer: once started, every key-down that the global keyboard hook
 * (InputHub) sees is raised as StateChanged, also while the game window has the focus.
 */
using System;

public sealed class ScanSession
{
	public event EventHandler<KeyEventInfo> StateChanged;

	private bool started;

	public void Start()
	{
		if (started) return;
		started = true;
		InputHub.AddKeyPressedHandler((sender, e) => StateChanged?.Invoke(this, e));
		InputHub.InstallHook();
	}
}
