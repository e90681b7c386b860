// Part of the stand-in tablet: its main (UI) thread, one thread that runs queued work in order,
// with a SynchronizationContext so awaits in UI code come back to it, as on Android's main looper.
using System;
using System.Collections.Concurrent;
using System.Threading;
using System.Threading.Tasks;

namespace Tablet
{
    public static class UiThread
    {
        static readonly BlockingCollection<Action> queue = new BlockingCollection<Action>();
        static readonly Thread thread = Start();

        // Exceptions that no code on the main thread caught (a device would crash on them); each is
        // also written to standard error.
        public static readonly ConcurrentQueue<Exception> Errors = new ConcurrentQueue<Exception>();

        public static bool IsCurrent => Thread.CurrentThread == thread;

        public static void Post(Action action)
        {
            queue.Add(action);
        }

        public static void Invoke(Action action)
        {
            Invoke(() =>
            {
                action();
                return true;
            });
        }

        // Runs the function on the main thread and waits for its result (its exception is thrown here).
        public static T Invoke<T>(Func<T> function)
        {
            if (IsCurrent)
            {
                return function();
            }
            var done = new TaskCompletionSource<T>(TaskCreationOptions.RunContinuationsAsynchronously);
            Post(() =>
            {
                try
                {
                    done.SetResult(function());
                }
                catch (Exception e)
                {
                    done.SetException(e);
                }
            });
            return done.Task.GetAwaiter().GetResult();
        }

        public static Task InvokeAsync(Func<Task> function)
        {
            return InvokeAsync(async () =>
            {
                await function();
                return true;
            });
        }

        // Starts the asynchronous function on the main thread; the task ends when it does.
        public static Task<T> InvokeAsync<T>(Func<Task<T>> function)
        {
            var done = new TaskCompletionSource<T>(TaskCreationOptions.RunContinuationsAsynchronously);
            Post(async () =>
            {
                try
                {
                    done.SetResult(await function());
                }
                catch (Exception e)
                {
                    done.SetException(e);
                }
            });
            return done.Task;
        }

        static Thread Start()
        {
            var main = new Thread(Run) { IsBackground = true, Name = "main" };
            main.Start();
            return main;
        }

        static void Run()
        {
            SynchronizationContext.SetSynchronizationContext(new MainContext());
            foreach (Action action in queue.GetConsumingEnumerable())
            {
                try
                {
                    action();
                }
                catch (Exception e)
                {
                    Errors.Enqueue(e);
                    Console.Error.WriteLine("Unhandled exception on the main thread: " + e);
                }
            }
        }

        class MainContext : SynchronizationContext
        {
            public override void Post(SendOrPostCallback d, object state)
            {
                UiThread.Post(() => d(state));
            }

            public override void Send(SendOrPostCallback d, object state)
            {
                Invoke(() => d(state));
            }

            public override SynchronizationContext CreateCopy()
            {
                return this;
            }
        }
    }
}
