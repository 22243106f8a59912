using IOLicence;

namespace LanveTo
{
    /// <summary>
    /// Droit demandé à l'autorisation : le droit (DroitRc), le droit de question qui la demande même
    /// quand DroitRc est tenu (QuestionRc), et les taux de remise ou de solde à autoriser (-1 : aucun).
    /// Deux demandes égales comptent pour une.
    /// </summary>
    public class QDroit
    {
        public readonly CSTRights DroitRc;
        public readonly CSTRights QuestionRc;
        public decimal PRemise = decimal.MinusOne;
        public decimal PSolde = decimal.MinusOne;

        public QDroit(CSTRights Droit, CSTRights Question)
        {
            DroitRc = Droit;
            QuestionRc = Question;
        }

        public override bool Equals(object obj)
        {
            QDroit d = obj as QDroit;
            return d != null && d.DroitRc == DroitRc && d.QuestionRc == QuestionRc && d.PRemise == PRemise && d.PSolde == PSolde;
        }

        public override int GetHashCode()
        {
            return DroitRc.GetHashCode() ^ (QuestionRc.GetHashCode() * 31) ^ PRemise.GetHashCode() ^ (PSolde.GetHashCode() * 17);
        }
    }
}
