/*
 * Guards tap handlers against repeated taps through extension methods on ITapLock. An acquire
 * locks the object's TapLockVars and succeeds if it was unlocked. If it was already locked, it
 * succeeds only when a time window has passed since the previous acquire attempt. ReleaseTapLock
 * unlocks, so the next acquire succeeds at once.
 */
using System;
using BrideLor.ViewModels;

namespace BrideLor
{
    public static class TapLockExtensions
    {
        /// <summary>
        /// A single timestamp shared by every ITapLock object and reset in the finally block of
        /// each acquire attempt, whether it succeeds or not.
        /// </summary>
        private static DateTime _lastTappedTime = DateTime.Now;

        public static bool AcquireTapLock(this ITapLock obj)
        {
            try
            {
                var tTaplockvars = obj.TapLockVars;

                if (tTaplockvars.Locked == false)
                {
                    tTaplockvars.Locked = true;
                    obj.TapLockVars = tTaplockvars;

                    if (tTaplockvars.Locked == true)
                    {
                        return true;
                    }
                }

                // Attempts at 0 s (locks), 0.5 s and 1.2 s: the 0.5 s one fails and resets the
                // timestamp, so the 1.2 s one is only 0.7 s later and fails too.
                return _lastTappedTime.AddSeconds(1) < DateTime.Now;
            }
            finally
            {
                _lastTappedTime = DateTime.Now;
            }
        }

        public static bool AcquireTapLock(this ITapLock obj, int duration)
        {
            try
            {
                var tTaplockvars = obj.TapLockVars;

                if (tTaplockvars.Locked == false)
                {
                    tTaplockvars.Locked = true;
                    obj.TapLockVars = tTaplockvars;

                    if (tTaplockvars.Locked == true)
                    {
                        return true;
                    }
                }

                return _lastTappedTime.AddSeconds(duration) < DateTime.Now;
            }
            finally
            {
                _lastTappedTime = DateTime.Now;
            }
        }

		public static void ReleaseTapLock(this ITapLock obj)
		{
            var tTaplockvars = obj.TapLockVars;
            tTaplockvars.Locked = false;
            // The modified value is assigned back through the property, as in the acquire methods.
            obj.TapLockVars = tTaplockvars;
		}
    }
}
