/*
 * Busy-indicator control with show and hide methods and an IDisposable-returning variant.
 */
using System;

namespace BrideLor
{
    public interface IActivityIndicator
    {
        void ShowActivityIndicator();
        void HideActivityIndicator();
        IDisposable UseActivityIndicator();
    }
}
