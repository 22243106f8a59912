using System;
using System.IO;
using System.Text;
using System.Collections.Generic;
using System.Security.Cryptography;
using ICSharpCode.SharpZipLib.Zip;
using LoadResources;

namespace NetworkLayer.Utilitaires
{
	/// <summary>
	/// Zip archive reader capable of checking the content of the archive
	/// </summary>
	public sealed class ZipSecurizedArchiveReader : ZipInputStream
	{
		private bool _SansDossier;
		private RSACryptoServiceProvider[] _publicKeys;
		
		/// <summary>
		/// Stocke false si on veut lire un dossier, true sinon
		/// </summary>
		public bool SansDossier
		{
			get
			{
				return _SansDossier;
			}
			set
			{
				_SansDossier = value;
			}
		}

		/// <summary>
		/// Initialize this object for reading with an unknown signature
		/// </summary>
		/// <param name="stream">The data for the archive</param>
		public ZipSecurizedArchiveReader(Stream stream) : this(stream, null) 
		{
		}
		
		/// <summary>
		/// Initialize this object for reading with signature validation
		/// </summary>
		/// <param name="stream">The data for the archive</param>
		/// <param name="publicKey">The public key to validate the archive's signature</param>
		public ZipSecurizedArchiveReader(Stream stream, params RSACryptoServiceProvider[] publicKey) : base(stream)
		{
			Password = "";
			_publicKeys = publicKey;

			if( _publicKeys == null )
			{
				// With no keys the signature is never checked, and ExpandTo only extracts.
				_publicKeys = new RSACryptoServiceProvider[0];
			}
		}
		
		public void ExpandTo(string Pathdir)
		{
			// The base gets exactly one trailing separator, so the prefix test does not accept a
			// sibling such as "out2" for "out".
			Pathdir = Pathdir.TrimEnd("/\\".ToCharArray());
			string BaseFullPath = Path.GetFullPath(Pathdir + "/");

			byte[] DecodedHash = null;
			var MyHash = new SHA1CryptoServiceProvider();
			MyHash.Initialize();
			var WrittenFiles = new List<string>();

			ZipEntry DirEntry;
			while ( (DirEntry = GetNextEntry()) != null )
			{
				var DirName = "";
				var FileName = "";

				if( _SansDossier )
				{
					// Flattened mode puts every file directly in Pathdir, so entries with the same
					// file name overwrite each other.
					FileName = Path.GetFileName(DirEntry.Name);
					DirName = Pathdir;
				}
				else
				{
					DirName = Pathdir + "/" + Path.GetDirectoryName(DirEntry.Name);
					FileName = Path.GetFileName(DirEntry.Name);
				}
				
				if( DirName.Length > 0 )
				{
					_AssertInside(BaseFullPath, DirName);
					Directory.CreateDirectory(DirName);
				}
				
				if( FileName != String.Empty )
				{
					// An entry named hash.md5 in any folder is read as the signature instead of
					// being written. The last one read wins.
					if( FileName == "hash.md5" )
					{
						using(var UnStream = new MemoryStream())
						{
							var size = 2048;
							var UnData = new byte[2048];
							while(true)
							{
								size = Read(UnData, 0, UnData.Length);
								if (size > 0)
								{
									UnStream.Write(UnData, 0, size);
								}
								else
								{
									break;
								}
							}
							DecodedHash = Convert.FromBase64String(Encoding.ASCII.GetString(UnStream.GetBuffer(), 0, (int) UnStream.Length));
						}
						continue;
					}

					string FullFileName;
					if (_SansDossier)
					{
						FullFileName = Pathdir + "/" + FileName;
					}
					else
					{
						FullFileName = Pathdir + "/" + DirEntry.Name;
					}

					_AssertInside(BaseFullPath, FullFileName);
					WrittenFiles.Add(FullFileName);
					
					using( var streamWriter = File.Create(FullFileName) )
					{
						var size = 2048;
						var data = new byte[2048];
						while(true)
						{
							size = Read(data, 0, data.Length);
							if (size > 0)
							{
								streamWriter.Write(data, 0, size);
								// Content is hashed in archive order, matching the writer's single
								// running hash.
								MyHash.TransformBlock(data, 0, size, data, 0);
							}
							else
							{
								break;
							}
						}
					}
				}
			}

			MyHash.TransformFinalBlock(new byte[1], 0, 0);

			// Files are already on disk at this point. On failure only the extracted files are
			// deleted; the directories created remain.
			if( _publicKeys != null && _publicKeys.Length > 0 )
			{
				if( DecodedHash == null )
				{
					_DeleteFiles(WrittenFiles);
					throw new Exception( LoadPack.Translate( "Aucune signature dans l'archive ?" ) );
				}

				foreach(RSACryptoServiceProvider publicKey in _publicKeys)
				{
					// A signature accepted by any one of the keys is enough.
					if (publicKey.VerifyHash(MyHash.Hash, CryptoConfig.MapNameToOID("SHA1"), DecodedHash))
					{
						return;
					}
				}

				_DeleteFiles(WrittenFiles);
				throw new Exception( LoadPack.Translate( "La signature fournie avec l'archive n'est pas correcte, rien ne prouve que cette archive a été émise par un prestataire de confiance !" ) );
			}
		}

		/// <summary>
		/// Ensure that the given path lies inside the destination folder
		/// </summary>
		private static void _AssertInside(string BaseFullPath, string Candidate)
		{
			string FullCandidate = Path.GetFullPath(Candidate);
			// The second clause accepts the destination folder itself, written without its
			// trailing separator.
			if( !FullCandidate.StartsWith(BaseFullPath, StringComparison.OrdinalIgnoreCase)
			    && !string.Equals(FullCandidate + Path.DirectorySeparatorChar, BaseFullPath, StringComparison.OrdinalIgnoreCase) )
			{
				throw new Exception( LoadPack.Translate( "L'archive contient un chemin situé hors du dossier de destination !" ) );
			}
		}

		/// <summary>
		/// Remove the files extracted from an archive that could not be validated
		/// </summary>
		private static void _DeleteFiles(List<string> Files)
		{
			foreach(string FileToDelete in Files)
			{
				if( File.Exists(FileToDelete) )
				{
					File.Delete(FileToDelete);
				}
			}
		}
	}
}
