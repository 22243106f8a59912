/*
 * Converts an exception chain into a serializable error record. It holds the message and stack
 * trace, a module name and error codes read from the exception's Data dictionary, and the HTTP
 * status for an HttpErrorException. Each inner exception becomes a nested record, built
 * recursively.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using EmbeddedHttpServer.Exceptions;

namespace WebServiceCore.API
{
    public class PHCAPIError
    {
       
        public string StackTrace = "";
        public string Message = "";
        public int Error;
        public int[] ErrorCodes;
        public string Module;
        public PHCAPIError ErreurSousJacente;

        public PHCAPIError() { }

        public PHCAPIError(Exception ex)
        {
            StackTrace = ex.StackTrace;
            Message = ex.Message;
            Module = ex.Data.Contains("metierobj") ? Convert.ToString(ex.Data["metierobj"]) : null;

            if (ex.Data.Contains("errorcode"))
            {
                int err;
                // A single errorcode is kept only if its string form parses as an int, so "404" or
                // 404 gives [404] while "abc" leaves ErrorCodes null.
                if (int.TryParse(Convert.ToString(ex.Data["errorcode"]), out err))
                {
                    ErrorCodes = new int[] { err };
                }
            }
            else if (ex.Data.Contains("errorcodes")) //legacy
            {
                // This entry is read only when errorcode is absent, and only if it is a List<int>;
                // any other type leaves ErrorCodes null.
                List<int> errors = ex.Data["errorcodes"] as List<int>;
                if (errors != null)
                {
                    ErrorCodes = errors.ToArray();
                }
            }

            HttpErrorException heex = ex as HttpErrorException;
            if (heex != null)
            {
                Error = (int)heex.ErrorCode;
            }

            if (ex.InnerException != null)
            {
                ErreurSousJacente = new PHCAPIError(ex.InnerException);
            }

        }

    }
}
