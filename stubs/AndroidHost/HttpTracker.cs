// The start program's view of the network: counts the HTTP calls in flight, so a command waits for the app's API calls.
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.Threading;

namespace AndroidHost
{
  static class HttpTracker
  {
    static int running;
    static IDisposable subscription;

    public static int Running => Volatile.Read(ref running);

    public static void Start()
    {
      if (subscription == null)
        subscription = DiagnosticListener.AllListeners.Subscribe(new Observer<DiagnosticListener>(listener => {
          if (listener.Name == "HttpHandlerDiagnosticListener")
            listener.Subscribe(new Observer<KeyValuePair<string, object>>(e => {
              if (e.Key == "System.Net.Http.Request")
                Interlocked.Increment(ref running);
              else if (e.Key == "System.Net.Http.Response")
                Interlocked.Decrement(ref running);
            }));
        }));
    }

    class Observer<T> : IObserver<T>
    {
      readonly Action<T> next;

      public Observer(Action<T> next)
      {
        this.next = next;
      }

      public void OnCompleted()
      {
      }

      public void OnError(Exception error)
      {
      }

      public void OnNext(T value) => next(value);
    }
  }
}
