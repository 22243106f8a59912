// Additions for 014 to the replacement of the product's piu_Systeme library (not in this repository): the system messages as 014 names them (IMail.MetierMsg, IMail.TypeInfoSyst).
namespace piu_Systeme.IMail
{
    public static partial class IMail
    {
        /// <summary>Le message d'information du système.</summary>
        public partial class MetierMsg : global::piu_Systeme.IMail.MetierMsg
        {
            public MetierMsg(string Expediteur, string Sujet) : base(Expediteur, Sujet) { }
        }

        /// <summary>Les listes de diffusion du système.</summary>
        public static partial class TypeInfoSyst
        {
            public const global::piu_Systeme.IMail.TypeInfoSyst MAGASIN = global::piu_Systeme.IMail.TypeInfoSyst.MAGASIN;
        }
    }
}
