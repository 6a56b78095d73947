/*
 * The dialog that requests a new option for a trainer, backed by a TrainerRequestViewModel that
 * offers every store but the pickers' "choose" entry; closing it removes it from the dialog host
 * that GameLauncher.ShowWindow put it in.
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
            DataContext = new TrainerRequestViewModel { Distributions = distributions, CloseAction = () => (Parent as GameLauncher)?.Close() };
            InitializeComponent();
        }
    }
}
