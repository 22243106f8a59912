/*
 * Wraps one row of the regech table, which has a single editable label. The setter stores the
 * label trimmed and lower-cased, and ListCheckData reports code 1 when it is empty or null.
 * LoadFromRegEch loads a row by number, turning non-numeric input into a filter that matches no
 * row. Saves use the medium-response replication priority, and the Ref forces the flag column to
 * TypeRW.No.
 */
using LoadResources;
using RepCommon;
using RepCommon.Constantes;
using RepGestionBase;
using RepMetier;
using System;
using System.Collections.Generic;
using Constantes = RepCommon.Constantes;

namespace norteRo.Metier.BaseSetup
{
    public class MetierRegEch : CMetier
    {
        #region Var internes

        /// <summary>
        /// The single regech row. It is assigned by NewClass and read and written by the label
        /// accessors.
        /// </summary>
        private TClassTable _RegEch;

        #endregion

        public MetierRegEch()
        {
            TransactionClient = false;
            RepPriorities = Constantes.RepPriorities.TempsRéponseMoyen;
        }

        #region Traitement du fichier source Client

        protected override TClassTable[] NewClass(TClassTable Parent, ContexteCMetier ContexteCMetier)
        {
            _RegEch = new TClassTable(Parent, new Ref_RegEch(), ContexteCMetier);
            return new TClassTable[] { _RegEch };
        }

        public string GetRegEchLibelle()
        {
            return (string)_RegEch["libelle"];
        }

        public void SetRegEchLibelle(string Nom)
        {
            // The label is stored trimmed and lower-cased. A null argument throws
            // NullReferenceException.
            _RegEch["libelle"] = Nom.Trim().ToLower();
        }

        #endregion

        #region Read

        public static MetierRegEch LoadFromRegEch( ContexteMetier Contexte, String No_RegEch)
        {
            MetierRegEch c = new MetierRegEch();
            long noRegEch;
            // Text that does not parse as long becomes the literal NULL, so "= NULL" matches no
            // row. A parsed value is written back as digits.
            string valeur = long.TryParse(No_RegEch, out noRegEch) ? noRegEch.ToString() : "NULL";
            c.Load(Contexte, new ChampWhere("regech", string.Format("regech.no_regech = {0}", valeur)));
            return c;
        }

        #endregion


        #region Gestion des erreurs

        [ErreurAttribut("1 : Nom du réglement non défini")]
        public override List<int> ListCheckData(ContexteMetier ContexteMetier)
        {
            List<int> Erreur = new List<int>();

            // Error 1 covers both an empty label and a null one.
            if ((GetRegEchLibelle() == "") || (GetRegEchLibelle() == null))
            {
                Erreur.Add(1);
            }

            return Erreur;
        }

        #endregion



        #region Gestion Ref

        private class Ref_RegEch : TRefTable
        {
            public Ref_RegEch()
                : base("regech")
            {
                // On construction, forces the flag column to TypeRW.No.
                EvConstruction += (object sender, EventArgsConstruction e) =>
                                  {
                                  e.Parent.Comportement.Force(TypeRW.No, "flag");
                                  };
            }
        }
        #endregion
    }
}
