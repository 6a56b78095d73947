/*
 * Plays the program's sound for an event: trainer activated, savegame protection started, a
 * savegame protected, the trainer cannot find its game. The program's own sound and voice clips
 * are not in the repository, so each event plays a Windows system sound. Whether a sound is wanted
 * at all is decided by the callers (the savegame sound settings, the volume test).
 */
using System.Media;

internal static class EventNotifier
{
    internal enum NativeHandle
    {
        TrainerActivated,
        SavegameProtected,
        IntelligentSavegameProtectionStarted,
        TrainerCannotFindGame
    }

    /// <summary>
    /// voice asks for the spoken form of the event; without the voice clips it plays the same
    /// system sound.
    /// </summary>
    public static void SystemNotification(NativeHandle notification, bool voice)
    {
        switch (notification)
        {
            case NativeHandle.TrainerActivated:
            case NativeHandle.IntelligentSavegameProtectionStarted:
                SystemSounds.Asterisk.Play();
                break;
            case NativeHandle.SavegameProtected:
                SystemSounds.Exclamation.Play();
                break;
            case NativeHandle.TrainerCannotFindGame:
                SystemSounds.Hand.Play();
                break;
        }
    }
}
