// Additions for 023 to the stand-in of the product's LoadResources library: an exception whose message is translated.
using System;

namespace LoadResources
{
    /// <summary>Exception dont le message est traduit et formaté par LoadPack</summary>
    public partial class LException : Exception
    {
        public LException(string format, params object[] args) : base(LoadPack.StringFormat(format, args)) { }
        public LException(Exception inner, string format, params object[] args) : base(LoadPack.StringFormat(format, args), inner) { }
    }
}
