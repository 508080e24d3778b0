// Stand-in for Java.Interop's attributes ([Export], [JavaTypeParameters]): they only mark members here.
using System;

namespace Java.Interop
{
  [AttributeUsage(AttributeTargets.Method | AttributeTargets.Constructor | AttributeTargets.Property, AllowMultiple = false)]
  public sealed class ExportAttribute : Attribute
  {
    public ExportAttribute()
    {
    }

    public ExportAttribute(string name)
    {
      Name = name;
    }

    public string Name { get; }
  }

  [AttributeUsage(AttributeTargets.Class | AttributeTargets.Interface | AttributeTargets.Method, AllowMultiple = false)]
  public sealed class JavaTypeParametersAttribute : Attribute
  {
    public JavaTypeParametersAttribute(string[] typeParameters)
    {
      TypeParameters = typeParameters;
    }

    public string[] TypeParameters { get; }
  }
}
