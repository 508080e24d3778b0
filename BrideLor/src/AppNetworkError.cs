/*
 * An exception that passes itself to Logger.ReportException in each of its three constructors, so
 * it is reported on creation, even if never thrown.
 */
using System;

namespace BrideLor
{
    public class AppNetworkError : Exception
    {
        public AppNetworkError()
        {
            Logger.ReportException(this);
        }

        public AppNetworkError(string message) : base(message)
        {
            Logger.ReportException(this);
        }

        public AppNetworkError(string message, Exception inner) : base(message, inner)
        {
            // The base constructor has already set the message and inner exception when this call
            // runs.
            Logger.ReportException(this);
        }
    }
}
