/*
 * The buttons a dialog shows for a set of choices, in the order they stand: OK, Yes, No, Cancel.
 */
using System;

public static class DialogChoiceButtons
{
    private static readonly DialogChoice[] order = { DialogChoice.Ok, DialogChoice.Yes, DialogChoice.No, DialogChoice.Cancel };

    public static DialogChoice[] InOrder(DialogChoice choices)
    {
        return Array.FindAll(order, choice => (choices & choice) != 0);
    }
}
