/*
 * The controller button being changed in the settings: the stored one (BackupResult) and the one
 * chosen (Result).
 */
using System;

namespace App
{
    public sealed class KeyBindingViewModel : IDialog<ControllerButton>
    {
        public ControllerButton Result { get; set; }

        public ControllerButton BackupResult { get; set; }

        public Action CloseAction { get; set; }
    }
}
