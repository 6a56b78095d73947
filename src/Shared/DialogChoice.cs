/*
 * The buttons a dialog offers and the one that closed it; DialogButtons (and an obfuscated name)
 * stand for the same set elsewhere in the program.
 */
using System;

[Flags]
public enum DialogChoice
{
    Ok = 1,
    Yes = 2,
    No = 4,
    Cancel = 8
}

/// <summary>
/// A dialog's content: the host assigns CloseAction, the content sets Result and calls it.
/// Also named IDialogResult, IResultSource and (in HandyControl) IDialogResultable.
/// </summary>
public interface IDialog<T>
{
    T Result { get; set; }

    Action CloseAction { get; set; }
}
