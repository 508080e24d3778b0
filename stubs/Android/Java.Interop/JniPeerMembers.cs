// Stand-in for Java.Interop's JniPeerMembers: the member lookups and calls of one Java class. No Java runs here,
// so every call returns its default (a null reference, 0, false) and constructors create no Java object.
using System;

namespace Java.Interop
{
  // The argument block of a JNI call. The binding passes a stackalloc'ed JniArgumentValue* or, for no arguments, null
  // (also from methods not marked unsafe), so the calls below take this class, which a pointer converts to.
  public sealed unsafe class JniArguments
  {
    JniArguments(JniArgumentValue* values)
    {
      Values = values;
    }

    public JniArgumentValue* Values { get; }

    public static implicit operator JniArguments(JniArgumentValue* values) => values == null ? null : new JniArguments(values);
  }

  public class JniType
  {
    /// <summary>
    /// No lookup happens here, so any name is accepted; Java.Interop's JniType constructor finds
    /// the Java class by name and fails on an unknown one.
    /// </summary>
    public JniType(string name)
    {
      Name = name;
    }

    public string Name { get; }

    /// <summary>
    /// Always an invalid, zero reference here, whereas Java.Interop's JniType holds a reference to
    /// the Java class it found.
    /// </summary>
    public JniObjectReference PeerReference => default;
  }

  public class JniPeerMembers
  {
    public JniPeerMembers(string jniPeerTypeName, Type managedPeerType)
    {
      JniPeerTypeName = jniPeerTypeName;
      ManagedPeerType = managedPeerType;
      JniPeerType = new JniType(jniPeerTypeName);
      InstanceMethods = new JniInstanceMethods(this);
      StaticMethods = new JniStaticMethods(this);
      InstanceFields = new JniInstanceFields(this);
      StaticFields = new JniStaticFields(this);
    }

    public string JniPeerTypeName { get; }

    public Type ManagedPeerType { get; }

    public JniType JniPeerType { get; }

    public JniInstanceMethods InstanceMethods { get; }

    public JniStaticMethods StaticMethods { get; }

    public JniInstanceFields InstanceFields { get; }

    public JniStaticFields StaticFields { get; }

    public sealed unsafe class JniInstanceMethods
    {
      internal JniInstanceMethods(JniPeerMembers members)
      {
        Members = members;
      }

      public JniPeerMembers Members { get; }

      public JniObjectReference StartCreateInstance(string constructorSignature, Type declaringType, JniArguments parameters) => default;

      public void FinishCreateInstance(string constructorSignature, IJavaPeerable self, JniArguments parameters)
      {
      }

      public JniObjectReference InvokeAbstractObjectMethod(string encodedMember, IJavaPeerable self, JniArguments parameters) => default;

      public void InvokeAbstractVoidMethod(string encodedMember, IJavaPeerable self, JniArguments parameters)
      {
      }

      public bool InvokeAbstractBooleanMethod(string encodedMember, IJavaPeerable self, JniArguments parameters) => false;

      public int InvokeAbstractInt32Method(string encodedMember, IJavaPeerable self, JniArguments parameters) => 0;

      public long InvokeAbstractInt64Method(string encodedMember, IJavaPeerable self, JniArguments parameters) => 0;

      public float InvokeAbstractSingleMethod(string encodedMember, IJavaPeerable self, JniArguments parameters) => 0;

      public double InvokeAbstractDoubleMethod(string encodedMember, IJavaPeerable self, JniArguments parameters) => 0;

      public JniObjectReference InvokeVirtualObjectMethod(string encodedMember, IJavaPeerable self, JniArguments parameters) => default;

      public void InvokeVirtualVoidMethod(string encodedMember, IJavaPeerable self, JniArguments parameters)
      {
      }

      public bool InvokeVirtualBooleanMethod(string encodedMember, IJavaPeerable self, JniArguments parameters) => false;

      public int InvokeVirtualInt32Method(string encodedMember, IJavaPeerable self, JniArguments parameters) => 0;

      public long InvokeVirtualInt64Method(string encodedMember, IJavaPeerable self, JniArguments parameters) => 0;

      public float InvokeVirtualSingleMethod(string encodedMember, IJavaPeerable self, JniArguments parameters) => 0;

      public double InvokeVirtualDoubleMethod(string encodedMember, IJavaPeerable self, JniArguments parameters) => 0;

      public JniObjectReference InvokeNonvirtualObjectMethod(string encodedMember, IJavaPeerable self, JniArguments parameters) => default;

      public void InvokeNonvirtualVoidMethod(string encodedMember, IJavaPeerable self, JniArguments parameters)
      {
      }

      public bool InvokeNonvirtualBooleanMethod(string encodedMember, IJavaPeerable self, JniArguments parameters) => false;

      public int InvokeNonvirtualInt32Method(string encodedMember, IJavaPeerable self, JniArguments parameters) => 0;

      public long InvokeNonvirtualInt64Method(string encodedMember, IJavaPeerable self, JniArguments parameters) => 0;

      public float InvokeNonvirtualSingleMethod(string encodedMember, IJavaPeerable self, JniArguments parameters) => 0;

      public double InvokeNonvirtualDoubleMethod(string encodedMember, IJavaPeerable self, JniArguments parameters) => 0;
    }

    public sealed unsafe class JniStaticMethods
    {
      internal JniStaticMethods(JniPeerMembers members)
      {
      }

      public JniObjectReference InvokeObjectMethod(string encodedMember, JniArguments parameters) => default;

      public void InvokeVoidMethod(string encodedMember, JniArguments parameters)
      {
      }

      public bool InvokeBooleanMethod(string encodedMember, JniArguments parameters) => false;

      public int InvokeInt32Method(string encodedMember, JniArguments parameters) => 0;

      public long InvokeInt64Method(string encodedMember, JniArguments parameters) => 0;

      public float InvokeSingleMethod(string encodedMember, JniArguments parameters) => 0;

      public double InvokeDoubleMethod(string encodedMember, JniArguments parameters) => 0;
    }

    public sealed class JniInstanceFields
    {
      internal JniInstanceFields(JniPeerMembers members)
      {
      }

      public JniObjectReference GetObjectValue(string encodedMember, IJavaPeerable self) => default;

      public bool GetBooleanValue(string encodedMember, IJavaPeerable self) => false;

      public int GetInt32Value(string encodedMember, IJavaPeerable self) => 0;

      public long GetInt64Value(string encodedMember, IJavaPeerable self) => 0;

      public float GetSingleValue(string encodedMember, IJavaPeerable self) => 0;

      public void SetValue(string encodedMember, IJavaPeerable self, JniObjectReference value)
      {
      }

      public void SetValue(string encodedMember, IJavaPeerable self, bool value)
      {
      }

      public void SetValue(string encodedMember, IJavaPeerable self, int value)
      {
      }

      public void SetValue(string encodedMember, IJavaPeerable self, long value)
      {
      }

      public void SetValue(string encodedMember, IJavaPeerable self, float value)
      {
      }
    }

    public sealed class JniStaticFields
    {
      internal JniStaticFields(JniPeerMembers members)
      {
      }

      public JniObjectReference GetObjectValue(string encodedMember) => default;

      public bool GetBooleanValue(string encodedMember) => false;

      public int GetInt32Value(string encodedMember) => 0;

      public long GetInt64Value(string encodedMember) => 0;
    }
  }
}
