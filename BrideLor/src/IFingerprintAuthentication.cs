/*
 * Fingerprint sign-in contract that checks availability, starts or cancels identification, and
 * delivers results through two events, with a method for each event that reports whether a handler
 * is attached.
 */
using System;

namespace BrideLor
{
    public interface IFingerprintAuthentication
    {
        bool TouchAvailable();
        void AuthenticateUser();
        void DeviceAuthenticateUser(object sender);
        void CancelIdentify();
        event EventHandler<FingerprintModel> AuthenticateUserAction;
        event EventHandler<FingerprintModel> DeviceAuthenticateUserAction;
        bool IsAuthenticateUserActionEventHandlerRegistered();
        bool IsDeviceAuthenticateUserActionEventHandlerRegistered();
    }
}
