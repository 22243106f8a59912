/*
 * Edits one row of the saison table, where the only field handled is a lower-cased label.
 * Ref_Saison makes quarantaine read-only when NewClass builds the row. LoadFromSaison reads one
 * row by no_saison, and ListCheckData reports an empty label as code 1.
 */
using System;
using System.Collections.Generic;

using logger;

using RepGestionBase;
using RepGestionBase.Replication;

using RepMetier;

using RepCommon;
using RepCommon.Constantes;

namespace norteRo.Metier.BaseSetup
{
    public class MetierSaison : CMetier
    {
        #region private
        private TClassTable _Saison;

        private class Ref_Saison : TRefTable
        {
            public Ref_Saison()
                : base("saison")
            {
                EvConstruction += (object sender, EventArgsConstruction e) =>
                    {
                        e.Parent.Comportement.Force(TypeRW.READONLY, new string[] { "quarantaine" });
                    };
            }
        }
        #endregion



        /// <summary>
        /// A call with no arguments binds here rather than to the optional-parameter constructor,
        /// because C# prefers the overload that needs no default value filled in.
        /// </summary>
        public MetierSaison()
        {
            TransactionClient = false;
            RepPriorities = RepPriorities.NoRead;
        }


        /// <summary>
        /// Constructeur principal
        /// </summary>
        /// <param name="PluginMetiers">liste des plugin Metiers</param>
        public MetierSaison(List< PluginMetier > PluginMetiers = null): base (PluginMetiers)
        {
            // Both constructors set the same transaction and replication settings, so a season
            // gets them however it is built.
            TransactionClient = false ;
            RepPriorities = RepPriorities.NoRead;
        }


        /// <summary>
        /// Mise en place des métiers
        /// </summary>
        protected override TClassTable[] NewClass(TClassTable Parent, ContexteCMetier ContexteCMetier)
        {
            // The season row is the only table of this business object.
            _Saison = new TClassTable(Parent, new Ref_Saison(), ContexteCMetier);

            return new TClassTable[] { _Saison };
        }



        #region Get
        public string GetSaisonLibelle()
        {
            return (string)_Saison["libelle"];
        }
        #endregion

        #region Set
        public void SetSaisonLibelle(string Libelle)
        {
            // Stored trimmed and lower-cased; a null label throws.
            _Saison["libelle"] = Libelle.Trim().ToLower();
        }


        #endregion






        public static MetierSaison LoadFromSaison(ContexteMetier Contexte, string No_Saison, List<PluginMetier> PluginMetiers)
        {
            MetierSaison Metier = new MetierSaison(PluginMetiers);

            long NoSaison;
            // Text that does not parse leaves 0. Example: "8" gives the filter "saison.no_saison =
            // 8".
            long.TryParse(No_Saison, out NoSaison);

            Metier.Load(Contexte,
                new ChampWhere("saison",
                    string.Format("saison.no_saison = {0}",
                    NoSaison)));
            return Metier;
        }






        [ErreurAttribut(
@"1 : Le libellé de la saison est vide")]
        public override List<int> ListCheckData(ContexteMetier ContexteMetier)
        {
            List<int> lstInt = new List<int>();
            // Null and empty labels both give code 1. An empty returned list means the season
            // passed.
            if (GetSaisonLibelle() == "" || GetSaisonLibelle() == null)
            {
                lstInt.Add(1);
            }


            return lstInt;
        }
    }
}
