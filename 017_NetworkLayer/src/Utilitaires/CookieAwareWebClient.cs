/*
 * WebClient that attaches one CookieContainer and a configurable timeout to every HTTP request it
 * creates. Cookies set by one response are sent with later requests made through any client
 * holding the same container.
 */
using System;
using System.Net;
using logger;

namespace NetworkLayer.Utilitaires
{
	/// <summary>
	/// Description résumée de CookieAwareWebClient.
	/// </summary>
	public class CookieAwareWebClient : WebClient
	{
		private int _Timeout = 65000;
		public int TimeOut
		{
			get {
				return _Timeout;
			}
			set {
				_Timeout = value;
			}
		}
		
		CookieContainer m_container = new CookieContainer();
		public CookieContainer Session
		{
			get {
				return this.m_container;
			}
			set {
				this.m_container = value;
			}
		}
		
		public static CookieAwareWebClient GetNetWebClient(CookieContainer Session)
		{
			CookieAwareWebClient ToRet = new CookieAwareWebClient();
			ToRet.Session = Session;
			return ToRet;
		}
		
		protected override WebRequest GetWebRequest(Uri address)
		{
			WebRequest request = base.GetWebRequest(address);
			if(request is HttpWebRequest)
				((HttpWebRequest)(request)).CookieContainer = this.m_container;
			// Timeout is in milliseconds, so the default 65000 is 65 seconds.
			request.Timeout = _Timeout;
			ULog.ThreadLog.Debug("Requête web ({0}) {1}",request.Method,request.RequestUri);
			return request;
		}
	}
}
