using System;
using System.Collections.Generic;
using System.IO;
using System.Net.Security;
using System.Net.Sockets;
using System.Text;
using LoadResources;
using NetworkLayer.Utilitaires;
using TemplateObjet;

namespace NetworkLayer.Utilitaires.MailClients
{
	/// <summary>
	/// Permit to retrieve mail from POP3 servers (read-only client)
	/// </summary>
	public class Pop3MailClient : TcpClient, IMailClient
	{
		/// <summary>
		/// Stream to communicate with the POP3 server (may be pipes in secured or standard mode)
		/// </summary>
		Stream NetStream;
		
		/// <summary>
		/// Must be true in secured communication mode
		/// </summary>
		bool Secured;
		
		/// <summary>
		/// Read one line of server response
		/// </summary>
		/// <returns></returns>
		private string _ReadHeaderLine()
		{
			// Reads one line without its terminator, exactly like _ReadServerResponse.
			return Encoding.ASCII.GetString(this._ReadFromServer());
		}
		
		/// <summary>
		/// Read a one line server response
		/// </summary>
		/// <returns></returns>
		private string _ReadServerResponse()
		{
			return Encoding.ASCII.GetString(this._ReadFromServer());
		}

		/// <summary>
		/// Pop server responses are terminated by CRLF (Chr(13) + Chr(10))
		/// </summary>
		/// <returns></returns>
		private byte[] _ReadFromServer()
		{
			// Reads byte by byte until CRLF, a bare LF, or a CR at end of stream. A CR followed by
			// any other byte keeps both bytes. End of stream throws only when nothing has been
			// read yet; otherwise the partial line is returned.
			using( var UnBuffer = new MemoryStream() )
			{
				Stream UnStream = this.NetStream;
				
				while (true)
				{
					var UnInt = UnStream.ReadByte();

					if( UnInt < 0 )
					{
						if( UnBuffer.Length == 0 )
						{
							throw new IOException( LoadPack.Translate( "La connexion a été fermée par le serveur !" ) );
						}
						break;
					}

					if( UnInt == 13)
					{
						int UnInt2 = UnStream.ReadByte();

						if( UnInt2 < 0 || UnInt2 == 10)
						{
							break;
						}

						UnBuffer.WriteByte((byte)UnInt);
						UnBuffer.WriteByte((byte)UnInt2);
					}
					else if( UnInt == 10 )
					{
						break;
					}
					else
					{
						UnBuffer.WriteByte((byte)UnInt);
					}
				}

				return UnBuffer.ToArray();
			}
		}
		
		/// <summary>
		/// Write a string on the server
		/// </summary>
		/// <param name="message"></param>
		private void _Write(string message)
		{
			// ASCIIEncoding replaces non-ASCII characters with '?', so such characters in a user
			// name or password reach the server altered.
			var MyEncoder = new ASCIIEncoding();
			
			byte[] unBuffer = MyEncoder.GetBytes(message);

			this.NetStream.Write(unBuffer, 0, unBuffer.Length);
		}

		/// <summary>
		/// Remove line breaks so that a value cannot add commands to the session
		/// </summary>
		private static string _StripLineBreaks(string value)
		{
			if( value == null )
			{
				return null;
			}

			// Null passes through, which sends "USER " or "PASS " with an empty value.
			return value.Replace("\r", "").Replace("\n", "");
		}

		/// <summary>
		/// Server informations
		/// </summary>
		private string Host = "";
		/// <summary>
		/// Port 110 is the plain POP3 port; 995 switches to implicit TLS in Connect.
		/// </summary>
		private ushort Port = 110;
		private string Username = "";
		private string Password = "";
		
		/// <summary>
		/// Connect the client if not already connected
		/// </summary>
		private void _AssureIsConnected(ProgressTraitment ConnectTraitment)
		{
			if( !this.Connected )
			{
				// Reconnects with the values stored by the last Connect call. Before any Connect,
				// the host is empty.
				Connect( ConnectTraitment, Host, Port, Username, Password );
			}
		}
		
		/// <summary>
		/// Connect the client with an URL object
		/// </summary>
		public void Connect(ProgressTraitment ConnectTraitment, VNWURL Url)
		{
			// Only the scheme is checked, and the check ignores case.
			if( Url.Protocol.ToLower() != "pop3" )
			{
				throw new System.ArgumentException( LoadPack.Translate( "L'URL fournie n'est pas correcte pour le protocole POP3 !") );
			}
			
			this.Connect(ConnectTraitment, Url.Host, Url.Port, Url.User, Url.Password);
		}
		
		/// <summary>
		/// Connect to the server
		/// </summary>
		/// <param name="Host">The hostname (or IP or Ipv6) to connect to</param>
		/// <param name="Port">The port to use</param>
		/// <param name="Username">Username to login</param>
		/// <param name="Password">Password to login</param>
		public void Connect(ProgressTraitment ConnectTraitment, string Host, ushort Port, string Username, string Password)
		{
			this.Host = Host;
			this.Port = Port;
			this.Username = Username;
			this.Password = Password;
			
			// The cancel handler closes the socket so a blocking read fails at once. It is
			// detached in finally so it never outlives this call.
			ConnectTraitment.Canceling += MailTraitment_Canceling;
			try
			{
				// must receive the message in no more than 60 seconds... no answer then raise an exception
				this.ReceiveTimeout = 60000;
				// Timeouts are in milliseconds and must be set before the connection is opened.
				this.SendTimeout = 60000;
				base.Connect( Host, (int)Port );
				
				string ResponseString;
				
				this.NetStream = this.GetStream();
				
				// ssl port, better if connected on it ?
				if( Port == 995 )
				{
					// On port 995 the TLS handshake happens before the server greeting. Host is
					// the name the server certificate is checked against.
					var UnSslStream = new SslStream(this.NetStream);
					UnSslStream.AuthenticateAsClient(Host);
					this.NetStream = UnSslStream;
					this.Secured = true;
				}
				
				// waiting for hello from server
				ResponseString = this._ReadServerResponse();
		   
				// A response shorter than three characters makes Substring throw
				// ArgumentOutOfRangeException rather than this exception.
				if( ResponseString.Substring(0, 3).ToUpper() != "+OK" )
				{
					throw new Exception( LoadPack.StringFormat( "Le serveur a répondu de manière inapropriée ({0})!", ResponseString ) );
				}
		   
				// tenter la communication cryptée entre nous et le serveur (TLS ou SSL)
				if(!this.Secured)
				{
					// Tenter de negocier un server en utilisant la méthode STARTTLS
					this._Write("STLS\r\n");
					// STLS is attempted only on a plain connection. If it is refused, the session
					// continues on the unencrypted stream.
					ResponseString = this._ReadServerResponse();
					
					// OK, server is supporting secured communication
					if(ResponseString.Substring(0, 3).ToUpper() == "+OK")
					{
						var UnSslStream = new SslStream(this.NetStream);
						// After a "+OK" to STLS, the handshake runs on the same socket, and every
						// later command goes through the SslStream.
						UnSslStream.AuthenticateAsClient(Host);
						this.NetStream = UnSslStream;
						this.Secured = true;
					}
				}

				// send user name
				this._Write("USER " + _StripLineBreaks(Username) + "\r\n");
				
				ResponseString = this._ReadServerResponse();
		   
				// server has refused us
				if (ResponseString.Substring(0, 3).ToUpper() != "+OK")
				{
					throw new Exception( LoadPack.StringFormat( "Le serveur a refusé votre identification ({0})!", ResponseString ) );
				}

				// send link password
				this._Write("PASS " + _StripLineBreaks(Password) + "\r\n");
				
				ResponseString = this._ReadServerResponse();
		   
				// server must have accepted us
				if (ResponseString.Substring(0, 3).ToUpper() != "+OK")
				{
					throw new Exception( LoadPack.StringFormat( "Le serveur a refusé votre mot de passe ({0})!", ResponseString ) );
				}
			}
			finally
			{
				ConnectTraitment.Canceling -= MailTraitment_Canceling;
			}
		}

		/// <summary>
		/// Disconnect the client (if possible)
		/// </summary>
		public void Disconnect(ProgressTraitment DisconnectTraitment)
		{
			// Any failure, including an error reply to QUIT, is swallowed and the stream is closed
			// anyway, so Disconnect does not throw from this block.
			DisconnectTraitment.Canceling += MailTraitment_Canceling;
			try
			{
				// Demander la fin de session au serveur
				this._Write("QUIT\r\n");
				
				string ResponseString = this._ReadServerResponse();
		   
				if( ResponseString.Substring(0, 3).ToUpper() != "+OK" )
				{
					throw new Exception( LoadPack.StringFormat( "Le serveur a répondu de manière inapropriée ({0})!", ResponseString ) );
				}
				
				this.NetStream.Close();
			}
			catch
			{
				// just close it violently
				try
				{
					Stream n = this.NetStream;
					if( n != null )
					{
						n.Close();
					}
				}
				catch
				{
				}
				
			}
			finally
			{
				DisconnectTraitment.Canceling -= MailTraitment_Canceling;
			}
		}
		
		/// <summary>
		/// List available mails
		/// </summary>
		/// <param name="ListTraitment">Optional bind to control function</param>
		/// <returns>The list of mail (is a string ID and a filesize) available on the server</returns>
		public Mail[] ListMails(ProgressTraitment ListTraitment)
		{
			// Variable pour stockage résultats
			var Liste = new List<Mail>();
			
			// assure connecté
			this._AssureIsConnected(ListTraitment);
			
			// la quelplace ici c'est lourd !
			ListTraitment.Canceling += MailTraitment_Canceling;
			try
			{
				// demander le listing des messages
				this._Write("LIST\r\n");
				
				// Caputurer la ligne de réponse du message
				string ResponseString = this._ReadServerResponse();
		   
				// Contrôle du status de retour
				if(ResponseString.Substring(0, 3).ToUpper() != "+OK" )
				{
					throw new Exception( LoadPack.StringFormat( "Le serveur a répondu de manière inapropriée ({0})!", ResponseString) );
				}
		   
				// capture response lines
				while(true)
				{
					// Each LIST line is "number size", and a single "." ends the list.
					ResponseString = this._ReadServerResponse();
					
					// end-of-stream reached
					if (ResponseString == ".")
					{
						break;
					}
					
					string[] Attributes = ResponseString.Split(' ');

					// The id is the message number as sent by the server, reused by RETR and DELE.
					// A size beyond the Int32 range makes ToInt32 throw.
					Liste.Add(new Mail(Attributes[0], Convert.ToInt32(Attributes[1])));
				}
			}
			finally
			{
				ListTraitment.Canceling -= MailTraitment_Canceling;	
			}
			
			return Liste.ToArray();
		}

		/// <summary>
		/// Lire un message ayant un ID explicite sur le serveur
		/// </summary>
		/// <param name="MailToRetrieve"></param>
		/// <returns></returns>
		public void RetrieveMail(ProgressTraitment RetrieveTraitment, Mail MailToRetrieve)
		{
			// assure connecté
			this._AssureIsConnected(RetrieveTraitment);
			
			// la quelplace ici c'est lourd !
			RetrieveTraitment.Canceling += MailTraitment_Canceling;
			try
			{
				this._Write("RETR " + MailToRetrieve.Id + "\r\n");

				string ResponseString = this._ReadServerResponse();
		   
				// Contrôle du status de retour
				if(ResponseString.Substring(0, 3).ToUpper() != "+OK" )
				{
					throw new Exception( LoadPack.StringFormat( "Erreur à la rétribution du message {0} (le serveur a répondu : {1})!", MailToRetrieve.Id, ResponseString ) );
				}
				
            	// capture response lines
				var InHeaderZone = true;
				// Only the last refused header is kept. It is rethrown after the terminating "."
				// so that no unread lines are left for the next command.
				NotSupportedException Refus = null;
				while(true)
				{
					if( InHeaderZone )
					{
						ResponseString = this._ReadHeaderLine();
						// The first empty line separates the headers from the body. Folded header
						// continuation lines are added as separate headers.
						if( ResponseString == "" )
						{
							InHeaderZone = false;
						}
						else
						{
							// un format refusé n'interrompt pas la lecture : le message est lu jusqu'au bout
							try
							{
								MailToRetrieve.AddHeader(ResponseString);
							}
							catch( NotSupportedException ex )
							{
								Refus = ex;
							}
						}
					}
					else
					{
						// on utilise un buffer d'entrée une fois qu'on a lu le champ header
						var Donnéees = this._ReadFromServer();
						
						// fail safe + EO stream
						if (Donnéees.Length == 0)
						{
							// An empty body line is still appended so that the blank line is kept
							// in the body.
							MailToRetrieve.AppendBody(Donnéees, 0);
							continue;
						}

						// end-of-body reached
						if (Donnéees.Length == 1 && Donnéees[0] == (byte)'.' ) // indication de fin de message
						{
							break;
						}
						
						// cas d'une ligne commençant par le character '.' - on passe l'element suivant
						if (Donnéees[0] == (byte)'.' )
						{
							// The server doubles a leading '.' (dot-stuffing), so offset 1 removes
							// the extra dot.
							MailToRetrieve.AppendBody(Donnéees, 1);
							continue;
						}
						
						MailToRetrieve.AppendBody(Donnéees, 0);
					}
				}
				
				if( Refus != null )
				{
					throw Refus;
				}
			}
			finally
			{
				RetrieveTraitment.Canceling -= MailTraitment_Canceling;	
			}
		}

		/// <summary>
		/// Supprimer un mail sur le serveur POP3
		/// </summary>
		/// <param name="MailToDelete"></param>
		/// <returns></returns>
		public void Delete(ProgressTraitment DeleteTraitment, Mail MailToDelete)
		{
			// assure connecté
			this._AssureIsConnected(DeleteTraitment);
			
			// la quelplace ici c'est lourd !
			DeleteTraitment.Canceling += MailTraitment_Canceling;
			try
			{
				// ID : "MSGNUM" → délète le msg
				this._Write("DELE " + MailToDelete.Id + "\r\n");

				// Under POP3, DELE only marks the message. The server removes it when the session
				// ends with QUIT, which Disconnect sends.
				string ResponseString = this._ReadServerResponse();
		   
				if(ResponseString.Substring(0, 3).ToUpper() != "+OK" )
				{
					throw new Exception( LoadPack.StringFormat( "Erreur à l'effacement du message {0} (le serveur a répondu : {1})!", MailToDelete.Id, ResponseString ) );
				}
			}
			finally
			{
				DeleteTraitment.Canceling -= MailTraitment_Canceling;
			}
		}
		
		/// <summary>
		/// Reactive itself to cancel request
		/// </summary>
		/// <param name="args"></param>
		private void MailTraitment_Canceling(ProgressTraitment.CancelingEventArgs args)
		{
			// Closing the client makes any pending read or write on the stream fail, which aborts
			// the running command.
			this.Close();
		}
	}
}
