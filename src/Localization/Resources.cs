/*
 * The user-visible messages of the settings and the game submission, read from Resources.resx
 * (the strongly typed class the resource designer would generate).
 */
using System.Globalization;
using System.Resources;

namespace App.Localization
{
    internal static class Resources
    {
        private static ResourceManager resourceManager;

        internal static ResourceManager ResourceManager => resourceManager ??= new ResourceManager("App.Localization.Resources", typeof(Resources).Assembly);

        internal static CultureInfo Culture { get; set; }

        internal static string Aurora_Message_ConfigurationInitializationRecoveryPressKeys => ResourceManager.GetString("Aurora_Message_ConfigurationInitializationRecoveryPressKeys", Culture);
        internal static string Aurora_Message_ConfigurationInitializationRecoveryReset => ResourceManager.GetString("Aurora_Message_ConfigurationInitializationRecoveryReset", Culture);
        internal static string Aurora_Message_ConfigurationInitializationRecoverySafetyBackup => ResourceManager.GetString("Aurora_Message_ConfigurationInitializationRecoverySafetyBackup", Culture);
        internal static string Aurora_Message_ConfigurationInitializationRecovery_Title => ResourceManager.GetString("Aurora_Message_ConfigurationInitializationRecovery_Title", Culture);
        internal static string Aurora_Message_ConfigurationSaveError => ResourceManager.GetString("Aurora_Message_ConfigurationSaveError", Culture);
        internal static string Aurora_Message_ConfigurationSaveError_Stacktrace => ResourceManager.GetString("Aurora_Message_ConfigurationSaveError_Stacktrace", Culture);
        internal static string Aurora_Message_ConfigurationSuccessfullyLoaded => ResourceManager.GetString("Aurora_Message_ConfigurationSuccessfullyLoaded", Culture);
        internal static string Aurora_Message_ConfigurationSuccessfullyLoaded_Exception => ResourceManager.GetString("Aurora_Message_ConfigurationSuccessfullyLoaded_Exception", Culture);
        internal static string Aurora_Message_ConfigurationSuccessfullySaved => ResourceManager.GetString("Aurora_Message_ConfigurationSuccessfullySaved", Culture);
        internal static string Aurora_Message_NewConfigurationCreateSafetyBackup => ResourceManager.GetString("Aurora_Message_NewConfigurationCreateSafetyBackup", Culture);
        internal static string Miscellaneous_Confirmation => ResourceManager.GetString("Miscellaneous_Confirmation", Culture);
        internal static string SafeMode => ResourceManager.GetString("SafeMode", Culture);
        internal static string SettingsTab_Message_AutoSavegameDeletion => ResourceManager.GetString("SettingsTab_Message_AutoSavegameDeletion", Culture);
        internal static string SettingsTab_Message_AutostartCreate => ResourceManager.GetString("SettingsTab_Message_AutostartCreate", Culture);
        internal static string SettingsTab_Message_AutostartError => ResourceManager.GetString("SettingsTab_Message_AutostartError", Culture);
        internal static string SettingsTab_Message_ConfigurationFileNotFound => ResourceManager.GetString("SettingsTab_Message_ConfigurationFileNotFound", Culture);
        internal static string SettingsTab_Message_ConfigurationFileNotFound_Title => ResourceManager.GetString("SettingsTab_Message_ConfigurationFileNotFound_Title", Culture);
        internal static string SettingsTab_Message_VolumeMuted => ResourceManager.GetString("SettingsTab_Message_VolumeMuted", Culture);
        internal static string SettingsTab_Message_VolumeTest => ResourceManager.GetString("SettingsTab_Message_VolumeTest", Culture);
        internal static string submitNewGameWindow_InvalidProcessName => ResourceManager.GetString("submitNewGameWindow_InvalidProcessName", Culture);
        internal static string submitNewGameWindow_InvalidProcessName_NewLineCharacter => ResourceManager.GetString("submitNewGameWindow_InvalidProcessName_NewLineCharacter", Culture);
        internal static string submitNewGameWindow_SubmissionFailed => ResourceManager.GetString("submitNewGameWindow_SubmissionFailed", Culture);
        internal static string submitNewGameWindow_SubmissionSucceeded => ResourceManager.GetString("submitNewGameWindow_SubmissionSucceeded", Culture);
    }
}
