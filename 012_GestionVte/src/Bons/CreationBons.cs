/*
 * Collects the settings for one MetierBon, validates it, and saves it NBons times through
 * SGBDM.Action, then hands the saved number back to the browse framework. The host drives the
 * dialog through the two browse interfaces: SetBrowseContext may preset a member, LoadData shows
 * the window, and after it closes, GetIfRecordValidated and GetActiveReference read _EngOk and
 * _No_Bon. The OK handler validates before writing anything: when a member bon asks for more than
 * one copy, or CheckData reports errors, it marks the offending controls and returns without
 * saving. The member checkbox and the two radio buttons switch which inputs are enabled or
 * visible.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;
using AvForm;
using AvTextBox;
using Listes;
using LoadResources;
using LienSGBDM;
using LienSGBDM.UIs;
using logger;
using RepClient;
using RepGestionBase;
using RepMetier;
using TemplateObjet;
using VegaControl;
using norteRo.Metier.Vente;

namespace GestionVte.Bons
{
    sealed partial class CreationBons : VForm, IBrowseRecordFormTemplateContainer, IBrowseRecordFormTemplate
    {

        public List<long> TagSelect
        {
            get
            {
                return _TagSelect;
            }
        }

        /// <summary>
        /// Set to true only inside the save action; GetIfRecordValidated returns it so the host can
        /// tell whether a save happened.
        /// </summary>
        bool _EngOk;

        List<long> _TagSelect = new List<long>();

        /// <summary>
        /// N° des magasins pour les enregistrements
        /// </summary>
        public String [] No_Magasins
        {
            get
            {
                return null;
            }
        }

        /// <summary>
        /// Number of the saved bon as text, returned by GetActiveReference. Each OK click resets it
        /// to "", and it becomes null when Sauvegarde returns no value.
        /// </summary>
        private String _No_Bon = "";

        /// <summary>
        /// A null or empty value unlocks the member checkbox, applies _Check to its current state,
        /// and clears the member choice. Any other value forces the checkbox on and disables it,
        /// together with the member and currency pickers, so the bon stays tied to that member.
        /// </summary>
        public String No_Membre
        {
            set
            {
                if (value == null || value == "")
                {
                    vCheckClient.Enabled = true;
                    _Check();
                    vClient.Choix = "";
                }
                else
                {
                    vCheckClient.Checked = true;
                    vCheckClient.Enabled = false;
                    vMonnaies.Enabled = false;
                    vClient.Enabled = false;
                    vClient.Choix = value;
                }
            }
        }

        public CreationBons()
        {
            InitializeComponent();
            // Preselects the user's default currency; for a member bon, the save action later
            // replaces this value.
            vMonnaies.Choix = Parametre.CurrentUser.Params.LocalComportement.MonnaieDefaut;
        }

        private void vCheckClient_CheckedChanged(object sender, EventArgs e)
        {
            _Check();
        }

        /// <summary>
        /// Keeps member and currency mutually exclusive: with the box checked, the member picker is
        /// enabled and the currency picker disabled; otherwise it is the reverse.
        /// </summary>
        private void _Check()
        {
            if (vCheckClient.Checked)
            {
                vClient.Enabled = true;
                vMonnaies.Enabled = false;
            }
            else
            {
                vClient.Enabled = false;
                vMonnaies.Enabled = true;
            }
        }

        #region IBrowseRecordFormTemplateContainer Members

        public bool GetCanGetBack()
        {
            return false;
        }

        public IBrowseRecordFormTemplate GetContain()
        {
            return this;
        }

        public void InitGetBack()
        {

        }

        public void SetCanGetBack(bool Value)
        {
        }

        public void SetTitle(string Title)
        {
            Text = Title;
        }
        #endregion

        #region IBrowseRecordFormTemplate Members

        public VForm CreateRecordWindow(Form Parent)
        {
            Owner = Parent;
            return this;
        }

        public void DeleteRecord(object[] reference, object[] Quarantaine, EventHandler WhenFinishCall)
        {
            //Vide
        }

        public object GetActiveReference()
        {
            return _No_Bon;
        }

        public bool GetIfRecordValidated()
        {
            return _EngOk;
        }

        public bool GetIfWantToBeRecalled()
        {
            return false;
        }

        public VForm GetWindow()
        {
            return this;
        }

        /// <summary>
        /// Reference and Clone are ignored; the call only shows the window under the owner set in
        /// CreateRecordWindow.
        /// </summary>
        public void LoadData(object Reference, bool Clone = false, string NamePluginsAddons = "")
        {
            ShowOwned();
        }

        public void SetAgainFlag(bool Value)
        {
        }

        /// <summary>
        /// Methode appelée lors de l'ouverture de la fenetre pour initialiser les parametre... ici on recupère un N° de membre
        /// </summary>
        /// <param name="Data">Le N° de membre</param>
        public void SetBrowseContext(object Data)
        {
            // The cast throws if Data is neither a string nor null. A null leaves the designer
            // state untouched, while an empty string reaches No_Membre and unlocks the checkbox.
            string NoClient = (string)Data;
            if (NoClient != null)
            {
                No_Membre = NoClient;
            }
        }

        #endregion

        private void vAnnuler_Click(object sender, EventArgs e)
        {
            Close();
        }

        private void vOk_Click(object sender, EventArgs e)
        {
            _No_Bon = "";

            // The designer limits this count to the range 1 to 100000000.
            int NBons = vNBBons.ValueInt;
            ContexteFrontEnd fe = new ContexteFrontEnd(new ProgressTraitment((ULog)null));
            long? LaMonnaie = vMonnaies.NextGenChoix;
            MetierBon Bon = new MetierBon();
            Bon.SetBonDateEmis(fe, DateTime.Now);

            // Only one of amount or percentage is set on the bon, chosen by the radio button;
            // IsPourcentage later tells the validation callback which control to mark.
            if (!vRPourcentage.Checked)
            {
                Bon.SetBonMontant(vMontant.Value);
            }
            else
            {
                Bon.SetBonP100(s100.Value);
            }

            Bon.SetBonTypeBon(fe, (TType_Bon)vtypeBon.SelectedItem);
            Bon.SetBonLibelle(vlibelle.Text);
            Bon.SetBonNoMonnaies(LaMonnaie);
            bool CheckClient = vCheckClient.Checked;

            long? client = vClient.NextGenChoix;
            bool PlusieurBon = false;

            // A member bon is limited to a single copy: with NBons above 1, the member picker is
            // marked and the save is skipped.
            if (CheckClient)
            {
                Bon.SetBonNoMembre(client);
                Bon.SetBonNoMonnaies(16384);
                if (NBons > 1)
                {
                    new VCtrlHotSpot(vClient, 150995066);
                    PlusieurBon = true;
                }
            }

            if (vDate.IsUsed)
            {
                Bon.SetBonDateValidite(vDate.Date);
            }

            //On verifie
            PlusieurBon |= !Bon.CheckData(new ContexteFrontEnd(new ProgressTraitment((ULog)null)), (sender2, e2) =>
                        {
                            switch (e2.Erreur)
                            {
                                case 2:
                                    new VCtrlHotSpot(vMonnaies, 150995065);
                                    break;
                                case 3:
                                    if (Bon.IsPourcentage())
                                    {
                                        new VCtrlHotSpot(s100, 150994945);
                                    }
                                    else
                                    {
                                        new VCtrlHotSpot(vMontant, 150994945);
                                    }
                                    break;
                                case 4:
                                    new VCtrlHotSpot(vtypeBon, 150994945);
                                    break;
                                case 5:
                                    new VCtrlHotSpot(vlibelle, 150994945);
                                    break;
                                case 6:
                                    new VCtrlHotSpot(vLabel2, 150995065);
                                    break;
                            }
                        });

            if (PlusieurBon)
            {
                return;
            }

            // The first callback receives a context c and sizes its progress step by NBons. For a
            // member bon, it reads the currency with an SQL query that goes from the member to its
            // client family and then to that family's shop, replacing the value set earlier;
            // otherwise the picker's currency is kept. The callback passed second closes the
            // window.
            SGBDM.Action(FindForm(), (c) =>
                {
                    c.ProgressTraitment.Stats.ChangeToStep(0, NBons);

                    if (CheckClient)
                    {
                        LaMonnaie = (long?)c.SQLReader(string.Format("SELECT m.no_monnaies FROM membre AS me LEFT JOIN familleclient AS f ON(f.no_familleclient = me.no_familleclient) LEFT JOIN magasin AS m ON(f.no_magasin = m.no_magasin) WHERE me.no_membre = {0}", client));
                    }
            
                    Bon.SetBonNoMonnaies(LaMonnaie);
                    // The single configured bon is passed together with the count; the returned
                    // number, if any, becomes the active reference.
                    long? NoBon = Bon.Sauvegarde(c, NBons);
                    _No_Bon = NoBon.HasValue ? NoBon.Value.ToString() : null;
                    _EngOk = true;
                },
                t =>
                {
                    Close();
                });
        }

        /// <summary>
        /// Swaps which input occupies the shared position at (214, 69) and retitles the label
        /// through LoadPack.Translate. Only vRPourcentage raises this event, and it becomes
        /// unchecked when vRMontant in the same group box is selected.
        /// </summary>
        private void vRPourcentage_CheckedChanged(object sender, EventArgs e)
        {
            if (vRPourcentage.Checked)
            {
                s100.Visible = true;
                vMontant.Visible = false;
                vLabel2.Text = LoadPack.Translate("&Pourcentage des bons");
            }
            else
            {
                s100.Visible = false;
                vMontant.Visible = true;
                vLabel2.Text = LoadPack.Translate("&Montant des bons");
            }
        }

        /// <summary>
        /// Nettoyage des ressources utilisées.
        /// </summary>
        /// <param name="disposing">true si les ressources managées doivent être supprimées ; sinon, false.</param>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }
    }
}
