using System;
using System.ComponentModel;
using System.Net;
using System.Text;

namespace NetworkLayer.Utilitaires
{
	/// <summary>
	/// Readable URI
	/// </summary>
	[Serializable]
	[TypeConverter(typeof(VNWURLConverter))]
	public class VNWURL
	{
		private string _name = "";
		private string _protocol = "";
		private string _user = "";
		private string _pass = "";
		private string _host = "";
		private ushort _port;
		private string _path = "";
		
		/// <summary>
		/// Name of this URL (if not supplied in constructor then take it into current context)
		/// </summary>
		public string Name
		{
			get
			{
				return _name;
			}
			set
			{
				_name = value;
			}
		}

		/// <summary>
		/// Protocol string, ie : 'http'
		/// </summary>
		public string Protocol
		{
			get
			{
				return _protocol;
			}
			set
			{
				_protocol = value;
			}
		}
		
		/// <summary>
		/// User name supplied in the URL
		/// </summary>
		public string User
		{
			get 
			{
				return _user;
			}
			set 
			{
				_user = value;
			}
		}

		/// <summary>
		/// Password supplied in the URL
		/// </summary>
		public string Password
		{
			get 
			{
				return _pass;
			}
			set 
			{
				_pass = value;
			}
		}

		/// <summary>
		/// Host name supplied in the URL (forced to lower case)
		/// </summary>
		public string Host
		{
			get 
			{
				// The host is lower-cased again on read because FromString writes _host directly,
				// bypassing the setter.
				return _host.ToLower();
			}
			set 
			{
				// A null value throws here; the Path setter behaves the same way.
				_host = value.ToLower();
			}
		}

		/// <summary>
		/// Port number supplied in the URL
		/// </summary>
		public ushort Port
		{
			get 
			{
				return _port;
			}
			set 
			{
				_port = value;
			}
		}
		
		/// <summary>
		/// Path supplied in URL
		/// </summary>
		public string Path
		{
			get 
			{
				return _path;
			}
			set 
			{
				// Backslashes become forward slashes, e.g. "a\b" is stored as "a/b".
				_path = value.Replace("\\", "/");
			}
		}		
	
		/// <summary>
		/// Test if this URL is a url only with a name
		/// </summary>
		public bool IsEmpty
		{
			get
			{
				// Only the host counts, so a URL with a name and a protocol but no host is still
				// empty.
				if (_host == "" || _host == null)
				{
					return true;
				}
				else
				{
					return false;
				}
			}
		}

		/// <summary>
		/// Create a new URL object
		/// </summary>
		public VNWURL()
		{
		}

		/// <summary>
		/// Create a new URL object with host and port
		/// </summary>
		/// <param name="Host">The host to specify</param>
		/// <param name="Port">The port to specify</param>
		public VNWURL(string Host, ushort Port)
		{
			this.Host = Host;
			this.Port = Port;
		}
		
		/// <summary>
		/// Create a URL object from its string representation
		/// </summary>
		public static VNWURL FromString(string FormattedString)
		{
			if (FormattedString == "" || FormattedString == null)
			{
				return null;
			}
			
			VNWURL url = new VNWURL();
			// Only null or empty input returns null. Relative or malformed strings make the Uri
			// constructor throw UriFormatException.
			Uri u = new Uri(FormattedString);
			url._protocol = u.Scheme;
			int pos = u.UserInfo.IndexOf(':');
			// With pos > 0, a user info such as ":secret" (empty user) is kept whole as the user
			// name.
			if (pos > 0)
			{
				url._user = u.UserInfo.Substring(0, pos);
				url._pass = u.UserInfo.Substring(pos + 1);
			}
			else
			{
				url._user = u.UserInfo;
			}
			
			// Brackets are removed, so "[::1]" is stored as "::1". The formatting methods add them
			// back whenever the host contains ':'.
			url._host = u.Host.Replace("[","").Replace("]","");
			
			// Only the outer slashes are trimmed and the query is kept: "/a/b/?x=1" becomes
			// "a/b/?x=1".
			url._path = u.PathAndQuery.Trim('/');

			// Uri reports the scheme's default port when none is given, or -1 for a scheme without
			// one, which leaves the port at 0.
			if (u.Port >= 0)
			{
				url._port = Convert.ToUInt16(u.Port);
			}
			return url;
		}

		/// <summary>
		/// Create a string representation with beauty-side information
		/// </summary>
		public string ToHumanString()
		{
			var String = new StringBuilder();

			if (_name != "" && _name != null)
			{
				String.Append("(");
				String.Append(_name);
				String.Append(") ");
			}
			
			if (_protocol != "" && _protocol != null)
			{
				String.Append(_protocol);
				String.Append("://");
			}
			
			if (_user != "" && _user != null)
			{
				String.Append(_user);
				String.Append("@");
			}
			
			if (_host != "" && _host != null)
			{
				string hostname = _host.ToLower();
				
				if( _host.IndexOf(':') >= 0 ) // format IPv6
				{
					hostname = "[" + hostname + "]";
				}
     
				String.Append(hostname);
			}
			else
			{
				// Without a host, "localhost" is displayed.
				String.Append( "localhost" );
			}
			
			// Port 0 means unset and is left out.
			if (_port != 0)
			{
				String.Append(":");
				String.Append(_port);			
			}
			
			if (_path != "" && _path != null)
			{
				String.Append("/");
				String.Append(_path);
			}

			return String.ToString();
		}
		
		/// <summary>
		/// Create a secure string representation (ie: no password is shown)
		/// </summary>
		public string ToSecureString()
		{
			string hostname = _host.ToLower();
				
			if( _host.IndexOf(':') >= 0 ) // format IPv6
			{
				hostname = "[" + hostname + "]";
			}
     
			return string.Format("{0}://{1}:{2}@{3}:{4}/{5}/", _protocol, _user, "***", hostname, _port, _path);
		}

		/// <summary>
		/// Assert that the URL has a name - if no name has been initialized - brute been it with the name supplied
		/// </summary>
		public void AssertName(string Name)
		{
			if( _name == "" || _name == null)
			{
				_name = Name;
			}
		}
		
		/// <summary>
		/// Clone this object
		/// </summary>
		public VNWURL Clone()
		{
			// The name is not copied; the clone starts without one.
			return new VNWURL()
			{
				_host = _host,
				_pass = _pass,
				_path = _path,
				_port = _port,
				_protocol = _protocol,
				_user = _user
			};
		}
		
		/// <summary>
		/// Stringify the object without its name
		/// </summary>
		public override string ToString()
		{
			// VNWURLConverter uses this, so the string shown in property editors includes the
			// password.
			return ToString(true);
		}
		
		/// <summary>
		/// Useful in Modbus context
		/// </summary>
		public string ToString(bool ProtocolInformation)
		{
			string hostname = _host.ToLower();
			
			if( _host.IndexOf(':') >= 0 ) // format IPv6
			{
				hostname = "[" + hostname + "]";
			}

			var UnStringBuilder = new StringBuilder();
			
			if( ProtocolInformation )
			{
				UnStringBuilder.Append(_protocol);
				UnStringBuilder.Append("://");
				
				if( _user != "" )
				{
					UnStringBuilder.Append( _user );
					
					if( _pass != "" )
					{
						UnStringBuilder.Append( ":" );
						UnStringBuilder.Append( _pass );
					}
					
					UnStringBuilder.Append( "@" );
				}
			}
			
			UnStringBuilder.Append(hostname);
			
			if (_port > 0)
			{
				UnStringBuilder.Append(":");
				UnStringBuilder.Append(_port);
			}
			
			if( ProtocolInformation )
			{
				UnStringBuilder.Append("/");
				UnStringBuilder.Append(_path);
			}

			return UnStringBuilder.ToString();
		}

		/// <summary>
		/// Check to see if teh supplied URL is the same as this since all the members are equal
		/// </summary>
		public bool IsSameOf(VNWURL url)
		{
			// The name is not compared.
			var IsSame = ( _host == url._host
			               && _pass == url._pass
			               && _path == url._path
			               && _port == url._port
			               && _protocol == url._protocol
			               && _user == url._user);
			return IsSame;
		}

		/// <summary>
		/// Create a WebProxy out of this URL
		/// </summary>
		/// <returns>The valid proxy object to use</returns>
		public WebProxy CreateProxyFromURL()
		{
			if( _host != "" )
			{
				// Port 0 gives "host:0". The second argument makes the proxy bypass local
				// addresses.
				var MyProxy = new WebProxy( _host + ":" + _port.ToString(), true );

				if( _user != null && _user != "" ) // if Username have been supplied
				{
					// The path doubles as the credential domain.
					if( _path != null && _path != "" )
					{
						// we must check for the NTLM authentification type
						// (user name must be supplied under the DOMAIN\USER format and path must be the DOMAIN value)
						
						MyProxy.Credentials = new NetworkCredential(_user, _pass, _path);
					}
					else
					{
						MyProxy.Credentials = new NetworkCredential(_user, _pass);
					}
				}
				
				return MyProxy;
			}
			else
			{
				return null;
			}
		}

		/// <summary>
		/// Permit encoding of a VNWURL into a Uri object
		/// </summary>
		public Uri ToUri()
		{
			// This includes the user and the password in the Uri's user info.
			return new Uri( this.ToString(true) );
		}
	}
	
	/// <summary>
	/// Converter to use VNWURL with standard GUI property editors
	/// </summary>
	public class VNWURLConverter : TypeConverter
	{
		public override bool CanConvertTo(ITypeDescriptorContext context, Type destinationType)
		{
			// let's show in a property grid as a string
			if (destinationType == typeof(string))
			{
				return true;
			}
			
			// or as a normal type !
			return base.CanConvertTo (context, destinationType);
		}

		public override bool CanConvertFrom(ITypeDescriptorContext context, Type sourceType)
		{
			if (sourceType == typeof(string))
			{
				return true;
			}
			
			return base.CanConvertFrom (context, sourceType);
		}

		public override object ConvertTo(ITypeDescriptorContext context, System.Globalization.CultureInfo culture, object value, Type destinationType)
		{
			// when converting toString
			if (destinationType == typeof(string))
			{
				return value.ToString();
			}
			
			return base.ConvertTo (context, culture, value, destinationType);
		}

		public override object ConvertFrom(ITypeDescriptorContext context, System.Globalization.CultureInfo culture, object value)
		{
			// when converting from a string
			if (value is string)
			{
				// An empty string converts to null.
				return VNWURL.FromString(value as string);
			}
			
			return base.ConvertFrom (context, culture, value);
		}
	}
}
