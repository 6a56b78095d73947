/*
 * The dialog that requests a new option for a trainer, backed by a TrainerRequestViewModel that
 * offers every store but the pickers' "choose" entry; the request is for the game of the trainer
 * opened last (the shell's CurrentGame), whose trainer the user has tested. Closing it removes it
 * from the dialog host that GameLauncher.ShowWindow put it in.
 */
using System;
using System.Collections.Generic;
using System.Windows.Controls;

namespace App
{
    public sealed partial class TrainerOptionView : UserControl
    {
        public TrainerOptionView()
        {
            var distributions = new List<DistributionPlatform>(Enum.GetValues<DistributionPlatform>());
            distributions.Remove(DistributionPlatform.ChChoice);
            DataContext = new TrainerRequestViewModel { targetId = ActiveViewLocator.GetViewDataContext()?.CurrentGame?.Context.Seed ?? 0, Distributions = distributions, CloseAction = () => (Parent as GameLauncher)?.Close() };
            InitializeComponent();
        }
    }
}
