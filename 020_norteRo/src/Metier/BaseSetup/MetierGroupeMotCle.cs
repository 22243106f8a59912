/*
 * Edits a single groupetheme row, a group of mots clés, through a CMetier. NewClass creates the
 * row from Ref_GroupeTheme, the getter and setter handle its libellé, LoadFromGroupeMotCle reads
 * an existing row by number, and ListCheckData reports error 1 when the libellé is empty or null.
 */
using System.Collections.Generic;
using System.Diagnostics.CodeAnalysis;
using RepCommon.Constantes;
using RepGestionBase;
using RepMetier;

namespace norteRo.Metier.BaseSetup
{
    public class MetierGroupeMotCle : CMetier
    {
        /// <summary>
        /// Row table created by NewClass; the getter and the setter both read and write through it.
        /// </summary>
        private TClassTable _GroupeTheme;

        public MetierGroupeMotCle(List<PluginMetier> PluginMetiers = null) : base(PluginMetiers)
        {
            TransactionClient = false;
            RepPriorities = RepPriorities.eMotCle;
        }

        protected override TClassTable[] NewClass(TClassTable Parent, ContexteCMetier ContexteCMetier)
        {
            _GroupeTheme = new TClassTable(Parent, new Ref_GroupeTheme(), ContexteCMetier);

            return new[] { _GroupeTheme };
        }

        #region Get - Retovoi la valeur

        public string GetGroupeMotCleLibelle()
        {
            return (string)_GroupeTheme["libelle"];
        }

        #endregion

        #region Set - Defini la valeur

        public void SetGroupeMotCleLibelle(string Libelle)
        {
            // A null libellé throws from Trim; the stored text is lowercased.
            _GroupeTheme["libelle"] = Libelle.Trim().ToLower();
        }

        #endregion

        #region Static - charge un GroupeMotCle spécifique

        public static MetierGroupeMotCle LoadFromGroupeMotCle(ContexteMetier Contexte, string No_GroupeMotCle, List<PluginMetier> PluginMetiers)
        {
            MetierGroupeMotCle metier = new MetierGroupeMotCle(PluginMetiers);

            long no_groupetheme;
            // A string that does not parse leaves 0 in the filter, so the row with number 0 is
            // requested.
            long.TryParse(No_GroupeMotCle, out no_groupetheme);

            metier.Load(Contexte, new ChampWhere("groupetheme", "groupetheme.no_groupetheme = " + no_groupetheme));

            return metier;
        }

        #endregion

        #region Ref_GroupeTheme

        [SuppressMessage("ReSharper", "InconsistentNaming")]
        private class Ref_GroupeTheme : TRefTable
        {
            public Ref_GroupeTheme() : base("groupetheme")
            {
                EvConstruction += delegate(object sender, TRefTable.EventArgsConstruction e)
                {
                    // On this table, quarantaine is forced to eLecture.
                    e.Parent.Comportement.Force(RepCommon.TypeRW.eLecture, "quarantaine");
                };
            }
        }

        #endregion

        #region Erreur

        [ErreurAttribut(" 1 : Le libellé du groupe de mots clés est vide")]
        public override List<int> ListCheckData(ContexteMetier ContexteMetier)
        {
            List<int> Erreurs = new List<int>();

            if (GetGroupeMotCleLibelle() == "" || GetGroupeMotCleLibelle() == null)
                Erreurs.Add(1);

            return Erreurs;
        }

        #endregion
    }
}
