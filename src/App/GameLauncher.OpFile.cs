/*
 * Opening an op file from the trainer page: PickOpFile lets the user pick one, ReadOpFileFailed
 * reads it, SetOpFileModified sets whether it counts as changed, and UpgradeOpFile lifts an old
 * version by one step.
 */
using System.Threading.Tasks;
using DuckGame;
using DuckGame.ALT.OpFileLib;

namespace App
{
    public sealed partial class GameLauncher
    {
        /// <summary>The file the user picks; null when the dialog is cancelled.</summary>
        public static Task<OpChoice?> PickOpFile()
        {
            var dialog = new Microsoft.Win32.OpenFileDialog();
            OpChoice? choice = dialog.ShowDialog() == true ? new OpChoice { Path = dialog.FileName } : null;
            return Task.FromResult(choice);
        }

        /// <summary>Reads the picked file into OpFile.Instance; true when it cannot be read.</summary>
        public static bool ReadOpFileFailed(OpChoice choice)
        {
            try
            {
                OpFile.Instance = OpFile.Load(choice.Path);
            }
            catch (System.IO.IOException ex)
            {
                Logger.LogWarning(ex.Message);
                OpFile.Instance = null;
            }
            return OpFile.Instance == null;
        }

        public static void SetOpFileModified(bool modified)
        {
            OpFile.Instance.Modified = modified;
        }

        /// <summary>Lifts OpFile.Instance by one version; false when it has no further step.</summary>
        public static Task<bool> UpgradeOpFile()
        {
            OpFile next = OpFile.Instance.Upgrade();
            if (next == null)
            {
                return Task.FromResult(false);
            }
            OpFile.Instance = next;
            return Task.FromResult(true);
        }
    }
}
