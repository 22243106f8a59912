/*
 * Collects parcel definitions from import lines and writes them to the database. Init creates the
 * grouping dictionary, and Import then runs once per line, filing each size under its grid name.
 * Fin stops the run when errors were counted; otherwise, in graphical mode, it calls
 * Enregistrement. Enregistrement loads a MetierColis for each grid, adds every collected size with
 * its piece count, saves it, and finally passes a control file to the replicator. _DicLignes is
 * the state shared by these steps, and Import dereferences it, so Init has to run before Import.
 */
using LoadResources;
using logger;
using mellaNia.Common;
using mellaNia.Utilitaire;
using norteRo.Metier.BaseSetup;
using RepCommon;
using RepGestionBase;
using RepGestionSQL;
using RepMetier;
using System;
using System.Collections.Generic;
using System.Linq;
using TemplateObjet;
using TemplateObjet.ParamsControl;
using system = System;

namespace mellaNia.Importateur
{
    public class IColis : Extracteur
    {
        public IColis(IExtracteur IExtracteur, IParamsValues UserParams, OptionImp OptionImp, string No_Param_Referencier)
            : base(IExtracteur, UserParams, OptionImp, No_Param_Referencier, "", false, "")
        {

        }
        /// <summary>
        /// Tells the base extractor that this importer handles parcels.
        /// </summary>
        public override TImp TypeImport { get { return TImp.Colis; } }

        /// <summary>
        /// Keyed by grid name and null until Init creates it. Each entry's Libelle repeats its key,
        /// because Enregistrement uses the label to load the grid.
        /// </summary>
        private Dictionary<string, LignColis> _DicLignes = null;
        private class LignColis
        {
            public string Libelle = "";
            /// <summary>
            /// Keyed by the value from MetierColis.CleTaille, so a given size key is stored only
            /// once per grid.
            /// </summary>
            public Dictionary<string, structureTaille> Tailles = new Dictionary<string, structureTaille>();
        }

        private class structureTaille
        {
            public string CodeTaille;
            public int? Order;
            public string Listaille;
            public int Piece;
        }

        protected override void Import(ProgressTraitment Source, int Cpt, string Ligne)
        {
            string Key = "";
            string CodeFourn = null;
            string Taille = null;
            int? OrderTaille = null;
			int Piece = 0;
            
            // A missing grid name or piece count aborts the line with a UEG_Exception that names
            // the translated field. Supplier code, size and size order are optional and stay null
            // when their fields are inactive.
            InfoChamp InfoChamp = _InfoImportation[ChampDImportation.NomGrille];
            if (InfoChamp.Actif)
            {
                Key = InfoChamp.Champ;
            }
            else
            {
                throw new UEG_Exception(16777319, new Object[] { LoadResources.LoadPack.Translate("Nom Grille") });
            }
            InfoChamp = _InfoImportation[ChampDImportation.Code_Fournisseur];
            if (InfoChamp.Actif)
            {
                CodeFourn = InfoChamp.Champ;
            }

            InfoChamp = _InfoImportation[ChampDImportation.PieceColis];
            if (InfoChamp.Actif)
            {
                Piece = InfoChamp.ChampInt;
            }
            else
            {

                throw new UEG_Exception(16777319, new Object[] { LoadResources.LoadPack.Translate("Pièce du colis") });
            }

            InfoChamp = _InfoImportation[ChampDImportation.Taille];
            if (InfoChamp.Actif)
            {
                Taille = InfoChamp.Champ;

            }
            InfoChamp = _InfoImportation[ChampDImportation.OrdreTaille];
            if (InfoChamp.Actif)
            {
                OrderTaille = InfoChamp.ChampInt;
            }

            // Builds the key from size order, supplier code and size label; the key decides
            // whether this size is new for the grid.
            string cleTaille = MetierColis.CleTaille(OrderTaille, CodeFourn, Taille);

            if (!_DicLignes.ContainsKey(Key))
            {
                _DicLignes.Add(Key, new LignColis());
                _DicLignes[Key].Libelle = Key;
            }

            // When a later line repeats a size key for the same grid, the first line's piece count
            // and labels are kept and the later values are dropped.
            if (!_DicLignes[Key].Tailles.ContainsKey(cleTaille))
            {
                structureTaille stTaille = new structureTaille();
                stTaille.CodeTaille = CodeFourn;
                stTaille.Listaille = Taille;
                stTaille.Order = OrderTaille;
                stTaille.Piece = Piece;

                _DicLignes[Key].Tailles.Add(cleTaille, stTaille);
            }



        }

        protected override void Init(ProgressTraitment Source)
        {
            Source.Stats.ClearSteps();
            Source.Stats.AddStep(new ProgressStep(LoadPack.Translate("Importation des colis"), LoadPack.Translate("Traitement du fichier"), false));
            Source.Stats.Invalidate();

            IExtracteur.Message(LoadPack.Translate("Traitement des colis"));

            _DicLignes = new Dictionary<string, LignColis>();
        }

        protected override void Fin(ProgressTraitment Source)
        {
            // Any counted error clears _ToBeContinue and returns before anything is written. Only
            // graphical runs save at this point.
            if (CptError != 0) { _ToBeContinue = false; return; }

            if (_IExtracteur.Graphique)
                Enregistrement(Source);
        }

        public override void Enregistrement(ProgressTraitment Source)
        {
            Source.Stats.ClearSteps();
            Source.Stats.AddStep(new ProgressStep(LoadPack.Translate("Importation des colis"), LoadPack.Translate("Ecriture dans la base"), true));
            // The progress total is the number of grids, and the counter advances for each grid,
            // including grids skipped because they have no sizes.
            Source.Stats.ChangeToStep(0, _DicLignes.Values.Count);
            Source.Stats.Invalidate();

            MetierColis metierColis = null;

            ContexteMetier context = IExtracteur.CreateContexteMetier(Source);

            foreach (LignColis ligneColis in _DicLignes.Values)
            {
                Source.Stats.CurrentNbMade++;
                if (ligneColis.Tailles.Count == 0)
                {
                    continue;
                }

                // Loads the grid by its label, sets the label again, adds every collected size and
                // then saves it with the second argument set to true.
                metierColis = MetierColis.LoadFromColisGrilleLibelle(context, ligneColis.Libelle);

                metierColis.SetColisGrilleLibelle(ligneColis.Libelle);

                foreach (structureTaille tailles in ligneColis.Tailles.Values)
                {
                    metierColis.AddColisTaille(tailles.Piece, tailles.Order, tailles.CodeTaille, tailles.Listaille);
                }
                ((CMetier)metierColis).Sauvegarde(context, true);
            }

            // Runs once, after every grid in the loop has been processed.
            _IExtracteur.SendToReplicateur(Source, AddControlFile());
        }
    }
}
