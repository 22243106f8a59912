using System.Drawing;
using System.Windows.Forms;
using LanveTo;
using AvForm;
using TelleLio;
using Browse;
using Filters;
using Lib_ToolDaily;
using LienSGBDM;
using LienSGBDM.MetaDonnees;
using Listes;
using RepClient;
using RepCommon;
using RepCommon.Interfaces;
using RepCommon.Localisateur;
using RepDaemon.Definitions.Categories;
using RepDaemon.Utilitaires;
using RepGestionBase.Access;
using RepGestionBase.GestionDonnees;
using RepGestionBase.Metadonnees.MetaModes;
using RepGestionBase.Paginateur;
using RepMetier.Metier;
using SqlPhotosCollection;
using TemplateObjet.Donnees;
using TemplateObjet.Editeurs;
using TemplateObjet.Filtre;
using TemplateObjet.Interfaces;
using TemplateObjet.Metadonnees;
using TemplateObjet.Metadonnees.Attributs;
using TemplateObjet.ModeOwner;
using VegaControl;
using VReport;

namespace FicheStock
{
    partial class exFichePhoto
    {
        /// <summary> 
        /// Variable nécessaire au concepteur.
        /// </summary>
        private System.ComponentModel.IContainer components = null;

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

        #region Code généré par le Concepteur de composants

        /// <summary> 
        /// Méthode requise pour la prise en charge du concepteur - ne modifiez pas
        /// le contenu de cette méthode avec l'éditeur de code.
        /// </summary>
        private void InitializeComponent()
        {
            this.uFichePhoto1 = new Browse.UFichePhoto();
            this.SuspendLayout();
            // 
            // uFichePhoto1
            // 
            this.uFichePhoto1.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
            | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.uFichePhoto1.BackColor = System.Drawing.SystemColors.Control;
            this.uFichePhoto1.Location = new System.Drawing.Point(12, 12);
            this.uFichePhoto1.Name = "uFichePhoto1";
            this.uFichePhoto1.Size = new System.Drawing.Size(916, 465);
            this.uFichePhoto1.TabIndex = 0;
            this.vToolTip.SetToolTip(this.uFichePhoto1, "");
            // 
            // exFichePhoto
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(940, 489);
            this.Controls.Add(this.uFichePhoto1);
            this.Name = "exFichePhoto";
            this.Text = "exFichePhoto";
            this.vToolTip.SetToolTip(this, "");
            this.ResumeLayout(false);

        }

        #endregion

        private Browse.UFichePhoto uFichePhoto1;
    }
}
