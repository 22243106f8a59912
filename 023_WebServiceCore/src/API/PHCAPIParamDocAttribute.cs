/*
 * Holds the help text shown in the documentation for one API method parameter.
 */
using System;

namespace WebServiceCore.API
{
    [AttributeUsage(AttributeTargets.Parameter)]
    public class PHCAPIParamDocAttribute : Attribute
    {
        public string HelpTxt;

        public PHCAPIParamDocAttribute(string help)
        {
            HelpTxt = help;
        }
    }
}
