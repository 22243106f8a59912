/*
 * Edits a rayon row through a CMetier. NewClass builds the row from Ref_Rayon, the setters trim
 * and lowercase the libellé, code and HS code, and LoadFromRayon reads an existing row by number.
 * ListCheckData reports error 1 for an empty libellé and error 2 for an empty code_rayon.
 * MetierFamille reads code_rayon from the same rayon table to build its code_rf.
 */
using System.Collections.Generic;
using System.Diagnostics.CodeAnalysis;
using RepCommon.Constantes;
using RepGestionBase;
using RepMetier;

namespace norteRo.Metier.BaseSetup
{
    public class MetierRayon : CMetier
    {
        /// <summary>
        /// Row table created by NewClass; every getter and setter reads or writes through it.
        /// </summary>
        private TClassTable _Rayon;

        public MetierRayon(List<PluginMetier> PluginMetiers = null) : base(PluginMetiers)
        {
            TransactionClient = false;
            RepPriorities = RepPriorities.eRayon;
        }

        protected override TClassTable[] NewClass(TClassTable Parent, ContexteCMetier ContexteCMetier)
        {
            _Rayon = new TClassTable(Parent, new Ref_Rayon(), ContexteCMetier);

            return new[] { _Rayon };
        }

        #region Get - Retovoi la valeur

        public string GetRayonLibelle()
        {
            return (string)_Rayon["libelle"];
        }
        public string GetRayonCodeRayon()
        {
            return (string)_Rayon["code_rayon"];
        }
        public string GetRayonHSCode()
        {
            return (string)_Rayon["hscode"];
        }
        public long GetRayonNoRayon()
        {
            // Unboxed directly, so the column is expected to hold a value.
            return (long)_Rayon["no_rayon"];
        }

        #endregion

        #region Set - Defini la valeur

        public void SetRayonLibelle(string Libelle)
        {
            _Rayon["libelle"] = Libelle.Trim().ToLower();
        }
        public void SetRayonCodeRayon(string Code_Rayon)
        {
            // Unlike the famille code, no length check is made here; the code is only trimmed and
            // lowercased.
            _Rayon["code_rayon"] = Code_Rayon.Trim().ToLower();
        }
        public void SetRayonCodeRayon(char Code_Rayon)
        {
            // Converts the char and goes through the string overload, so the same trimming and
            // lowercasing apply.
            SetRayonCodeRayon(Code_Rayon.ToString());
        }
        public void SetRayonHSCode(string HScode)
        {
            _Rayon["hscode"] = HScode.Trim().ToLower();
        }

        #endregion

        #region Static - charge un Rayon spécifique

        public static MetierRayon LoadFromRayon(ContexteMetier Contexte, string No_Rayon, List<PluginMetier> PluginMetiers)
        {
            MetierRayon metier = new MetierRayon(PluginMetiers);

            long no_rayon;
            // A string that does not parse leaves 0 in the filter.
            long.TryParse(No_Rayon, out no_rayon);

            metier.Load(Contexte, new ChampWhere("rayon", "rayon.no_rayon = " + no_rayon));

            return metier;
        }

        #endregion

        #region Ref_Rayon

        [SuppressMessage("ReSharper", "InconsistentNaming")]
        private class Ref_Rayon : TRefTable
        {
            public Ref_Rayon() : base("rayon")
            {
                EvConstruction += delegate(object sender, TRefTable.EventArgsConstruction e)
                {
                    // quarantaine is forced to eLecture; unlike the rayon reference in
                    // MetierFamille, this one sets no TypeRW.
                    e.Parent.Comportement.Force(RepCommon.TypeRW.eLecture, "quarantaine");
                };
            }
        }

        #endregion

        #region Erreur

        [ErreurAttribut("1 : Le libellé du rayon est vide\r\n" +
                        "                         2 : Le code rayon est vide")]
        public override List<int> ListCheckData(ContexteMetier ContexteMetier)
        {
            List<int> Erreurs = new List<int>();

            if (GetRayonLibelle() == "" || GetRayonLibelle() == null)
                Erreurs.Add(1);
            // Both an empty and a null code give error 2.
            if (GetRayonCodeRayon() == "" || GetRayonCodeRayon() == null)
                Erreurs.Add(2);

            return Erreurs;
        }

        #endregion
    }
}
