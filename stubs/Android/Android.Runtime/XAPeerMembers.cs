// Stand-in for Mono.Android's XAPeerMembers: the JniPeerMembers of a Xamarin.Android binding class.
using System;
using Java.Interop;

namespace Android.Runtime
{
  public class XAPeerMembers : JniPeerMembers
  {
    public XAPeerMembers(string jniPeerTypeName, Type managedPeerType) : base(jniPeerTypeName, managedPeerType)
    {
    }

    public XAPeerMembers(string jniPeerTypeName, Type managedPeerType, bool isInterface) : base(jniPeerTypeName, managedPeerType)
    {
    }
  }
}
