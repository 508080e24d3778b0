// Stand-in for Android's main looper: the queue of work for the UI thread, which the start program drains.
using System;
using System.Collections.Generic;
using System.Threading;

namespace Xamarin.Forms.Platform.Android
{
  public static class MainThread
  {
    static readonly object gate = new object();
    static readonly Queue<Action> queue = new Queue<Action>();
    static readonly List<Exception> errors = new List<Exception>();
    static readonly HashSet<Timer> timers = new HashSet<Timer>();
    static int startingTimers;

    public static SynchronizationContext Context { get; } = new MainThreadSynchronizationContext();

    public static Thread Thread { get; private set; }

    /// <summary>True when nothing is queued and no short timer waits for its first tick.</summary>
    public static bool IsIdle
    {
      get
      {
        lock (gate)
          return queue.Count == 0 && startingTimers == 0;
      }
    }

    public static void Post(Action action)
    {
      lock (gate)
      {
        queue.Enqueue(action);
        Monitor.PulseAll(gate);
      }
    }

    /// <summary>Waits up to the given time for queued work; true if there is some.</summary>
    public static bool WaitForWork(int milliseconds)
    {
      lock (gate)
      {
        if (queue.Count == 0)
          Monitor.Wait(gate, milliseconds);
        return queue.Count > 0;
      }
    }

    /// <summary>Runs the queued work, including what it queues, until the queue is empty; returns how many actions ran.</summary>
    public static int RunPending()
    {
      var count = 0;
      Invoke(() => {
        while (true)
        {
          Action next;
          lock (gate)
          {
            if (queue.Count == 0)
              break;
            next = queue.Dequeue();
          }

          count++;
          try
          {
            next();
          }
          catch (Exception e)
          {
            // On a phone an exception escaping to the looper ends the app; here it is kept for the host to show.
            lock (errors)
              errors.Add(e);
          }
        }
      });
      return count;
    }

    /// <summary>Runs the action now on the calling thread as main-thread work: awaits inside it resume through the queue.</summary>
    public static void Invoke(Action action)
    {
      var previous = SynchronizationContext.Current;
      Thread = Thread.CurrentThread;
      SynchronizationContext.SetSynchronizationContext(Context);
      try
      {
        action();
        ShownPages.Update();
      }
      finally
      {
        SynchronizationContext.SetSynchronizationContext(previous);
      }
    }

    /// <summary>Returns and forgets the exceptions that reached the looper.</summary>
    public static List<Exception> TakeErrors()
    {
      lock (errors)
      {
        var taken = new List<Exception>(errors);
        errors.Clear();
        return taken;
      }
    }

    /// <summary>Calls back after the interval through the queue, again while the callback returns true.</summary>
    public static void StartTimer(TimeSpan interval, Func<bool> callback)
    {
      // A short timer's first tick counts as pending work (a page that waits a second before it moves on).
      var starting = interval <= TimeSpan.FromSeconds(2);
      if (starting)
        Interlocked.Increment(ref startingTimers);

      Timer timer = null;
      timer = new Timer(_ => Post(() => {
        var again = false;
        try
        {
          again = callback();
        }
        finally
        {
          if (starting)
          {
            starting = false;
            Interlocked.Decrement(ref startingTimers);
          }

          if (again)
            timer.Change(interval, Timeout.InfiniteTimeSpan);
          else
            lock (timers)
              timers.Remove(timer);
        }
      }), null, Timeout.Infinite, Timeout.Infinite);
      lock (timers)
        timers.Add(timer);
      timer.Change(interval, Timeout.InfiniteTimeSpan);
    }

    class MainThreadSynchronizationContext : SynchronizationContext
    {
      public override void Post(SendOrPostCallback d, object state)
      {
        MainThread.Post(() => d(state));
      }

      public override void Send(SendOrPostCallback d, object state)
      {
        if (Thread.CurrentThread == MainThread.Thread)
        {
          d(state);
          return;
        }

        using (var done = new ManualResetEventSlim())
        {
          MainThread.Post(() => {
            try
            {
              d(state);
            }
            finally
            {
              done.Set();
            }
          });
          done.Wait();
        }
      }

      public override SynchronizationContext CreateCopy() => this;
    }
  }
}
