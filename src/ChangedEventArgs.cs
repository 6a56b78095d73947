/*
 * Carried by ItemProvider2's change notification when the list of items (HID devices) has changed.
 * It holds no data: a handler queries the provider again for the current list.
 */
using System;

public class ChangedEventArgs : EventArgs
{
}
