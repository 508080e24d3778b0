// Stand-in for Mono.Android's Java.Interop.TypeManager: the JNI-name to managed-type tables of bindings.
using System;
using System.Collections.Generic;

namespace Java.Interop
{
  public static class TypeManager
  {
    static readonly List<KeyValuePair<string, Converter<string, Type>>> lookups = new List<KeyValuePair<string, Converter<string, Type>>>();

    public static void RegisterPackages(string[] packages, Converter<string, Type>[] lookups)
    {
      // Entries beyond the shorter array are dropped without error, and the pairs are only stored:
      // nothing here resolves types through them.
      for (int i = 0; i < packages.Length && i < lookups.Length; i++)
        TypeManager.lookups.Add(new KeyValuePair<string, Converter<string, Type>>(packages[i], lookups[i]));
    }

    // Finds "javaType:Managed.Name/Nested" in the table and answers "Managed.Name+Nested".
    public static string LookupTypeMapping(string[] mappings, string javaType)
    {
      if (mappings == null)
        return null;
      foreach (var mapping in mappings)
      {
        int colon = mapping.IndexOf(':');
        if (colon > 0 && string.CompareOrdinal(mapping, 0, javaType, 0, Math.Max(colon, javaType.Length)) == 0 && javaType.Length == colon)
          return mapping.Substring(colon + 1).Replace('/', '+');
      }
      return null;
    }
  }
}
