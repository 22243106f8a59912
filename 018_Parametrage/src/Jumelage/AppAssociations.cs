/*
 * Lists the external applications allowed to connect, read from app_externe joined to profil, and
 * lets the user add, edit or toggle them. The browse control loads its rows with the SQL set in
 * InitializeComponent, and the constructor narrows that query for users without full permission.
 * Its create, modify and delete buttons lead to the handlers below. Each handler reloads the list
 * with GeneListe once the child form returns or the replication job completes, so the grid
 * reflects the change.
 */
#region

using System;
using System.ComponentModel;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Windows.Forms;
using AvForm;
using AvForm.FormFlottante;
using Browse;
using DesignProgress;
using IOLicence;
using Listes;
using LienSGBDM;
using Parametrage.SaisieEtendues;
using Parametrage.SaisieEtendues.ReplacementCreation.ProcessusExecution;
using RepClient;
using RepCommon;
using Constantes = RepCommon.Constantes;

using RepGestionBase;
using RepGestionBase.Replication;
using RepGestionBase.Types;
using RepGestionSQL;
using TemplateObjet;
using VegaControl.Templates;
using RepGestionSQL.WrapperSQLM;
using piu_Systeme.Core;

#endregion

namespace Parametrage.Jumelage
{
    public class AppAssociations : AvForm.VForm
    {
        IContainer components;
        VegaControl.Templates.VButtonTemplate vButtonTemplateDetruire;
        VegaControl.Templates.VButtonTemplate vButtonTemplateModifier;
        VegaControl.Templates.VButtonTemplate vClose;
        VegaControl.Templates.VExplainations vExplainations1;
        Browse.Browse bBrowse;
        VegaControl.VPanel vPanel2;
        VegaControl.VPanel vPanelList1;
        VegaControl.Templates.VButtonTemplate vButtonTemplateAssocier;
        BrowseColumnHeader browseColumnHeaderNomApp;
        BrowseColumnHeader browseColumnHeaderTypeApp;
        BrowseColumnHeader browseColumnHeaderProfil;
        BrowseColumnHeader browseColumnHeaderStatus;
        BrowseColumnHeader browseColumnHeaderDate;
        BrowseColumnHeader browseColumnHeaderGUID;
        /// <summary>
        /// The status column shows the enum description of the raw value. Without FULLPERM, the
        /// base filter "a.status &lt;&gt; 0" gains " AND a.no_profil = n", so only the current
        /// profile's rows show. The appended text starts with AND, so it extends the filter set in
        /// InitializeComponent, which must run first.
        /// </summary>
        public AppAssociations()
        {
            InitializeComponent();
            browseColumnHeaderStatus.procStyle = ((a, b, c) => EnumDescription.ReturnDescription((MetierAppExterne.Status)c[0]));
            //les permissions : 
            if (SGBDM.CurrentRights().ContainsAll(new CSTRights[] { CSTRights.FULLPERM }) == false)
            {
                //on garde seulement les connexions relatives au profil connecté
                bBrowse.SqlAddWhere += String.Format(" AND a.no_profil = {0}", Parametre.CurrentUser.Params.No_Profil);
            }
        }
        void vClose_Click(object sender, EventArgs e)
        {
            Close();
        }

        void vButtonTemplateAssocier_Click(object sender, EventArgs e)
        {
            // Reloading on ApresParentReactive picks up a newly created association once the child
            // form hands control back.
            Association ass = new Association();
            ass.ApresParentReactive += (snd, ea) =>
            {
                bBrowse.GeneListe();
            };
            ass.ShowOwned(this);
        }

        void bBrowse_EventModification(object sender, BrowseEventDataArgs e)
        {
            if (e.ChampDeSelection != null)
            {
                MetierAppExterne selectedApp = null;
                // The record is loaded inside a Traitment with its own front-end context. The edit
                // form opens only in OnNoError, and only if a record matched the selected key.
                new Traitment().OnDo((tt, stats) =>
                {
                    selectedApp = MetierAppExterne.LoadFromNo(new LienSGBDM.ContexteFrontEnd(tt), e.ChampDeSelection.ToString());
                })
                .OnNoError(tt =>
                {
                    if (selectedApp != null)
                    {
                        ParamAssociation pa = new ParamAssociation(selectedApp);
                        pa.ApresParentReactive += (snd, e2) =>
                        {
                            bBrowse.GeneListe();
                        };
                        pa.ShowOwned(this);
                    }
                })
                .BeginExecute(this);
            }




        }

        void bBrowse_EventSuppression(object sender, BrowseEventDataArgs e)
        {

            if (e.ChampsDeSelection != null && e.ChampsDeSelection.Length > 0)
            {

                Instructions ins = new Instructions();

                // i walks e.Quarantaines in step with the selected keys, so both arrays must be in
                // the same order.
                int i = 0;
                foreach (var x in e.ChampsDeSelection)
                {

                    // Adding 1 and masking with 1 flips a quarantine value of 0 to 1 and 1 to 0,
                    // so each selected record gets the opposite of its current state.
                    Instruction ins1 = new InstructionQuarantaine("app_externe", x.ToString(), (TypeQuarantaine)((Convert.ToInt64(((Object[])e.Quarantaines)[i++]) + 1) & 1));
                    ins.Add(ins1);
                }

                // All instructions go to the replicator as one batch, and the list is reloaded in
                // the completion callback.
                SGBDM.Action(FindForm(), c =>
                {
                    c.SendToReplicateur(ins, Constantes.RepPriorities.PRIORITY_INIT, Constantes.JobTypes.JOB_CLIENT_PROCESS);
                }, t=> {
                    bBrowse.GeneListe();
                });
                

            }
            


        }

        protected override void Dispose(bool disposing)
        {
            if (disposing && components != null)
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// The modify and delete buttons get no Click handlers here. Instead they are handed to the
        /// browse as BModifier and BSupprimer, whose events are wired to the handlers above.
        /// </summary>
        void InitializeComponent()
        {
            vExplainations1 = new VegaControl.Templates.VExplainations();
            bBrowse = new Browse.Browse();
            vButtonTemplateAssocier = new VegaControl.Templates.VButtonTemplate();
            vButtonTemplateModifier = new VegaControl.Templates.VButtonTemplate();
            vButtonTemplateDetruire = new VegaControl.Templates.VButtonTemplate();
            browseColumnHeaderNomApp = new BrowseColumnHeader();
            browseColumnHeaderTypeApp = new BrowseColumnHeader();
            browseColumnHeaderProfil = new BrowseColumnHeader();
            browseColumnHeaderStatus = new BrowseColumnHeader();
            browseColumnHeaderDate = new BrowseColumnHeader();
            browseColumnHeaderGUID = new BrowseColumnHeader();
            vPanel2 = new VegaControl.VPanel();
            vClose = new VegaControl.Templates.VButtonTemplate();
            vPanelList1 = new VegaControl.VPanel();
            vPanel2.SuspendLayout();
            vPanelList1.SuspendLayout();
            SuspendLayout();
            // 
            // vExplainations1
            // 
            vExplainations1.BackColor = SystemColors.Control;
            vExplainations1.ColorFix = true;
            vExplainations1.Dock = DockStyle.Top;
            vExplainations1.ForeColor = SystemColors.Highlight;
            vExplainations1.Image = null;
            vExplainations1.ImageAlign = ContentAlignment.TopLeft;
            vExplainations1.Location = new Point(0, 0);
            vExplainations1.Name = "vExplainations1";
            vExplainations1.Size = new Size(643, 36);
            vExplainations1.TabIndex = 0;
            vExplainations1.Text = "Retrouvez ici les applications que vous avez autorisé à se connecter à Rensaren";
            vExplainations1.TextAlign = ContentAlignment.MiddleLeft;
            vToolTip.SetToolTip(vExplainations1, "");
            // 
            // bBrowse
            // 
            bBrowse.BackColor_ligne1 = Color.FromArgb(220, 232, 255);
            bBrowse.BackColor_ligne2 = SystemColors.Window;
            bBrowse.BClone = null;
            bBrowse.BCreer = vButtonTemplateAssocier;
            bBrowse.BLien = null;
            bBrowse.BModifier = vButtonTemplateModifier;
            bBrowse.BSelect = null;
            bBrowse.BSupprimer = vButtonTemplateDetruire;
            bBrowse.ColorDisable = SystemColors.GrayText;
            bBrowse.ColorFondTotal = SystemColors.Window;
            bBrowse.ColorGrille = Color.LightGray;
            bBrowse.ColorPreSelectFond = Color.FromArgb(233, 242, 250);
            bBrowse.ColorSelectContour = SystemColors.Highlight;
            bBrowse.ColorSelectFond = Color.FromArgb(189, 219, 248);
            bBrowse.ColorTotal = SystemColors.WindowText;
            bBrowse.Columns.AddRange(new BColumnHeader[] {
                browseColumnHeaderNomApp,
                browseColumnHeaderTypeApp,
                browseColumnHeaderProfil,
                browseColumnHeaderStatus,
                browseColumnHeaderDate,
                browseColumnHeaderGUID});
            bBrowse.Dock = DockStyle.Fill;
            bBrowse.ForeColor_ligne1 = SystemColors.WindowText;
            bBrowse.ForeColor_ligne2 = SystemColors.WindowText;
            bBrowse.GuidBrowse = "167c1487-a97d-45d5-9bf3-66df7c35abf6";
            bBrowse.LinkedTabForms = null;
            bBrowse.Location = new Point(0, 36);
            bBrowse.Metro = false;
            bBrowse.Name = "bBrowse";
            bBrowse.SelectNiveauTree = 0;
            bBrowse.Size = new Size(643, 332);
            bBrowse.SqlAddTable = "app_externe AS a LEFT JOIN profil AS u ON (u.no_profil = a.no_profil)";
            bBrowse.SqlAddWhere = "a.status <> 0";
            bBrowse.SqlChampDeReference = "a.no_app_externe";
            bBrowse.SQLLien = "";
            bBrowse.SupportLocalization = false;
            bBrowse.TabIndex = 2;
            bBrowse.TailleHeader = 20;
            bBrowse.Tailleligne = 18;
            bBrowse.TailleSupHeader = 20;
            vToolTip.SetToolTip(bBrowse, "");
            bBrowse.TreeColumn = null;
            bBrowse.TypeFormSaisie = "";
            bBrowse.EventModification += new EventData(bBrowse_EventModification);
            bBrowse.EventSuppression += new EventData(bBrowse_EventSuppression);
            // 
            // vButtonTemplateAssocier
            // 
            vButtonTemplateAssocier.ButtonTemplate = VButtonTemplateType.Creer;
            vButtonTemplateAssocier.Location = new Point(12, 7);
            vButtonTemplateAssocier.Name = "vButtonTemplateAssocier";
            vButtonTemplateAssocier.TabIndex = 6;
            vToolTip.SetToolTip(vButtonTemplateAssocier, "Crée un nouvel enregistrement");
            vButtonTemplateAssocier.UseVisualStyleBackColor = true;
            vButtonTemplateAssocier.Click += new EventHandler(vButtonTemplateAssocier_Click);
            // 
            // vButtonTemplateModifier
            // 
            vButtonTemplateModifier.ButtonTemplate = VButtonTemplateType.Modifier;
            vButtonTemplateModifier.Location = new Point(94, 7);
            vButtonTemplateModifier.Name = "vButtonTemplateModifier";
            vButtonTemplateModifier.TabIndex = 1;
            vToolTip.SetToolTip(vButtonTemplateModifier, "Modifie l'enregistrement actuellement sélectionné");
            vButtonTemplateModifier.UseVisualStyleBackColor = true;
            // 
            // vButtonTemplateDetruire
            // 
            vButtonTemplateDetruire.ButtonTemplate = VButtonTemplateType.Supprimer;
            vButtonTemplateDetruire.Location = new Point(175, 7);
            vButtonTemplateDetruire.Name = "vButtonTemplateDetruire";
            vButtonTemplateDetruire.TabIndex = 2;
            vToolTip.SetToolTip(vButtonTemplateDetruire, "Supprime l'enregistrement actuellement sélectionné");
            vButtonTemplateDetruire.UseVisualStyleBackColor = true;
            // 
            // browseColumnHeaderNomApp
            // 
            browseColumnHeaderNomApp.AutoGt = true;
            browseColumnHeaderNomApp.ChampSQL = "a.nom";
            browseColumnHeaderNomApp.ColFont = new Font("Microsoft Sans Serif", 8.25F, FontStyle.Regular, GraphicsUnit.Point, ((byte)(0)));
            browseColumnHeaderNomApp.ColForeColor = Color.Black;
            browseColumnHeaderNomApp.Font = new Font("Microsoft Sans Serif", 8.25F, FontStyle.Regular, GraphicsUnit.Point, ((byte)(0)));
            browseColumnHeaderNomApp.ForeColor = SystemColors.ControlText;
            browseColumnHeaderNomApp.FormatChamp = ColumnCasing.Majuscules;
            browseColumnHeaderNomApp.IconPackImg = null;
            browseColumnHeaderNomApp.ListView = bBrowse;
            browseColumnHeaderNomApp.MargeColumn = new Rectangle(0, 0, 0, 0);
            browseColumnHeaderNomApp.SFont = new Font("Microsoft Sans Serif", 8.25F, FontStyle.Regular, GraphicsUnit.Point, ((byte)(0)));
            browseColumnHeaderNomApp.Text = "Nom de l'application";
            browseColumnHeaderNomApp.Width = 160;
            // 
            // browseColumnHeaderTypeApp
            // 
            browseColumnHeaderTypeApp.AutoGt = true;
            browseColumnHeaderTypeApp.ChampSQL = "a.type_application";
            browseColumnHeaderTypeApp.ColFont = new Font("Microsoft Sans Serif", 8.25F, FontStyle.Regular, GraphicsUnit.Point, ((byte)(0)));
            browseColumnHeaderTypeApp.ColForeColor = Color.Black;
            browseColumnHeaderTypeApp.Font = new Font("Microsoft Sans Serif", 8.25F, FontStyle.Regular, GraphicsUnit.Point, ((byte)(0)));
            browseColumnHeaderTypeApp.ForeColor = SystemColors.ControlText;
            browseColumnHeaderTypeApp.FormatChamp = ColumnCasing.Enumeration;
            browseColumnHeaderTypeApp.IconPackImg = null;
            browseColumnHeaderTypeApp.ListView = bBrowse;
            browseColumnHeaderTypeApp.MargeColumn = new Rectangle(0, 0, 0, 0);
            browseColumnHeaderTypeApp.SFont = new Font("Microsoft Sans Serif", 8.25F, FontStyle.Regular, GraphicsUnit.Point, ((byte)(0)));
            browseColumnHeaderTypeApp.Text = "Application";
            browseColumnHeaderTypeApp.Width = 90;
            // 
            // browseColumnHeaderProfil
            // 
            browseColumnHeaderProfil.AutoGt = true;
            browseColumnHeaderProfil.ChampSQL = "u.utilisateur";
            browseColumnHeaderProfil.ColFont = new Font("Microsoft Sans Serif", 8.25F, FontStyle.Regular, GraphicsUnit.Point, ((byte)(0)));
            browseColumnHeaderProfil.ColForeColor = Color.Black;
            browseColumnHeaderProfil.Font = new Font("Microsoft Sans Serif", 8.25F, FontStyle.Regular, GraphicsUnit.Point, ((byte)(0)));
            browseColumnHeaderProfil.ForeColor = SystemColors.ControlText;
            browseColumnHeaderProfil.FormatChamp = ColumnCasing.PremiereMajuscule;
            browseColumnHeaderProfil.IconPackImg = null;
            browseColumnHeaderProfil.ListView = bBrowse;
            browseColumnHeaderProfil.MargeColumn = new Rectangle(0, 0, 0, 0);
            browseColumnHeaderProfil.SFont = new Font("Microsoft Sans Serif", 8.25F, FontStyle.Regular, GraphicsUnit.Point, ((byte)(0)));
            browseColumnHeaderProfil.Text = "Profil associé";
            browseColumnHeaderProfil.Width = 90;
            // 
            // browseColumnHeaderStatus
            // 
            browseColumnHeaderStatus.AutoGt = true;
            browseColumnHeaderStatus.ChampSQL = "a.status";
            browseColumnHeaderStatus.ColFont = new Font("Microsoft Sans Serif", 8.25F, FontStyle.Regular, GraphicsUnit.Point, ((byte)(0)));
            browseColumnHeaderStatus.ColForeColor = Color.Black;
            browseColumnHeaderStatus.Font = new Font("Microsoft Sans Serif", 8.25F, FontStyle.Regular, GraphicsUnit.Point, ((byte)(0)));
            browseColumnHeaderStatus.ForeColor = SystemColors.ControlText;
            browseColumnHeaderStatus.FormatChamp = ColumnCasing.Enumeration;
            browseColumnHeaderStatus.IconPackImg = null;
            browseColumnHeaderStatus.ListView = bBrowse;
            browseColumnHeaderStatus.MargeColumn = new Rectangle(0, 0, 0, 0);
            browseColumnHeaderStatus.SFont = new Font("Microsoft Sans Serif", 8.25F, FontStyle.Regular, GraphicsUnit.Point, ((byte)(0)));
            browseColumnHeaderStatus.Text = "Etat";
            browseColumnHeaderStatus.Width = 60;
            // 
            // browseColumnHeaderDate
            // 
            browseColumnHeaderDate.AutoGt = true;
            browseColumnHeaderDate.ChampSQL = "a.association_date";
            browseColumnHeaderDate.ColFont = new Font("Microsoft Sans Serif", 8.25F, FontStyle.Regular, GraphicsUnit.Point, ((byte)(0)));
            browseColumnHeaderDate.ColForeColor = Color.Black;
            browseColumnHeaderDate.Font = new Font("Microsoft Sans Serif", 8.25F, FontStyle.Regular, GraphicsUnit.Point, ((byte)(0)));
            browseColumnHeaderDate.ForeColor = SystemColors.ControlText;
            browseColumnHeaderDate.FormatChamp = ColumnCasing.Date;
            browseColumnHeaderDate.IconPackImg = null;
            browseColumnHeaderDate.ListView = bBrowse;
            browseColumnHeaderDate.MargeColumn = new Rectangle(0, 0, 0, 0);
            browseColumnHeaderDate.SFont = new Font("Microsoft Sans Serif", 8.25F, FontStyle.Regular, GraphicsUnit.Point, ((byte)(0)));
            browseColumnHeaderDate.Text = "Date de l'association";
            browseColumnHeaderDate.Width = 90;
            // 
            // browseColumnHeaderGUID
            // 
            browseColumnHeaderGUID.AutoGt = true;
            browseColumnHeaderGUID.ChampSQL = "a.guid";
            browseColumnHeaderGUID.ColFont = new Font("Microsoft Sans Serif", 8.25F, FontStyle.Regular, GraphicsUnit.Point, ((byte)(0)));
            browseColumnHeaderGUID.ColForeColor = Color.Black;
            browseColumnHeaderGUID.Font = new Font("Microsoft Sans Serif", 8.25F, FontStyle.Regular, GraphicsUnit.Point, ((byte)(0)));
            browseColumnHeaderGUID.ForeColor = SystemColors.ControlText;
            browseColumnHeaderGUID.FormatChamp = ColumnCasing.Normal;
            browseColumnHeaderGUID.IconPackImg = null;
            browseColumnHeaderGUID.ListView = bBrowse;
            browseColumnHeaderGUID.MargeColumn = new Rectangle(0, 0, 0, 0);
            browseColumnHeaderGUID.SFont = new Font("Microsoft Sans Serif", 8.25F, FontStyle.Regular, GraphicsUnit.Point, ((byte)(0)));
            browseColumnHeaderGUID.Text = "Identifiant unique";
            browseColumnHeaderGUID.Width = 180;
            // 
            // vPanel2
            // 
            vPanel2.BackColor = SystemColors.Control;
            vPanel2.Controls.Add(vButtonTemplateAssocier);
            vPanel2.Controls.Add(vButtonTemplateDetruire);
            vPanel2.Controls.Add(vButtonTemplateModifier);
            vPanel2.Controls.Add(vClose);
            vPanel2.Dock = DockStyle.Bottom;
            vPanel2.Location = new Point(0, 368);
            vPanel2.Name = "vPanel2";
            vPanel2.Size = new Size(643, 37);
            vPanel2.TabIndex = 3;
            vToolTip.SetToolTip(vPanel2, "");
            // 
            // vClose
            // 
            vClose.ButtonTemplate = VButtonTemplateType.Fermer;
            vClose.Location = new Point(560, 7);
            vClose.Name = "vClose";
            vClose.TabIndex = 5;
            vToolTip.SetToolTip(vClose, "Ferme la fenêtre");
            vClose.UseVisualStyleBackColor = true;
            vClose.Click += new EventHandler(vClose_Click);
            // 
            // vPanelList1
            // 
            vPanelList1.Controls.Add(bBrowse);
            vPanelList1.Controls.Add(vExplainations1);
            vPanelList1.Dock = DockStyle.Fill;
            vPanelList1.Location = new Point(0, 0);
            vPanelList1.Name = "vPanelList1";
            vPanelList1.Size = new Size(643, 368);
            vPanelList1.TabIndex = 4;
            vToolTip.SetToolTip(vPanelList1, "");
            // 
            // AppAssociations
            // 
            AutoScaleDimensions = new SizeF(6F, 13F);
            AutoScaleMode = AutoScaleMode.Font;
            ClientSize = new Size(643, 405);
            Controls.Add(vPanelList1);
            Controls.Add(vPanel2);
            Name = "AppAssociations";
            Text = "Gestion des jumelages";
            vToolTip.SetToolTip(this, "");
            vPanel2.ResumeLayout(false);
            vPanelList1.ResumeLayout(false);
            ResumeLayout(false);
        }
    }
}
