using DesignProgress;
using Listes;
using piu_iCatalog.GestionCdes;
using System;
using System.Collections.Generic;
using System.Data;
using System.Linq;
using System.Text;
using System.Windows.Forms;
using TemplateObjet;
using RepCommon;
using RepGestionSQL;
using LienSGBDM;
using norteRo;
using VegaControl;
using VegaControl.Templates;
using AvForm;
using AvTextBox;
using LectureCodeBarres;
using logger;
using LoadResources;
using InfosReaders;
using Browse;

namespace iCatalog.UserInterface
{
    public partial class ModifCde : VForm
    {
        #region CONSTRUCTEUR

        /// <summary>
        /// Constructeur par défaut
        /// </summary>
        /// <param name="cdeclient">Objet commande client</param>
        public ModifCde(CommandeClient cdeclient)
        {
            InitializeComponent();

            _CdeClient = cdeclient;

            // Starts from the amount already stored on the order, so opening the dialog keeps a
            // manual amount until it is recalculated.
            vNumericUpDownFdP.Value = _CdeClient.TotalFraisDePortTTC;

            browseCde.ThreadStart = new ListeAvecBouton.ListDelegateOrder(DisplayBrowse);

            AutoFormat.ForceFormat(bColCdePVUTTC, FormatHeaderType.Left, "");
            AutoFormat.ForceFormat(bColCdeMontant, FormatHeaderType.Left, "");

            // Stays off until lines and a carrier are present, as checked by RefreshValideButton.
            vButtonValider.Enabled = false;

            //Si on est pas en création, la remise ligne pour les articles déjà en cde
            //peut être changée sans problème de double comptabilisation
            this._Creation = _CdeClient.Etat == CdeClientState.Creation;
        }

        #endregion

        #region Méthodes standards

        private void ModifCde_Shown(object sender, EventArgs e)
        {
            avRechFileTransporteur.Choix = _CdeClient.Transporteur.NoTransporteur;
            browseCde.GeneListe();
        }

        /// <summary>
        /// Affichage du browse concernant la commande
        /// </summary>
        /// <param name="Selected">Selection dans la liste</param>
        /// <param name="Items">Collection d'items</param>
        private void DisplayBrowse(ref BListViewItem Selected, BListViewItemCollection Items)
        {
            int j;

            //Parcours de toutes les lignes
            foreach (LigneCommandeClient ligne in _CdeClient)
            {
                //Parcours de tous les détails
                foreach (DetailLigneCommandeClient detail in ligne)
                {
                    // Lines with a zero ordered quantity are skipped; only positive quantities
                    // reach the list even though the item is built for any non-zero one.
                    if (detail.Qte_cde != 0)
                    {
                        //Création d'un nouvel item + affectation du tag correspondant
                        BListViewItem item = new BListViewItem(browseCde.Columns.Count);
                        // The tag holds the detail so the delete button can find the order line
                        // from the selected row.
                        item.Tag = detail;

                        j = 0;
                        item.data[j++].donnee = ligne.Produit.ToString();
                        item.data[j++].donnee = detail.Taille.Libelle;
                        item.data[j++].donnee = new object[] { detail.Pvuttc, this._CdeClient.SiteInternet.Magasin.Monnaie.Symbole };
                        item.data[j++].donnee = detail.Qte_cde;
                        item.data[j++].donnee = detail.Qte_annul;
                        item.data[j++].donnee = detail.Qte_exp;
                        // Amount excludes cancelled units. Example: 3 ordered, 1 cancelled at
                        // 10.00 gives 20.00.
                        item.data[j++].donnee = new object[] { (decimal)(detail.Qte_cde - detail.Qte_annul) * detail.Pvuttc, this._CdeClient.SiteInternet.Magasin.Monnaie.Symbole };

                        //Ajout de l'item
                        if (detail.Qte_cde > 0)
                        {
                            Items.Add(item);
                        }                      
                    }
                }
            }                        
        }        

        /// <summary>
        /// Evenement déclenché lors d'une validation de critmod (reflet VValidated)
        /// </summary>
        /// <param name="sender">Objet à l'origine de l'appel</param>
        /// <param name="e">Arguments d'évenement standard</param>
        private void avCritmod1_AvValidated(object sender, EventArgs e)
        {
            LoadModele();
        }

        /// <summary>
        /// Evénement déclenché lors d'une sélection par bouton de critmod
        /// </summary>
        /// <param name="source">Objet à l'origine de l'appel</param>
        /// <param name="e">Arguments d'évenement</param>
        private void avCritmod1_ApresSelectionParBouton(object source, BrowseEventDataArgs e)
        {
            LoadModele();
        }

        /// <summary>
        /// Charge les informations d'un modèle
        /// </summary>
        private void LoadModele()
        {
            try
            {
                //Désactive temporairement le control des tailles
                avRechFileTaille.Enabled = false;

                Traitment t = new Traitment();
                t.TraitmentProc += new Traitment.TraitmentEventHandler(getLibTailles_TraitmentProc);
                t.TraitmentComplete += new Traitment.TraitmentCompleteEventHandler(getLibTailles_TraitmentComplete);
                t.ContextData = avCritmod1.Choix;
                t.BeginExecute(this);
            }
            catch (Exception error)
            {
                ULog.AppLog.Error(error);
            }
        }

        /// <summary>
        /// Charge les infos du modèle en tache de fond
        /// </summary>
        /// <param name="Source">Objet à l'origine de l'appel</param>
        /// <param name="Stats">Statistiques de la progress barre</param>
        private void getLibTailles_TraitmentProc(Traitment Source, ProgressStats Stats)
        {
            // Runs on the background task; _InfosProdToAdd must be set before LoadTaillesPV, which
            // reads its NoCritmod.
            _InfosProdToAdd = InfosProduit.CreateFromNo(Source, LienSGBDM.SGBDM.ListeConnexions, _CdeClient.SiteInternet.NoSite, Convert.ToString(Source.ContextData));
            LoadTaillesPV(Source);
        }

        /// <summary>
        /// Evenement déclenché à la fin du chargement des infos du modèles (browse)
        /// </summary>
        /// <param name="Source">Objet à l'origine de l'appel</param>
        /// <param name="Error">Exception systeme éventuelle</param>
        /// <param name="ExceptionHandled">Gestion de l'exception</param>
        private void getLibTailles_TraitmentComplete(Traitment Source, Exception Error, ref bool ExceptionHandled)
        {
            if (Error == null)
            {
                //On affiche la photo du critmod concerné
                diaporamaModele1.NoDiaporama = Convert.ToInt64(_InfosProdToAdd.NoSequencePhoto);

                //Activation du controle des tailles
                avRechFileTaille.Enabled = true;

                //Focus sur le control tailles
                avRechFileTaille.Focus();

                RefreshValideButton();
            }
        }

        private void RefreshValideButton()
        {
            bool canCommitCde = browseCde.Items.Count > 0;
            // Confirming needs at least one displayed line and a carrier; null, empty and "0" all
            // mean no carrier chosen.
            canCommitCde &= avRechFileTransporteur.Choix != null && avRechFileTransporteur.Choix != "" && avRechFileTransporteur.Choix != "0";

            this.vButtonValider.Enabled = canCommitCde;
        }

        /// <summary>
        /// Echappe une valeur insérée dans une chaine SQL
        /// </summary>
        /// <param name="value">Valeur à échapper</param>
        /// <returns>Valeur échappée</returns>
        private static string EscapeSQL(object value)
        {
            // Doubles every single quote so the value cannot end the SQL string literal it is
            // placed in. Example: O'Neil becomes O''Neil.
            return Convert.ToString(value).Replace("'", "''");
        }

        /// <summary>
        /// Charge les tailles et les prix correspondants
        /// </summary>
        /// <param name="Source">Objet à l'origine de l'appel</param>
        private void LoadTaillesPV(Traitment Source)
        {
            // The two calls differ only in their third argument; a zero result from either is read
            // below as no sale or promotional price on the order date.
            string montneNotaxesparam = string.Format("(SELECT returnsolde(a.no_article, '{0}' :: date, true, true, true, true, ''))", StringSQL.FormatSQLDate(this._CdeClient.DateCde));
            string montnetaxesparam = string.Format("(SELECT returnsolde(a.no_article, '{0}' :: date, false, true, true, true, ''))", StringSQL.FormatSQLDate(this._CdeClient.DateCde));

            StringBuilder csb = new StringBuilder();
            // taxe1 and taxe2 are multipliers, 1 plus the rate, with a missing rate counted as 0.
            // Example: a rate of 0.2 gives 1.2, no rate gives 1.
            csb.AppendFormat("SELECT a.no_libtaille as libtaille, a.pva AS pv, {0} AS pvs, {1} AS pvp, 1::numeric + COALESCE(tt1.taux, 0::numeric) AS taxe1, ", montneNotaxesparam, montnetaxesparam);
            csb.Append("1::numeric + COALESCE(tt2.taux, 0::numeric) AS taxe2, a.no_magasin, monmag.no_monnaies, c.pm ");
            csb.Append("FROM article AS a ");
            csb.Append("LEFT JOIN critmod c ON(c.no_critmod = a.no_critmod) ");
            csb.Append("LEFT JOIN modele mod ON (mod.no_modele = c.no_modele) ");
            //Jointure recherche du magasin disponibilité article
            csb.Append("LEFT JOIN magasin mag ON(mag.no_magasin = a.no_magasin) ");

            //MAGASIN LOGIN
            csb.AppendFormat(@"LEFT JOIN magasin AS monmag ON(monmag.no_magasin = '{0}') ", EscapeSQL(_CdeClient.SiteInternet.Magasin.NoMagasin));

            #region Recuperer le pays du magasin, le groupe_taxe du modèle, pour retrouver la taxe


            csb.Append("LEFT JOIN taxe t1 ON(t1.no_groupe_taxe = mod.no_groupe_taxe AND t1.no_pays = monmag.no_pays AND t1.ordre = 1)");
            csb.Append("LEFT JOIN taxe t2 ON t2.no_groupe_taxe = mod.no_groupe_taxe AND t2.no_pays = monmag.no_pays AND t2.ordre = 10 ");

            // A rate applies from date_debut inclusive up to date_fin exclusive, taken at the
            // order date, so an order dated on date_fin uses the next period.
            csb.AppendFormat("LEFT JOIN tauxtaxe tt1 ON(tt1.no_taxe = t1.no_taxe AND tt1.date_debut <= '{0}' AND tt1.date_fin > '{0}') ", StringSQL.FormatSQLDate(this._CdeClient.DateCde));
            csb.AppendFormat("LEFT JOIN tauxtaxe tt2 ON(tt2.no_taxe = t2.no_taxe AND tt2.date_debut <= '{0}' AND tt2.date_fin > '{0}') ", StringSQL.FormatSQLDate(this._CdeClient.DateCde));

            #endregion

            // The product number is quoted through EscapeSQL because it is inserted directly into
            // the query text.
            csb.AppendFormat("WHERE a.no_critmod = '{0}' ", EscapeSQL(_InfosProdToAdd.NoCritmod));
            // Nearest store first: ordering by the gap between store codes is what makes the first
            // row per size the preferred one in the reader loop.
            csb.Append("ORDER BY abs(monmag.code_magasin - mag.code_magasin) ");

            List<string> listetaille = new List<string>();

            bool pm = false;
            string no_monnaies = "";

            SQLDirectReader sd = new SQLDirectReader(SGBDM.ListeConnexions, csb.ToString());
            sd.DatasTraitment += delegate(SQLDirectReader Reader, SQLReaderResult SqlDataResult)
            {
                //On vide la liste pour repartir sur de nouveaux libellés
                _DictNoLibTailleDetCdeClientArgs.Clear();

                while (SqlDataResult.DataReader.Read())
                {
                    // Lets the background task stop between rows when it is cancelled.
                    Reader.CancelCheck();

                    string libtaille = SqlDataResult.DataReader.GetString(SqlDataResult.DataReader.GetOrdinal("libtaille"));
                    string magasin_taille = SqlDataResult.DataReader.GetString(SqlDataResult.DataReader.GetOrdinal("no_magasin"));

                    //Si le libellé n'a pas déjà été chargé sur un autre magasin
                    if (!_DictNoLibTailleDetCdeClientArgs.ContainsKey(libtaille))
                    {
                        // Sizes first found in another store than the order's own are queued in
                        // listetaille so their price can be looked up again after the reader
                        // finishes; pm and no_monnaies keep the values of the last such row.
                        if (magasin_taille != this._CdeClient.SiteInternet.Magasin.NoMagasin)
                        {
                            listetaille.Add(libtaille);

                            //Récupération des infos possibles sur ce modèle
                            pm = SqlDataResult.DataReader.GetBoolean(SqlDataResult.DataReader.GetOrdinal("pm"));
                            no_monnaies = SqlDataResult.DataReader.GetString(SqlDataResult.DataReader.GetOrdinal("no_monnaies"));
                        }

                        decimal pv = SqlDataResult.DataReader.GetDecimal(SqlDataResult.DataReader.GetOrdinal("pv"));

                        decimal pvaprix = pv;
                        decimal pvs = SqlDataResult.DataReader.GetDecimal(SqlDataResult.DataReader.GetOrdinal("pvs"));
                        decimal pvp = SqlDataResult.DataReader.GetDecimal(SqlDataResult.DataReader.GetOrdinal("pvp"));

                        StatutVte statut = StatutVte.Normal;
                        // Sale price wins over promotional price, which wins over the normal
                        // price; a zero means no such price. Example: pv 50, pvs 0, pvp 40 gives a
                        // unit price of 40 with status Promo while the normal price stays 50.
                        if (pvs != 0)
                        {
                            pvaprix = pvs;
                            statut = StatutVte.Solde;
                        }
                        else if (pvp != 0)
                        {
                            pvaprix = pvp;
                            statut = StatutVte.Promo;
                        }

                        // Keyed by size label, first row wins: rows are ordered by store distance,
                        // so a size stocked in several stores keeps the price of the nearest one
                        // and later rows for the same label are skipped.
                        _DictNoLibTailleDetCdeClientArgs.Add(libtaille,new DetailLigneCommandeClient.DetailCommandeClientArgs(pvaprix, pv,
                            SqlDataResult.DataReader.GetDecimal(SqlDataResult.DataReader.GetOrdinal("taxe1")),
                            SqlDataResult.DataReader.GetDecimal(SqlDataResult.DataReader.GetOrdinal("taxe2")), DateTime.MinValue, statut));

                    }
                }
            };

            sd.Execute(Source);

            //les taille dont le prix n'a pas été bien trouvé
            foreach (string libtaille in listetaille)
            {
                //Recherche du PVTTC
                RepGestionBase.Replication.InstArticle.GuessPrice gp = new RepGestionBase.Replication.InstArticle.GuessPrice();
                gp.FindPrice(new LienSGBDM.ContexteFrontEnd(Source),
                    pm, _InfosProdToAdd.NoCritmod, this._CdeClient.SiteInternet.Magasin.NoMagasin, libtaille, no_monnaies, Parametre.CurrentUser.Params.Comportement.MonnaieDefaut, Parametre.CurrentUser.Params.Comportement.TailleDecimal);

                // Both the charged and the normal unit price are replaced by the looked-up price,
                // so these sizes lose any sale or promotional price and keep the status read from
                // the query.
                this._DictNoLibTailleDetCdeClientArgs[libtaille].Pvuttc = gp.PVA;
                this._DictNoLibTailleDetCdeClientArgs[libtaille].Pvuttc_normal = gp.PVA;                    
            }

            // Restricts the size picker to the labels priced above; the dictionary key used later
            // in AddQte must exist, so a size outside this list cannot be added.
            string filtre = string.Format("no_libtaille IN ({0})", StringSQL.GenerationIN(this._DictNoLibTailleDetCdeClientArgs.Keys));
            avRechFileTaille.SetSqlAddWhere(filtre);
            avRechFileTaille.SetSQLAddCondition(" AND " + filtre);
        }

        /// <summary>
        /// Evénement déclenché lors de la validation de la saisie sur le control tailles
        /// </summary>
        /// <param name="source">Objet à l'origine de l'appel</param>
        /// <param name="e">Arguments d'évenements</param>
        private void avRechFileTaille_ApresSelectionParBouton(object source, BrowseEventDataArgs e)
        {
            LoadLibTaille();
        }

        /// <summary>
        /// Evenement déclenché lors de la validation d'un libellé de taille
        /// </summary>
        /// <param name="sender">Objet à l'origine de l'appel</param>
        /// <param name="e">Arguments d'évenements</param>
        private void avRechFileTaille_AvValidated(object sender, EventArgs e)
        {
            LoadLibTaille();
        }

        /// <summary>
        /// Charge les infos concernant la taille/le libellé
        /// </summary>
        private void LoadLibTaille()
        {
            try
            {
                Traitment t = new Traitment();
                t.TraitmentProc += new Traitment.TraitmentEventHandler(getInfosTaille_TraitmentProc);
                t.TraitmentComplete += new Traitment.TraitmentCompleteEventHandler(getInfosTaille_TraitmentComplete);
                t.ContextData = avRechFileTaille.Choix;
                t.BeginExecute(this);
            }
            catch (Exception error)
            {
                ULog.AppLog.Error(error);
            }
        }

        /// <summary>
        /// Charge les infos de la taille en tache de fond
        /// </summary>
        /// <param name="Source">Objet à l'origine de l'appel</param>
        /// <param name="Stats">Statistiques de la progress barre</param>
        private void getInfosTaille_TraitmentProc(Traitment Source, ProgressStats Stats)
        {
            _InfosTailleToAdd = InfosTaille.CreateFromNo(Source, SGBDM.ListeConnexions, Convert.ToString(Source.ContextData));
        }

        /// <summary>
        /// Evénement déclenché après le chargement des infos de taille
        /// </summary>
        /// <param name="Source">Objet à l'origine de l'appel</param>
        /// <param name="Error">Exception systeme éventuelle</param>
        /// <param name="ExceptionHandled">Gestion de l'exception</param>
        private void getInfosTaille_TraitmentComplete(Traitment Source, Exception Error, ref bool ExceptionHandled)
        {
            if (Error == null)
            {
                vNumericUpDownQte.Enabled = true;
                vNumericUpDownQte.Focus();
            }
        }

        /// <summary>
        /// Controle la saisie
        /// </summary>
        /// <returns>True : saisie valide</returns>
        private bool CheckData()
        {
            bool valsaisie = true;

            //Mise à jour de la qte, sinon négative ou nulle
            if (vNumericUpDownQte.Value <= 0)
            {
                new VCtrlHotSpot(vNumericUpDownQte);
                valsaisie = false;
            }

            //Controle sur la taille
            if (!avRechFileTaille.CheckMustExist(true))
            {
                valsaisie = false;
            }

            //Controle sur le critmod
            if (!avCritmod1.CheckMustExist(true))
            {
                valsaisie = false;
            }

            return valsaisie;
        }

        /// <summary>
        /// Réinitialise les champs d'ajout
        /// </summary>
        private void ReInitFields()
        {
            // Leaves the size picker and quantity disabled until a new product has been loaded.
            avCritmod1.ResetObject();
            avRechFileTaille.ResetObject();
            avRechFileTaille.Enabled = false;
            vNumericUpDownQte.Value = 1;
            vNumericUpDownQte.Enabled = false;
        }

        /// <summary>
        /// Evenement déclenché à la validation de la saisie sur le controle qte
        /// </summary>
        /// <param name="sender">Objet à l'origine de l'appel</param>
        /// <param name="e">Arguments d'évenements standard</param>
        private void vNumericUpDownQte_Validated(object sender, EventArgs e)
        {
            if (!CheckData())
            {
                return;
            }

            // The size label must be a key loaded by LoadTaillesPV for this product, otherwise the
            // dictionary lookup throws.
            _CdeClient.AddQte(this._InfosProdToAdd, this._InfosTailleToAdd, Convert.ToInt32(vNumericUpDownQte.Value), _DictNoLibTailleDetCdeClientArgs[_InfosTailleToAdd.NoLibTaille]);

            //Mise à jour du browse
            browseCde.GeneListe();
            RefreshValideButton();

            //Réinitialise certains control pour passer directement à la ligne suivante
            ReInitFields();

            //Focus à l'endroit opportun
            avCritmod1.Focus();

            //On recalcul les frais de port uniquement si la commande est en création
            if (_Creation)
            {
                this.CalculFP();
            }            
        }

        /// <summary>
        /// Evénément déclenché après le pseudo scan code EAN
        /// </summary>
        /// <param name="sender">Objet à l'origine de l'appel</param>
        /// <param name="e">Argurment d'évenement</param>
        private void controlCode1_EvRechercheTerminee(object sender, EventArgsSelect e)
        {
            QueVeuxTu.RetourArticle retour = (QueVeuxTu.RetourArticle)e.Parametre;

            string[] Args = new string[] { retour.No_CritMod.ToString(), retour.No_LibTaille.ToString() };

            try
            {
                Traitment t = new Traitment();
                t.TraitmentProc += new Traitment.TraitmentEventHandler(getInfosApresCB_TraitmentProc);
                t.TraitmentComplete += new Traitment.TraitmentCompleteEventHandler(getInfosApresCB_TraitmentComplete);
                t.ContextData = Args;
                t.BeginExecute(this);
            }
            catch (Exception error)
            {
                ULog.AppLog.Error(error);
            }
        }

        /// <summary>
        /// Evénement déclenché après le chargement des infos lors d'une lecture de code à barres
        /// </summary>
        /// <param name="Source">Objet à l'origine de l'appel</param>
        /// <param name="Stats">Statistiques de la progress barre</param>
        private void getInfosApresCB_TraitmentProc(Traitment Source, ProgressStats Stats)
        {            
            //Recup info depuis l'argument donné
            string[] args = (string[])Source.ContextData;

            this._InfosProdToAdd = InfosProduit.CreateFromNo(Source, SGBDM.ListeConnexions, _CdeClient.SiteInternet.NoSite, args[0]);
            this._InfosTailleToAdd = InfosTaille.CreateFromNo(Source, LienSGBDM.SGBDM.ListeConnexions, args[1]);

            //Stoque proprosement le retour
            LoadTaillesPV(Source);
        }

        /// <summary>
        /// Evénement déclenché en fin de chargement des infos en fonction du code
        /// </summary>
        /// <param name="Source">Objet à l'origine de l'appel</param>
        /// <param name="Error">Erreur systeme éventuelle</param>
        /// <param name="ExceptionHandled">Flag de gestion de l'erreur</param>
        private void getInfosApresCB_TraitmentComplete(Traitment Source, Exception Error, ref bool ExceptionHandled)
        {
            // On error nothing is added and the fields keep their values.
            if (Error != null)
            {
                return;
            }

            //Ajout en fonction des informations récoltée
            _CdeClient.AddQte(_InfosProdToAdd, _InfosTailleToAdd, 1, this._DictNoLibTailleDetCdeClientArgs[_InfosTailleToAdd.NoLibTaille]);

            //Vide les champs de quatiry
            this.ReInitFields();

            //Update du browse
            browseCde.GeneListe();
            RefreshValideButton();

            //On recalcul les frais de port uniquement si la commande est en création
            if (_Creation)
            {
                this.CalculFP();
            }

            //Remet le focus sur le champ de la lecture du CB
            controlCode1.Focus();
        }

        /// <summary>
        /// Bouton supprimer : Gère la suppression d'un produit dans la commande
        /// </summary>
        /// <param name="sender">Objet à l'origine de l'appel</param>
        /// <param name="e">Arguments d'évenements standard</param>
        private void vButtonSupprimer_Click(object sender, EventArgs e)
        {
            if (browseCde.SelectValide())
            {
                DetailLigneCommandeClient detail = (DetailLigneCommandeClient)browseCde.Items[browseCde.Selected].Tag;
                LigneCommandeClient ligne = detail.LigneCdeClient;

                // Status is reset to Normal for the negative quantity used to undo an unsaved
                // detail.
                DetailLigneCommandeClient.DetailCommandeClientArgs args = new DetailLigneCommandeClient.DetailCommandeClientArgs(detail.Pvuttc, detail.PvuttcNormal, detail.Taxe1, detail.Taxe2, detail.Date_Pre, StatutVte.Normal);

                // A detail without a number has not been saved yet and is removed by adding its
                // negative quantity; a saved one is cancelled for its remaining quantity so what
                // was already handled is kept.
                if (detail.NoDetail == "")
                {                    
                    _CdeClient.AddQte(ligne.Produit, detail.Taille, -detail.Qte_cde, args);
                }
                else
                {                    
                    _CdeClient.Annulation(ligne.Produit.NoCritmod, detail.Taille.NoLibTaille, detail.Qte_restante);
                }

                this.RefreshValideButton();

                //Mise à jour du browse
                browseCde.GeneListe();

                //On recalcul les frais de port uniquement si la commande est en création
                if (_Creation)
                {
                    this.CalculFP();
                }

                //Remet le focus sur le champ de la lecture du CB
                controlCode1.Focus();                
            }
        }

        /// <summary>
        /// Bouton valider : Gère la validation d'ajout de articles à la commande client
        /// </summary>
        /// <param name="sender">Objet à l'origine de l'appel</param>
        /// <param name="e">Arguments d'évenements</param>
        private void vButtonValider_Click(object sender, EventArgs e)
        {
            try
            {
                //Les données utilisateurs sont planquées pour ne pas etre attérées pendant le process
                string no_transporteur = this.avRechFileTransporteur.Choix;
                decimal totalfdp = this.vNumericUpDownFdP.Value;
                
                Traitment t = new Traitment();
                t.TraitmentProc += delegate(Traitment Source, ProgressStats Stats)
                {
                    this._CdeClient.Transporteur = InfosTransporteur.CreateFromNo(Source, SGBDM.ListeConnexions, no_transporteur);
                    this._CdeClient.TotalFraisDePortTTC = totalfdp;
                };

                t.TraitmentComplete += delegate(Traitment Source, Exception Error, ref bool ExceptionHandled)
                {
                    //Test l'execution correcte                    
                    if (Error == null)
                    {
                        //Recuperation de l'objet courant
                        PrepareCde prepareCde = this.Owner as PrepareCde;

                        //Application du résultat en le récupérant...
                        this.DialogResult = DialogResult.OK;

                        //fermeture de l'objet
                        this.Close();

                        //On ordonne l'ajout de la commande dans le tableau en head
                        prepareCde.RecordCommande();
                    }
                };                
                
                t.BeginExecute(this);
            }
            catch (Exception error)
            {
                ULog.AppLog.Error(error);
            }
        }

        /// <summary>
        /// Bouton anuler : gère l'annulation d'ajout de articles à la commande client
        /// </summary>
        /// <param name="sender">Objet à l'origine de l'appel</param>
        /// <param name="e">Arguments d'évenements standard</param>
        private void vButtonAnnuler_Click(object sender, EventArgs e)
        {            
            this.Close();
        }


        private void CalculFP()
        {            
            string noTransporteur = this.avRechFileTransporteur.Choix;
            
            if (noTransporteur != null && noTransporteur != "" && noTransporteur != "0")
            {
                // Captured by both delegates: written by the background task and read once it is
                // complete.
                decimal port = 0.00M;

                Traitment t = new Traitment();                
                t.TraitmentProc += delegate(Traitment Source, ProgressStats Stats)
                {
                    // Both checks throw inside the task, so the error goes to TraitmentComplete
                    // and the shipping amount is left unchanged.
                    if (this._CdeClient.AdresseLivraison == null || !CommandeClient.IsNoValid(this._CdeClient.AdresseLivraison.NoAdresse))
                    {
                        throw new Exception(LoadPack.Translate("Vous devez choisir une adresse de livraison pour cette commande avant de calculer les frais de port !"));
                    }                    

                    if (this._CdeClient.AdresseLivraison.Pays == null || !CommandeClient.IsNoValid(this._CdeClient.AdresseLivraison.Pays.NoPays))
                    {
                        throw new Exception(LoadPack.Translate("Impossible de trouver le pays pour l'adresse de livraison choisie !"));
                    }                    
                    
                    this._CdeClient.Transporteur = InfosTransporteur.CreateFromNo(Source, SGBDM.ListeConnexions, noTransporteur);
                    port = this._CdeClient.CalculFraisDePort(Source, SGBDM.ListeConnexions);
                };

                t.TraitmentComplete += delegate(Traitment Source, Exception Error, ref bool ExceptionHandled)
                {
                    if (Error == null)
                    {
                        this.vNumericUpDownFdP.Value = port;
                    }

                    // Runs whether or not the calculation failed, so the confirm button follows
                    // the carrier and the lines either way.
                    this.RefreshValideButton();
                };

                t.BeginExecute(this);
            } 
            else
            {
                // Without a carrier the shipping amount goes back to zero.
                this.vNumericUpDownFdP.Value = 0.00M;
            }
        }

        private void vButtonCalculFP_Click(object sender, EventArgs e)
        {
            this.CalculFP();
        }

        private void browseCde_SelectedIndexChanged(object sender, EventArgs e)
        {
            if (browseCde.SelectValide())
            {
                vButtonSupprimer.Enabled = true;
            }
            else
            {
                vButtonSupprimer.Enabled = false;
            }
        }

        private void avRechFileTransporteur_AvValidated(object sender, EventArgs e)
        {
            string noTransporteur = this.avRechFileTransporteur.Choix;

            // Recalculation is offered and run only when a real carrier is chosen.
            vButtonCalculFP.Enabled = noTransporteur != "" && noTransporteur != "0" && noTransporteur != null;

            if (vButtonCalculFP.Enabled)
            {
                this.CalculFP();
            }

            this.RefreshValideButton();
        }
        #endregion

        #region Variables
        /// <summary>
        /// Objet contenant les infos relatives au produit
        /// </summary>	
        private InfosProduit _InfosProdToAdd = InfosProduit.Empty;

        /// <summary>
        /// Objet contenant les infos relatives à la taille en cours
        /// </summary>
        private InfosTaille _InfosTailleToAdd = InfosTaille.Empty;

        /// <summary>
        /// Commande en cours
        /// </summary>
        private CommandeClient _CdeClient;

        /// <summary>
        /// Permet de definir si on est en mode création de commande ou non
        /// </summary>
        private bool _Creation;

        /// <summary>
        /// Stocke les pv issu des taille du modèle courant
        /// </summary>
        private Dictionary<string, DetailLigneCommandeClient.DetailCommandeClientArgs> _DictNoLibTailleDetCdeClientArgs = new Dictionary<string,DetailLigneCommandeClient.DetailCommandeClientArgs>();
        #endregion
    }
}
