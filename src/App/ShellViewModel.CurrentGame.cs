namespace App
{
    /// <summary>The main view model's game part: the trainer of the game being played.</summary>
    public sealed partial class ShellViewModel
    {
        /// <summary>The trainer opened last, with the cheats of the current game; null before any.</summary>
        public TrainerViewModel CurrentGame => ActiveTrainer;
    }
}
