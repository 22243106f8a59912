/*
 * Edits a single level row of table niveauN, where N is a number from 1 to 4 fixed at construction
 * that also suffixes the key column no_niveauN. NewClass builds the row through Ref_Niveau, which
 * makes quarantaine read-only. LoadFromNiveau then reads one row by key. Validation reports an
 * empty label, except on the row whose key equals NO_NIVEAU_AUCUN.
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
    public class MetierNiveau : CMetier
    {
        #region private
        /// <summary>
        /// Key value that ListCheckData exempts from the empty-label check.
        /// </summary>
        private const long NO_NIVEAU_AUCUN = 16384;

        private TClassTable _Niveau;
        private byte _NumeroNiveau;

        private class Ref_Niveau : TRefTable
        {
            public Ref_Niveau ( byte NumeroNiveau )
                : base ( "niveau" + NumeroNiveau.ToString ( ) )
            {
                EvConstruction += ( object sender, EventArgsConstruction e ) =>
                    {
                        e.Parent.Comportement.Force ( TypeRW.READONLY, new string[] { "quarantaine" } );
                    };
            }
        }
        #endregion




        /// <summary>
        /// Passes no plugins to the main constructor, which does all the setup.
        /// </summary>
        public MetierNiveau( byte NumeroNiveau )
            : this( null , NumeroNiveau)
        {
        } 

        /// <summary>
        /// Constructeur principal
        /// </summary>
        /// <param name="PluginMetiers">liste des plugin Metiers</param>
        public MetierNiveau( List< PluginMetier > PluginMetiers ,  byte NumeroNiveau)
            : base ( PluginMetiers ,  false)
        {
            // Unlike MetierGrilleNiveau, this class sets these in the main constructor, so
            // instances built with plugins get them too.
            TransactionClient = false ;
            RepPriorities = RepPriorities.NoRead;

            _NumeroNiveau = NumeroNiveau;
            // Only 1 to 4 pass. The exception is raised before NewMetier, so no table is built.
            if (_NumeroNiveau < 1 || _NumeroNiveau > 4)
            {
                throw new UEG_Exception(16777378, LoadResources.LoadPack.Translate("Le niveau doit être comprise entre 1 et 4"));
            }
            NewMetier();
        }


        /// <summary>
        /// Mise en place des métiers
        /// </summary>
        protected override TClassTable[] NewClass(TClassTable Parent, ContexteCMetier ContexteCMetier)
        {
            _Niveau = new TClassTable(Parent, new Ref_Niveau(_NumeroNiveau), ContexteCMetier);

            return new TClassTable[] { _Niveau  };
        }



        #region Get
        public string GetNiveauLibelle()
        {
            return (string)_Niveau["libelle"];
        }
        public long GetNiveauNoNiveau()
        {
            // The cast to long throws if no_niveauN is null.
            return (long)_Niveau["no_niveau"+_NumeroNiveau.ToString()];
        }
        #endregion

        #region Set
        public void SetNiveauLibelle(string Libelle)
        {
            // Stored trimmed and lower-cased; a null label throws.
            _Niveau["libelle"] = Libelle.Trim().ToLower();
        }


        #endregion


        
      
        
        public static MetierNiveau LoadFromNiveau(ContexteMetier Contexte, byte NumeroNiveau, string No_Niveau, List<PluginMetier> PluginMetiers)
        {
            MetierNiveau Metier = new MetierNiveau(PluginMetiers,NumeroNiveau);

            long NoNiveau;
            // Text that does not parse leaves 0, so the load looks for key 0. Example: level 3 and
            // "42" give "niveau3.no_niveau3 = 42".
            long.TryParse(No_Niveau, out NoNiveau);

            Metier.Load(Contexte,
                new ChampWhere("niveau"+NumeroNiveau.ToString(),
                    string.Format("niveau{1}.no_niveau{1} = {0}",
                    NoNiveau,
                    NumeroNiveau)));
            return Metier;
        }







        [ErreurAttribut(
@" 1 : Le libellé du niveau est vide")]
        public override List<int> ListCheckData(ContexteMetier ContexteMetier)
        {
            // Gives code 1 for a null or empty label unless the row's key equals NO_NIVEAU_AUCUN.
            List<int> lstInt = new List<int>();
            if (GetNiveauLibelle() == "" || GetNiveauLibelle() == null)
            {
                // The key column may be null, for example on a row that has not
                // been saved yet.
                if ((_Niveau["no_niveau"+_NumeroNiveau.ToString()] as long?) != NO_NIVEAU_AUCUN )
                {
                    // A null key becomes a null long?, which is not equal to the constant, so an
                    // unsaved row with no label still gets code 1.
                    lstInt.Add(1);
                }
            }
            

            return lstInt;
        }
    }
}
