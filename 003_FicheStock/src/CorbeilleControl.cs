/*
 * User control that lists items from a CorbeilleSearch and restores the selected ones. Each
 * database step runs in a Traitment: the OnDo work builds a ContexteFrontEnd, and the OnEnd
 * callback acts only when no exception occurred. Load creates the CorbeilleSearch and then calls
 * OnRefreshListe. That method fetches the GetQuarantaine items, replaces the list and calls
 * GenListe through OnLoadDone. Restaure passes the selection to CorbeilleSearch.Restaure and then
 * refreshes the list.
 */
using System;
using System.Collections.Generic;
using LanveTo;
using RepGestionBase.MetadonneesViews;
using RepDaemon.Utilitaires;
using RepDaemon.Definitions.Categories;
using LienSGBDM.MetaDonnees;
using LienSGBDM;
using RepGestionBase.Access;
using TemplateObjet.Interfaces;
using RepGestionBase.Metadonnees;
using RepCommon;
using TemplateObjet.Metadonnees.Attributs;
using RepDaemon.Definitions;
using System.Windows.Forms;
using VegaControl;
using RepGestionBase.GestionDonnees;
using RepCommon.Interfaces;
using RepCommon.Localisateur;
using TemplateObjet.Donnees;
using RepMetier.Metier;
using VReport;
using SqlPhotosCollection;
using TemplateObjet.Editeurs;
using TemplateObjet.Filtre;
using RepGestionBase.Paginateur;
using TemplateObjet.ModeOwner;
using Lib_ToolDaily;
using TemplateObjet.Metadonnees;
using RepGestionBase.Metadonnees.MetaModes;
using RepClient;
using TelleLio;
using Filters;
using DesignProgress;
using IOLicence;
using TemplateObjet;

namespace FicheStock
{
    public partial class CorbeilleControl : Categoriseur
    {
        /// <summary>
        /// Stays null until the Load work succeeds; OnRefreshListe does nothing while it is null.
        /// </summary>
        private CorbeilleSearch _CorbeilleSearch;

        public CorbeilleControl()
        {
            InitializeComponent();

            this.ImgDefaultDossier = "EditionDossier48";
            // Selection and double click both go to OnDefinitionSelected and differ only by the
            // doubleClick flag; the as cast gives null when the selected item is not a
            // CorbeilleItem.
            this.SelectedChange += (snd, e) => { OnDefinitionSelected(this.SelectedItem as CorbeilleSearch.CorbeilleItem, false); };
            this.DoubleClic += (snd, e) => { OnDefinitionSelected(this.SelectedItem as CorbeilleSearch.CorbeilleItem, true); };
            this.MultiSelect = true;
        }

        protected override void OnRefreshListe()
        {
            if (_CorbeilleSearch == null) return;
            // Filled by the OnDo work and read by the OnEnd callback, which both capture this
            // list.
            List<ICategorizableItem> items = new List<ICategorizableItem>();

            Traitment tt = new Traitment();
            tt.OnDo((src, stats) =>
                        {
                            ContexteFrontEnd con = new ContexteFrontEnd(src);
                            items.AddRange(_CorbeilleSearch.GetQuarantaine(con));
                        });
            tt.OnEnd((Traitment src, Exception ex, ref bool errorHandled) =>
                        {
                            // On failure the displayed list is left as it was.
                            if (ex == null)
                            {
                                ClearItems();
                                // Items are added with the current rights from SGBDM.Replicateur.
                                AddItems(SGBDM.Replicateur.CurrentRights, items);
                                OnLoadDone();
                            }
                        });
            tt.BeginExecute(this.FindForm());

        }

        private void OnDefinitionSelected(CorbeilleSearch.CorbeilleItem selectedItem, bool doubleClick)
        {
            if (SelectedDefinitions != null)
            {
            }
        }

        public void Restaure()
        {
            // The selection is read here, when Restaure is called, and the work below uses this
            // list.
            List<ICategorizableItem> modified = this.SelectedItems;
            Traitment tt = new Traitment();
            tt.OnDo((src, stats) =>
                         {
                             ContexteFrontEnd con = new ContexteFrontEnd(src);
                             _CorbeilleSearch.Restaure(con, modified);
                         });
            
            tt.OnEnd((Traitment src, Exception ex, ref bool errorHandled) =>
                         {
                             if (ex == null)
                             {
                                 // Reloads the list after a successful restore; on failure the
                                 // list is not refreshed.
                                 RefreshListe();
                             }
                         });
            tt.BeginExecute(this.FindForm());
        }

        protected override void OnModify(ICategorizableItem[] ModifiedItems)
        {
        }

        public class LoadListDoneEventArgs
        {
            /// <summary>
            /// Defaults to true, so OnLoadDone regenerates the display unless this is set to false
            /// before the check.
            /// </summary>
            public Boolean RefreshList=true;
        }
        public delegate void LoadListDoneEventHandler(CorbeilleControl Source, LoadListDoneEventArgs Args);
        private void OnLoadDone()
        {
            LoadListDoneEventArgs args = new LoadListDoneEventArgs();
            if (args.RefreshList == true)
                GenListe();
        }

        private void CorbeilleControl_Load(object sender, EventArgs e)
        {
            // Skips the background load when Parametre.Params.DesignMode is set.
            if (Parametre.Params.DesignMode) return;
            CorbeilleSearch corbeillesearch = null;
            Traitment tt = new Traitment();
            tt.OnDo((src, stats) =>
                        {
                            ContexteFrontEnd con = new ContexteFrontEnd(src);
                            // Built inside the work but stored in the field only by the success
                            // callback, so a failed construction keeps the field null.
                            corbeillesearch = new CorbeilleSearch(con);
                        });
            tt.OnEnd((Traitment src, Exception ex, ref bool errorHandled) => 
                        {
                            if (ex == null)
                            {
                                this._CorbeilleSearch = corbeillesearch;
                                // Starts the first list load once the search object exists.
                                this.OnRefreshListe();
                            }
                        });
            // Starts the work, passing the form that contains this control.
            tt.BeginExecute(this.FindForm());
        }
    }
}
