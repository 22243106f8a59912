/*
 * Documentation for an API class: a required help text and optional remarks, left null when
 * omitted.
 */
using System;

namespace WebServiceCore.API
{
    [AttributeUsage(AttributeTargets.Class)]
    public class PHCAPIDocAttribute : Attribute
    {
        public string HelpTxt;
        public string Remarks;

        public PHCAPIDocAttribute(string help, string remarks = null)
        {
            HelpTxt = help;
            Remarks = remarks;
        }
    }
}
