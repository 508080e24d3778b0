// Stand-in for Javax.Crypto (Cipher, KeyGenerator, secret keys): AES done by System.Security.Cryptography; keys made for
// the "AndroidKeyStore" provider are stored there under their alias.
using System;
using System.Security.Cryptography;
using Android.Security.Keystore;
using Java.Security;
using Java.Security.Spec;

namespace Javax.Crypto
{
  public interface ISecretKey : IKey
  {
  }

  public class BadPaddingException : GeneralSecurityException
  {
    public BadPaddingException(string message) : base(message)
    {
    }
  }

  public class IllegalBlockSizeException : GeneralSecurityException
  {
    public IllegalBlockSizeException(string message) : base(message)
    {
    }
  }

  public enum CipherMode
  {
    EncryptMode = 1,
    DecryptMode = 2,
  }

  sealed class SecretKey : Java.Lang.Object, ISecretKey
  {
    readonly byte[] encoded;

    public SecretKey(string algorithm, byte[] encoded)
    {
      Algorithm = algorithm;
      this.encoded = encoded;
    }

    public string Algorithm { get; }

    /// <summary>
    /// Gives the raw key bytes, which DoFinal needs; keys held by the Android key store give null
    /// from getEncoded.
    /// </summary>
    public byte[] GetEncoded() => (byte[])encoded.Clone();
  }

  public class KeyGenerator : Java.Lang.Object
  {
    readonly string algorithm;
    readonly string provider;
    KeyGenParameterSpec spec;

    KeyGenerator(string algorithm, string provider)
    {
      this.algorithm = algorithm;
      this.provider = provider;
    }

    public static KeyGenerator GetInstance(string algorithm, string provider)
    {
      if (algorithm != KeyProperties.KeyAlgorithmAes)
        throw new NoSuchAlgorithmException(algorithm);
      return new KeyGenerator(algorithm, provider);
    }

    public void Init(IAlgorithmParameterSpec @params) => spec = @params as KeyGenParameterSpec;

    public ISecretKey GenerateKey()
    {
      var key = new SecretKey(algorithm, RandomNumberGenerator.GetBytes((spec?.KeySize ?? 256) / 8));
      if (provider == KeyStore.AndroidKeyStore && spec != null)
        lock (KeyStore.AndroidKeys)
          KeyStore.AndroidKeys[spec.KeystoreAlias] = key;
      return key;
    }
  }

  public class Cipher : Java.Lang.Object
  {

    readonly string transformation;
    IKey key;
    CipherMode mode;
    byte[] iv;

    Cipher(string transformation)
    {
      this.transformation = transformation;
    }

    public static Cipher GetInstance(string transformation)
    {
      if (!transformation.StartsWith(KeyProperties.KeyAlgorithmAes + "/", StringComparison.Ordinal))
        throw new NoSuchAlgorithmException(transformation);
      return new Cipher(transformation);
    }

    public void Init(CipherMode opmode, IKey key)
    {
      if (key == null)
        throw new InvalidKeyException("key is null");
      this.key = key;
      mode = opmode;
      // Both modes get a fresh random IV here, whereas Java's CBC decryption needs the IV passed
      // to Init and throws without it.
      iv = RandomNumberGenerator.GetBytes(16);
    }

    public byte[] DoFinal(byte[] input)
    {
      if (key == null)
        throw new Java.Lang.IllegalStateException("Cipher not initialized");
      using (var aes = Aes.Create())
      {
        aes.Key = key.GetEncoded();
        var padding = transformation.EndsWith("/" + KeyProperties.EncryptionPaddingNone, StringComparison.Ordinal) ? PaddingMode.None : PaddingMode.PKCS7;
        try
        {
          // Runs CBC whatever mode the transformation names.
          return mode == CipherMode.EncryptMode ? aes.EncryptCbc(input, iv, padding) : aes.DecryptCbc(input, iv, padding);
        }
        catch (CryptographicException e)
        {
          if (padding == PaddingMode.None)
            throw new IllegalBlockSizeException(e.Message);
          throw new BadPaddingException(e.Message);
        }
      }
    }
  }
}
