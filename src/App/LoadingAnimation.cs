/*
 * A busy indicator: a progress bar that runs without end.
 */
using System.Windows.Controls;

namespace App
{
    public class LoadingAnimation : ProgressBar
    {
        public LoadingAnimation()
        {
            IsIndeterminate = true;
        }
    }
}
