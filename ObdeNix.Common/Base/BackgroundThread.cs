using System.Threading;

namespace ObdeNix.Common.Base
{
    /// <summary>
    /// A thread that does not keep the program alive.
    /// </summary>
    public class BackgroundThread
    {
        private readonly Thread _thread;

        public BackgroundThread(ThreadStart start)
        {
            _thread = new Thread(start) { IsBackground = true };
        }

        public void Start()
        {
            _thread.Start();
        }
    }
}
