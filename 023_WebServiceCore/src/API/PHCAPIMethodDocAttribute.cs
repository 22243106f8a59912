/*
 * Documentation for an API method: a required help text, plus optional remarks and a return value
 * description, each null when omitted.
 */
using System;

namespace WebServiceCore.API
{
    [AttributeUsage(AttributeTargets.Method)]
    public class PHCAPIMethodDocAttribute : Attribute
    {
        public string HelpTxt;
        public string Remarks;
        public string ReturnValue;

        public PHCAPIMethodDocAttribute(string help, string remarks = null, string returnValue = null)
        {
            HelpTxt = help;
            Remarks = remarks;
            ReturnValue = returnValue;
        }
    }
}
