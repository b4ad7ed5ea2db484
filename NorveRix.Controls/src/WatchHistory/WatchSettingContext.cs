/*
 * Holds the editable watch target for the current date and tracks whether the user has changed it,
 * so the save and cancel buttons can be enabled. The constructor starts a load that fetches the
 * target from the assistant and copies its values into a separate original model. Only after that
 * load does it subscribe to the assistant's change event, and each such event reloads the target.
 * Edits on the target raise property or target events, which recompute the button flags by
 * comparing against the copy and the per-day change markers. RevertSettings copies the original
 * values back, SaveChangesAsync sends the target and takes a new copy, and DisposeAsync detaches
 * every handler.
 */
using System;
using System.ComponentModel;
using System.Diagnostics.CodeAnalysis;
using System.Runtime.CompilerServices;
using System.Threading.Tasks;
using NorveRix.Management.Interfaces.Assistants;
using NorveRix.Models.DisplayModels;
using VaraniumSharp.Attributes;

namespace NorveRix.Controls.WatchHistory
{
    [ExcludeFromCodeCoverage]
    [AutomaticContainerRegistration(typeof(WatchSettingContext))]
    public sealed partial class WatchSettingContext : INotifyPropertyChanged, IAsyncDisposable
    {
        private readonly IWatchTargetAssistant _watchTargetAssistant;
        /// <summary>
        /// Copy of the last loaded or saved values, which is compared against WatchTarget to detect
        /// pending edits and copied back by RevertSettings.
        /// </summary>
        private readonly WatchTargetDisplayModel _originalModel = new();

        public WatchSettingContext(IWatchTargetAssistant watchTargetAssistant)
        {
            _watchTargetAssistant = watchTargetAssistant;
            // The returned task is not awaited, so the constructor returns before WatchTarget is
            // set, and it stays null until the load finishes.
            LoadAndHookUpChangeDetectionAsync();
        }

        public event PropertyChangedEventHandler? PropertyChanged;

        public bool EnableCancelButton { get; private set; }

        public bool EnableDailyDuration { get; private set; }

        public bool EnableSaveButton { get; private set; }

        public bool EnableSingleDuration { get; private set; }

        public WatchTargetDisplayModel? WatchTarget { get; private set; }

        private async Task LoadAndHookUpChangeDetectionAsync()
        {
            await LoadWatchTargetAsync().ConfigureAwait(false);
            // Subscribing only after the first load means the assistant's change event cannot
            // start a reload while that first load is still running.
            _watchTargetAssistant.WatchTargetChanged += WatchTargetAssistantOnWatchTargetChanged;
        }

        private async Task LoadWatchTargetAsync()
        {
            // Handlers are removed from the old instance before it is replaced, so a replaced
            // target no longer drives the button flags.
            if (WatchTarget is not null)
            {
                WatchTarget.PropertyChanged -= WatchTargetOnPropertyChanged;
                WatchTarget.TargetChanged -= WatchTargetOnTargetChanged;
            }

            var target = await _watchTargetAssistant.GetTargetForDateAsync(DateTime.Now).ConfigureAwait(false);
            WatchTarget = target;
            // The copy is refreshed on every load, so freshly fetched values are treated as
            // unchanged.
            _originalModel.UpdateModel(WatchTarget);

            // The two duration modes exclude each other: a single target enables only the single
            // duration, otherwise only the daily durations.
            EnableSingleDuration = WatchTarget.UseSingleTarget;
            EnableDailyDuration = !WatchTarget.UseSingleTarget;
            WatchTarget.PropertyChanged += WatchTargetOnPropertyChanged;
            WatchTarget.TargetChanged += WatchTargetOnTargetChanged;
        }

        private async void WatchTargetAssistantOnWatchTargetChanged(object? sender, EventArgs e)
        {
            await LoadWatchTargetAsync().ConfigureAwait(false);
        }

        private void WatchTargetOnPropertyChanged(object? sender, System.ComponentModel.PropertyChangedEventArgs e)
        {
            // Only a mode switch changes which duration is enabled, but every property change
            // rechecks the buttons.
            if (e.PropertyName == nameof(WatchTarget.UseSingleTarget))
            {
                EnableSingleDuration = WatchTarget!.UseSingleTarget;
                EnableDailyDuration = !WatchTarget.UseSingleTarget;
            }

            HandleButtonSettings();
        }

        private void WatchTargetOnTargetChanged(object? sender, EventArgs e)
        {
            HandleButtonSettings();
        }

        private void HandleButtonSettings()
        {
            // Checks run in order, and most of them stop at the first difference. If WatchTarget
            // is null, the lifted comparison of null with a bool is true, so both buttons are
            // enabled. Example: switching from single to daily returns here without looking at any
            // durations.
            if (WatchTarget?.UseSingleTarget != _originalModel.UseSingleTarget)
            {
                EnableSaveButton = true;
                EnableCancelButton = true;
                return;
            }

            if (WatchTarget.SingleDurationInSeconds != _originalModel.SingleDurationInSeconds)
            {
                EnableSaveButton = true;
                EnableCancelButton = true;
            }
            
            // Per-day entries report their own changes, rather than being compared with the copy.
            if (WatchTarget.EpisodesPerDay.Exists(x => x.HasChanged))
            {
                EnableSaveButton = true;
                EnableCancelButton = true;
                return;
            }

            if (WatchTarget.SingleDurationInSeconds != _originalModel.SingleDurationInSeconds)
            {
                EnableSaveButton = true;
                EnableCancelButton = true;
                return;
            }

            if (WatchTarget.DurationPerDay.Exists(x => x.HasChanged))
            {
                EnableSaveButton = true;
                EnableCancelButton = true;
                return;
            }

            // Reached only when nothing differs, so manually restoring the original values
            // disables both buttons again.
            EnableSaveButton = false;
            EnableCancelButton = false;
        }

        public ValueTask DisposeAsync()
        {
            _watchTargetAssistant.WatchTargetChanged -= WatchTargetAssistantOnWatchTargetChanged;
            if (WatchTarget is not null)
            {
                WatchTarget.PropertyChanged -= WatchTargetOnPropertyChanged;
                WatchTarget.TargetChanged -= WatchTargetOnTargetChanged;
            }

            return ValueTask.CompletedTask;
        }

        public void RevertSettings()
        {
            if (WatchTarget is not null)
            {
                WatchTarget.UseSingleTarget = _originalModel.UseSingleTarget;
                WatchTarget.SingleDurationInSeconds = _originalModel.SingleDurationInSeconds;
                // Both lists are indexed by the episode count, so DurationPerDay must have at
                // least as many entries as EpisodesPerDay.
                for (int counter = 0; counter < WatchTarget.EpisodesPerDay.Count; counter++)
                {
                    WatchTarget.EpisodesPerDay[counter].Reset();
                    WatchTarget.DurationPerDay[counter].Reset();
                }

                // The assignments above can raise handlers that re-enable the buttons, so the
                // buttons are cleared afterwards.
                EnableCancelButton = false;
                EnableSaveButton = false;
            }
        }

        public async Task SaveChangesAsync()
        {
            if (WatchTarget is null)
            {
                return;
            }

            // The copy and the per-day markers are updated only after the assistant's update
            // completes, so if it throws, the edits stay pending.
            await _watchTargetAssistant.UpdateCurrentWatchTargetAsync(WatchTarget).ConfigureAwait(false);
            _originalModel.UpdateModel(WatchTarget);
            for (int counter = 0; counter < WatchTarget.EpisodesPerDay.Count; counter++)
            {
                // Marks each per-day entry's current value as set, after the copy has already been
                // refreshed above.
                WatchTarget.EpisodesPerDay[counter].SetValue();
                WatchTarget.DurationPerDay[counter].SetValue();
            }
            
            
            EnableSaveButton = false;
            EnableCancelButton = false;
        }
    }
}
