// Stand-in for Mono.Android's [Register]: names the Java class, method or field a binding member stands for.
using System;

namespace Android.Runtime
{
  [AttributeUsage(AttributeTargets.Class | AttributeTargets.Constructor | AttributeTargets.Field | AttributeTargets.Interface | AttributeTargets.Method | AttributeTargets.Property | AttributeTargets.Struct)]
  public sealed class RegisterAttribute : Attribute
  {
    public RegisterAttribute(string name)
    {
      Name = name;
    }

    public RegisterAttribute(string name, string signature, string connector)
    {
      Name = name;
      Signature = signature;
      Connector = connector;
    }

    public string Name { get; }

    public string Signature { get; set; }

    public string Connector { get; set; }

    public bool DoNotGenerateAcw { get; set; }

    public int ApiSince { get; set; }
  }

  [AttributeUsage(AttributeTargets.Parameter | AttributeTargets.ReturnValue)]
  public sealed class GeneratedEnumAttribute : Attribute
  {
  }

  [AttributeUsage(AttributeTargets.All)]
  public sealed class PreserveAttribute : Attribute
  {
    public bool AllMembers;

    public bool Conditional;
  }
}
