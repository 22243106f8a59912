// Additions for 020_norteRo (companies) to the replacement of the product's logger library (not in this repository): the NF525 audit of a change of financial year and the printed key of a signature.
namespace logger
{
    public partial class NF525Audit
    {
        /// <summary>Changement de la date de fin d'exercice (événement 400), date au format yyyyMMdd.</summary>
        public void Audit400_ChangementExercice(string DateExercice) { _Audit(400, DateExercice); }
    }

    public static partial class Crypte
    {
        /// <summary>Code clé imprimé d'une signature : ses 3e, 7e, 13e et 19e caractères (ceux qui existent).</summary>
        public static string CodeCleDebit(string Signature)
        {
            System.Text.StringBuilder Code = new System.Text.StringBuilder();
            foreach (int Position in new int[] { 3, 7, 13, 19 })
                if (Signature != null && Signature.Length >= Position) Code.Append(Signature[Position - 1]);
            return Code.ToString();
        }
    }
}
