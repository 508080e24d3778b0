/*
 * Builds the cipher-backed crypto object that fingerprint authentication needs, using an
 * AES/CBC/PKCS7 key kept in the Android keystore. The constructor loads the keystore and builds
 * the crypto object straight away, so Stage and FPCryptoObject are both set once construction
 * returns. When the stored key cannot be used, the entry is deleted and a new key is generated on
 * one retry. In that case Stage records NEW_FINGERPRINT_ENROLLED so callers know the key was
 * replaced.
 */
using System;
using Android.OS;
using Android.Runtime;
using Android.Security.Keystore;
using Android.Support.V4.Hardware.Fingerprint;
using Java.Security;
using Javax.Crypto;

namespace BrideLor.Droid
{
	public class CryptoObjectHelper
	{
		static readonly string KEY_NAME = "com.zallaria.BrideLor.fingerprint_authentication_key";
		static readonly string KEYSTORE_NAME = "AndroidKeyStore";

		static readonly string KEY_ALGORITHM = KeyProperties.KeyAlgorithmAes;
		static readonly string BLOCK_MODE = KeyProperties.BlockModeCbc;
		static readonly string ENCRYPTION_PADDING = KeyProperties.EncryptionPaddingPkcs7;
		static readonly string TRANSFORMATION = string.Concat(KEY_ALGORITHM, "/", BLOCK_MODE, "/", ENCRYPTION_PADDING);

		readonly KeyStore _keystore;
		public AppConstants.Stage Stage { get; set; }
		public FingerprintManagerCompat.CryptoObject FPCryptoObject { get; set; }

		public CryptoObjectHelper()
		{
			_keystore = KeyStore.GetInstance(KEYSTORE_NAME);
			// The AndroidKeyStore provider takes no input stream, but Load must still run before
			// IsKeyEntry or GetKey can be called.
			_keystore.Load(null);

			BuildCryptoObject();
		}

		void BuildCryptoObject()
		{
			var cipher = CreateCipher();
			FPCryptoObject = new global::Android.Support.V4.Hardware.Fingerprint.FingerprintManagerCompat.CryptoObject(cipher);
		}

		Cipher CreateCipher(bool retry = true)
		{
			var key = GetKey();
			var cipher = Cipher.GetInstance(TRANSFORMATION);
			try
			{
				cipher.Init(CipherMode.EncryptMode, key);
				// WORKING is reported only when the first attempt succeeds; a success on the retry
				// pass (retry false) keeps NEW_FINGERPRINT_ENROLLED, matching what the catch
				// blocks already set.
				Stage = retry == true ? AppConstants.Stage.WORKING : AppConstants.Stage.NEW_FINGERPRINT_ENROLLED;
			}
			catch (UnrecoverableKeyException e)
			{
				_keystore.DeleteEntry(KEY_NAME);
				Stage = AppConstants.Stage.NEW_FINGERPRINT_ENROLLED;
				if (retry)
				{
					// The single retry regenerates the key because GetKey finds the entry missing
					// after DeleteEntry; a second failure throws instead of recursing again.
					return CreateCipher(false);
				}
				else
				{
					throw new Exception("Could not create the cipher for fingerprint authentication.", e);
				}
			}
			catch (KeyPermanentlyInvalidatedException e)
			{
				_keystore.DeleteEntry(KEY_NAME);
				Stage = AppConstants.Stage.NEW_FINGERPRINT_ENROLLED;
				if (retry)
				{
					return CreateCipher(false);
				}
				else
				{
					throw new Exception("Could not create the cipher for fingerprint authentication.", e);
				}
			}

			return cipher;
		}

		IKey GetKey()
		{
			if (!_keystore.IsKeyEntry(KEY_NAME))
			{
				CreateKey();
			}

			return _keystore.GetKey(KEY_NAME, null);
		}

		void CreateKey()
		{
			var keyGenerator = KeyGenerator.GetInstance(KeyProperties.KeyAlgorithmAes, KEYSTORE_NAME);
			// SetUserAuthenticationRequired(true) ties use of the key to the user authenticating,
			// which is why initialising the cipher can throw KeyPermanentlyInvalidatedException in
			// CreateCipher.
			var builder = new KeyGenParameterSpec.Builder(KEY_NAME, KeyStorePurpose.Encrypt | KeyStorePurpose.Decrypt)
						  .SetBlockModes(BLOCK_MODE)
						  .SetEncryptionPaddings(ENCRYPTION_PADDING)
						  .SetUserAuthenticationRequired(true);

			keyGenerator.Init(builder.Build());
			keyGenerator.GenerateKey();
		}
	}
}
