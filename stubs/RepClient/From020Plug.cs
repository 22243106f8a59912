// Additions for 020_norteRo (keywords) to the replacement of the product's RepClient library (not in this repository): the service's answer codes.
namespace RepClient
{
    /// <summary>Codes de réponse du service à une requête (ceux du paquet VNW).</summary>
    public static partial class AnswerCodes
    {
        /// <summary>Instructions reçues et exécutées.</summary>
        public const int ccCopyComplete = stdAnswerCode.OK;
    }
}
