using System;
using System.Collections.Concurrent;
using System.Threading;
using System.Threading.Tasks;

namespace Program.Tests.MediaManager
{
    /// <summary>
    /// The one STA thread on which the tests open the MediaManager's windows, one after the other. Mono's WinForms posts
    /// every BackgroundWorker completion to the first thread that had a window, so a window opened on a later thread would
    /// never hear its workers finish.
    /// </summary>
    internal static class WindowThread
    {
        private static readonly BlockingCollection<Action> _work = new BlockingCollection<Action>();

        static WindowThread()
        {
            Thread thread = new Thread(() =>
            {
                foreach (Action action in _work.GetConsumingEnumerable())
                {
                    action();
                }
            });
            thread.IsBackground = true;
            thread.SetApartmentState(ApartmentState.STA);
            thread.Start();
        }

        /// <summary>Runs the action on the thread; the task ends when it returns.</summary>
        public static Task Run(Action action)
        {
            TaskCompletionSource<bool> done = new TaskCompletionSource<bool>();
            _work.Add(() =>
            {
                try
                {
                    action();
                    done.SetResult(true);
                }
                catch (Exception ex)
                {
                    done.SetException(ex);
                }
            });
            return done.Task;
        }
    }
}
