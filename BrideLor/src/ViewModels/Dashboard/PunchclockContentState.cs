/*
 * A plain settable snapshot of punch clock state: the client, whether punching is allowed, the
 * latest punch time and the recent punches.
 */
using System;
using System.Collections.Generic;
using BrideLor.ViewModels.Time;

namespace BrideLor.ViewModels.Dashboard
{
    public class PunchclockContentState
    {
        public int ClientId { get; set; }
        public bool CanPunch { get; set; }
        public DateTime RecentPunchDateTime { get; set; }
        public List<PunchViewModel> RecentPunches { get; set; }
    }
}
