// Stand-in for Android.Security.Keystore: key properties and the spec of a key made in the Android key store.
using System;
using Java.Security.Spec;

namespace Android.Security.Keystore
{
  [Flags]
  public enum KeyStorePurpose
  {
    Encrypt = 1,
    Decrypt = 2,
    Sign = 4,
    Verify = 8,
  }

  public static class KeyProperties
  {
    public const string KeyAlgorithmAes = "AES";
    public const string BlockModeCbc = "CBC";
    public const string EncryptionPaddingPkcs7 = "PKCS7Padding";
    public const string EncryptionPaddingNone = "NoPadding";
  }

  public class KeyPermanentlyInvalidatedException : Java.Security.InvalidKeyException
  {
    public KeyPermanentlyInvalidatedException(string message) : base(message)
    {
    }
  }

  public sealed class KeyGenParameterSpec : Java.Lang.Object, IAlgorithmParameterSpec
  {
    KeyGenParameterSpec()
    {
    }

    public string KeystoreAlias { get; private set; }

    public KeyStorePurpose Purposes { get; private set; }

    public string[] GetBlockModes() => blockModes;

    public string[] GetEncryptionPaddings() => encryptionPaddings;

    public bool IsUserAuthenticationRequired { get; private set; }

    /// <summary>
    /// Reads 256 when never set, where Android's spec reports -1 and leaves the size to the
    /// algorithm.
    /// </summary>
    public int KeySize { get; private set; } = 256;

    string[] blockModes = new string[0];
    string[] encryptionPaddings = new string[0];

    public sealed class Builder : Java.Lang.Object
    {
      readonly KeyGenParameterSpec spec = new KeyGenParameterSpec();

      public Builder(string keystoreAlias, KeyStorePurpose purposes)
      {
        spec.KeystoreAlias = keystoreAlias;
        spec.Purposes = purposes;
      }

      public Builder SetBlockModes(params string[] blockModes)
      {
        spec.blockModes = blockModes;
        return this;
      }

      public Builder SetEncryptionPaddings(params string[] paddings)
      {
        spec.encryptionPaddings = paddings;
        return this;
      }

      public Builder SetUserAuthenticationRequired(bool required)
      {
        spec.IsUserAuthenticationRequired = required;
        return this;
      }

      public Builder SetKeySize(int keySize)
      {
        spec.KeySize = keySize;
        return this;
      }

      /// <summary>
      /// Each call returns the builder's single spec, so setters called afterwards change specs
      /// already built; Android builds a new spec each time.
      /// </summary>
      public KeyGenParameterSpec Build() => spec;
    }
  }
}
