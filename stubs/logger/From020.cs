// Additions for 020_norteRo to the replacement of the product's logger library (not in this repository): the named error codes its business objects throw.
namespace logger
{
    /// <summary>Codes des erreurs levées par les métiers (UEG_Exception).</summary>
    public enum DescErreurs { eInterneErr = 0x10000A2 }
}

namespace logger
{
    public partial class NF525Audit
    {
        /// <summary>Droit accordé ou retiré à un groupe de profils (événement 130).</summary>
        public void Audit130_HabilitationGroupe(ulong No_Groupe, string Groupe, string Texte, string Complement)
        {
            _Audit(130, string.Format("{0} {1} : {2}{3}", No_Groupe, Groupe, Texte, Complement == null ? "" : " (" + Complement + ")"));
        }

        /// <summary>Droit accordé ou retiré à un profil (événement 130).</summary>
        public void Audit130_HabilitationUtilisateur(ulong No_Profil, string Texte, string Complement)
        {
            _Audit(130, string.Format("{0} : {1}{2}", No_Profil, Texte, Complement == null ? "" : " (" + Complement + ")"));
        }
    }
}
