using System.Collections.Generic;
using BrideLor.ViewModels.Dashboard;

namespace BrideLor.Helpers
{
    /// <summary>
    /// Keeps screen state for the session, keyed by client id, so switching between employers
    /// restores each one's punch clock. Cleared on logout.
    /// </summary>
    public class StateHelper
    {
        static readonly StateHelper _instance = new StateHelper();

        readonly object _lock = new object();
        readonly Dictionary<int, PunchclockContentState> _punchclockStates = new Dictionary<int, PunchclockContentState>();

        public static StateHelper Instance => _instance;

        StateHelper()
        {
        }

        public bool TryGetPunchclockState(int clientId, out PunchclockContentState state)
        {
            lock (_lock)
            {
                return _punchclockStates.TryGetValue(clientId, out state);
            }
        }

        public void SetPunchclockState(int clientId, PunchclockContentState state)
        {
            lock (_lock)
            {
                _punchclockStates[clientId] = state;
            }
        }

        public void ClearData()
        {
            lock (_lock)
            {
                _punchclockStates.Clear();
            }
        }
    }
}
