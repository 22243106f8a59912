using RepGestionBase;
using RepCommon;
using RepMetier;
using System.Collections.Generic;
using RepGestionBase.Replication;
using Constantes = RepCommon.Constantes;

namespace norteRo.Metier.BaseSetup
{
    /// <summary>
    /// Métier rechercher ou modifier un compte du plan comptable compatable
    /// </summary>
    public class MetierCptCompte : CMetier
    {
        TClassTable _CptCompte;

        /// <summary>
        /// Refs des tables
        /// </summary>
        #region Ref_Tables
        private class Ref_CptCompta : TRefTable
        {
            /// <summary>
            /// New
            /// </summary>
            public Ref_CptCompta()
                : base("cpt_compte")
            {
                // Each cpt_compte row is built with its cpt_liencomptarfs child rows, which every
                // method here reaches through GetTables("cpt_liencomptarfs").
                EvConstruction += delegate (object sender, EventArgsConstruction e)
                {
                    new TClassTables(e.Parent, new Ref_Cpt_LienComptaRFS());
                    e.Parent.Comportement.Force(TypeRW.Lecture, new string[] { "quarantaine" });
                    e.Parent.SetLecture(Cpt_Compte.libelle, "");
                };
            }
        }
        private class Ref_Cpt_LienComptaRFS : TRefTable
        {
            /// <summary>
            /// New
            /// </summary>
            public Ref_Cpt_LienComptaRFS()
                : base("cpt_liencomptarfs")
            {
                TypeInsWrite = TypeInsWrite.ToClient;
                EvConstruction += delegate (object sender, EventArgsConstruction e)
                {
                };
            }
        }

        #endregion

        /// <summary>
        /// Constructeur
        /// </summary>
        public MetierCptCompte()
        {
            TransactionClient = false;
            RepPriorities = Constantes.RepPriorities.Priority2;
        }

        /// <summary>
        /// Nouvelles classes
        /// </summary>
        /// <param name="Parent">Une référence de base pour Parent</param>
        /// <param name="ContexteCMetier">Contexte de manipulation du métier</param>
        /// <returns></returns>
        protected override TClassTable[] NewClass(TClassTable Parent, ContexteCMetier ContexteCMetier)
        {
            // _CptCompte is set only here. The getters and setters need NewClass to have run
            // first.
            _CptCompte = new TClassTable(Parent, new Ref_CptCompta(), ContexteCMetier);

            return new TClassTable[] { _CptCompte };
        }

        /// <summary>
        /// RECUPERE LE LIBELLE DU COMPTE DU PLAN COMPTABLE
        /// </summary>
        /// <returns></returns>
        public string GetCptCompteLibelle()
        {
            return (string)_CptCompte[Cpt_Compte.libelle];
        }

        /// <summary>
        /// RECUPERE LE NUMERO DU COMPTE DU PLAN COMPTABLE
        /// </summary>
        /// <returns></returns>
        public string GetCptCompteCompte()
        {
            return (string)_CptCompte[Cpt_Compte.compte];
        }

        /// <summary>
        /// RECUPERE LE TYPE DE LIEN. Article, Client, Fournisseur etc
        /// </summary>
        /// <returns></returns>
        public LienCompta GetCptCompteLien()
        {
            return (LienCompta)_CptCompte[Cpt_Compte.lien];
        }

        /// <summary>
        /// RECUPERE LE SENS COMPTABLE. DEBIT > LES LIGNES SONT ECRITES EN DEBIT
        /// </summary>
        /// <returns></returns>
        public SensCompta GetCptCompteSens()
        {
            return (SensCompta)_CptCompte[Cpt_Compte.sens];
        }

        /// <summary>
        /// No DU MAGASIN LIER AU COMPTE COMPTABLE SI AUCUN ALORS <see cref="GetCptCompteNoSociete"/>
        /// </summary>
        /// <returns></returns>
        public object GetCptCompteNoMagasin()
        {
            return _CptCompte[Cpt_Compte.no_magasin];
        }

        /// <summary>
        /// No DE LA SOCIETE LIER AU COMPTE COMPTABLE SI AUCUN ALORS <see cref="GetCptCompteNoMagasin"/>
        /// </summary>
        /// <returns></returns>
        public object GetCptCompteNoSociete()
        {
            return _CptCompte[Cpt_Compte.no_societe];
        }

        /// <summary>
        /// No DU FOURNISSEUR LIER AU COMPTE COMPTABLE
        /// </summary>
        /// <returns></returns>
        public object GetCptCompteNoFournisseur()
        {
            return _CptCompte[Cpt_Compte.no_fournisseur];
        }

        /// <summary>
        /// No DU CLIENT LIER A UNE FAMILLE DE CLIENT LIER AU COMPTE COMPTABLE
        /// </summary>
        /// <returns></returns>
        public object GetCptCompteNoFamilleClient()
        {
            return _CptCompte[Cpt_Compte.no_familleclient];

        }

        /// <summary>
        /// No DU REGLEMENT LIER AU COMPTE COMPTABLE
        /// </summary>
        /// <returns></returns>
        public object GetCptCompteNoReglement()
        {
            return _CptCompte[Cpt_Compte.no_reglement];
        }

        /// <summary>
        /// No DU MEMBRE LIER AU COMPTE COMPTABLE
        /// </summary>
        /// <returns></returns>
        public object GetCptCompteNoMembre()
        {
            return _CptCompte[Cpt_Compte.no_membre];
        }

        /// <summary>
        /// No DU GROUPE DE TAXE LIER AU COMPTE COMPTABLE
        /// </summary>
        /// <returns></returns>
        public object GetCptCompteNoGroupeTaxe()
        {
            return _CptCompte[Cpt_Compte.no_groupe_taxe];
        }


        /// <summary>
        /// LISTE DES SOUS FAMILLES LIEES
        /// </summary>
        /// <returns></returns>
        public List<string> GetSousFamilleS()
        {
            // These are the same numbers as GetSousFamille, turned into strings. Rows whose sous
            // famille is null are skipped there.
            List<string> NoSousFamilles = new List<string>();

            foreach (long NoSousFamille in GetSousFamille())
                NoSousFamilles.Add(NoSousFamille.ToString());

            return NoSousFamilles;
        }

        /// <summary>
        /// LISTE DES SOUS FAMILLES LIEES
        /// </summary>
        /// <returns></returns>
        public List<long> GetSousFamille()
        {
            List<long> SousFamilles = new List<long>();

            foreach (TClassTable LienComptaRFS in (TClassTable)_CptCompte.GetTables("cpt_liencomptarfs"))
            {
                // A link row whose sous famille is null is not listed, so this list can be empty
                // even when a link row exists.
                if (LienComptaRFS[Cpt_LienComptaRFS.no_sous_famille] != null)
                    SousFamilles.Add((long)LienComptaRFS[Cpt_LienComptaRFS.no_sous_famille]);
            }

            return SousFamilles;
        }

        /// <summary>
        /// MODIFIE LE LIBELLE DU COMPTE DU PLAN COMPTABLE
        /// </summary>
        /// <returns></returns>
        public void SetCptCompteLibelle(string Libelle)
        {
            // Both the label and the number are stored trimmed and lower-cased. A null argument
            // throws here before anything is written.
            _CptCompte[Cpt_Compte.libelle] = Libelle.Trim().ToLower();
        }

        /// <summary>
        /// MODIFIE LE NUMERO DU COMPTE DU PLAN COMPTABLE
        /// </summary>
        /// <returns></returns>
        public void SetCptCompteCompte(string Compte)
        {
            // Stored trimmed and lower-cased, so " 411ABC " is saved as "411abc". A null argument
            // throws.
            _CptCompte[Cpt_Compte.compte] = Compte.Trim().ToLower();
        }

        /// <summary>
        /// MODIFIE LE TYPE DE LIEN DU COMPTE DU PLAN COMPTABLE. Article, Client, Fournisseur etc
        /// <remarks>Supprime ou réinitialise aussi les liens aux sous familles (Cpt_LienComptaRFS)</remarks>
        /// </summary>
        public void SetCptCompteLien(LienCompta LienCompta)
        {
            // Changing the link type clears every target number, so the account never keeps a
            // target left over from the previous type.
            _CptCompte[Cpt_Compte.lien] = (int)LienCompta;
            _CptCompte[Cpt_Compte.no_fournisseur] = null;
            _CptCompte[Cpt_Compte.no_familleclient] = null;
            _CptCompte[Cpt_Compte.no_membre] = null;
            _CptCompte[Cpt_Compte.no_reglement] = null;
            _CptCompte[Cpt_Compte.no_groupe_taxe] = null;

            // For LienRFS, an empty list leaves exactly one link row whose sous famille is null.
            // Any other type removes every link row.
            if (LienCompta != LienCompta.LienRFS)
                _NullCptLienComptaRFS();
            else
                SetCptLienComptaRFS(new List<long>());
        }

        public void SetCptCompteSens(SensCompta SensCompta)
        {
            // The sens is copied onto every existing link row so the rows always match the
            // account. Rows added later take it in SetCptLienComptaRFS.
            _CptCompte[Cpt_Compte.sens] = (int)SensCompta;
            foreach (TClassTable LienComptaRFS in (TClassTable)_CptCompte.GetTables("cpt_liencomptarfs"))
                LienComptaRFS[Cpt_LienComptaRFS.sens] = (int)SensCompta;
        }

        /// <summary>
        /// A store and a company are mutually exclusive. Setting one nulls the other, on the
        /// account and on every link row.
        /// </summary>
        public void SetCptCompteNoMagasin(long No_Magasin)
        {
            _CptCompte[Cpt_Compte.no_magasin] = No_Magasin;
            _CptCompte[Cpt_Compte.no_societe] = null;

            foreach (TClassTable LienComptaRFS in (TClassTable)_CptCompte.GetTables("cpt_liencomptarfs"))
            {
                LienComptaRFS[Cpt_LienComptaRFS.no_magasin] = No_Magasin;
                LienComptaRFS[Cpt_LienComptaRFS.no_societe] = null;
            }
        }

        public void SetCptCompteNoSociete(long No_Societe)
        {
            _CptCompte[Cpt_Compte.no_societe] = No_Societe;
            _CptCompte[Cpt_Compte.no_magasin] = null;

            foreach (TClassTable LienComptaRFS in (TClassTable)_CptCompte.GetTables("cpt_liencomptarfs"))
            {
                LienComptaRFS[Cpt_LienComptaRFS.no_societe] = No_Societe;
                LienComptaRFS[Cpt_LienComptaRFS.no_magasin] = null;
            }
        }

        /// <summary>
        /// Every SetCptCompteNo* setter follows the same rule. It sets its own target, nulls the
        /// other four, forces the matching lien and drops all sous famille links.
        /// </summary>
        public void SetCptCompteNoFournisseur(long No_Fournisseur)
        {
            _CptCompte[Cpt_Compte.no_fournisseur] = No_Fournisseur;
            _CptCompte[Cpt_Compte.no_familleclient] = null;
            _CptCompte[Cpt_Compte.no_membre] = null;
            _CptCompte[Cpt_Compte.no_reglement] = null;
            _CptCompte[Cpt_Compte.no_groupe_taxe] = null;
            _CptCompte[Cpt_Compte.lien] = (int)LienCompta.LienFournisseur;
            _NullCptLienComptaRFS();
        }

        public void SetCptCompteNoFamilleClient(long No_FamilleClient)
        {
            _CptCompte[Cpt_Compte.no_fournisseur] = null;
            _CptCompte[Cpt_Compte.no_familleclient] = No_FamilleClient;
            _CptCompte[Cpt_Compte.no_membre] = null;
            _CptCompte[Cpt_Compte.no_reglement] = null;
            _CptCompte[Cpt_Compte.no_groupe_taxe] = null;
            _CptCompte[Cpt_Compte.lien] = (int)LienCompta.LienFamilleClient;
            _NullCptLienComptaRFS();
        }

        public void SetCptCompteNoReglement(long No_Reglement)
        {
            _CptCompte[Cpt_Compte.no_fournisseur] = null;
            _CptCompte[Cpt_Compte.no_familleclient] = null;
            _CptCompte[Cpt_Compte.no_reglement] = No_Reglement;
            _CptCompte[Cpt_Compte.no_membre] = null;
            _CptCompte[Cpt_Compte.no_groupe_taxe] = null;
            _CptCompte[Cpt_Compte.lien] = (int)LienCompta.LienReglement;
            _NullCptLienComptaRFS();
        }

        public void SetCptCompteNoMembre(long No_Membre)
        {
            _CptCompte[Cpt_Compte.no_fournisseur] = null;
            _CptCompte[Cpt_Compte.no_familleclient] = null;
            _CptCompte[Cpt_Compte.no_reglement] = null;
            _CptCompte[Cpt_Compte.no_membre] = No_Membre;
            _CptCompte[Cpt_Compte.no_groupe_taxe] = null;
            _CptCompte[Cpt_Compte.lien] = (int)LienCompta.LienMembre;
            _NullCptLienComptaRFS();
        }

        public void SetCptCompteNoGroupeTaxe(long No_Groupe_Taxe)
        {
            _CptCompte[Cpt_Compte.no_fournisseur] = null;
            _CptCompte[Cpt_Compte.no_familleclient] = null;
            _CptCompte[Cpt_Compte.no_reglement] = null;
            _CptCompte[Cpt_Compte.no_membre] = null;
            _CptCompte[Cpt_Compte.no_groupe_taxe] = No_Groupe_Taxe;
            _CptCompte[Cpt_Compte.lien] = (int)LienCompta.LienGroupeTaxe;
            _NullCptLienComptaRFS();
        }

        /// <summary>
        /// MET A NULL LA PROPRIETE LIEN DU COMPTE
        /// </summary>
        public void SetNullCptLienComptaRFS()
        {
            _CptCompte[Cpt_Compte.no_fournisseur] = null;
            _CptCompte[Cpt_Compte.no_familleclient] = null;
            _CptCompte[Cpt_Compte.no_reglement] = null;
            _CptCompte[Cpt_Compte.no_membre] = null;
            _CptCompte[Cpt_Compte.no_groupe_taxe] = null;
            _CptCompte[Cpt_Compte.lien] = (int)LienCompta.LienAucun;
            _NullCptLienComptaRFS();
        }

        /// <summary>
        /// METHODES PERSO
        /// </summary>
        private void _NullCptLienComptaRFS()
        {
            // The rows are copied to a list first and deleted afterwards, so the collection is not
            // changed while it is being enumerated.
            List<TClassTable> Tables = new List<TClassTable>();
            foreach (TClassTable LienComptaRFS in (TClassTable)_CptCompte.GetTables("cpt_liencomptarfs"))
                Tables.Add(LienComptaRFS);

            foreach (TClassTable Table in Tables)
            {
                DeleteCptLienComptaRFS(Table.MagicNumber);
            }
        }
        /// <summary>
        /// Each string goes through Convert.ToInt64. A value that is not numeric throws before any
        /// row is changed.
        /// </summary>
        public void SetCptLienComptaRFS(List<string> No_Sous_Familles)
        {
            List<long> NoSousFamilles = new List<long>();

            foreach(string No_Sous_Famille in No_Sous_Familles)
                NoSousFamilles.Add(System.Convert.ToInt64(No_Sous_Famille));

            SetCptLienComptaRFS(NoSousFamilles);
        }

        /// <summary>
        /// This brings the link rows in line with the requested sous familles. Existing rows {5, 7}
        /// with a request of [7, 9] give: 5 deleted, 7 updated in place, 9 added.
        /// </summary>
        public void SetCptLienComptaRFS(List<long> No_Sous_Familles)
        {
            _CptCompte[Cpt_Compte.no_fournisseur] = null;
            _CptCompte[Cpt_Compte.no_familleclient] = null;
            _CptCompte[Cpt_Compte.no_reglement] = null;
            _CptCompte[Cpt_Compte.no_membre] = null;
            _CptCompte[Cpt_Compte.no_groupe_taxe] = null;
            _CptCompte[Cpt_Compte.lien] = (int)LienCompta.LienRFS;


            // Sens, store and company are read from the account once and copied onto every kept or
            // new row, so all rows share the account's values.
            SensCompta SensCompta = (SensCompta)_CptCompte[Cpt_Compte.sens];
            object No_Magasin = _CptCompte[Cpt_Compte.no_magasin];
            object No_Societe = _CptCompte[Cpt_Compte.no_societe];

            HashSet<long> NoSousFamillesSave = new HashSet<long>();
            HashSet<long> NoSousFamillesUpdate = new HashSet<long>();
            //Liste pour enregistrer les id du sous famille à effacer par la suite
            List<TClassTable> IdDelete = new List<TClassTable>();
            TClassTables LiensComptaRFS = _CptCompte.GetTables("cpt_liencomptarfs");
            TClassTable LienComptaAvecSousFamilleNull = null;

            foreach (long NoSousFamille in No_Sous_Familles)
            {
                NoSousFamillesSave.Add(NoSousFamille);
            }

            //enregistre les LiensComptaRfs coupe s'il n'existe pas cele qui dois etre sauvegarder
            foreach (TClassTable LienComptaRFS in (TClassTable)LiensComptaRFS)
            {
                // With an empty request, the existing null sous famille row is remembered and
                // reused below rather than deleted.
                if (LienComptaRFS[Cpt_LienComptaRFS.no_sous_famille] == null && No_Sous_Familles.Count == 0)
                {
                    LienComptaAvecSousFamilleNull = LienComptaRFS;
                }
                else if ((LienComptaRFS[Cpt_LienComptaRFS.no_sous_famille] == null && No_Sous_Familles.Count > 0) || 
                    !NoSousFamillesSave.Contains((long)LienComptaRFS[Cpt_LienComptaRFS.no_sous_famille]))
                {
                    IdDelete.Add(LienComptaRFS);
                }
                else
                {
                    // Rows that are kept are recorded here so the adding loop below does not
                    // create a second row for the same sous famille.
                    NoSousFamillesUpdate.Add((long)LienComptaRFS[Cpt_LienComptaRFS.no_sous_famille]);
                    LienComptaRFS[Cpt_LienComptaRFS.sens] = (int)SensCompta;
                    LienComptaRFS[Cpt_LienComptaRFS.no_magasin] = No_Magasin;
                    LienComptaRFS[Cpt_LienComptaRFS.no_societe] = No_Societe;
                }
            }

            // Deletion is done after the enumeration for the same reason as in
            // _NullCptLienComptaRFS.
            foreach (TClassTable IdLienComptaComptaRFS in IdDelete)
            {
                DeleteCptLienComptaRFS(IdLienComptaComptaRFS.MagicNumber);
            }

            foreach (long NoSousFamille in No_Sous_Familles)
            {
                if (!NoSousFamillesUpdate.Contains(NoSousFamille))
                {
                    TClassTable TClassTableNew = LiensComptaRFS.AddNewClassTable();

                    TClassTableNew[Cpt_LienComptaRFS.no_sous_famille] = NoSousFamille;
                    TClassTableNew[Cpt_LienComptaRFS.sens] = (int)SensCompta;
                    TClassTableNew[Cpt_LienComptaRFS.no_magasin] = No_Magasin;
                    TClassTableNew[Cpt_LienComptaRFS.no_societe] = No_Societe;
                }
            }

            // An empty request still leaves one row whose sous famille is null. An earlier row is
            // restored and reused, so only one such row exists.
            if (No_Sous_Familles.Count == 0)
            {
                if (LienComptaAvecSousFamilleNull == null)
                    LienComptaAvecSousFamilleNull = LiensComptaRFS.AddNewClassTable();
                else
                    LienComptaAvecSousFamilleNull.Restore();

                LienComptaAvecSousFamilleNull[Cpt_LienComptaRFS.no_sous_famille] = null;
                LienComptaAvecSousFamilleNull[Cpt_LienComptaRFS.sens] = (int)SensCompta;
                LienComptaAvecSousFamilleNull[Cpt_LienComptaRFS.no_magasin] = No_Magasin;
                LienComptaAvecSousFamilleNull[Cpt_LienComptaRFS.no_societe] = No_Societe;
            }
        }

        /// <summary>
        /// CREE LE LIEN A UNE SOUS FAMILLE
        /// </summary>
        /// <param name="No_Sous_Famille"></param>
        /// <returns></returns>
        public MagicNumber AddCptLienComptaRFS(long No_Sous_Famille)
        {
            // Only the sous famille is set on the new row. Sens, store and company are not filled
            // here, unlike in SetCptLienComptaRFS.
            TClassTable TClassTable = _CptCompte.GetTables("cpt_liencomptarfs").AddNewClassTable();

            TClassTable[Cpt_LienComptaRFS.no_sous_famille] = No_Sous_Famille;

            return TClassTable.MagicNumber;
        }

        /// <summary>
        /// EFFACE LE LIEN A UNE SOUS FAMILLE
        /// </summary>
        /// <param name="MagicCptLienComptaRFS"></param>
        /// <returns></returns>
        public void DeleteCptLienComptaRFS(MagicNumber MagicCptLienComptaRFS)
        {
            _CptCompte.GetTables("cpt_liencomptarfs").Delete(MagicCptLienComptaRFS);
        }

        /// <summary>
        /// INDIQUE SI LE COMPTE COMPTABLE EST LIE A UN MAGASIN
        /// </summary>
        /// <returns>Boolean</returns>
        public bool IsMagasin()
        {
            return _CptCompte[Cpt_Compte.no_magasin] != null;
        }

        /// <summary>
        /// INDIQUE SI LE COMPTE COMPTABLE EST LIE A UNE SOCIETE
        /// </summary>
        /// <returns>Boolean</returns>
        public bool IsSociete()
        {
            return _CptCompte[Cpt_Compte.no_societe] != null;
        }

        /// <summary>
        /// INDIQUE SI LE COMPTE COMPTABLE EST LIE A UN FOURNISSEUR
        /// </summary>
        /// <returns>Boolean</returns>
        public bool IsFournisseur()
        {
            return _CptCompte[Cpt_Compte.no_fournisseur] != null;
        }

        /// <summary>
        /// INDIQUE SI LE COMPTE COMPTABLE EST LIE A UN CLIENT
        /// </summary>
        /// <returns>Boolean</returns>
        public bool IsFamilleClient()
        {
            return _CptCompte[Cpt_Compte.no_familleclient] != null;
        }

        /// <summary>
        /// INDIQUE SI LE COMPTE COMPTABLE EST LIE A UN REGLEMENT
        /// </summary>
        /// <returns>Boolean</returns>
        public bool IsReglement()
        {
            return _CptCompte[Cpt_Compte.no_reglement] != null;
        }

        /// <summary>
        /// INDIQUE SI LE COMPTE COMPTABLE EST LIE A UN MEMBRE
        /// </summary>
        /// <returns>Boolean</returns>
        public bool IsMembre()
        {
            return _CptCompte[Cpt_Compte.no_membre] != null;
        }

        /// <summary>
        /// INDIQUE SI LE COMPTE COMPTABLE EST LIE A UN GROUPE DE TAXE
        /// </summary>
        /// <returns>Boolean</returns>
        public bool IsGroupeTaxe()
        {
            return _CptCompte[Cpt_Compte.no_groupe_taxe] != null;
        }

        /// <summary>
        /// INDIQUE SI LE COMPTE COMPTABLE EST LIE A DES SOUS FAMILLES
        /// </summary>
        /// <returns>Boolean</returns>
        public bool IsLienComptaRFS()
        {
            return IsLienComptaRFS(false);
        }

        /// <summary>
        /// INDIQUE SI LE COMPTE COMPTABLE EST LIE A DES SOUS FAMILLES
        /// </summary>
        /// <returns>Boolean</returns>
        public bool IsLienComptaRFS(bool Zero)
        {
            TClassTables LiensComptaRFS = _CptCompte.GetTables("cpt_liencomptarfs");

            if (LiensComptaRFS.Count > 1 || (LiensComptaRFS.Count == 0 && Zero))
                return true;

            // This loop runs at most once, because the single row decides the result.
            foreach (TClassTable LienComptaRFS in (TClassTable)LiensComptaRFS)
            {
                if (LienComptaRFS[Cpt_LienComptaRFS.no_sous_famille] != null)
                    return true;
                else
                    return false;
            }

            return false;
        }

        /// <summary>
        /// RECUPERE UN COMPTECOMPTABLE
        /// </summary>
        /// <param name="Contexte">Contexte de la requeste</param>
        /// <param name="No_Cpt_Compte">Numero Du compte comptable</param>
        /// <returns>CptCompte => Métier</returns>
        public static MetierCptCompte LoadFromCptCompte(ContexteMetier Contexte, string No_Cpt_Compte)
        {
            MetierCptCompte MetierCptCompte = new MetierCptCompte();

            long NoCptCompte;
            // An id that is not numeric gives the filter "1 = 0", which loads no row. Only a
            // parsed long is ever put into the filter text.
            string Filtre = long.TryParse(No_Cpt_Compte, out NoCptCompte)
                ? string.Format("cpt_compte.no_cpt_compte = {0}", NoCptCompte)
                : "1 = 0";

            MetierCptCompte.Load(Contexte, new ChampWhere[] { new ChampWhere("cpt_compte", Filtre, "", "") });

            return MetierCptCompte;
        }

        ///
        /// ListCheck
        /// 
        /// 1 : Le libellé du mots clés est vide
        /// 2 : Le numéro de code est vide
        /// 3 : Les liens ne sont pas correct
        /// 4 : Aucun magasin ou de société de sélectionné 
        /// 5 : Le lien sous_famille produit ne devais pas exister
        ///

        /// <summary>
        /// VERIFIE SI LES CHAMPS SONT BIEN REMPLIS
        /// </summary>
        /// <param name="ContexteMetier"></param>
        /// <returns></returns>
        [ErreurAttribut(@"1 : Le libellé du mots clés est vide
                         2 : Le numéro de code est vide
                         3 : Les liens ne sont pas correct
                         4 : Aucun magasin ou de société de sélectionné 
                         5 : Le lien sous_famille produit ne devais pas exister")]
        public override List<int> ListCheckData(ContexteMetier ContexteMetier)
        {
            List<int> ListeErreur = new List<int>();

            // An empty label or number is an error whatever the link type.
            if (GetCptCompteLibelle() == "" || GetCptCompteLibelle() == null)
                   ListeErreur.Add(1);

            if (GetCptCompteCompte() == "" || GetCptCompteCompte() == null)
                ListeErreur.Add(2);

            switch (GetCptCompteLien())
            {
                // For the single-target links, a value of 0 counts as wrong. A null value does not
                // add error 3 here.
                case LienCompta.LienFamilleClient:
                    if (GetCptCompteNoFamilleClient() != null && (long)GetCptCompteNoFamilleClient() == 0)
                        ListeErreur.Add(3);
                    break;
                case LienCompta.LienFournisseur:
                    if (GetCptCompteNoFournisseur() != null && (long)GetCptCompteNoFournisseur() == 0)
                        ListeErreur.Add(3);
                    break;
                case LienCompta.LienMembre:
                    if (GetCptCompteNoMembre() != null && (long)GetCptCompteNoMembre() == 0)
                        ListeErreur.Add(3);
                    break;
                case LienCompta.LienGroupeTaxe:
                    if (GetCptCompteNoGroupeTaxe() != null && (long)GetCptCompteNoGroupeTaxe() == 0)
                        ListeErreur.Add(3);
                    break;
                case LienCompta.LienReglement:
                    if (GetCptCompteNoReglement() != null && (long)GetCptCompteNoReglement() == 0)
                        ListeErreur.Add(3);
                    break;
                // An RFS account needs at least one link row. A single row whose sous famille is
                // null meets this rule.
                case LienCompta.LienRFS:
                    if (_CptCompte.GetTables("cpt_liencomptarfs").Count == 0)
                        ListeErreur.Add(3);
                    break;
            }

            // Error 4 applies when neither the store nor the company holds a non-zero number.
            if ((GetCptCompteNoMagasin() == null || (long)GetCptCompteNoMagasin() == 0) && (GetCptCompteNoSociete() == null || (long)GetCptCompteNoSociete() == 0))
                ListeErreur.Add(4);

            if(!IsLienComptaRFS() && _CptCompte.GetTables("cpt_liencomptarfs").Count > 1)
                ListeErreur.Add(5);

            return ListeErreur;
        }
    }
}
