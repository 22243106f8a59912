using System;
using System.Drawing;
using System.Windows.Forms;
using LanveTo;
using AvForm;
using TelleLio;
using Filters;
using Lib_ToolDaily;
using LienSGBDM;
using LienSGBDM.MetaDonnees;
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
using DesignProgress;
using IOLicence;
using TemplateObjet;

namespace FicheStock
{
    partial class CorbeilleControl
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
            this.SuspendLayout();
            // 
            // CorbeilleControl
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Name = "CorbeilleControl";
            this.Load += new System.EventHandler(this.CorbeilleControl_Load);
            this.ResumeLayout(false);

        }

        #endregion

        #region Enums, et structures
        public class SelectedDefinitionsEventArgs
        {
            public norteRo.Metier.BaseSetup.MetierDefinitions SelectedDefinition;
            public CorbeilleSearch.CorbeilleItem SelectedItem;
            public bool DoubleClick;

            internal SelectedDefinitionsEventArgs(norteRo.Metier.BaseSetup.MetierDefinitions def, CorbeilleSearch.CorbeilleItem item, bool doubleClick)
            {
                this.SelectedDefinition = def;
                this.SelectedItem = item;
                this.DoubleClick = doubleClick;
            }
        }

        public delegate void SelectedDefinitionsEventHandler(CorbeilleControl source, SelectedDefinitionsEventArgs args);

        #endregion

        #region events
        public event SelectedDefinitionsEventHandler SelectedDefinitions = null;

        #endregion Envoie de notifications
    }
}
