/*
 * Opening an op file from the trainer page: pre lets the user pick one, prc reads it, prb sets
 * whether it counts as changed, and prl lifts an old version by one step.
 */
using System.Threading.Tasks;
using DuckGame;
using DuckGame.ALT.OpFileLib;

namespace App
{
    public sealed partial class GameLauncher
    {
        /// <summary>The file the user picks; null when the dialog is cancelled.</summary>
        public static Task<OpChoice?> pre()
        {
            var dialog = new Microsoft.Win32.OpenFileDialog();
            OpChoice? choice = dialog.ShowDialog() == true ? new OpChoice { ep = dialog.FileName } : null;
            return Task.FromResult(choice);
        }

        /// <summary>Reads the picked file into OpFile.Instance; true when it cannot be read.</summary>
        public static bool prc(OpChoice choice)
        {
            try
            {
                OpFile.Instance = OpFile.Load(choice.ep);
            }
            catch (System.IO.IOException ex)
            {
                Logger.LogWarning(ex.Message);
                OpFile.Instance = null;
            }
            return OpFile.Instance == null;
        }

        public static void prb(bool modified)
        {
            OpFile.Instance.Modified = modified;
        }

        /// <summary>Lifts OpFile.Instance by one version; false when it has no further step.</summary>
        public static Task<bool> prl()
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
