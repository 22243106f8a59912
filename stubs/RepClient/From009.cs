// Additions for 009 to the replacement of the product's RepClient library (not in this repository): names of the answer codes.
namespace RepClient
{
    /// <summary>Codes de réponse du service.</summary>
    public static partial class AnswerMessages
    {
        public const int OK = stdAnswerCode.OK;
    }

    public partial class RepMessage
    {
        /// <summary>Codes de réponse du service.</summary>
        public static partial class eAnswerCode
        {
            public const int repOk = stdAnswerCode.OK;
        }
    }
}
