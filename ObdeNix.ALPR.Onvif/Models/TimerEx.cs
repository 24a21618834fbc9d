using System;
using System.Timers;

namespace ObdeNix.ALPR.Onvif.Models
{
    /// <summary>
    /// A timer whose handlers each carry the TimeFire of the call that added them; only the
    /// handler of the latest TimeFire acts.
    /// </summary>
    public class TimerEx : Timer
    {
        public object TimerLock { get; } = new object();

        public DateTime TimeFire { get; set; }

        /// <summary>
        /// Runs the action when timeFire is the latest TimeFire, and then stops the timer; an
        /// earlier handler does nothing.
        /// </summary>
        public void MyElapsedMethod(object sender, ElapsedEventArgs e, DateTime timeFire, object state, Action action)
        {
            lock (TimerLock)
            {
                if (timeFire != TimeFire)
                {
                    return;
                }

                Enabled = false;
            }

            action();
        }
    }
}
