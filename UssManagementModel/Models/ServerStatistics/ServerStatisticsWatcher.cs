/*
 * Runs registered callbacks on a fixed five-second timer so statistics can refresh periodically or
 * on demand. Callers register actions with Subscribe and then call StartWatchStatistics. Each
 * tick, or a call to UpdateImmediately, runs every non-null action in registration order, each on
 * a thread-pool thread, waiting for one to finish before starting the next.
 */
using System;
using System.Windows.Threading;
using System.Collections.Generic;
using System.Threading.Tasks;

namespace UssManagement.Models
{
    public class ServerStatisticsWatcher
    {
        private readonly DispatcherTimer _watchStatisticsTimer;
        private const int UpdateIntervalSeconds = 5;
        private readonly List<Action> _subscriberTriggerActions;


        public ServerStatisticsWatcher()
        {
            _subscriberTriggerActions = new List<Action>();
            // DispatcherTimer binds to the dispatcher of the thread that constructs this object,
            // so Tick is raised on that thread.
            _watchStatisticsTimer = new DispatcherTimer();
            _watchStatisticsTimer.Tick += UpdateStatisticsHandler;
            _watchStatisticsTimer.Interval = new TimeSpan(0, 0, UpdateIntervalSeconds);

        }

        public void StartWatchStatistics()
        {
            InteropCommandService.LogStack();
            _watchStatisticsTimer.Start();
        }

        public void StopWatchStatistics()
        {
            InteropCommandService.LogStack();
            _watchStatisticsTimer.Stop();
        }

        public void Subscribe(Action triggerAction)
        {
            InteropCommandService.LogStack();
            _subscriberTriggerActions.Add(triggerAction);
        }

        public async void UpdateImmediately()
        {
            InteropCommandService.LogStack();
            await UpdateStatistics();
        }

        private async Task UpdateStatistics()
        {
            InteropCommandService.LogStack();
            foreach (Action action in _subscriberTriggerActions)
            {
                if (action != null)
                {
                    await Task.Run(() => action());
                }
            }
        }

        /// <summary>
        /// The handler hands control back to the timer at the first await, so the timer keeps
        /// ticking and a slow round can overlap the next one.
        /// </summary>
        private async void UpdateStatisticsHandler(object sender, EventArgs args)
        {
            InteropCommandService.LogStack();
            await UpdateStatistics();
        }
    }
}
