/*
 * Reads a model file line by line into a tree held in memory: models, their criteria (combinations
 * of levels 1-4) and their sizes. Brand, categories, sub-family, season and collection are
 * resolved to row numbers while reading. Enregistrement then writes the tree: the model and its
 * size grid, one critmod per criterion, libtaille rows, barcodes, and an article per size for each
 * listed shop. Init must run before Import fills _Modeles, and Enregistrement reads it afterwards.
 * Each write is preceded by a lookup, so rows written by an earlier import are found again rather
 * than duplicated.
 */
using System;
using System.Collections.Generic;
using LoadResources;
using logger;
using RepGestionBase.Replication;
using TemplateObjet;
using TemplateObjet.ParamsControl;
using mellaNia.Common;
using mellaNia.Utilitaire;

namespace mellaNia.Importateur
{
    /// <summary>
    /// Importation du référencier des modèles : une ligne par taille (code modèle, niveaux, taille, code à barres,
    /// prix) ; crée ou complète le modèle, sa grille, ses critères (niveaux), ses tailles, leurs codes et les articles
    /// des magasins. Marque, saison, collection, catégories et sous-famille passent par les mappages du référencier.
    /// </summary>
    public class IModele : Extracteur
    {
        /// <summary>
        /// Values of one size line. A null price means the column is inactive or blank, and nothing
        /// is written for it.
        /// </summary>
        private class Taille
        {
            public string Libelle = "", Gencod = "";
            public decimal? PA, PV, PVHT;
        }

        /// <summary>
        /// One combination of levels of a model; Tailles is keyed by the lower-case size label.
        /// </summary>
        private class Critere
        {
            public string[] Niveaux = new string[4];
            public string No_Saison, No_Collection;
            public Dictionary<string, Taille> Tailles = new Dictionary<string, Taille>();
        }

        /// <summary>
        /// Resolved numbers are kept as strings. Each is written only when _AModifier accepts it,
        /// so an unresolved value leaves the stored one unchanged.
        /// </summary>
        private class Modele
        {
            public string Code = "", Libelle = "", No_Marque, No_Sous_Famille;
            public string[] No_Categories = new string[4];
            public Dictionary<string, Critere> Criteres = new Dictionary<string, Critere>();
        }

        /// <summary>
        /// Keyed by the lower-case model code, "|" and the brand number, so the same code under two
        /// brands gives two models; Init resets it.
        /// </summary>
        private Dictionary<string, Modele> _Modeles;
        /// <summary>
        /// Defaults used when the brand or season column is blank.
        /// </summary>
        private readonly string _No_Marque, _No_Saison;
        /// <summary>
        /// Shops that get one article per size; null becomes an empty list, and then no articles
        /// are written.
        /// </summary>
        private readonly List<string> _ListMagasin;

        public IModele(IExtracteur IExtracteur, IParamsValues UserParams, OptionImp OptionImp, string No_Param_Referencier, string No_Collection, string No_Marque, string No_Saison, List<string> ListMagasin, bool ForcerMonnaies, string No_Monnaies)
            : base(IExtracteur, UserParams, OptionImp, No_Param_Referencier, No_Collection, ForcerMonnaies, No_Monnaies)
        {
            _No_Marque = No_Marque ?? "";
            _No_Saison = No_Saison ?? "";
            _ListMagasin = ListMagasin ?? new List<string>();
        }

        public override TImp TypeImport { get { return TImp.Modele; } }
        public override string TitreTraitement { get { return LoadPack.Translate("Importation des modèles"); } }
        public override string ActionTraitement { get { return LoadPack.Translate("Traitement des modèles"); } }

        protected override void Init(ProgressTraitment Source)
        {
            base.Init(Source);
            _Modeles = new Dictionary<string, Modele>();
        }

        private string Champ(ChampDImportation Champ)
        {
            InfoChamp Info = _InfoImportation[Champ];
            return Info.Actif ? Info.Champ.Trim() : "";
        }

        /// <summary>
        /// Example: with TypeDePrix true, a value read as 1250 gives 12.50; otherwise it stays
        /// 1250.
        /// </summary>
        private decimal? Prix(ChampDImportation Champ)
        {
            InfoChamp Info = _InfoImportation[Champ];
            if (!Info.Actif || Info.Champ.Trim() == "")
                return null;
            return _InfoImportation[OptionImportion.TypeDePrix].TBool == TBool.True ? Info.ChampNumeric / 100 : Info.ChampNumeric;
        }

        /// <summary>
        /// Numéro de la ligne de Table pour la valeur du fichier : son mappage ref_Table du référencier, sinon la ligne
        /// de ce nom ; créée (avec son mappage) si Creation, sinon une erreur. Défaut quand la valeur est vide.
        /// </summary>
        private string Reference(ProgressTraitment Source, string Table, string Nom, string Valeur, bool Creation, string Defaut)
        {
            // A blank value returns the default, which may itself be "" (categories). That is not
            // null, so the caller carries on.
            if (Valeur == "")
                return Defaut;
            // The referencier number is converted to Int64, so it must be numeric. The name
            // fallback ignores case and quarantined rows and takes the lowest number.
            string No = _Valeur(string.Format("SELECT no_{0} FROM ref_{0} WHERE code_{0} = @p0 AND no_param_referencier = @p1", Table), Valeur, Convert.ToInt64(_No_Param_Referencier));
            if (!_AModifier(No))
                No = _Valeur(string.Format("SELECT no_{0} FROM {0} WHERE quarantaine = 0 AND lower({1}) = lower(@p0) ORDER BY no_{0} LIMIT 1", Table, Nom), Valeur);
            if (_AModifier(No))
                return No;
            if (!Creation)
            {
                MessageErr(LoadPack.StringFormat("Le code {0} ({1}) n'est pas défini", Table, Valeur));
                // null tells the caller to drop the line after the error message.
                return null;
            }
            // The created row gets Nom = value and the mapping gets code_{Table} = value, so the
            // next line with the same value finds it through the mapping.
            No = _IExtracteur.SendToReplicateur(Source, new InstructionInsert(Table, new[] { new Field(Nom, Valeur) })).ReturnNo_Interne(Table);
            _IExtracteur.SendToReplicateur(Source, new InstructionInsert("ref_" + Table, new[] { new Field("no_" + Table, No), new Field("code_" + Table, Valeur), new Field("no_param_referencier", _No_Param_Referencier) }));
            return No;
        }

        protected override void Import(ProgressTraitment Source, int Cpt, string Ligne)
        {
            // An unmapped code column stops the import with an exception; a blank code only skips
            // this line.
            if (!_InfoImportation[ChampDImportation.Code_modele].Actif)
                throw new UEG_Exception(UEG_Erreur.DonneeAbsente, LoadPack.Translate("Code modèle"));
            string Code = Champ(ChampDImportation.Code_modele);
            if (Code == "")
            {
                MessageErr(LoadPack.StringFormat("Ligne {0} : le code modèle est vide", Cpt));
                return;
            }
            // Brand is resolved first because it is part of the model key.
            string Marque = Reference(Source, "marque", "nom", Champ(ChampDImportation.Marque), _InfoImportation[OptionImportion.AutoCreationMarque].TBool == TBool.True, _No_Marque);
            if (Marque == null)
                return;
            string Cle = Code.ToLower() + "|" + Marque;
            // Label, categories and sub-family come from the first line of each model only; later
            // lines just add criteria and sizes.
            if (!_Modeles.TryGetValue(Cle, out Modele Modele))
            {
                bool Categories = _InfoImportation[OptionImportion.AutoCreationCategorie].TBool == TBool.True;
                ChampDImportation[] Cats = { ChampDImportation.Categorie1, ChampDImportation.Categorie2, ChampDImportation.Categorie3, ChampDImportation.Categorie4 };
                Modele = new Modele { Code = Code, Libelle = Champ(ChampDImportation.LibModele), No_Marque = Marque };
                // A failed category returns before the model is added, so the next line of the
                // same model tries again. Categories created in earlier iterations stay created.
                for (int i = 0; i < 4; i++)
                    if ((Modele.No_Categories[i] = Reference(Source, "categorie" + (i + 1), "libelle", Champ(Cats[i]), Categories, "")) == null)
                        return;
                string Rfs = Champ(ChampDImportation.Groupe3);
                // The sub-family is matched on code_rfs and never created; the assignment inside
                // the condition keeps the number found.
                if (Rfs != "" && !_AModifier(Modele.No_Sous_Famille = _Valeur("SELECT no_sous_famille FROM sous_famille WHERE quarantaine = 0 AND code_rfs = @p0", Rfs)))
                {
                    MessageErr(LoadPack.StringFormat("Le code sous-famille ({0}) n'est pas défini", Rfs));
                    return;
                }
                _Modeles.Add(Cle, Modele);
            }

            Critere Critere = new Critere();
            ChampDImportation[] Niveaux = { ChampDImportation.Niveau1, ChampDImportation.Niveau2, ChampDImportation.Niveau3, ChampDImportation.Niveau4 };
            for (int i = 0; i < 4; i++)
                Critere.Niveaux[i] = Champ(Niveaux[i]);
            // Season is never created. Collection follows AutoCreationCollection and defaults to
            // _No_Collection. A failure here skips the line, but a model already added stays.
            if ((Critere.No_Saison = Reference(Source, "saison", "libelle", Champ(ChampDImportation.Saison), false, _No_Saison)) == null
                || (Critere.No_Collection = Reference(Source, "collection", "libelle", Champ(ChampDImportation.Collection), _InfoImportation[OptionImportion.AutoCreationCollection].TBool == TBool.True, _No_Collection)) == null)
                return;
            // Example: levels "Rouge", "", "", "" give the key "rouge|||". A key that is already
            // present reuses its criterion, so season and collection come from its first line.
            string CleCritere = string.Join("|", Critere.Niveaux).ToLower();
            if (Modele.Criteres.ContainsKey(CleCritere))
                Critere = Modele.Criteres[CleCritere];
            else
                Modele.Criteres.Add(CleCritere, Critere);

            // A second line with the same size label for the criterion (case ignored) is reported
            // and dropped, and the first keeps its barcode and prices.
            Taille Taille = new Taille { Libelle = Champ(ChampDImportation.Taille), Gencod = Gencod(Ligne, true), PA = Prix(ChampDImportation.PA), PV = Prix(ChampDImportation.PV), PVHT = Prix(ChampDImportation.PVHT) };
            if (Critere.Tailles.ContainsKey(Taille.Libelle.ToLower()))
                MessageErr(LoadPack.StringFormat("Seconde entrée pour la taille {0} du modèle {1}", Taille.Libelle, Code));
            else
                Critere.Tailles.Add(Taille.Libelle.ToLower(), Taille);
        }

        private string Ecrire(ProgressTraitment Source, string Table, Field[] Champs, string No)
        {
            // Update when _AModifier accepts No, skipped if there are no fields; otherwise insert
            // and return the new number.
            if (_AModifier(No))
            {
                if (Champs.Length > 0)
                    _IExtracteur.SendToReplicateur(Source, new InstructionUpdate(Table, Champs, No));
                return No;
            }
            return _IExtracteur.SendToReplicateur(Source, new InstructionInsert(Table, Champs)).ReturnNo_Interne(Table);
        }

        public override void Enregistrement(ProgressTraitment Source)
        {
            Source.Stats.ClearSteps();
            Source.Stats.AddStep(new ProgressStep(TitreTraitement, LoadPack.Translate("Ecriture dans la base"), true));
            Source.Stats.ChangeToStep(0, _Modeles.Count);
            foreach (Modele Modele in _Modeles.Values)
            {
                Source.Stats.CurrentNbMade++;
                // Existing models are matched on the code, case ignored, and on the brand number,
                // with a missing brand compared as 0 on both sides.
                string No_Modele = _Valeur("SELECT no_modele FROM modele WHERE quarantaine = 0 AND lower(code_modele) = lower(@p0) AND coalesce(no_marque, 0) = @p1", Modele.Code, _AModifier(Modele.No_Marque) ? Convert.ToInt64(Modele.No_Marque) : 0L);
                // An existing model's grid is reused. A new model, or one without a grid, gets a
                // new grille_taille labelled with the model code, and the model is then pointed at
                // it.
                string No_Grille = _AModifier(No_Modele) ? _Valeur("SELECT no_grille_taille FROM modele WHERE no_modele = @p0", Convert.ToInt64(No_Modele)) : "";
                if (!_AModifier(No_Grille))
                    No_Grille = Ecrire(Source, "grille_taille", new[] { new Field("libelle", Modele.Code) }, "");

                List<Field> Champs = new List<Field> { new Field("code_modele", Modele.Code), new Field("no_grille_taille", No_Grille) };
                // The label is written when the file has one, or on creation with the model code
                // as fallback. Brand, sub-family and categories are written only when resolved, so
                // blank columns never clear stored values.
                if (Modele.Libelle != "" || !_AModifier(No_Modele))
                    Champs.Add(new Field("libelle", Modele.Libelle != "" ? Modele.Libelle : Modele.Code));
                if (_AModifier(Modele.No_Marque))
                    Champs.Add(new Field("no_marque", Modele.No_Marque));
                if (_AModifier(Modele.No_Sous_Famille))
                    Champs.Add(new Field("no_sous_famille", Modele.No_Sous_Famille));
                for (int i = 0; i < 4; i++)
                    if (_AModifier(Modele.No_Categories[i]))
                        Champs.Add(new Field("no_categorie" + (i + 1), Modele.No_Categories[i]));
                if (!_AModifier(No_Modele) && IExtracteur.IsLog())
                    IExtracteur.Message(LoadPack.StringFormat("Création du modèle {0}", Modele.Code));
                No_Modele = Ecrire(Source, "modele", Champs.ToArray(), No_Modele);

                foreach (Critere Critere in Modele.Criteres.Values)
                    EcrireCritere(Source, No_Modele, No_Grille, Critere);
            }
            _IExtracteur.SendToReplicateur(Source, AddControlFile());
        }

        private void EcrireCritere(ProgressTraitment Source, string No_Modele, string No_Grille, Critere Critere)
        {
            List<Field> Champs = new List<Field> { new Field("no_modele", No_Modele) };
            string Condition = "no_modele = @p0";
            List<object> Valeurs = new List<object> { Convert.ToInt64(No_Modele) };
            // Each level is found by label or created, a blank label included. Every critmod
            // therefore gets four level numbers, @p1 to @p4, after the model as @p0.
            for (int i = 0; i < 4; i++)
            {
                string Table = "niveau" + (i + 1);
                string No = _Valeur(string.Format("SELECT no_{0} FROM {0} WHERE quarantaine = 0 AND lower(libelle) = lower(@p0) ORDER BY no_{0} LIMIT 1", Table), Critere.Niveaux[i]);
                No = Ecrire(Source, Table, _AModifier(No) ? new Field[0] : new[] { new Field("libelle", Critere.Niveaux[i]) }, No);
                Champs.Add(new Field("no_" + Table, No));
                Valeurs.Add(Convert.ToInt64(No));
                // A blank level also matches a critmod whose level column is NULL, through
                // coalesce; a filled level must match exactly.
                Condition += string.Format(Critere.Niveaux[i] == "" ? " AND coalesce(no_{0}, @p{1}) = @p{1}" : " AND no_{0} = @p{1}", Table, i + 1);
            }
            if (_AModifier(Critere.No_Saison))
                Champs.Add(new Field("no_saison", Critere.No_Saison));
            if (_AModifier(Critere.No_Collection))
                Champs.Add(new Field("no_collection", Critere.No_Collection));
            // An existing critmod is rewritten with the same keys, plus season and collection when
            // they are resolved.
            string No_CritMod = Ecrire(Source, "critmod", Champs.ToArray(), _Valeur("SELECT no_critmod FROM critmod WHERE quarantaine = 0 AND " + Condition, Valeurs.ToArray()));

            foreach (Taille Taille in Critere.Tailles.Values)
            {
                string No_LibTaille = _Valeur("SELECT no_libtaille FROM libtaille WHERE quarantaine = 0 AND no_grille_taille = @p0 AND lower(libelle) = lower(@p1)", Convert.ToInt64(No_Grille), Taille.Libelle);
                // ordre is the current row count of the grid, quarantined rows included. Example:
                // a grid with 3 sizes gives the new one ordre 3.
                if (!_AModifier(No_LibTaille))
                    No_LibTaille = Ecrire(Source, "libtaille", new[] { new Field("no_grille_taille", No_Grille), new Field("libelle", Taille.Libelle),
                        new Field("ordre", Convert.ToInt32(_Valeur("SELECT count(*) FROM libtaille WHERE no_grille_taille = @p0", Convert.ToInt64(No_Grille)))) }, "");
                if (Taille.Gencod != "")
                    EcrireCode(Source, No_CritMod, No_LibTaille, Taille.Gencod);

                List<Field> Prix = new List<Field>();
                // PA fills both pa_hc and pa.
                if (Taille.PA.HasValue) { Prix.Add(new Field("pa_hc", Taille.PA.Value)); Prix.Add(new Field("pa", Taille.PA.Value)); }
                if (Taille.PV.HasValue) Prix.Add(new Field("pva", Taille.PV.Value));
                if (Taille.PVHT.HasValue) Prix.Add(new Field("pvaht", Taille.PVHT.Value));
                foreach (string No_Magasin in _ListMagasin)
                {
                    string No_Article = _Valeur("SELECT no_article FROM article WHERE quarantaine = 0 AND no_critmod = @p0 AND no_libtaille = @p1 AND no_magasin = @p2", Convert.ToInt64(No_CritMod), Convert.ToInt64(No_LibTaille), Convert.ToInt64(No_Magasin));
                    // An existing article gets only the price fields, so there is no update when
                    // no price is given. A new one also gets critmod, size and shop.
                    List<Field> Champs2 = new List<Field>(Prix);
                    if (!_AModifier(No_Article))
                        Champs2.AddRange(new[] { new Field("no_critmod", No_CritMod), new Field("no_libtaille", No_LibTaille), new Field("no_magasin", No_Magasin) });
                    Ecrire(Source, "article", Champs2.ToArray(), No_Article);
                }
            }
        }

        /// <summary>Le code à barres de la taille : créé s'il n'existe pas, relié au critère et à la taille s'il ne l'est pas encore.</summary>
        private void EcrireCode(ProgressTraitment Source, string No_CritMod, string No_LibTaille, string Gencod)
        {
            string No_Code = _Valeur("SELECT no_code FROM code WHERE quarantaine = 0 AND code = @p0", Gencod);
            // A code is matched exactly, and an unknown code is created with type 1 before being
            // linked. For a known code, the link is read as "critmod-libtaille" and compared with
            // the target pair.
            if (_AModifier(No_Code))
            {
                string Lien = _Valeur("SELECT no_critmod || '-' || no_libtaille FROM critcode WHERE no_code = @p0", Convert.ToInt64(No_Code));
                // A code linked elsewhere is reported and stays where it is, and a code already
                // linked anywhere gets no new link; only an unlinked or new code reaches the
                // insert below.
                if (Lien != "" && Lien != No_CritMod + "-" + No_LibTaille)
                    MessageErr(LoadPack.StringFormat("Le code {0} appartient déjà à un autre article", Gencod));
                if (Lien != "")
                    return;
            }
            else
                No_Code = Ecrire(Source, "code", new[] { new Field("code", Gencod), new Field("type", 1) }, "");
            _IExtracteur.SendToReplicateur(Source, new InstInsLien("critcode", new Field("no_critmod", No_CritMod), new Field("no_libtaille", No_LibTaille), new Field("no_code", No_Code)));
        }
    }
}
