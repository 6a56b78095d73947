/*
 * The name the App.Controls windows use for the program's window base, AppWindowBase.
 */
namespace App.Controls
{
    public class TransparentWindowBase : AppWindowBase
    {
    }
}
