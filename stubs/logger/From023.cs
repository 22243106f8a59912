// Additions for 023 to the stand-in of the product's logger library: a message logged with its exception.
using System;

namespace logger
{
    public partial class ULog
    {
        public void Log(LogLevel level, string fmt, Exception e, params object[] args) { Log(level, e, fmt, args); }
    }
}
