using System;
using System.IO;
using System.Net.Mime;
using System.Text;
using System.Text.RegularExpressions;
using LoadResources;

namespace NetworkLayer.Utilitaires.MailClients
{
	/// <summary>
	/// Mail container - egg-shell version, ie without attachment parsing
	/// </summary>
	public class Mail
	{
		/// <summary>
		/// Mail identifier - do not override (used by servers)
		/// </summary>
		public readonly string Id;
		
		/// <summary>
		/// Size in bytes of the mail - do not override (used by servers)
		/// </summary>
		public readonly long Size;
		
		/// <summary>
		/// Status of the retrieve process of the mail
		/// </summary>
		private bool _Retrieved;
		
		/// <summary>
		/// Stocke tous les headers au fur et à mesure qu'ils arrivent
		/// </summary>
		private StringBuilder _Headers;
		
		/// <summary>
		/// Contiens le contenu du corps du message - obj de type string avec tous les encodages traduits
		/// </summary>
		private StringBuilder _MessageBody;
		
		/// <summary>
		/// Le contenu du corps du message (accesseur en lecture seule)
		/// </summary>
		public string MessageBody
		{
			get
			{
				return _MessageBody.ToString();
			}
		}
		
		/// <summary>
		/// Le status de la récupération de ce message
		/// </summary>
		public bool Retrieved
		{
			get
			{
				return _Retrieved;
			}
		}
		
		/// <summary>
		/// Larguer désigné de Stream qui respecte le content-type des messages
		/// </summary>
		private Encoding _BodyEncoding = Encoding.UTF8;
		
		/// <summary>
		/// le format de chargement du corps du message
		/// </summary>
		private TransferEncoding _TransfertEncoding = TransferEncoding.Unknown;

		/// <summary>
		/// Constructeur argument (ne doit pas être publique mais doit être visible pour les fabriques derivées
		/// </summary>
		/// <param name="Id"></param>
		/// <param name="Size"></param>
		internal Mail(string Id, long Size)
		{
			this.Id = Id;
			this.Size = Size;
			
			_Retrieved = false;
			_Headers = new StringBuilder();
			_MessageBody = new StringBuilder();
		}
		
		/// <summary>
		/// Retrieve the value of the header field
		/// </summary>
		/// <param name="Header">The header field name you are looking for the value</param>
		/// <param name="DefaultValue">The default value to retrieve if the value is not given or supplied</param>
		/// <returns>The value of this Header field</returns>
		public string GetHeaderValue(string Header, string DefaultValue)
		{
			// The header name is used as a regex pattern, so regex metacharacters in it keep their
			// meaning. The first matching line wins, and the value stops before the CRLF that
			// AddHeader appends.
			var expr = new Regex(Header + ": (.*)\r\n", RegexOptions.IgnoreCase);
			var mtch = expr.Match(_Headers.ToString());
			if (mtch.Success && mtch.Groups.Count > 1 && mtch.Groups[1].Success)
			{
				return mtch.Groups[1].Value;
			}
			
			return DefaultValue;
		}

		/// <summary>
		/// Constructeur interne par accélération (ajout d'une ligne de header)
		/// </summary>
		/// <param name="Header"></param>
		internal void AddHeader(string Header)
		{
			// automatically set as Readed
			_Retrieved = true;
			
			// Mot comme si toutefois, c'est un header...
			_Headers.Append(Header).Append("\r\n");
			
			// Tests run on the lower-cased line, so every literal below must stay lower case.
			// Charset tests need an exact match, so extra parameters after the charset leave the
			// encoding unchanged.
			string headerLower = Header.ToLower();
			
			if( headerLower.StartsWith("content-type: ") )
			{
				// Any charset starting with "iso-" maps to ISO-8859-1. Other content types keep
				// the current body encoding, which is UTF-8 by default.
				if( headerLower.StartsWith("content-type: text/plain; charset=iso-" ) ) // latin encoding
				{
					_BodyEncoding = Encoding.GetEncoding("iso-8859-1");
					return;
				}
				
				if(headerLower == "content-type: text/plain; charset=utf-8" )
				{
					_BodyEncoding = Encoding.UTF8;
					return;
				}
				
				// et pour finir, l'US ASCII de base
				if(headerLower == "content-type: text/plain; charset=ascii" )
				{
					_BodyEncoding = Encoding.ASCII;
					return;
				}

				return;
			}
			
			if( headerLower.StartsWith("content-transfer-encoding: ") )
			{
				if( headerLower == "content-transfer-encoding: quoted-printable" )
				{
					_TransfertEncoding = TransferEncoding.QuotedPrintable;
					return;
				}
				
				if( headerLower == "content-transfer-encoding: 7bit" || headerLower == "content-transfer-encoding: 8bit" )
				{
					return;
				}
				
				// Any other transfer encoding (base64, for instance) throws. RetrieveMail catches
				// this and keeps reading, so the session stays in step with the server.
				throw new NotSupportedException( LoadPack.Translate( "Mail illisible : format de transfert (content-transfer-encoding) non géré (utilisez quoted-printable) !" ) );
			}
		}
		
		/// <summary>
		/// Constructeur interne par accélération (ajout du corps du message)
		/// </summary>
		/// <param name="buffer"></param>
		/// <param name="offset"></param>
		internal void AppendBody( byte[] buffer, int offset )
		{
			// The branch depends on headers already passed to AddHeader, so all headers must be
			// added before the first body line.
			switch (_TransfertEncoding) {
				case TransferEncoding.QuotedPrintable:
					using(var unBufferMemoire = new MemoryStream())
					{
						// traduction en ligne manuelle des séquences à sauter
						var UnRegexMatcher = new Regex("=[0-9A-Z]{2}", RegexOptions.Multiline);
						
						// all other data comes in US ASCII (7-bits)
						string Body = Encoding.ASCII.GetString(buffer, offset, buffer.Length - offset);

						// on supprime un éventuel '=' de réference dans toute la zone (si présent en fin de ligne ?!)

						bool FinDeLigne = !Body.EndsWith("=");
						// A trailing '=' is a soft line break. It is dropped and no newline is
						// appended, so the next line continues this one.
						if( !FinDeLigne )
						{
							Body = Body.Substring(0, Body.Length-1);
						}
						
						int start = 0;
						var CharacterStatedLength = 0;

						// Each "=XX" is replaced by the byte with that hex value, and the text
						// between escapes is copied as ASCII. For example, "caf=C3=A9" gives the
						// bytes 63 61 66 C3 A9, which UTF-8 decodes to "café". Only upper-case
						// escapes match.
						while( UnRegexMatcher.IsMatch(Body, start ) )
						{
							var UnMatch = UnRegexMatcher.Match(Body, start);
							CharacterStatedLength = UnMatch.Index - start;
							
							if( CharacterStatedLength > 0 )
							{
								var UnTableauDeCharacteres = Encoding.ASCII.GetBytes(Body.Substring(start, CharacterStatedLength));
								unBufferMemoire.Write(UnTableauDeCharacteres, 0, UnTableauDeCharacteres.Length);
							}

							unBufferMemoire.WriteByte( Convert.ToByte(UnMatch.Groups[0].Value.Substring(1), 16)	);
							
							// Skips the '=' and its two hex digits.
							start = UnMatch.Index + 3;
						}

						// trailer
						CharacterStatedLength = Body.Length - start;
						if( CharacterStatedLength > 0 )
						{
							var UnTableauDeCharacteres = Encoding.ASCII.GetBytes(Body.Substring(start, CharacterStatedLength));
							unBufferMemoire.Write(UnTableauDeCharacteres, 0, UnTableauDeCharacteres.Length);
						}
					
						// The whole line is decoded at once, so a multi-byte character spread over
						// several escapes is rebuilt intact.
						_MessageBody.Append(_BodyEncoding.GetString(unBufferMemoire.ToArray()));
						if( FinDeLigne )
						{
							_MessageBody.AppendLine();
						}
					}
					break;
					
				case TransferEncoding.Unknown:
				default:
					// Unset, 7bit and 8bit bodies are decoded directly, and every line gets a
					// newline.
					_MessageBody.AppendLine(_BodyEncoding.GetString(buffer, offset, buffer.Length - offset));
					break;
			}
		}
	}
}
