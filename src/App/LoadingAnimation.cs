/*
 * The loading spinner of the about page: an indeterminate progress bar, as the shell's own
 * loading indicator is.
 */
using System.Windows.Controls;

namespace App
{
    public sealed class LoadingAnimation : ProgressBar
    {
        public LoadingAnimation()
        {
            IsIndeterminate = true;
        }
    }
}
