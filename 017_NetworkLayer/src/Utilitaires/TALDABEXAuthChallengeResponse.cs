using System;
using System.IO;
using System.Security.Cryptography;
using System.Text;

namespace NetworkLayer.Utilitaires
{
	/// <summary>
	/// Summary description for AuthChallengeResponse.
	/// </summary>
	public class TALDABEXAuthChallengeResponse
	{
		/// <summary>
		/// Returns Base64(HMAC-SHA1(key = password, data = challenge)). Both strings are
		/// ASCII-encoded, so non-ASCII characters become '?' on both sides.
		/// </summary>
		public static string GetResponse( string password, string defi )
		{
			byte[] unMotDePasse = Encoding.ASCII.GetBytes( password );
			byte[] unDefi = Encoding.ASCII.GetBytes( defi );
				
			HMACSHA1 sha = new HMACSHA1( unMotDePasse );
			
			CryptoStream cs = new CryptoStream( Stream.Null, sha, CryptoStreamMode.Write );
			cs.Write( unDefi, 0, unDefi.Length );
			cs.Close();

			return Convert.ToBase64String( sha.Hash );
		}

		/// <summary>
		/// Create a random challenge for public key RSA cryptography - do not abuse !
		/// </summary>
		/// <param name="PublicKey">The key used to encrypt the challenge</param>
		/// <param name="Challenge">The challenge</param>
		/// <param name="Response">The expected response</param>
		public static void GenerateChallenge(RSACryptoServiceProvider PublicKey, out string Challenge, out string Response)
		{
			// KeySize/12 keeps the data under the PKCS#1 v1.5 limit of KeySize/8 - 11 bytes. A
			// 1024-bit key gives 85 random bytes against a limit of 117.
			byte[] RandomData = new byte[PublicKey.KeySize/12];
			new RNGCryptoServiceProvider().GetBytes(RandomData);
			
			// Only the holder of the matching private key can recover RandomData, and Response is
			// exactly what ResolveChallenge returns.
			Challenge = Convert.ToBase64String(PublicKey.Encrypt(RandomData, false));
			Response = Convert.ToBase64String(RandomData);
		}
		
		/// <summary>
		/// Resolve a challenge given by someone having public key
		/// </summary>
		/// <param name="PrivateKey">The private key</param>
		/// <param name="Challenge">The challenge</param>
		/// <returns>The response to send back</returns>
		public static string ResolveChallenge(RSACryptoServiceProvider PrivateKey, string Challenge)
		{
			// The padding flag must match the one used in GenerateChallenge (false, PKCS#1 v1.5).
			return Convert.ToBase64String(PrivateKey.Decrypt(Convert.FromBase64String(Challenge), false));
		}
	}
}
