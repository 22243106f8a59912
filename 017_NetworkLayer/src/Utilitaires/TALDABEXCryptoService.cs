using System.Security.Cryptography;
using System.IO;
using System.Text;

namespace NetworkLayer.Utilitaires
{
	/// <summary>
	/// Cryptographic API interface wrapper class.
	/// Will be used for Encryption and Decryption.
	/// </summary>
	public class TALDABEXCryptoService
	
	{
		// Reference to the instance of the symmetric algorithm
		private readonly SymmetricAlgorithm _Provider;
		
		private ICryptoTransform _encryptor_obj;
		private ICryptoTransform _decryptor_obj;
		
		// Constructor (begin)
		// Assigns the SymmetricAlgorithm subtype to the instance of
		// the CryptoService class
		internal TALDABEXCryptoService(SymmetricAlgorithm Provider)
		{
			// Store the service provider
			_Provider = Provider;
		}
		
		// resue the object
		private void _Reuse()
		{
			// A fresh decryptor is created on every call, so no state from an earlier
			// TransformFinalBlock is carried over.
			_encryptor_obj = _Provider.CreateEncryptor();
			_decryptor_obj = _Provider.CreateDecryptor();
		}
		
		// Allows us to encrypt an array to send over the network
		// which will have a return type of an encrypted byte arra
		public static byte[] DESEncrypt(byte[] Key, byte[] IV, byte[] Data)
		{
			// Create a memory stream I/O stream simulator
			var ms = new MemoryStream();
			
			var des = new DESCryptoServiceProvider();
			
			// set the private key and IV - need to be set for symmetric algorithms
			des.Key = Key;
			// DES needs an 8-byte key and an 8-byte IV; other lengths make these setters throw.
			des.IV = IV;
			
			// Create the CryptoStream using the MemoryStream and
			// the DES encryptor
			var cs = new CryptoStream(ms, des.CreateEncryptor(), CryptoStreamMode.Write);
			
			try
			{
				// Write the byte array through the wrapped CryptoStream-
				// MemoryStream object
				cs.Write(Data, 0, Data.Length);
			}
			finally
			{
				// Close flushes the final padded block into ms, so ToArray must follow it. Ten
				// input bytes give 16 output bytes.
				cs.Close();
			}
			
			// return an array of bytes
			return ms.ToArray();
			
		}

		public static byte[] DESEncrypt(byte[] Key, byte[] IV, string Data)
		{
			// Encoding.Default depends on the machine, so DESDecryptToString must run with the
			// same default encoding to get the text back.
			return DESEncrypt (Key, IV, System.Text.Encoding.Default.GetBytes( Data ) );
		}

		/// <summary>
		/// Decrypt a Data ciphered with DESEncrypt using the same key and IV
		/// </summary>
		/// <param name="Key">Key value: 8 bytes</param>
		/// <param name="IV">IV value: 8 bytes</param>
		/// <param name="Data">The data to decrypt</param>
		/// <returns>The constructed stream result</returns>
		public static byte[] DESDecrypt(byte[] Key, byte[] IV, byte[] Data)
		{
			// Create a memory stream I/O stream simulator
			var ms = new MemoryStream();
			
			var des = new DESCryptoServiceProvider();
			
			// Set the DES key and IV
			des.Key = Key;
			des.IV = IV;
			
			// Create the CryptoStream using the MemoryStream and
			// the DES decryptor
			var cs = new CryptoStream(ms, des.CreateDecryptor(), CryptoStreamMode.Write);
			
			try
			{
				// Write the byte array through the wrapped CryptoStream-
				// MemoryStream  object
				cs.Write(Data, 0, Data.Length);
			}
			finally
			{
				// Close removes the padding. A padding mismatch, for example from a wrong key,
				// throws from here.
				cs.Close();
			}
			
			// return an array of bytes
			return ms.ToArray();
		}
		
		/// <summary>
		/// Decrypt the stream to a string
		/// </summary>
		public static string DESDecryptToString(byte[] Key, byte[] IV, byte[] Data)
		{
			return Encoding.Default.GetString(TALDABEXCryptoService.DESDecrypt(Key, IV, Data));
		}
		
		// Decrypt the data using the provider's decryptor.
		// The return type is an array of bytes
		public byte[] Decrypt(byte[] sourceBytes)
		{
			try
			{
				this._Reuse();
				
				return this._decryptor_obj.TransformFinalBlock(sourceBytes, 0, sourceBytes.Length);
			}
			catch
			{
				// Every failure, including a wrong key, yields null. StrDecrypt passes that null
				// on to GetString, which throws ArgumentNullException.
				return null;
			}
		}
		
		public string StrDecrypt(byte[] sourceBytes)
		{
			return System.Text.Encoding.UTF8.GetString(this.Decrypt(sourceBytes));

		}

	}
	// End class CryptoService
}
