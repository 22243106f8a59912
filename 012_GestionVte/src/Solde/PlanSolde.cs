/*
 * Builds the form for sale and promotion price plans on top of a base block form. The constructor
 * assembles a tree of parameter blocks: an options header, a mass-entry block and a per-model
 * entry block, with one rounding block shared among them. It then hooks creation and loading of
 * the MetierSolde business object and embeds a stock-sheet tab in the right-hand panel. When a
 * plan loads, the form's Data picks which block opens first. Four helpers save and read two user
 * preferences.
 */
using System;
using System.Windows.Forms;
using CommonSNMBD;
using Common;
using GestionBase;
using Listes;
using LoadResources;
using LGPLV3_CSharp.MetierBase.Lib;
using MetierBase.Lib;
using MetierBase.Lib.Common.Persistante;
using MetierBase.Lib.Translation;
using Parametre;
using norteRo.Metier.Mouvement;
using piu_ViewModel.Lib.SpecApp;
using TemplateRecord.Block;
using TemplateRecord.Block.BlockParametre;

namespace GestionVte.Solde
{
    /// <summary>
    /// formulaire pour les plans de soldes
    /// </summary>
    public class PlanSolde : FormBlock<MetierSolde>
    {
        /// <summary>
        /// Set at the end of the constructor to the mass-entry block and the per-model block it
        /// contains.
        /// </summary>
        internal ParametreIBlock _Mass, _Prix;
        internal BSoldeEnMasse _BSoldeEnMasse;

        #region ouverture de l'écar de soldes
        /// <summary>
        /// initialise l'ecran de solde
        /// </summary>
        public PlanSolde()
        {

            // Creation and modification titles use the same text.
            BlockParametre parametre = new BlockParametre();
            parametre.TitreEnCreation = LoadPack.Translate("Gestion du plan de soldes ou de promotions");
            parametre.TytreEnModification = LoadPack.Translate("Gestion du plan de soldes ou de promotions");
            parametre.TitreAction = LoadPack.Translate("Plan de soldes ou de promotions");


            ParametreIBlock monomer = new ParametreIBlock(new BEnteteSolde(), LoadPack.Translate("&Options"), LoadPack.Translate("Définissez les paramètres du plan de soldes ou de promotions."), "", 0, true, true, false, true);

            // This single rounding instance is added to three option lists (header, per-model and
            // mass entry), so the three blocks share it.
            ParametreIBlock selectionarrondi = new ParametreIBlock(new Parametrage.OArrondi(), LoadPack.Translate("&Arrondi par défaut"), LoadPack.Translate("Saisissez les arrondis utilisés par le programme pour le calcul des prix de ventes soldés ou promotionels"), "MetroArrondis", 32, true, true, false, true);
            monomer.OptionBlock.Add(selectionarrondi);

            parametre.ListBlock.Add(monomer);

            //<-- masse
            _BSoldeEnMasse = new BSoldeEnMasse();
            // The per-model block is nested in this block's options, not added to the top-level
            // list.
            ParametreIBlock soldeenmasse = new ParametreIBlock(_BSoldeEnMasse, LoadPack.Translate("Saisie &massive"), LoadPack.Translate("Saisissez massivement les prix soldés ou promotionnels d'une série de modèles sélectionnées à l'aide de filtres"), "", 0, true, true, true, true);

            //<-- modele
            ParametreIBlock prix = new ParametreIBlock(new BSoldePrix(), LoadPack.Translate("&Saisie par modèle"), LoadPack.Translate("Saisie de prix soldés ou promotionnels modèle par modèle"), "MetroSaisieManuel", 32, false, true, true, false);
            // The per-model block gets its own list, built with true, which is separate from the
            // main price list built with false further down.
            prix.BlockListe = new ParametreIBlock();
            BlockListeSolde listemasse = new BlockListeSolde(true);
            prix.BlockListe.Block = listemasse;
            soldeenmasse.OptionBlock.Add(prix);

            prix.OptionBlock.Add(selectionarrondi);
            soldeenmasse.OptionBlock.Add(selectionarrondi);
            parametre.ListBlock.Add(soldeenmasse);

            parametre.BlockListe.TitreBouton = LoadPack.Translate("&Liste des prix de ventes soldés");

            // The help page is named as a resource followed by its assembly.
            parametre.DocumentDAide = "GestionVte.Solde.AideSolde.htm, GestionVte";

            BlockListeSolde listeprix = new BlockListeSolde(false);
            parametre.BlockListe.Block = listeprix;

            // Hands the finished block tree to the base form.
            SetBlockParametre(parametre);

            // One creation path passes the business context and the other passes nothing; both
            // return a new sale plan.
            this.EvCreationMetierTraitement += (sender, e) => e.Metier = MetierSolde.CreateSolde(e.ContexteMetier);
            this.EvCreationMetierDirect += (sender, e) => e.Metier = MetierSolde.CreateSolde();
            this.EvLoadMetier += (sender, e) =>
            {
                e.Metier = MetierSolde.LoadFromSoldeEntete(e.ContexteMetier, e.No_Reference);

                bool present = false;
                // Data must be an object array whose first element is a boxed int, or the cast in
                // the switch fails.
                object[] init = Data as object[];
                if (init != null && init.Length > 0)
                {
                    // A value of 1 or 2 opens mass entry with the per-model block selected. A
                    // value of 0, any other value, an empty array or a Data that is not an array
                    // leads to mass entry alone through the check below.
                    switch ((int)init[0])
                    {
                        case 0:
                            break;
                        case 1:
                            SetDefaultBlock(soldeenmasse, prix);
                            present = true;
                            break;
                        case 2:
                            SetDefaultBlock(soldeenmasse, prix);
                            present = true;
                            break;
                        default:
                            break;
                    }
                }
                if (!present)
                {
                    SetDefaultBlock(soldeenmasse);
                }

                
            };

            _Mass = soldeenmasse;
            _Prix = prix;

            // The stock-sheet tab is created by reflection from its assembly-qualified type name,
            // so that assembly must be loadable at run time.
            Control control = (Control)Activator.CreateInstance(Type.GetType("FicheStock.TabFicheStock, FicheStock"));
            control.Dock = DockStyle.Fill;
            vSplitContainerInfo.Panel2.Controls.Add(control);
            (control as TemplateRecord.Block.ITabFicheStock).BrowseCritmod = listeprix.browseListe;
            (control as TemplateRecord.Block.ITabFicheStock).PosCustomNoCritmods = 5;
        
            (control as TemplateRecord.Block.ITabFicheStock).BrowseCritmod = listemasse.browseListe;
        }
        #endregion ouverture de l'écar de soldes

        #region confort utilisateur
        /// <summary>
        /// enregistre le user confort utilisé pour répartir les prix soldés
        /// </summary>
        /// <param name="p"></param>
        internal void SauvTypeListe(bool p)
        {
            // Stored under the same key that LoadTypeListe reads.
            UserConfort.SauvParam("Liste sur critmod", p);
        }
        
        /// <summary>
        /// enregistre le user confort utilisé pour savoir si on doit répartir les prix soldés sur le modèle ou sur le FicheStock
        /// </summary>
        /// <param name="p"></param>
        internal void SauvPostFS(bool p)
        {
            UserConfort.SauvParam("Fichestock", p);
        }

        /// <summary>
        /// charge le user confort utilisé pour savoir si le regroupement de la liste des soldés se fait sur le FS ou sur le modèle
        /// </summary>
        /// <returns></returns>
        internal bool LoadPostFS()
        {
            // Returns true when no preference has been saved yet.
            return (bool)UserConfort.LoadParam("Fichestock", true);
        }

        /// <summary>
        /// charge le user confort utilisé pour la réparition sur les modèle ou le FS des prix soldés
        /// </summary>
        /// <returns></returns>
        internal bool LoadTypeListe()
        {
            // The stored value is inverted. Saving true through SauvTypeListe makes this return
            // false, and when nothing is saved the default false gives true.
            return !(bool)UserConfort.LoadParam("Liste sur critmod", false);
        }
        #endregion confort utilisateur
    }
}
