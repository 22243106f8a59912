/*
 * Links a criteria list with a photo slideshow and with plugin tab forms. A host passes a
 * ParamModeleModif to ReturnControl, which loads the criteria. Selecting a criterion points the
 * slideshow at that criterion's photo sequence and sends the criterion's data to every plugin.
 * When the slideshow binds, its number and photo model go back to the list.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;

using RepCommon.Constantes;
using SqlPhotosCollection;
using Listes;
using Listes.Data;
using VegaControl;
using AvForm.FormFlottante;
using RepCommon.ClassesGenerees;
using static norteRo.Metier.Mouvement.MetierModele;
using RepMetier;

namespace FicheStock
{
	public partial class TabFormCriteres : VUserControl,IPluginMetier
	{
        private ParamModeleModif _ParamModeleModif;

        public TabFormCriteres()
            : base()
        {
            InitializeComponent();
        }

        public void ReturnControl(Control ContextControl)
        {
            if (ContextControl is ParamModeleModif)
            {
                // Only the first ParamModeleModif is kept and the close handler is hooked once;
                // later calls reload criteria from that stored instance, not from the new
                // argument.
                if (_ParamModeleModif == null)
                {
                    _ParamModeleModif = (ParamModeleModif)ContextControl;
                    FindForm().FormClosed += (sender, e) => { diaporama1.DiaporamaBinded -= new StdDiaporamaEvent(diaporama1_DiaporamaBinded); };
                }
                avListeCriteres1.SetCriteres(_ParamModeleModif._MetierModele, _ParamModeleModif);
            }
        }

        /// <summary>
        /// Raised when the slideshow binds, so the list can record which slideshow and photo model
        /// belong to the current criterion.
        /// </summary>
        void diaporama1_DiaporamaBinded(Diaporama Source)
        {
            avListeCriteres1.BindWithDiaporama(diaporama1.GetNoDiaporama(),diaporama1.PhotoModele);
        }


        void avListeCriteres1_SelectedIndexChanged(object sender, EventArgs e)
        {
            ListeAvecBouton list = (ListeAvecBouton)sender;
            // Without a valid selection, the slideshow and plugins keep their previous data.
            if (list.SelectValide())
            {
                CritMod crit = (CritMod)list.ChampDeReference;
                diaporama1.SetNoDiaporama(crit.No_SequencePhoto);
                foreach (var plugin in PluginMetiers)
                {
                    plugin.SetData(crit.MagicCritMod);
                }
            }
        }

        #region IPluginMetier Membres

        public List<PluginMetier> PluginMetiers
        {
            get
            {
                // Rebuilt on each get, so tab forms added later are included; forms not
                // implementing IPluginMetier add nothing.
                List<PluginMetier> plugins = new List<PluginMetier>();
                
                foreach (TabForm form in vContainerInfoComp.TabForms)
                {
                    if (form is IPluginMetier)
                    {
                        plugins.AddRange(((IPluginMetier)form).PluginMetiers);
                    }
                }

                return plugins;
            }
        }

        #endregion

        void vForcePhoto_Click(object sender, EventArgs e)
        {
            // Nothing to share unless the selected criterion already has a photo sequence.
            if(avListeCriteres1 == null || avListeCriteres1.CritmodSelected == null || !avListeCriteres1.CritmodSelected.No_SequencePhoto.HasValue)
            return;

            avListeCriteres1.AllApplique();
        }
	}
}
