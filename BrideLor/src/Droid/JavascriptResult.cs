/*
 * Adapts Android's IValueCallback to a Task. The constructor creates a TaskCompletionSource,
 * OnReceiveValue completes it, and JsResult exposes its task for awaiting.
 */
using System;
using System.Threading.Tasks;
using Android.Webkit;
namespace BrideLor.Droid
{
    public class JavascriptResult : Java.Lang.Object, IValueCallback
    {
        TaskCompletionSource<string> source;

        public Task<string> JsResult
        {
            get
            {
                return source.Task;
            }
        }

        public JavascriptResult()
        {
            source = new TaskCompletionSource<string>();
        }

        public void OnReceiveValue(Java.Lang.Object value)
        {
            // A null value completes the task with an empty string. Each instance serves a single
            // callback.
            string result = "";
            if (value != null)
                result = value.ToString();
            source.SetResult(result);
        }
    }
}
