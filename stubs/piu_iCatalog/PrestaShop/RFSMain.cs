// Replaces the product's piu_iCatalog library (not in this repository): a sub-family (sous_famille) found by its code (code_rfs) and back,
// for the sub-families that a PrestaShop site's shipping, packing and balancing lines are sold under.
using System;
using RepGestionSQL;
using TemplateObjet;

namespace piu_iCatalog.PrestaShop
{
    public static partial class RFSMain
    {
        /// <summary>Numéro de la sous-famille de ce code ("" si aucune).</summary>
        public static string GetNo(ProgressTraitment Traitment, string CodeRFS) { return _Lire(Traitment, "no_sous_famille", "code_rfs = @p0", CodeRFS); }

        /// <summary>Code de la sous-famille de ce numéro ("" si aucune).</summary>
        public static string GetCode(ProgressTraitment Traitment, string NoRFS) { return _Lire(Traitment, "code_rfs", "no_sous_famille = @p0", SqlParametres.No(NoRFS)); }

        private static string _Lire(ProgressTraitment Traitment, string Colonne, string Condition, object Valeur)
        {
            string r = "";
            SqlParametres.Lire(LienSGBDM.SGBDM.ListeConnexions, Traitment, "SELECT " + Colonne + " FROM sous_famille WHERE quarantaine = 0 AND " + Condition + " LIMIT 1",
                R => r = SqlParametres.Texte(R, 0), Valeur);
            return r;
        }
    }
}
