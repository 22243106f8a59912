/*
 * Edits one carrier row of si_transporteur: its name, site, billing RFS, description, per-country
 * shipping fee grids and optional third-party integration settings. The RecordSQLObject overrides
 * split the work: LoadingData fills _Grilles with every fee grid keyed by country number,
 * ReceiptSQLData copies the SqlSelect row into the controls, and InstructionAdd or
 * InstructionUpdate builds the save with each grid's save instruction nested under it. _Grilles
 * and _CurrentGrille are the shared state: updateUIForPays selects or creates the grid of the
 * chosen country, and the list, the palier buttons, the type combo and the copy dialog edit that
 * grid in memory until the record is saved. The integration tab stays only when the replicator
 * licence holds the "colissimo" specific, and RefreshIntegrationUI rebuilds its editor from the
 * selected TransportServiceType.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;

using LienSGBDM;
using DesignProgress;
using RepGestionSQL;

using LoadResources;
using Listes;
using AvTextBox;
using VegaControl;
using RepGestionBase.Replication;
using RepClient;
using RepCommon;
using TemplateObjet;
using logger;
using piu_iCatalog.GestionFP;
using piu_iCatalog.TransportIntegration;
using piu_iCatalog.TransportIntegration.WebserviceColissimo;
using iCatalog.ManageWebsites.TransportIntegration;

namespace iCatalog.ManageWebsites
{
    /// <summary>
    /// Fenêtre permettant la création et la modification des transporteurs.<br />
    /// Un transporteur est composé d'un nom, d'une description et d'une grille de frais de port.
    /// </summary>
    public class TransporteurModif : TemplateRecord.RecordSQLObject
    {
        /// <summary>
        /// Memorisation de la grille du pays courant, afin de limiter les accès à la structure globale des grilles.
        /// </summary>
        private FraisDePort _CurrentGrille = null;
        /// <summary>
        /// Memorisation de toutes les grilles de cet objet.
        /// </summary>
        private Dictionary<string, FraisDePort> _Grilles = new Dictionary<string, FraisDePort>();

        /// <summary>
        /// Integration settings written as XML into the webservicecfg column; ReceiptSQLData
        /// replaces this object, and falls back to a fresh one when the stored XML yields null, so
        /// ToXml and the Type assignments always have an instance.
        /// </summary>
        private TransportIntegrationParams WebserviceIntegrationParams = new TransportIntegrationParams();

        /// <summary>
        /// Description text as shown right after loading; InstructionUpdate compares against it so
        /// the description column is only written when the user changed it.
        /// </summary>
        private string _CurrentDesc = "";

        #region Constructeur

        /// <summary>
        /// Constructeur.
        /// </summary>
        public TransporteurModif()
        {
            // Must run first: the tab page, the list and its input controls used below are all
            // created here.
            this.InitializeComponent();

            // chargement de l'interface
            bool displayIntegrationTab = false;
            // With no replicator, or a licence without the "colissimo" specific, the integration
            // tab is dropped; its combobox still exists, so ReceiptSQLData can still set it.
            RepClient.RepStream replicateur = LienSGBDM.SGBDM.Replicateur;
            if( replicateur != null && replicateur.CurrentLicence.ContainsAllSpecifics( new string[] { "colissimo" } ) )
            {
                displayIntegrationTab = true;
            }

            if( displayIntegrationTab == false )
            {
                vTabControl1.TabPages.Remove( vTabPageIntegration );   
            }

            // ajout de filtres pour l'édition de la grille de port
            listeGrille.ControlSaisies.Add( new AvRControlNumerique() );
            // Two numeric input filters; the columns use TypeSaisie 1 (Palier) and 2 (Montant),
            // and listeGrille_ValideEdit looks up ControlSaisies by that value and casts the entry
            // to AvRControlNumerique.
            listeGrille.ControlSaisies.Add( new AvRControlNumerique() );
            // fonction de remplissage de la grille des frais
            listeGrille.ThreadStart = fillGrille;
        }

        #endregion

        #region Remplissage de la liste

        /// <summary>
        /// Remplit la liste à partir de la grille courante.
        /// </summary>
        private void fillGrille( ref BListViewItem SelectedItem, BListViewItemCollection Items )
        {
            // Fill function registered on the list in the constructor; with no current grid the
            // list stays empty.
            if ( this._CurrentGrille != null ) 
            {
                foreach ( FraisDePort.Palier p in _CurrentGrille ) 
                {
                    // Paliers flagged Zombie stay in the grid but are not shown.
                    if ( p.Zombie == false ) 
                    {
                        BListViewItem item = new BListViewItem( 2 );
                        item.data[0].Donnee = p.MontantPalier;
                        item.data[1].Donnee = p.Valeur;
                        // The Palier itself is kept in Tag so editing and deleting can get back to
                        // it from the row.
                        item.Tag = p;
                        Items.Add( item );
                    }
                }
            }
        }

        #endregion

        #region Gestion du record

        /// <summary>
        /// Nom de la table SQL gérée.
        /// </summary>
        protected override string GetSQLTableName()
        {
            return "si_transporteur";
        }

        /// <summary>
        /// Titre de la fenêtre en création ; positionne le pays par défaut de l'utilisateur.
        /// </summary>
        protected override string GetTitleOnCreate()
        {
            // The country set here is the one updateUIForPays reads to pick the grid to display.
            this.avRechFilePays.Choix = Parametre.CurrentUser.Params.Comportement.PaysDefaut;
            return LoadResources.LoadPack.Translate( "Création d'un transporteur" );
        }

        /// <summary>
        /// Titre de la fenêtre en modification ; positionne le pays par défaut de l'utilisateur.
        /// </summary>
        protected override string GetTitleOnUpdate()
        {
            this.avRechFilePays.Choix = Parametre.CurrentUser.Params.Comportement.PaysDefaut;
            return LoadResources.LoadPack.Translate( "Paramétrage d'un transporteur" );
        }

        /// <summary>
        /// Méthode permettant de gérer un transporteur.<br />
        /// Gère les grilles à charger pour les pays.
        /// </summary>
        /// <param name="ReadingTraitment">Traitement servant à suivre l'opération</param>
        /// <returns>Résultat du chargement de base</returns>
        protected override object LoadingData( DesignProgress.Traitment ReadingTraitment )
        {
            // Cleared first because Dictionary.Add throws on a duplicate key, so reloading the
            // record without this would fail; two loaded grids with the same NoPays would also
            // throw here.
            this._Grilles.Clear();

            // Loads every fee grid stored for this carrier reference, one per country.
            foreach ( FraisDePort f in FraisDePort.LoadFromBase( ReadingTraitment, LienSGBDM.SGBDM.ListeConnexions, 
                System.Convert.ToString( this._Reference ) ) ) 
            {
                this._Grilles.Add( f.NoPays, f );
            }

            return base.LoadingData( ReadingTraitment );
        }

        /// <summary>
        /// Méthode permettant de recevoir les informations provenant de la base de données.
        /// </summary>
        /// <param name="SqlDatas">Ensemble des informations à afficher</param>
        protected override void ReceiptSQLData( string[] SqlDatas )
        {
            // SqlDatas follows the column order of SqlSelect set in InitializeComponent:
            // reference, site, name, description, sub-family, webservicecfg.
            base.ReceiptSQLData( SqlDatas );

            //%1 = (idx)no_si_transporteur
            // => Géré par RecordSQLObject
            //%2 = (idx)no_si_site
            this.avRechFileSite.Choix = SqlDatas[1];
            //%3 = nom
            this.schemaTextBoxNom.Text = SqlDatas[2];
            //%4 = description
            this.vTextBoxDescription.Lines = SqlDatas[3].Split( new char[] { '\n' } );
            // Read back from the textbox rather than SqlDatas[3], so the later comparison uses the
            // same line-joined form the textbox returns.
            this._CurrentDesc = this.vTextBoxDescription.Text;
            //%5 = no_sous_famille
            this.avRechFileRFS.Choix = SqlDatas[4];
            //%6 = webservicecfg
            this.WebserviceIntegrationParams = SerializableXml<TransportIntegrationParams>.LoadFromXML( SqlDatas[5] );
            if (this.WebserviceIntegrationParams == null)
            {
                this.WebserviceIntegrationParams = new TransportIntegrationParams();
            }

            // Setting SelectedItem may raise SelectedIndexChanged; the explicit call below still
            // refreshes when the index did not change.
            avComboBoxEnumIntegrationType.SelectedItem = this.WebserviceIntegrationParams.Type;
            RefreshIntegrationUI();


            // Shows the grid of the country chosen in the title methods now that the grids are
            // loaded.
            this.updateUIForPays();
        }

        /// <summary>
        /// Vérifie les données saisies.<br />
        /// Le site doit exister pour pouvoir enregistrer le transporteur.
        /// </summary>
        /// <returns></returns>
        protected override bool CheckData()
        {
            // Both checks always run, with no early exit, so each control gets its own check even
            // when the first fails.
            bool ret = true;
            if ( this.avRechFileSite.CheckMustExist( true ) == false )
            {
                ret = false;
            }
            if ( this.avRechFileRFS.CheckMustExist( true ) == false )
            {
                ret = false;
            }
            return ret;
        }

        /// <summary>
        /// Création de l'instruction d'ajout à la base de données.<br />
        /// Ecrit aussi les grilles pour les pays et les méthodes de calcul correspondantes. 
        /// </summary>
        /// <returns>Instruction d'ajout de l'objet</returns>
        protected override Instruction InstructionAdd()
        {
            // The name is always stored lowercase; on insert the description is written whatever
            // its content.
            Instruction InstTrp = new InstructionInsert( "si_transporteur", new Field[] { new Field( "no_si_site", this.avRechFileSite.Choix ), 
                new Field( "nom", this.schemaTextBoxNom.Text.ToLower() ), 
                new Field( "no_sous_famille", this.avRechFileRFS.Choix ), 
                new Field( "description", this.vTextBoxDescription.Text ),
                new Field( "webservicecfg", this.WebserviceIntegrationParams.ToXml() ) } );

            // Every grid in _Grilles is saved, including those updateUIForPays created just
            // because a country was selected.
            foreach ( FraisDePort grille in this._Grilles.Values ) 
            {
                InstTrp.Instructions.Add( grille.GetInstructionSave() );
            }
            return InstTrp;
        }

        /// <summary>
        /// Création de l'instruction de modification à la base de données.<br />
        /// Ecrit aussi les grilles pour les pays et les méthodes de calcul correspondantes. 
        /// </summary>
        /// <returns>Instruction de modification de l'objet</returns>
        protected override Instruction InstructionUpdate( string reference )
        {
            // Same fields as the insert, except the description, which is added only when it
            // differs from _CurrentDesc.
            Fields champs = new Fields();
            champs.Add( new Field( "no_si_site", this.avRechFileSite.Choix ) );
            champs.Add( new Field( "nom", this.schemaTextBoxNom.Text.ToLower() ) );
            champs.Add( new Field( "no_sous_famille", this.avRechFileRFS.Choix ) );
            champs.Add( new Field( "webservicecfg", this.WebserviceIntegrationParams.ToXml() ) );

            if ( this.vTextBoxDescription.Text != this._CurrentDesc ) 
            {
                champs.Add( new Field( "description", this.vTextBoxDescription.Text ) );
            }

            Instruction result = new InstructionUpdate( "si_transporteur", champs, reference );
            // Grids are saved with the update exactly as in InstructionAdd.
            foreach ( FraisDePort grille in this._Grilles.Values ) 
            {
                result.Instructions.Add( grille.GetInstructionSave() );
            }
            return result;
        }

        /// <summary>
        /// Création de l'instruction de suppression de l'objet dans la base de données.
        /// </summary>
        /// <returns>Instruction de suppression de l'objet</returns>
        protected override Instruction InstructionDelete( string reference, string Quarantaine )
        {
            // A Quarantaine value of exactly "0" gives ValideSaufSiProduitDansWeb; any other
            // value, empty included, gives TotalementImpossible.
            TypeQuarantaine type = TypeQuarantaine.ValideSaufSiProduitDansWeb;
            if ( Quarantaine != "0" ) 
            {
                type = TypeQuarantaine.TotalementImpossible;
            }
            return new InstructionQuarantaine( "si_transporteur", reference, type );
        }

        #endregion

        #region Gestion de l'UI des grilles pour les pays

        /// <summary>
        /// Changement de l'UI pour le pays courant :
        /// <list type="bullet">
        ///     <item>Affiche ou masque les UI pour la grille du pays</item>
        ///     <item>Rafraichi la liste des frais de port du pays</item>
        /// </list>
        /// </summary>
        private void updateUIForPays()
        {
            string noPays = this.avRechFilePays.Choix;
            // With no country chosen, _CurrentGrille keeps whatever grid it held before, so the
            // controls stay on the last grid.
            if ( noPays != "" ) 
            {
                if ( this._Grilles.ContainsKey( noPays ) ) 
                {
                    this._CurrentGrille = this._Grilles[noPays];
                } else 
                    {
                    // A country with no stored grid gets a new one, registered at once so its
                    // edits are kept and saved with the others.
                    this._CurrentGrille = FraisDePort.CreateNew( System.Convert.ToString( _Reference ), noPays );
                    this._Grilles.Add( noPays, this._CurrentGrille );
                }
            }

            if ( this._CurrentGrille != null ) 
            {
                this.avComboBoxEnumType.Enabled = true;
                // Setting SelectedItem can raise SelectedIndexChanged_1, which only writes the
                // same method back into the grid.
                this.avComboBoxEnumType.SelectedItem = this._CurrentGrille.MethodeGestionPanier;
                this.listeGrille.Enabled = true;
                this.vButtonCopy.Enabled = true;
                this.vButtonNewPalier.Enabled = true;
                // Deleting a palier needs a valid row selection as well as a grid.
                if ( this.listeGrille.SelectValide() )
                {
                    this.vButtonSupPalier.Enabled = true;
                }
                else
                {
                    this.vButtonSupPalier.Enabled = false;
                }
            } else 
                {
                    this.avComboBoxEnumType.Enabled = false;
                    this.listeGrille.Enabled = false;
                    this.vButtonCopy.Enabled = false;
                    this.vButtonNewPalier.Enabled = false;
                    this.vButtonSupPalier.Enabled = false;
                }
            

            // Regenerates the rows through fillGrille, also when no grid is current.
            this.listeGrille.GeneListe();
        }

        /// <summary>
        /// Evénement déclenché par l'enchainement d'évènements depuis le ChoixChanged
        /// de la recherche de pays, ce qui nous permet de maj les UIs en fonction du
        /// pays saisi par l'utilisateur.
        /// </summary>
        private void avRechFilePays_DataValidated( object sender, EventArgs e )
        {
            this.updateUIForPays();
        }

        #endregion

        #region Actions utilisateur pour la liste

        /// <summary>
        /// Ajout d'un palier au pays courant.
        /// </summary>
        private void vButtonNewPalier_Click( object sender, EventArgs e )
        {
            if ( this._CurrentGrille != null ) 
            {
                // The new palier continues the last gap: with paliers 10 then 25 it is 25 + |25 -
                // 10| = 40; with only 10 it is 10 + 10 = 20; with an empty grid it is 0, forced to
                // 1. The loop also walks Zombie paliers, which fillGrille hides, and relies on the
                // grid's enumeration order.
                int montant_precedent = 0;
                int montant_precedent_precedent = 0;
                foreach( FraisDePort.Palier p in this._CurrentGrille ) 
                {
                    montant_precedent_precedent = montant_precedent;
                    montant_precedent = p.MontantPalier;
                }

                int montant_palier = montant_precedent + System.Convert.ToInt32( System.Math.Abs( montant_precedent - montant_precedent_precedent ) );
                if ( montant_palier == 0 )
                { 
                    montant_palier = 1;
                }
                // The new palier starts with a fee of 0.
                this._CurrentGrille.ConfigurationPalier( montant_palier, System.Convert.ToDecimal( 0 ) );
                this.listeGrille.GeneListe();
            }
        }

        /// <summary>
        /// Obtention d'un évènement pour la validation d'une saisie : modification d'un palier.
        /// </summary>
        private void listeGrille_ValideEdit( object sender, EventArgsEdit e )
        {
            // The input control is found through the column's TypeSaisie; if its validation fails
            // the palier is left untouched.
            if ( this.listeGrille.ControlSaisies[this.listeGrille.Columns[e.Colonne].TypeSaisie].OnValidating() ) 
            {
                // Guards against a row index outside the displayed items.
                if ( e.Ligne >= 0 && e.Ligne < this.listeGrille.Items.Count ) 
                {
                    FraisDePort.Palier p = this.listeGrille.Items[e.Ligne].Tag as FraisDePort.Palier;

                    // The value typed in the input control, read as decimal for both columns.
                    decimal data = Convert.ToDecimal( ( ( AvRControlNumerique ) this.listeGrille.ControlSaisies[this.listeGrille.Columns[e.Colonne].TypeSaisie] ).Donnee );
                    switch ( e.Colonne ) 
                    {
                        case ( 0 ):                             // Palier
                            // Convert.ToInt32 rounds a decimal to the nearest even integer: 12.5
                            // becomes 12 and 13.5 becomes 14.
                            int newPalier = System.Convert.ToInt32( data );
                            if ( newPalier != p.MontantPalier )
                            {
                                // Two paliers cannot share an amount: the edit is refused and the
                                // old value stays.
                                if ( _CurrentGrille.IsPalierExists( newPalier ) )
                                {
                                    e.Valide = false;
                                }
                                else
                                {
                                    _CurrentGrille.ChangePalier( p.MontantPalier, newPalier );
                                }
                            }
                            break;
                        case ( 1 ):                             // Montant
                            decimal newFrais = data;
                            if ( newFrais != p.Valeur ) 
                            {
                                // ConfigurationPalier is used both to add a palier and, as here,
                                // to set the fee of an existing amount.
                                _CurrentGrille.ConfigurationPalier( p.MontantPalier, newFrais );
                            }
                            break;
                    }
                }
            }
        }

        /// <summary>
        /// Changement de ligne sélectionnée dans la liste :<br />
        /// Passe en mode consultation ou modification en fonction de si un palier est sélectionné.
        /// </summary>
        private void listeGrille_SelectedIndexChanged( object sender, EventArgs e )
        {
            // The delete button follows the selection, but only while a grid is current.
            if ( this.listeGrille.SelectValide() && this._CurrentGrille != null )
            {
                this.vButtonSupPalier.Enabled = true;
            }
            else
            {
                this.vButtonSupPalier.Enabled = false;
            }
        }

        /// <summary>
        /// Suppression du palier sélectionné.
        /// </summary>
        private void vButtonSupPalier_Click( object sender, EventArgs e )
        {
            if ( this.listeGrille.SelectValide() && this._CurrentGrille != null ) 
            {
                // Selected indexes listeGrille.Items; the Palier comes back from the row's Tag.
                FraisDePort.Palier p = this.listeGrille.Items[this.listeGrille.Selected].Tag as FraisDePort.Palier;
                // Paliers are identified by their amount, which listeGrille_ValideEdit keeps
                // unique.
                this._CurrentGrille.DropPalier( p.MontantPalier );
                this.listeGrille.GeneListe();
            }
        }

        /// <summary>
        /// Changement du type de plafond pour le pays courant (pour les lignes 
        /// suivantes de la grille).
        /// </summary>
        private void avComboBoxEnumType_SelectedIndexChanged( object sender, EventArgs e )
        {
            if ( this._CurrentGrille != null ) 
            {
                this._CurrentGrille.MethodeGestionPanier = ( TypePalier ) this.avComboBoxEnumType.SelectedItem;
            }
        }

        #endregion

        #region Copie des grilles de frais d'un pays à l'autre

        /// <summary>
        /// Opens the copy dialog owned by this form; the copy itself is done when the dialog hands
        /// control back, in winCopy_ApresParentReactive.
        /// </summary>
        private void vButtonCopy_Click( object sender, EventArgs e )
        {
            if ( this._CurrentGrille != null ) 
            {
                CopyFPGridFrom winCopy = new CopyFPGridFrom();
                winCopy.ApresParentReactive += this.winCopy_ApresParentReactive;
                winCopy.ShowOwned( this.FindForm() );
            }
        }

        private void winCopy_ApresParentReactive( object sender, EventArgs e )
        {
            if ( this._CurrentGrille != null ) 
            {
                CopyFPGridFrom winCopy = sender as CopyFPGridFrom;
                if ( winCopy.DialogResult == DialogResult.OK ) 
                {
                    // Only countries with a grid in _Grilles can be copied from: those loaded from
                    // the base or already selected in this session; otherwise an error is logged
                    // and the current grid is left as it was.
                    if ( !this._Grilles.ContainsKey( winCopy.NoPays ) )
                    {
                        ULog.AppLog.Error( "La grille de frais de port pour le pays indiquée est introuvable : la copie n'a pas été effectuée !" );
                        return;
                    }
                    // Replaces the current grid's content with the source grid, then refreshes the
                    // controls and the list.
                    this._CurrentGrille.ReplaceWithGrid( this._Grilles[winCopy.NoPays] );
                    this.updateUIForPays();
                }
            }
        }

        #endregion

        /// <summary>
        /// The handler actually wired to avComboBoxEnumType in InitializeComponent; it stores the
        /// chosen TypePalier in the current grid.
        /// </summary>
        private void avComboBoxEnumType_SelectedIndexChanged_1( object sender, EventArgs e )
        {
            if ( this._CurrentGrille != null ) 
            {
                this._CurrentGrille.MethodeGestionPanier = ( TypePalier ) this.avComboBoxEnumType.SelectedItem;
            }
        }

        /// <summary>
        /// Met à jour l'UI en fonction de l'intégration sélectionné dans la combobox.
        /// </summary>
        private void RefreshIntegrationUI()
        {
            // The combobox is the source of truth: its value goes into the parameters first, so
            // the next ToXml at save time carries the selected type.
            this.WebserviceIntegrationParams.Type = (TransportServiceType)avComboBoxEnumIntegrationType.SelectedItem;

            vGroupBoxIntegration.Text = EnumDescription.ReturnDescription( WebserviceIntegrationParams.Type );
            // Cleared before adding an editor so that switching types never leaves two editors in
            // the group box.
            vGroupBoxIntegration.Controls.Clear();

            switch ((TransportServiceType)avComboBoxEnumIntegrationType.SelectedItem)
            {
                case TransportServiceType.None:
                {
                    vGroupBoxIntegration.Visible = false;
                    break;
                }
                case TransportServiceType.Colissimo:
                {
                    // Colissimo parameters are created on demand when stored XML had none or the
                    // type was just chosen.
                    if( this.WebserviceIntegrationParams.ParamsColissimo == null )
                    {
                        this.WebserviceIntegrationParams.ParamsColissimo = new ParametresColissimoTransporteur();
                    }

                    // The editor is built from WebserviceIntegrationParams.ParamsColissimo, the
                    // object serialized by ToXml when the record is saved.
                    TransportIntegration.WebserviceColissimo wsCol = new TransportIntegration.WebserviceColissimo( WebserviceIntegrationParams.ParamsColissimo );
                    wsCol.Dock = DockStyle.Fill;
                    vGroupBoxIntegration.Controls.Add( wsCol );
                    vGroupBoxIntegration.Visible = true;

                    break;
                }
                // Any other type has no editor, so the group box is hidden.
                default:
                {
                    vGroupBoxIntegration.Visible = false;
                    break;
                }
            }
        }

        /// <summary>
        /// Fired on user selection and possibly by the SelectedItem set in ReceiptSQLData; either
        /// way the editor is rebuilt.
        /// </summary>
        private void avComboBoxEnumIntegrationType_SelectedIndexChanged( object sender, EventArgs e )
        {
            RefreshIntegrationUI();
        }
        
        #region InitializeComponent

        /// <summary> 
        /// Variable nécessaire au concepteur.
        /// </summary>
        private System.ComponentModel.IContainer components = null;

        /// <summary>
        /// Nettoyage des ressources utilisées.
        /// </summary>
        /// <param name="disposing">True si les ressources managées doivent être supprimées ; sinon, false.</param>
        protected override void Dispose( bool disposing )
        {
            // Disposes designer components only on an explicit Dispose, then lets the base release
            // its own resources.
            if( disposing && ( components != null ) )
            {
                components.Dispose();
            }
            base.Dispose( disposing );
        }

        #region Code généré par le Concepteur de composants

        /// <summary>
        /// Méthode requise pour la prise en charge du concepteur - ne modifiez pas
        /// le contenu de cette méthode avec l'éditeur de code.
        /// </summary>
        private void InitializeComponent()
        {
            this.bColumnHeader2 = new Listes.BColumnHeader();
            this.listeGrille = new Listes.ListeAvecBouton();
            this.bColumnHeader1 = new Listes.BColumnHeader();
            this.vGroupBoxWebsite = new VegaControl.VGroupBox();
            this.avRechFileRFS = new AvTextBox.AvRechFile();
            this.vLabel5 = new VegaControl.VLabel();
            this.schemaTextBoxNom = new LienSGBDM.UIs.SchemaTextBox();
            this.vLabel2 = new VegaControl.VLabel();
            this.vLabel1 = new VegaControl.VLabel();
            this.avRechFileSite = new AvTextBox.AvRechFile();
            this.avRechFilePays = new AvTextBox.AvRechFile();
            this.vButtonCopy = new VegaControl.VButton();
            this.vExplainations1 = new VegaControl.Templates.VExplainations();
            this.vLabel3 = new VegaControl.VLabel();
            this.vButtonSupPalier = new VegaControl.VButton();
            this.vButtonNewPalier = new VegaControl.VButton();
            this.vTabControl1 = new VegaControl.VTabControl();
            this.tabPage1 = new VegaControl.VTabPage();
            this.avComboBoxEnumType = new VegaControl.AvComboBoxEnum();
            this.vLabel4 = new VegaControl.VLabel();
            this.tabPage2 = new VegaControl.VTabPage();
            this.vTextBoxDescription = new VegaControl.VTextBox();
            this.vTabPageIntegration = new VegaControl.VTabPage();
            this.vGroupBoxIntegration = new VegaControl.VGroupBox();
            this.vLabel6 = new VegaControl.VLabel();
            this.avComboBoxEnumIntegrationType = new VegaControl.AvComboBoxEnum();
            this.vGroupBoxWebsite.SuspendLayout();
            this.vTabControl1.SuspendLayout();
            this.tabPage1.SuspendLayout();
            this.tabPage2.SuspendLayout();
            this.vTabPageIntegration.SuspendLayout();
            this.SuspendLayout();
            // 
            // TableSchema
            // 
            this.TableSchema.Table = "si_transporteur";
            // 
            // bColumnHeader2
            // 
            this.bColumnHeader2.ColFont = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.bColumnHeader2.ColForeColor = System.Drawing.Color.Black;
            this.bColumnHeader2.ColonneEdit = true;
            this.bColumnHeader2.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.bColumnHeader2.ForeColor = System.Drawing.SystemColors.ControlText;
            this.bColumnHeader2.FormatChamp = RepCommon.ColumnCasing.BothCaseIsRight;
            this.bColumnHeader2.IconPackImg = null;
            this.bColumnHeader2.ListView = this.listeGrille;
            this.bColumnHeader2.MargeColumn = new System.Drawing.Rectangle(0, 0, 0, 0);
            this.bColumnHeader2.SFont = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.bColumnHeader2.Text = "Montant des frais";
            this.bColumnHeader2.TypeSaisie = ((ushort)(2));
            this.bColumnHeader2.Width = 120;
            // 
            // listeGrille
            // 
            this.listeGrille.Anchor = ( (System.Windows.Forms.AnchorStyles)( ( ( ( System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom ) 
                        | System.Windows.Forms.AnchorStyles.Left )
                        | System.Windows.Forms.AnchorStyles.Right ) ) );
            this.listeGrille.BackColor_ligne1 = System.Drawing.Color.FromArgb( ( (int)( ( (byte)( 220 ) ) ) ), ( (int)( ( (byte)( 232 ) ) ) ), ( (int)( ( (byte)( 255 ) ) ) ) );
            this.listeGrille.BackColor_ligne2 = System.Drawing.SystemColors.Window;
            this.listeGrille.BClone = null;
            this.listeGrille.BCreer = null;
            this.listeGrille.BModifier = null;
            this.listeGrille.BSelect = null;
            this.listeGrille.BSupprimer = null;
            this.listeGrille.ColorDisable = System.Drawing.SystemColors.GrayText;
            this.listeGrille.ColorFondTotal = System.Drawing.SystemColors.Window;
            this.listeGrille.ColorGrille = System.Drawing.Color.LightGray;
            this.listeGrille.ColorPreSelectFond = System.Drawing.Color.FromArgb( ( (int)( ( (byte)( 224 ) ) ) ), ( (int)( ( (byte)( 238 ) ) ) ), ( (int)( ( (byte)( 249 ) ) ) ) );
            this.listeGrille.ColorSelectContour = System.Drawing.SystemColors.Highlight;
            this.listeGrille.ColorSelectFond = System.Drawing.Color.FromArgb( ( (int)( ( (byte)( 160 ) ) ) ), ( (int)( ( (byte)( 208 ) ) ) ), ( (int)( ( (byte)( 246 ) ) ) ) );
            this.listeGrille.ColorTotal = System.Drawing.SystemColors.WindowText;
            this.listeGrille.Columns.AddRange( new Listes.BColumnHeader[] {
            this.bColumnHeader1,
            this.bColumnHeader2} );
            this.listeGrille.ForeColor_ligne1 = System.Drawing.SystemColors.WindowText;
            this.listeGrille.ForeColor_ligne2 = System.Drawing.SystemColors.WindowText;
            this.listeGrille.Location = new System.Drawing.Point( 6, 74 );
            this.listeGrille.Metro = false;
            this.listeGrille.Name = "listeGrille";
            this.listeGrille.SaisieBox = true;
            this.listeGrille.SelectNiveauTree = 0;
            this.listeGrille.Size = new System.Drawing.Size( 412, 231 );
            this.listeGrille.TabIndex = 5;
            this.listeGrille.TailleHeader = 20;
            this.listeGrille.Tailleligne = 18;
            this.listeGrille.TailleSupHeader = 20;
            this.listeGrille.Text = "listeGrille";
            this.listeGrille.TreeColumn = null;
            this.listeGrille.TypeFormSaisie = "";
            this.listeGrille.SelectedIndexChanged += new Listes.BListView.PSelectedIndexChanged( this.listeGrille_SelectedIndexChanged );
            this.listeGrille.ValideEdit += new Listes.BListView.PEdit( this.listeGrille_ValideEdit );
            // 
            // bColumnHeader1
            // 
            this.bColumnHeader1.ColFont = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.bColumnHeader1.ColForeColor = System.Drawing.Color.Black;
            this.bColumnHeader1.ColonneEdit = true;
            this.bColumnHeader1.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.bColumnHeader1.ForeColor = System.Drawing.SystemColors.ControlText;
            this.bColumnHeader1.FormatChamp = RepCommon.ColumnCasing.FirstUpper;
            this.bColumnHeader1.IconPackImg = null;
            this.bColumnHeader1.ImageIndex = 0;
            this.bColumnHeader1.ListView = this.listeGrille;
            this.bColumnHeader1.MargeColumn = new System.Drawing.Rectangle(0, 0, 0, 0);
            this.bColumnHeader1.SFont = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.bColumnHeader1.Text = "Palier";
            this.bColumnHeader1.TypeSaisie = ((ushort)(1));
            this.bColumnHeader1.Width = 120;
            // 
            // vGroupBoxWebsite
            // 
            this.vGroupBoxWebsite.BackColor = System.Drawing.SystemColors.Control;
            this.vGroupBoxWebsite.Controls.Add( this.avRechFileRFS );
            this.vGroupBoxWebsite.Controls.Add( this.vLabel5 );
            this.vGroupBoxWebsite.Controls.Add( this.schemaTextBoxNom );
            this.vGroupBoxWebsite.Controls.Add( this.vLabel2 );
            this.vGroupBoxWebsite.Controls.Add( this.vLabel1 );
            this.vGroupBoxWebsite.Controls.Add( this.avRechFileSite );
            this.vGroupBoxWebsite.Dock = System.Windows.Forms.DockStyle.Top;
            this.vGroupBoxWebsite.Location = new System.Drawing.Point( 0, 0 );
            this.vGroupBoxWebsite.Name = "vGroupBoxWebsite";
            this.vGroupBoxWebsite.Size = new System.Drawing.Size( 432, 117 );
            this.vGroupBoxWebsite.TabIndex = 0;
            this.vGroupBoxWebsite.TabStop = false;
            this.vGroupBoxWebsite.Text = "Informations sur le transporteur";
            // 
            // avRechFileRFS
            // 
            this.avRechFileRFS.BackColor = System.Drawing.SystemColors.Control;
            this.avRechFileRFS.FormSize = new System.Drawing.Size( 0, 0 );
            this.avRechFileRFS.IgnoreRef = "";
            this.avRechFileRFS.Location = new System.Drawing.Point( 250, 83 );
            this.avRechFileRFS.Name = "avRechFileRFS";
            this.avRechFileRFS.Size = new System.Drawing.Size( 172, 21 );
            this.avRechFileRFS.TabIndex = 5;
            this.avRechFileRFS.TableToUse = AvTextBox.AvRechFile.table.fichefrmg;
            // 
            // vLabel5
            // 
            this.vLabel5.BackColor = System.Drawing.SystemColors.Control;
            this.vLabel5.ForeColor = System.Drawing.SystemColors.WindowText;
            this.vLabel5.Location = new System.Drawing.Point( 16, 86 );
            this.vLabel5.Name = "vLabel5";
            this.vLabel5.Size = new System.Drawing.Size( 224, 28 );
            this.vLabel5.TabIndex = 3;
            this.vLabel5.Text = "RFS dans laquelle facturer les frais de port :";
            // 
            // schemaTextBoxNom
            // 
            this.schemaTextBoxNom.Champs = "nom";
            this.schemaTextBoxNom.FileSchema = this.TableSchema;
            this.schemaTextBoxNom.ForceColor = false;
            this.schemaTextBoxNom.Location = new System.Drawing.Point( 142, 23 );
            this.schemaTextBoxNom.Name = "schemaTextBoxNom";
            this.schemaTextBoxNom.Size = new System.Drawing.Size( 241, 20 );
            this.schemaTextBoxNom.SupportTransparency = false;
            this.schemaTextBoxNom.TabIndex = 1;
            this.schemaTextBoxNom.TextInterieur = "";
            // 
            // vLabel2
            // 
            this.vLabel2.BackColor = System.Drawing.SystemColors.Control;
            this.vLabel2.ForeColor = System.Drawing.SystemColors.WindowText;
            this.vLabel2.Location = new System.Drawing.Point( 16, 61 );
            this.vLabel2.Name = "vLabel2";
            this.vLabel2.Size = new System.Drawing.Size( 224, 16 );
            this.vLabel2.TabIndex = 2;
            this.vLabel2.Text = "Ce fournisseur livre les produits du site : ";
            // 
            // vLabel1
            // 
            this.vLabel1.BackColor = System.Drawing.SystemColors.Control;
            this.vLabel1.ForeColor = System.Drawing.SystemColors.WindowText;
            this.vLabel1.Location = new System.Drawing.Point( 16, 26 );
            this.vLabel1.Name = "vLabel1";
            this.vLabel1.Size = new System.Drawing.Size( 120, 21 );
            this.vLabel1.TabIndex = 0;
            this.vLabel1.Text = "Nom du transporteur :";
            // 
            // avRechFileSite
            // 
            this.avRechFileSite.BackColor = System.Drawing.SystemColors.Control;
            this.avRechFileSite.FormSize = new System.Drawing.Size( 0, 0 );
            this.avRechFileSite.IgnoreRef = "";
            this.avRechFileSite.Location = new System.Drawing.Point( 250, 56 );
            this.avRechFileSite.Name = "avRechFileSite";
            this.avRechFileSite.Size = new System.Drawing.Size( 172, 21 );
            this.avRechFileSite.TabIndex = 3;
            this.avRechFileSite.TableToUse = AvTextBox.AvRechFile.table.webECommerce;
            // 
            // avRechFilePays
            // 
            this.avRechFilePays.BackColor = System.Drawing.SystemColors.Control;
            this.avRechFilePays.FormSize = new System.Drawing.Size( 0, 0 );
            this.avRechFilePays.IgnoreRef = "";
            this.avRechFilePays.Location = new System.Drawing.Point( 162, 7 );
            this.avRechFilePays.Name = "avRechFilePays";
            this.avRechFilePays.Size = new System.Drawing.Size( 239, 21 );
            this.avRechFilePays.TabIndex = 1;
            this.avRechFilePays.TableToUse = AvTextBox.AvRechFile.table.fichiers;
            this.avRechFilePays.DataValidated += new System.EventHandler( this.avRechFilePays_DataValidated );
            // 
            // vButtonCopy
            // 
            this.vButtonCopy.Anchor = ( (System.Windows.Forms.AnchorStyles)( ( System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right ) ) );
            this.vButtonCopy.IconSize = 32;
            this.vButtonCopy.ImageAlign = System.Drawing.ContentAlignment.MiddleLeft;
            this.vButtonCopy.ImageFromIconPack = null;
            this.vButtonCopy.Location = new System.Drawing.Point( 262, 311 );
            this.vButtonCopy.MultiLineLabel = true;
            this.vButtonCopy.Name = "vButtonCopy";
            this.vButtonCopy.Size = new System.Drawing.Size( 156, 23 );
            this.vButtonCopy.TabIndex = 8;
            this.vButtonCopy.Text = "&Copier une la grille de ...";
            this.vButtonCopy.UseVisualStyleBackColor = true;
            this.vButtonCopy.Click += new System.EventHandler( this.vButtonCopy_Click );
            // 
            // vExplainations1
            // 
            this.vExplainations1.BackColor = System.Drawing.SystemColors.Control;
            this.vExplainations1.ColorFix = true;
            this.vExplainations1.ForeColor = System.Drawing.SystemColors.Highlight;
            this.vExplainations1.Image = null;
            this.vExplainations1.ImageAlign = System.Drawing.ContentAlignment.TopLeft;
            this.vExplainations1.Location = new System.Drawing.Point( 6, 31 );
            this.vExplainations1.Name = "vExplainations1";
            this.vExplainations1.Size = new System.Drawing.Size( 250, 37 );
            this.vExplainations1.TabIndex = 2;
            this.vExplainations1.Text = "Les pays dont la grille n\'est pas remplie ne seront pas livrables avec ce transpo" +
    "rteur sur votre site";
            this.vExplainations1.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // vLabel3
            // 
            this.vLabel3.BackColor = System.Drawing.SystemColors.Control;
            this.vLabel3.ForeColor = System.Drawing.SystemColors.WindowText;
            this.vLabel3.Location = new System.Drawing.Point( 3, 10 );
            this.vLabel3.Name = "vLabel3";
            this.vLabel3.Size = new System.Drawing.Size( 153, 15 );
            this.vLabel3.TabIndex = 0;
            this.vLabel3.Text = "Saisie pour la destination : ";
            // 
            // vButtonSupPalier
            // 
            this.vButtonSupPalier.Anchor = ( (System.Windows.Forms.AnchorStyles)( ( System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left ) ) );
            this.vButtonSupPalier.IconSize = 32;
            this.vButtonSupPalier.ImageAlign = System.Drawing.ContentAlignment.MiddleLeft;
            this.vButtonSupPalier.ImageFromIconPack = "Supprimer";
            this.vButtonSupPalier.Location = new System.Drawing.Point( 120, 311 );
            this.vButtonSupPalier.MultiLineLabel = true;
            this.vButtonSupPalier.Name = "vButtonSupPalier";
            this.vButtonSupPalier.Size = new System.Drawing.Size( 116, 23 );
            this.vButtonSupPalier.TabIndex = 7;
            this.vButtonSupPalier.Text = "&Supprimer palier";
            this.vButtonSupPalier.UseVisualStyleBackColor = true;
            this.vButtonSupPalier.Click += new System.EventHandler( this.vButtonSupPalier_Click );
            // 
            // vButtonNewPalier
            // 
            this.vButtonNewPalier.Anchor = ( (System.Windows.Forms.AnchorStyles)( ( System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left ) ) );
            this.vButtonNewPalier.IconSize = 32;
            this.vButtonNewPalier.ImageAlign = System.Drawing.ContentAlignment.MiddleLeft;
            this.vButtonNewPalier.ImageFromIconPack = "Creer";
            this.vButtonNewPalier.Location = new System.Drawing.Point( 6, 311 );
            this.vButtonNewPalier.MultiLineLabel = true;
            this.vButtonNewPalier.Name = "vButtonNewPalier";
            this.vButtonNewPalier.Size = new System.Drawing.Size( 108, 23 );
            this.vButtonNewPalier.TabIndex = 6;
            this.vButtonNewPalier.Text = "&Nouveau palier";
            this.vButtonNewPalier.UseVisualStyleBackColor = true;
            this.vButtonNewPalier.Click += new System.EventHandler( this.vButtonNewPalier_Click );
            // 
            // vTabControl1
            // 
            this.vTabControl1.Controls.Add( this.tabPage1 );
            this.vTabControl1.Controls.Add( this.tabPage2 );
            this.vTabControl1.Controls.Add( this.vTabPageIntegration );
            this.vTabControl1.Dock = System.Windows.Forms.DockStyle.Fill;
            this.vTabControl1.Location = new System.Drawing.Point( 0, 117 );
            this.vTabControl1.Name = "vTabControl1";
            this.vTabControl1.SelectedIndex = 0;
            this.vTabControl1.Size = new System.Drawing.Size( 432, 366 );
            this.vTabControl1.TabIndex = 1;
            // 
            // tabPage1
            // 
            this.tabPage1.Controls.Add( this.avComboBoxEnumType );
            this.tabPage1.Controls.Add( this.vLabel4 );
            this.tabPage1.Controls.Add( this.avRechFilePays );
            this.tabPage1.Controls.Add( this.vLabel3 );
            this.tabPage1.Controls.Add( this.vButtonCopy );
            this.tabPage1.Controls.Add( this.vExplainations1 );
            this.tabPage1.Controls.Add( this.vButtonSupPalier );
            this.tabPage1.Controls.Add( this.listeGrille );
            this.tabPage1.Controls.Add( this.vButtonNewPalier );
            this.tabPage1.Location = new System.Drawing.Point( 4, 22 );
            this.tabPage1.Name = "tabPage1";
            this.tabPage1.Padding = new System.Windows.Forms.Padding( 3 );
            this.tabPage1.Size = new System.Drawing.Size( 424, 340 );
            this.tabPage1.TabIndex = 0;
            this.tabPage1.Text = "Grille de frais de port";
            this.tabPage1.UseVisualStyleBackColor = true;
            // 
            // avComboBoxEnumType
            // 
            this.avComboBoxEnumType.BackColor_ligne1 = System.Drawing.Color.FromArgb( ( (int)( ( (byte)( 220 ) ) ) ), ( (int)( ( (byte)( 232 ) ) ) ), ( (int)( ( (byte)( 255 ) ) ) ) );
            this.avComboBoxEnumType.BackColor_ligne2 = System.Drawing.SystemColors.Window;
            this.avComboBoxEnumType.DrawMode = System.Windows.Forms.DrawMode.OwnerDrawFixed;
            this.avComboBoxEnumType.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.avComboBoxEnumType.DropDownWidth = 180;
            this.avComboBoxEnumType.Enumeration = "piu_iCatalog.GestionFP.TypePalier";
            this.avComboBoxEnumType.ForeColor_ligne1 = System.Drawing.SystemColors.WindowText;
            this.avComboBoxEnumType.ForeColor_ligne2 = System.Drawing.SystemColors.WindowText;
            this.avComboBoxEnumType.FormattingEnabled = true;
            this.avComboBoxEnumType.Location = new System.Drawing.Point( 262, 47 );
            this.avComboBoxEnumType.Name = "avComboBoxEnumType";
            this.avComboBoxEnumType.Size = new System.Drawing.Size( 156, 21 );
            this.avComboBoxEnumType.TabIndex = 4;
            this.avComboBoxEnumType.SelectedIndexChanged += new System.EventHandler( this.avComboBoxEnumType_SelectedIndexChanged_1 );
            // 
            // vLabel4
            // 
            this.vLabel4.AutoSize = true;
            this.vLabel4.BackColor = System.Drawing.SystemColors.Control;
            this.vLabel4.ForeColor = System.Drawing.SystemColors.WindowText;
            this.vLabel4.Location = new System.Drawing.Point( 259, 31 );
            this.vLabel4.Name = "vLabel4";
            this.vLabel4.Size = new System.Drawing.Size( 85, 13 );
            this.vLabel4.TabIndex = 3;
            this.vLabel4.Text = "Type de paliers :";
            // 
            // tabPage2
            // 
            this.tabPage2.Controls.Add( this.vTextBoxDescription );
            this.tabPage2.Location = new System.Drawing.Point( 4, 22 );
            this.tabPage2.Name = "tabPage2";
            this.tabPage2.Padding = new System.Windows.Forms.Padding( 3 );
            this.tabPage2.Size = new System.Drawing.Size( 424, 340 );
            this.tabPage2.TabIndex = 1;
            this.tabPage2.Text = "Description du transporteur";
            this.tabPage2.UseVisualStyleBackColor = true;
            // 
            // vTextBoxDescription
            // 
            this.vTextBoxDescription.AcceptsReturn = true;
            this.vTextBoxDescription.Anchor = ( (System.Windows.Forms.AnchorStyles)( ( ( ( System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom ) 
                        | System.Windows.Forms.AnchorStyles.Left )
                        | System.Windows.Forms.AnchorStyles.Right ) ) );
            this.vTextBoxDescription.ForceColor = false;
            this.vTextBoxDescription.Location = new System.Drawing.Point( 6, 6 );
            this.vTextBoxDescription.Multiline = true;
            this.vTextBoxDescription.Name = "vTextBoxDescription";
            this.vTextBoxDescription.ScrollBars = System.Windows.Forms.ScrollBars.Vertical;
            this.vTextBoxDescription.Size = new System.Drawing.Size( 412, 357 );
            this.vTextBoxDescription.SupportTransparency = false;
            this.vTextBoxDescription.TabIndex = 0;
            this.vTextBoxDescription.TextInterieur = "";
            // 
            // vTabPageIntegration
            // 
            this.vTabPageIntegration.Controls.Add( this.vGroupBoxIntegration );
            this.vTabPageIntegration.Controls.Add( this.vLabel6 );
            this.vTabPageIntegration.Controls.Add( this.avComboBoxEnumIntegrationType );
            this.vTabPageIntegration.Location = new System.Drawing.Point( 4, 22 );
            this.vTabPageIntegration.Name = "vTabPageIntegration";
            this.vTabPageIntegration.Size = new System.Drawing.Size( 424, 340 );
            this.vTabPageIntegration.TabIndex = 2;
            this.vTabPageIntegration.Text = "Intégration tiers";
            // 
            // vGroupBoxIntegration
            // 
            this.vGroupBoxIntegration.Anchor = ( (System.Windows.Forms.AnchorStyles)( ( ( ( System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom ) 
                        | System.Windows.Forms.AnchorStyles.Left )
                        | System.Windows.Forms.AnchorStyles.Right ) ) );
            this.vGroupBoxIntegration.BackColor = System.Drawing.SystemColors.Control;
            this.vGroupBoxIntegration.Location = new System.Drawing.Point( 15, 59 );
            this.vGroupBoxIntegration.Name = "vGroupBoxIntegration";
            this.vGroupBoxIntegration.Size = new System.Drawing.Size( 393, 267 );
            this.vGroupBoxIntegration.TabIndex = 7;
            this.vGroupBoxIntegration.TabStop = false;
            this.vGroupBoxIntegration.Text = "Intégration";
            this.vGroupBoxIntegration.Visible = false;
            // 
            // vLabel6
            // 
            this.vLabel6.AutoSize = true;
            this.vLabel6.Location = new System.Drawing.Point( 12, 16 );
            this.vLabel6.Name = "vLabel6";
            this.vLabel6.Size = new System.Drawing.Size( 227, 13 );
            this.vLabel6.TabIndex = 6;
            this.vLabel6.Text = "Ce transporteur est pilotable avec l\'intégration :";
            // 
            // avComboBoxEnumIntegrationType
            // 
            this.avComboBoxEnumIntegrationType.BackColor_ligne1 = System.Drawing.Color.FromArgb( ( (int)( ( (byte)( 220 ) ) ) ), ( (int)( ( (byte)( 232 ) ) ) ), ( (int)( ( (byte)( 255 ) ) ) ) );
            this.avComboBoxEnumIntegrationType.BackColor_ligne2 = System.Drawing.SystemColors.Window;
            this.avComboBoxEnumIntegrationType.DrawMode = System.Windows.Forms.DrawMode.OwnerDrawFixed;
            this.avComboBoxEnumIntegrationType.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.avComboBoxEnumIntegrationType.DropDownWidth = 150;
            this.avComboBoxEnumIntegrationType.Enumeration = "piu_iCatalog.TransportIntegration.TransportServiceType";
            this.avComboBoxEnumIntegrationType.ForeColor_ligne1 = System.Drawing.SystemColors.WindowText;
            this.avComboBoxEnumIntegrationType.ForeColor_ligne2 = System.Drawing.SystemColors.WindowText;
            this.avComboBoxEnumIntegrationType.FormattingEnabled = true;
            this.avComboBoxEnumIntegrationType.Location = new System.Drawing.Point( 15, 32 );
            this.avComboBoxEnumIntegrationType.Name = "avComboBoxEnumIntegrationType";
            this.avComboBoxEnumIntegrationType.Size = new System.Drawing.Size( 156, 21 );
            this.avComboBoxEnumIntegrationType.TabIndex = 5;
            this.avComboBoxEnumIntegrationType.SelectedIndexChanged += new System.EventHandler( this.avComboBoxEnumIntegrationType_SelectedIndexChanged );
            // 
            // TransporteurModif
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF( 6F, 13F );
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add( this.vTabControl1 );
            this.Controls.Add( this.vGroupBoxWebsite );
            this.IdTable = "no_si_transporteur";
            this.MinimumSize = new System.Drawing.Size( 432, 300 );
            this.Name = "TransporteurModif";
            this.ParentResizable = true;
            this.Size = new System.Drawing.Size( 432, 483 );
            this.SqlSelect = "trp.no_si_transporteur, trp.no_si_site, trp.nom, trp.description, trp.no_sous_fam" +
    "ille, trp.webservicecfg FROM si_transporteur AS trp";
            this.vGroupBoxWebsite.ResumeLayout( false );
            this.vGroupBoxWebsite.PerformLayout();
            this.vTabControl1.ResumeLayout( false );
            this.tabPage1.ResumeLayout( false );
            this.tabPage1.PerformLayout();
            this.tabPage2.ResumeLayout( false );
            this.tabPage2.PerformLayout();
            this.vTabPageIntegration.ResumeLayout( false );
            this.vTabPageIntegration.PerformLayout();
            this.ResumeLayout( false );

        }

        #endregion

        #endregion

        #region Champs gérés par le Concepteur de formulaire

        /// <summary>
        /// Controls created in InitializeComponent; the logic reads listeGrille, avRechFilePays,
        /// avRechFileSite, avRechFileRFS, the two enum comboboxes and the description and name
        /// boxes.
        /// </summary>
        private VegaControl.VGroupBox vGroupBoxWebsite;
        private VegaControl.VLabel vLabel2;
        private VegaControl.VLabel vLabel1;
        private AvTextBox.AvRechFile avRechFileSite;
        private LienSGBDM.UIs.SchemaTextBox schemaTextBoxNom;
        private VegaControl.VButton vButtonSupPalier;
        private VegaControl.VButton vButtonNewPalier;
        private ListeAvecBouton listeGrille;
        private VegaControl.Templates.VExplainations vExplainations1;
        private VegaControl.VLabel vLabel3;
        private VegaControl.VButton vButtonCopy;
        private Listes.BColumnHeader bColumnHeader1;
        private Listes.BColumnHeader bColumnHeader2;
        /// <summary>
        /// Its DataValidated event calls updateUIForPays, so changing the country switches
        /// _CurrentGrille.
        /// </summary>
        private AvTextBox.AvRechFile avRechFilePays;
        private VegaControl.VTabControl vTabControl1;
        private VegaControl.VTabPage tabPage1;
        private VegaControl.VTabPage tabPage2;
        private VegaControl.VTextBox vTextBoxDescription;
        private VegaControl.AvComboBoxEnum avComboBoxEnumType;
        private VegaControl.VLabel vLabel4;
        private AvTextBox.AvRechFile avRechFileRFS;
        private VegaControl.VLabel vLabel5;
        private VegaControl.VTabPage vTabPageIntegration;
        private VegaControl.VLabel vLabel6;
        private VegaControl.AvComboBoxEnum avComboBoxEnumIntegrationType;
        private VegaControl.VGroupBox vGroupBoxIntegration;

        #endregion
    }
}
