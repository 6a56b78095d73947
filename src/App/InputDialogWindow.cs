/*
 * The input dialog's window, the type of InputDialogViewModel.Owner. Nothing in the program opens an
 * input dialog, so it has no view and no members.
 */
namespace App
{
    public sealed class InputDialogWindow : AppWindowBase
    {
    }
}
