// Stand-in for Java.Security's KeyStore and key types: the "AndroidKeyStore" keeps the app's secret keys in memory for the process.
using System;
using System.Collections.Generic;

namespace Java.Security
{
  public interface IKey : Android.Runtime.IJavaObject
  {
    string Algorithm { get; }

    byte[] GetEncoded();
  }

  public class GeneralSecurityException : Java.Lang.Exception
  {
    public GeneralSecurityException(string message) : base(message)
    {
    }
  }

  public class KeyStoreException : GeneralSecurityException
  {
    public KeyStoreException(string message) : base(message)
    {
    }
  }

  public class UnrecoverableKeyException : GeneralSecurityException
  {
    public UnrecoverableKeyException(string message) : base(message)
    {
    }
  }

  public class InvalidKeyException : GeneralSecurityException
  {
    public InvalidKeyException(string message) : base(message)
    {
    }
  }

  public class NoSuchAlgorithmException : GeneralSecurityException
  {
    public NoSuchAlgorithmException(string message) : base(message)
    {
    }
  }

  public class KeyStore : Java.Lang.Object
  {
    internal const string AndroidKeyStore = "AndroidKeyStore";
    /// <summary>
    /// Every KeyStore instance shares this table, and KeyGenerator adds keys to it.
    /// </summary>
    internal static readonly Dictionary<string, IKey> AndroidKeys = new Dictionary<string, IKey>();

    bool loaded;

    KeyStore()
    {
    }

    public static KeyStore GetInstance(string type)
    {
      // Only the Android key store type exists here; Java also offers other types, such as PKCS12,
      // which this rejects.
      if (type != AndroidKeyStore)
        throw new KeyStoreException(type + " not found");
      return new KeyStore();
    }

    public void Load(ILoadStoreParameter param) => loaded = true;

    public bool IsKeyEntry(string alias)
    {
      CheckLoaded();
      lock (AndroidKeys)
        return AndroidKeys.ContainsKey(alias);
    }

    public IKey GetKey(string alias, char[] password)
    {
      CheckLoaded();
      lock (AndroidKeys)
        return AndroidKeys.TryGetValue(alias, out var key) ? key : null;
    }

    public void DeleteEntry(string alias)
    {
      CheckLoaded();
      lock (AndroidKeys)
        AndroidKeys.Remove(alias);
    }

    void CheckLoaded()
    {
      if (!loaded)
        throw new KeyStoreException("KeyStore not initialized");
    }

    public interface ILoadStoreParameter : Android.Runtime.IJavaObject
    {
    }
  }
}

namespace Java.Security.Spec
{
  public interface IAlgorithmParameterSpec : Android.Runtime.IJavaObject
  {
  }
}
