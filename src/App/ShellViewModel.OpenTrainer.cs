using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;

namespace App
{
	/// <summary>The main view model's trainer part: opening a trainer and its page.</summary>
	public sealed partial class ShellViewModel
	{
		private TrainerViewModel activeTrainer;
		private ScanSession processMonitor;

		/// <summary>The trainer opened last.</summary>
		public TrainerViewModel ActiveTrainer
		{
			get => activeTrainer;
			private set
			{
				// The trainer opened before stops listening to keys, polling and waiting for its game.
				if (activeTrainer != value) activeTrainer?.Shutdown();
				activeTrainer = value;
				OnPropertyChanged();
			}
		}

		/// <summary>The key watch shared by the trainers; started on first use.</summary>
		public ScanSession ProcessMonitor
		{
			get
			{
				if (processMonitor == null)
				{
					processMonitor = new ScanSession();
					processMonitor.Start();
				}
				return processMonitor;
			}
		}

		public RelayCommand SearchForTrainerByIdCommand => new RelayCommand(id => _ = OpenGameAsync(Convert.ToInt32(id)), null);

		public RelayCommand DownloadFavoriteTrainerCommand => new RelayCommand(entry => _ = OpenGameAsync(((TrainerEntry)entry).GameID), null);

		/// <summary>
		/// Opens the trainer page for a game title: the catalogue entry given, else the title's
		/// trainers from the server, kept to the stores given. A bare entry (only its id, as a
		/// command line gives) is looked up among the title's trainers first. Nothing is opened when
		/// no trainer is left; when the user asked for it, that is reported. The opened title is
		/// recorded as recent and its favourite as accessed now.
		/// </summary>
		public async Task StartTrainerAsync(int titleId, GameInfo info, DistributionPlatform[] platforms, bool userStarted)
		{
			List<GameInfo> trainers = info != null && info.Title != null ? new List<GameInfo> { info } : await TrainerServer.GetTrainersAsync(titleId);
			if (info != null && info.Title == null)
			{
				int id = info.ID;
				info = trainers.FirstOrDefault(trainer => trainer.ID == id);
				trainers = info != null ? new List<GameInfo> { info } : trainers;
			}
			if (platforms != null)
			{
				trainers = trainers.Where(trainer => TrainerProfile.GetDistributions(trainer).Intersect(platforms).Any()).ToList();
			}
			if (trainers.Count == 0)
			{
				Logger.LogWarning("No trainer found for title " + titleId);
				if (userStarted)
				{
					ErrorReporter.ShowError("No trainer found for title " + titleId, string.Empty);
				}
				return;
			}

			var profile = new TrainerProfile(titleId > 0 ? titleId : trainers[0].TitleID, trainers);
			var trainer = new TrainerViewModel(profile, info);
			// The game's Steam app id, which the trainer page's Steam info reads.
			trainer.pendingCount = SessionState.AllGamesList.FirstOrDefault(title => title.Titleid == profile.Seed)?.SteamID ?? 0;
			ActiveTrainer = trainer;
			int index = trainer.Trainer == null ? 0 : profile.Trainers.IndexOf(trainer.Trainer);
			Navigate(new TrainerPage2(trainer, index));
			RecordOpened(profile.Seed);
		}

		/// <summary>Opens the title's trainer and activates it.</summary>
		public async Task LaunchTrainerAsync(int titleId, GameInfo info, bool userStarted)
		{
			TrainerViewModel before = ActiveTrainer;
			await StartTrainerAsync(titleId, info, null, userStarted);
			RelayCommand activate = ActiveTrainer?.ActivateTrainerCommand;
			if (ActiveTrainer != before && activate.CanExecute(null))
			{
				// The poll tick's game check first, so a game already running is not launched again.
				ActiveTrainer.OnPollTick(null, EventArgs.Empty);
				activate.Execute(null);
			}
		}
	}
}
