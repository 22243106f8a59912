using System;
using System.IO;
using System.Text;
using System.Security.Cryptography;
using ICSharpCode.SharpZipLib.Zip;

namespace NetworkLayer.Utilitaires
{
	/// <summary>
	/// Creates a signed Zip archive that can be checked by ZipSecurizedArchiveReader
	/// </summary>
	public sealed class ZipSecurizedArchive : ZipOutputStream
	{
		/// <summary>
		/// One running hash covers only the bytes passed through the Write override. Entry names
		/// and zip headers are not part of it.
		/// </summary>
		private HashAlgorithm hasher = new SHA1CryptoServiceProvider();
		
		public ZipSecurizedArchive( Stream stream ) : base( stream )
		{
			Password = "";
			// Compression level 5 on SharpZipLib's 0-9 scale.
			SetLevel( 5 );
			hasher.Initialize();
		}

		public void AddFile( string SourceFilename, string NameIntoArchive )
		{
			using( var fs = new FileStream(SourceFilename, FileMode.Open, FileAccess.Read, FileShare.Read) )
			{
				AddStream( NameIntoArchive, fs );
			}
		}
		
		public void AddStream( string NameIntoArchive, Stream StreamToAdd )
		{
			var buffer = new byte[4096];
			
			NameIntoArchive = NameIntoArchive.Replace( Path.DirectorySeparatorChar, '/' );
			if( NameIntoArchive.StartsWith("./") )
			{
				NameIntoArchive = NameIntoArchive.Substring(2);
			}
				
			PutNextEntry( new ZipEntry(NameIntoArchive) );
			
			int sourceBytes;
			
			do
			{
				sourceBytes = StreamToAdd.Read( buffer, 0, buffer.Length );
				if( sourceBytes > 0 )
				{
					// Calls the override, so the content is hashed in entry order. The reader must
					// hash in the same order.
					Write( buffer, 0, sourceBytes );
				}
			}
			while( sourceBytes > 0 );
		}

		/// <summary>
		/// Add a stream which is not hashed (for security reasons)... use carefully - must be used for the hash itself
		/// </summary>
		public void AddNonProtectedStream( string NameIntoArchive, Stream StreamToAdd )
		{
			var buffer = new byte[4096];

			PutNextEntry( new ZipEntry(NameIntoArchive) );
			
			int sourceBytes;
			
			do
			{
				sourceBytes = StreamToAdd.Read( buffer, 0, buffer.Length );
				if( sourceBytes > 0 )
				{
					// base.Write bypasses the hash, because the signature entry cannot cover
					// itself.
					base.Write( buffer, 0, sourceBytes );
				}
			}
			while( sourceBytes > 0 );
		}
		
		public override void Write(byte[] buffer, int offset, int count)
		{
			base.Write (buffer, offset, count);
			hasher.TransformBlock(buffer, offset, count, buffer, offset);
		}
		
		/// <summary>
		/// Call this once you've finished putting files into the archive, to close correctly the archive and write signatures
		/// </summary>
		/// <param name="rsa">The private key used to generate the signature</param>
		public void Close(RSACryptoServiceProvider rsa)
		{
			// The zero-length final block closes the hash so that Hash can be read.
			hasher.TransformFinalBlock(new byte[1], 0, 0);
			
			// Signs the SHA-1 digest with the private key. The reader looks for the entry by the
			// exact name "hash.md5".
			var signedHash = Convert.ToBase64String(rsa.SignHash(hasher.Hash, CryptoConfig.MapNameToOID("SHA1"))).Replace("-","");
			
			var menEnqueValeurCachee = new MemoryStream(System.Text.Encoding.ASCII.GetBytes(signedHash));
			
			AddNonProtectedStream("hash.md5", menEnqueValeurCachee);
			
			// base.Close writes the central directory. The inherited parameterless Close finishes
			// the archive without a signature.
			base.Close ();
		}
	}
}
