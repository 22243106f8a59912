/*
 * Reports an API failure as an HTTP 500 error carrying the given message.
 */
using EmbeddedHttpServer.Exceptions;
using System.Net;

namespace WebServiceCore.API
{
	public class WebApiException : HttpErrorException
	{
		public WebApiException(string msg)
			: base(HttpStatusCode.InternalServerError, msg, true)
		{ }
	}

}
