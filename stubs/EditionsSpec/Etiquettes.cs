// Plain stand-in for the label sheets of the product's EditionsSpec report library (not in this repository): the labels of a sheet are read from the
// database (articles, codes, prices, markdown prices, quantities), sorted and counted into sheets; drawing them is not done here.
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Globalization;
using System.Linq;
using System.Text;
using RepCommon;
using RepGestionSQL;
using TemplateObjet;
using TemplateObjet.ParamsControl;
using norteRo.Metier.Mouvement;

namespace EditionsSpec.Etiquettes
{
    /// <summary>Clés de tri (et d'intercalaires) des étiquettes.</summary>
    public enum SortEtiquettesStock
    {
        [Description("Marque")] Marque = 0,
        [Description("Taille")] Taille = 1,
        [Description("Critère")] Critere = 2,
        [Description("Code")] Code = 3,
        [Description("Modèle")] Modele = 4,
    }

    /// <summary>Choix de tri proposés.</summary>
    public static partial class SortEtiquettesAttribute
    {
        /// <summary>Les clés de tri des étiquettes de solde.</summary>
        public static Array TriSolde() { return Enum.GetValues(typeof(SortEtiquettesStock)); }
    }

    /// <summary>Options de calcul d'une planche.</summary>
    [Flags]
    public enum OptionsCalculPlanche { Aucune = 0 }

    /// <summary>Une étiquette à imprimer (Qte exemplaires) ; une étiquette intercalaire n'a que son Libelle.</summary>
    [Serializable]
    public partial class LigneEtiquette
    {
        public string No_Article = "", Code = "", CodeModele = "", Libelle = "", Critere = "", Taille = "", Marque = "";
        public decimal Prix;
        /// <summary>Prix soldé de la démarque choisie (null : pas de solde).</summary>
        public decimal? PrixSolde;
        public int Qte;
        public bool Intercalaire;
        /// <summary>Prix soldés des démarques 1 à 6 (lus avec la ligne).</summary>
        [System.Xml.Serialization.XmlIgnore] public decimal?[] PrixDemarques = new decimal?[6];

        public string Cle(SortEtiquettesStock Tri)
        {
            switch (Tri)
            {
                case SortEtiquettesStock.Marque: return Marque;
                case SortEtiquettesStock.Taille: return Taille;
                case SortEtiquettesStock.Critere: return Critere;
                case SortEtiquettesStock.Code: return Code;
                default: return CodeModele;
            }
        }
    }

    /// <summary>Ce que porte une planche d'étiquettes : la requête de ses étiquettes et sa mise en page.</summary>
    public partial class ConfigurationPlanche
    {
        /// <summary>Requête des étiquettes : no_article, code, code modèle, libellé modèle, critère, taille, marque, prix, prix soldés 1 à 6, quantité.</summary>
        public string Requete = "";
        /// <summary>Valeurs des paramètres @p0, @p1... de la requête.</summary>
        public List<string> Valeurs = new List<string>();
        public string No_Etiquette = "";
        /// <summary>Type des bons lus (ConstructPlancheMvt), null sinon.</summary>
        public MetierMvt.TypeRealMvt? TypeBon;
        public VReport.Etiquette.Etiquette Etiquette = new VReport.Etiquette.Etiquette();
        /// <summary>Démarque dont le prix soldé est imprimé (0 : aucune).</summary>
        public int NoDemarque;
        /// <summary>Emplacements laissés vides en tête de la première planche (lignes, colonnes).</summary>
        public int DecalageLine, DecalageColumn;
        public SortEtiquettesStock[] SortingStock = new SortEtiquettesStock[0];
        /// <summary>Une étiquette intercalaire est insérée quand la première de ces clés change.</summary>
        public SortEtiquettesStock[] EtiquettesIntercalairesStock = new SortEtiquettesStock[0];
        public OptionsCalculPlanche CalculOptions;

        private const string _Code = "(SELECT MAX(code.code) FROM critcode JOIN code ON (code.no_code = critcode.no_code) WHERE critcode.no_critmod = article.no_critmod AND critcode.no_libtaille = article.no_libtaille AND code.quarantaine = 0)";

        /// <summary>Colonne de la quantité d'un bon du type donné.</summary>
        public static string GetQtyStringFor(MetierMvt.TypeRealMvt TypeBon)
        {
            switch (TypeBon)
            {
                case MetierMvt.TypeRealMvt.Cde:
                case MetierMvt.TypeRealMvt.Livre:
                case MetierMvt.TypeRealMvt.Mvt:
                case MetierMvt.TypeRealMvt.Atelier:
                    return "detmvt.qt_liv";
                case MetierMvt.TypeRealMvt.ViPr:
                    return "detcde.qt_cde";
                default:
                    return "mvtdet.qt_mvt";
            }
        }

        /// <summary>Tables des détails d'un bon du type donné, colonnes de son numéro et de sa ligne, condition sur son type.</summary>
        private string _From(MetierMvt.TypeRealMvt TypeBon, out string No_Bon, out string No_Ligne, out string Condition)
        {
            Condition = "true";
            switch (TypeBon)
            {
                case MetierMvt.TypeRealMvt.Cde:
                case MetierMvt.TypeRealMvt.Livre:
                case MetierMvt.TypeRealMvt.Mvt:
                case MetierMvt.TypeRealMvt.Atelier:
                    No_Bon = "ligmvt.no_entmvt"; No_Ligne = "detmvt.no_ligmvt";
                    return "detmvt LEFT JOIN ligmvt ON (ligmvt.no_ligmvt = detmvt.no_ligmvt) LEFT JOIN entmvt ON (entmvt.no_entmvt = ligmvt.no_entmvt) LEFT JOIN article ON (article.no_article = detmvt.no_article)";
                case MetierMvt.TypeRealMvt.ViPr:
                    No_Bon = "ligcde.no_entcde"; No_Ligne = "detcde.no_ligcde";
                    return "detcde LEFT JOIN ligcde ON (ligcde.no_ligcde = detcde.no_ligcde) LEFT JOIN entcde ON (entcde.no_entcde = ligcde.no_entcde) LEFT JOIN article ON (article.no_article = detcde.no_article)";
                default:
                    No_Bon = "mvtlig.no_mvtmagasin"; No_Ligne = "mvtdet.no_mvtlig";
                    Condition = TypeBon == MetierMvt.TypeRealMvt.ControleInventaire
                        ? string.Format("mvtmagasin.typeent IN ({0}, {1})", (int)MetierMvt.TypeRealMvt.ControleInventaire, (int)MetierMvt.TypeRealMvt.AControler)
                        : "mvtmagasin.typeent = " + _P(((int)TypeBon).ToString(CultureInfo.InvariantCulture));
                    return "mvtdet LEFT JOIN mvtlig ON (mvtlig.no_mvtlig = mvtdet.no_mvtlig) LEFT JOIN mvtmagasin ON (mvtmagasin.no_mvtmagasin = mvtlig.no_mvtmagasin) LEFT JOIN article ON (article.no_article = mvtdet.no_article)";
            }
        }

        /// <summary>Le paramètre de la requête qui reçoit la valeur.</summary>
        internal string _P(string Valeur)
        {
            Valeurs.Add(Valeur);
            return "@p" + (Valeurs.Count - 1);
        }

        private string _In(string Colonne, IEnumerable<string> Liste)
        {
            return Liste == null ? "" : " AND " + Colonne + " IN (" + (Liste.Any() ? string.Join(", ", Liste.Select(_P)) : "NULL") + ")";
        }

        private static string _Filtre(ISqlConnectionsPoolPrimaire Pool, IParamsValues UserParams, string Requete, string XmlFilter)
        {
            if (string.IsNullOrEmpty(XmlFilter)) return "";
            Filters.UserFilterComponent F = new Filters.UserFilterComponent(Pool as ISqlConnectionsPool, UserParams);
            F.RegisterAllFilters();
            F.FilterQuery(Requete);
            F.XMLFilter = XmlFilter;
            return F.SQLFilter == "" ? "" : " AND (" + F.SQLFilter + ")";
        }

        /// <summary>Requête des étiquettes à partir d'une sous-requête (no_article, qte) ; Soldes : en-têtes de solde dont les prix soldés sont lus.</summary>
        private void _Requete(string Quantites, IEnumerable<string> Soldes, bool Vitrine)
        {
            StringBuilder S = new StringBuilder("SELECT article.no_article::varchar, ");
            S.Append(Vitrine ? "''" : _Code).Append(", modele.code_modele, modele.libelle, critmod.libelle, ").Append(Vitrine ? "''" : "libtaille.libelle");
            S.Append(", marque.libelle, article.pva");
            string InSoldes = _In("sm.no_soldeentete", Soldes);
            for (int i = 1; i <= 6; i++) S.Append(Soldes == null ? ", NULL::numeric" : ", (SELECT MIN(sp.pvs" + i + ") FROM soldeprix AS sp JOIN soldemagasin AS sm ON (sm.no_soldemagasin = sp.no_soldemagasin) WHERE sp.no_article = article.no_article AND sp.quarantaine = 0" + InSoldes + ")");
            S.Append(Vitrine ? ", 1" : ", q.qte").Append(" FROM (").Append(Quantites).Append(") AS q JOIN article ON (article.no_article = q.no_article)");
            S.Append(" LEFT JOIN critmod ON (critmod.no_critmod = article.no_critmod) LEFT JOIN modele ON (modele.no_modele = critmod.no_modele)");
            S.Append(" LEFT JOIN marque ON (marque.no_marque = modele.no_marque) LEFT JOIN libtaille ON (libtaille.no_libtaille = article.no_libtaille)");
            S.Append(" WHERE q.qte > 0");
            // En vitrine, une étiquette par modèle et critère : l'article de la plus petite taille.
            if (Vitrine) S.Append(" AND article.no_article = (SELECT MIN(a2.no_article) FROM (").Append(Quantites).Append(") AS q2 JOIN article AS a2 ON (a2.no_article = q2.no_article) WHERE a2.no_critmod = article.no_critmod AND q2.qte > 0)");
            Requete = S.ToString();
        }

        /// <summary>Etiquettes des articles des bons (ou lignes) d'un type ; Qte : expression SQL remplaçant la quantité du bon (les Valeurs déjà posées pour elle sont gardées).</summary>
        public void ConstructPlancheMvt(ProgressTraitment Traitment, IParamsValues UserParams, ISqlConnectionsPoolPrimaire Pool, VReport.Etiquette.Etiquette Etiquette,
                                        MetierMvt.TypeRealMvt TypeBon, IEnumerable<string> Bons, IEnumerable<string> Lignes, IEnumerable<string> Articles, string XmlFilter,
                                        string Qte, string No_Etiquette, List<string> PromoSolde, bool Vitrine)
        {
            string No_Bon, No_Ligne, Condition;
            string From = _From(TypeBon, out No_Bon, out No_Ligne, out Condition);
            string Quantites = "SELECT article.no_article, SUM(" + (Qte ?? GetQtyStringFor(TypeBon)) + ")::int AS qte FROM " + From
                + " LEFT JOIN critmod ON (critmod.no_critmod = article.no_critmod) LEFT JOIN modele ON (modele.no_modele = critmod.no_modele) WHERE " + Condition
                + _In(No_Bon, Bons) + _In(No_Ligne, Lignes) + _In("article.no_article", Articles)
                + (No_Etiquette == null ? "" : " AND modele.no_etiquette = " + _P(No_Etiquette));
            Quantites += _Filtre(Pool, UserParams, Quantites, XmlFilter) + " GROUP BY article.no_article";
            this.Etiquette = Etiquette;
            this.No_Etiquette = No_Etiquette ?? "";
            this.TypeBon = TypeBon;
            _Requete(Quantites, PromoSolde != null && PromoSolde.Count > 0 ? PromoSolde : null, Vitrine);
        }

        /// <summary>Etiquettes des articles donnés, Qte exemplaires de chacun.</summary>
        public void ConstructPlancheArticle(ProgressTraitment Traitment, IParamsValues UserParams, ISqlConnectionsPoolPrimaire Pool, VReport.Etiquette.Etiquette Etiquette,
                                           List<string> Articles, string XmlFilter, string Qte)
        {
            Valeurs.Clear();
            string Quantites = "SELECT article.no_article, " + _P(Convert.ToInt32(Qte, CultureInfo.InvariantCulture).ToString(CultureInfo.InvariantCulture)) + "::int AS qte FROM article WHERE true" + _In("article.no_article", Articles);
            Quantites += _Filtre(Pool, UserParams, Quantites, XmlFilter);
            this.Etiquette = Etiquette;
            _Requete(Quantites, null, false);
        }

        /// <summary>Etiquettes des articles du plan de solde No_SoldeEntete (format No_Etiquette), à la démarque NoDemarque ; Qte null : le stock de chaque article.</summary>
        public void ConstructPlancheSoldes(ProgressTraitment Traitment, IParamsValues UserParams, ISqlConnectionsPoolPrimaire Pool, VReport.Etiquette.Etiquette Etiquette,
                                           string No_SoldeEntete, int NoDemarque, IEnumerable<string> Magasins, string XmlFilter, string Qte, string No_Etiquette, bool Vitrine)
        {
            Valeurs.Clear();
            string Soldes = _P(No_SoldeEntete);
            string Quantites = "SELECT DISTINCT article.no_article, " + (Qte == null ? "article.stock" : _P(Convert.ToInt32(Qte, CultureInfo.InvariantCulture).ToString(CultureInfo.InvariantCulture)) + "::int") + " AS qte"
                + " FROM soldeprix LEFT JOIN soldemagasin ON (soldemagasin.no_soldemagasin = soldeprix.no_soldemagasin) LEFT JOIN magasin ON (magasin.no_magasin = soldemagasin.no_magasin)"
                + " LEFT JOIN article ON (article.no_article = soldeprix.no_article) LEFT JOIN critmod ON (critmod.no_critmod = article.no_critmod) LEFT JOIN modele ON (modele.no_modele = critmod.no_modele)"
                + " WHERE soldeprix.quarantaine = 0 AND soldemagasin.quarantaine = 0 AND soldemagasin.no_soldeentete = " + Soldes
                + _In("soldemagasin.no_magasin", Magasins) + (No_Etiquette == null ? "" : " AND modele.no_etiquette = " + _P(No_Etiquette));
            Quantites += _Filtre(Pool, UserParams, Quantites, XmlFilter);
            this.Etiquette = Etiquette;
            this.No_Etiquette = No_Etiquette ?? "";
            this.NoDemarque = NoDemarque;
            _Requete(Quantites, new[] { No_SoldeEntete }, Vitrine);
        }

        /// <summary>La planche de cette configuration.</summary>
        public PlancheEtiquettes CreatePlanche(RepGestionBase.ContexteMetier Contexte) { return new PlancheEtiquettes(Contexte, this); }

        /// <summary>Lit les étiquettes, les trie et insère les intercalaires.</summary>
        public List<LigneEtiquette> LoadLignes(ProgressTraitment Traitment, ISqlConnectionsPoolPrimaire Pool)
        {
            List<LigneEtiquette> L = new List<LigneEtiquette>();
            if (Requete == "") return L;
            new SQLDirectReader(Pool, TypeQuery.Reader, Requete, Valeurs.Cast<object>().ToArray()).OnData((Reader, Result) =>
            {
                while (Result.DataReader.Read())
                {
                    Reader.CancelCheck();
                    System.Data.IDataReader D = Result.DataReader;
                    LigneEtiquette E = new LigneEtiquette
                    {
                        No_Article = D.GetString(0), Code = D.GetString(1) ?? "", CodeModele = D.GetString(2) ?? "", Libelle = D.GetString(3) ?? "",
                        Critere = D.GetString(4) ?? "", Taille = D.GetString(5) ?? "", Marque = D.GetString(6) ?? "",
                        Prix = D.IsDBNull(7) ? 0 : D.GetDecimal(7), Qte = Convert.ToInt32(D.GetValue(14)),
                    };
                    for (int i = 0; i < 6; i++) E.PrixDemarques[i] = D.IsDBNull(8 + i) ? (decimal?)null : D.GetDecimal(8 + i);
                    E.PrixSolde = NoDemarque >= 1 && NoDemarque <= 6 ? E.PrixDemarques[NoDemarque - 1] : null;
                    L.Add(E);
                }
            }).Execute(Traitment);
            IOrderedEnumerable<LigneEtiquette> Tri = L.OrderBy(E => 0);
            foreach (SortEtiquettesStock S in SortingStock ?? new SortEtiquettesStock[0]) { SortEtiquettesStock K = S; Tri = Tri.ThenBy(E => E.Cle(K), StringComparer.CurrentCultureIgnoreCase); }
            Tri = Tri.ThenBy(E => E.CodeModele).ThenBy(E => E.No_Article);
            List<LigneEtiquette> Triees = new List<LigneEtiquette>();
            string Avant = null;
            foreach (LigneEtiquette E in Tri)
            {
                if (EtiquettesIntercalairesStock != null && EtiquettesIntercalairesStock.Length > 0)
                {
                    string Cle = E.Cle(EtiquettesIntercalairesStock[0]);
                    if (Cle != Avant) Triees.Add(new LigneEtiquette { Libelle = Cle, Qte = 1, Intercalaire = true });
                    Avant = Cle;
                }
                Triees.Add(E);
            }
            return Triees;
        }
    }

    /// <summary>Planche d'étiquettes : un état construit d'après sa configuration.</summary>
    public partial class PlancheEtiquettes : VReport.VReport
    {
        public readonly RepGestionBase.ContexteMetier Contexte;
        public readonly ConfigurationPlanche ConfigurationTravail;
        private string _Nom = "";

        /// <summary>Etiquettes lues par Build (intercalaires compris), et nombre de planches qu'elles remplissent.</summary>
        public List<LigneEtiquette> Lignes { get; private set; }
        public int NbPlanches { get; private set; }

        public PlancheEtiquettes(RepGestionBase.ContexteMetier Contexte, ConfigurationPlanche Configuration)
        {
            this.Contexte = Contexte;
            ConfigurationTravail = Configuration;
        }

        public string GetName(CultureInfo Culture) { return _Nom; }
        public void SetName(string Nom) { _Nom = Nom ?? ""; }

        /// <summary>Format d'étiquettes No_Etiquette (table etiquette) ; absent : une erreur, ou (Obligatoire faux) les dessins par défaut.</summary>
        public static VReport.Etiquette.Etiquettes LoadEtiquetteFormat(ProgressTraitment Traitment, ISqlConnectionsPoolPrimaire Pool, string No_Etiquette, bool Obligatoire = true)
        {
            VReport.Etiquette.Etiquettes Format = null;
            if (!string.IsNullOrEmpty(No_Etiquette))
                new SQLDirectReader(Pool, TypeQuery.Reader, "SELECT libelle, xml_def FROM etiquette WHERE no_etiquette = @p0", No_Etiquette).OnData((Reader, Result) =>
            {
                if (Result.DataReader.Read())
                {
                    Format = VReport.Etiquette.Etiquettes.FromXml(Result.DataReader.GetString(1));
                    Format.Libelle = Result.DataReader.GetString(0) ?? "";
                }
            }).Execute(Traitment);
            if (Format == null && Obligatoire) throw new logger.UEG_Exception(33554594, LoadResources.LoadPack.StringFormat("Le format d'étiquettes {0} n'existe pas", No_Etiquette));
            return Format ?? new VReport.Etiquette.Etiquettes();
        }

        /// <summary>Lit les étiquettes et compte les planches (les emplacements décalés en tête comptent).</summary>
        public override object Build(object Pool, object Traitment, CultureInfo Culture)
        {
            Lignes = ConfigurationTravail.LoadLignes(Traitment as ProgressTraitment, (ISqlConnectionsPoolPrimaire)Pool);
            int Places = ConfigurationTravail.DecalageLine * ConfigurationTravail.Etiquette.Colonnes + ConfigurationTravail.DecalageColumn + Lignes.Sum(E => E.Qte);
            NbPlanches = Places == 0 ? 0 : (Places + ConfigurationTravail.Etiquette.ParPlanche - 1) / ConfigurationTravail.Etiquette.ParPlanche;
            return base.Build(Pool, Traitment, Culture);
        }

        /// <summary>Travail d'impression préparé pour un magasin (null s'il n'y a aucune étiquette) : Bons intercalaires, Etiqs étiquettes.</summary>
        public TravailPrepare.TravailImpressionPreparee GetTravailPrepare(ProgressTraitment Traitment, ISqlConnectionsPoolPrimaire Pool, out int Bons, out int Etiqs)
        {
            Build(Pool, Traitment, LoadResources.LoadPack.CurrentCulture);
            Bons = Lignes.Count(E => E.Intercalaire);
            Etiqs = Lignes.Where(E => !E.Intercalaire).Sum(E => E.Qte);
            if (Etiqs == 0) return null;
            return new TravailPrepare.TravailImpressionPreparee { Lignes = Lignes, NoDemarque = ConfigurationTravail.NoDemarque };
        }
    }

    /// <summary>Réglages de l'édition des étiquettes (le paramètre ParamsEtiqEdit de l'utilisateur, en XML).</summary>
    [Serializable]
    public partial class ParamsEtiqEdit : SerializableXml<ParamsEtiqEdit>
    {
        public bool CutAtMarque, CutAtMagasin, SoldePromotion, Vitrine;
        /// <summary>Quantité imposée à chaque étiquette (null : la quantité du bon).</summary>
        public string ForcedQty;
        public string PrintToEtqNo, RestrictToEtqNo, SendPrepaToSpecificMag;
        /// <summary>Message joint à l'avis de préparation envoyé aux magasins.</summary>
        public string PrepaMsg = "";
        /// <summary>Clés de tri et d'intercalaires (nombres séparés par *).</summary>
        public string StringTri = "0*4*1", StringIntercalaire = "";
        public OptionsCalculPlanche PlancheOptions;

        public ParamsEtiqEdit() { }

        public ParamsEtiqEdit(IParamsValues UserParams)
        {
            string Xml = UserParams == null ? null : UserParams.GetValue("ParamsEtiqEdit") as string;
            ParamsEtiqEdit Lu = string.IsNullOrEmpty(Xml) ? null : LoadFromXML(Xml);
            if (Lu == null) return;
            foreach (System.Reflection.FieldInfo F in typeof(ParamsEtiqEdit).GetFields()) F.SetValue(this, F.GetValue(Lu));
        }

        /// <summary>Clés d'une chaîne de tri ("0*4*1").</summary>
        public SortEtiquettesStock[] Get(string Tri)
        {
            return (Tri ?? "").Split(new[] { '*' }, StringSplitOptions.RemoveEmptyEntries).Select(S => (SortEtiquettesStock)int.Parse(S)).ToArray();
        }
    }

    /// <summary>Etiquettes à imprimer sur une imprimante d'étiquettes (Eltron).</summary>
    [Serializable]
    public partial class OptionBons
    {
        /// <summary>ParCombinaison : Ligne donne des articles ; ParLigne : des lignes de bons de type TypeBon.</summary>
        public enum Modes { ParCombinaison, ParLigne }

        public Modes Mode = Modes.ParCombinaison;
        public List<string> Ligne = new List<string>();
        /// <summary>Exemplaires de chaque article (ParCombinaison) ; 0 : la quantité de la ligne.</summary>
        public int Qte = 1;
        public MetierMvt.TypeRealMvt TypeBon = MetierMvt.TypeRealMvt.Mvt;
        /// <summary>Format d'étiquettes (vide : tous), marque seule (null : toutes), démarque dont le prix soldé est imprimé (0 : aucune).</summary>
        public string No_Etiquette = "", NoFiltreMarque;
        public int NoDemarque;

        /// <summary>Options d'une planche construite sur des bons : ses lignes, de son type.</summary>
        public static OptionBons CreateFromConfigurationPlanche(ConfigurationPlanche Configuration)
        {
            return new OptionBons
            {
                Mode = Modes.ParLigne, Qte = 0, No_Etiquette = Configuration.No_Etiquette, NoDemarque = Configuration.NoDemarque,
                TypeBon = Configuration.TypeBon ?? MetierMvt.TypeRealMvt.Mvt,
            };
        }

        /// <summary>La configuration des étiquettes de ces options.</summary>
        public ConfigurationPlanche ToConfigurationPlanche(ProgressTraitment Traitment, IParamsValues UserParams, ISqlConnectionsPoolPrimaire Pool)
        {
            ConfigurationPlanche C = new ConfigurationPlanche { NoDemarque = NoDemarque };
            string Etiquette = string.IsNullOrEmpty(No_Etiquette) ? null : No_Etiquette;
            if (Mode == Modes.ParLigne)
                C.ConstructPlancheMvt(Traitment, UserParams, Pool, C.Etiquette, TypeBon, null, Ligne, null, null, Qte > 0 ? C._P(Qte.ToString(CultureInfo.InvariantCulture)) + "::int" : null, Etiquette, null, false);
            else
                C.ConstructPlancheArticle(Traitment, UserParams, Pool, C.Etiquette, Ligne, null, Qte.ToString());
            if (NoFiltreMarque != null) C.Requete += " AND modele.no_marque = " + C._P(NoFiltreMarque);
            return C;
        }
    }
}

namespace EditionsSpec.TravailPrepare
{
    /// <summary>Travail d'impression préparé pour un magasin (prepaimpression.paramsxml) : les étiquettes et leurs données Eltron.</summary>
    [Serializable]
    public partial class TravailImpressionPreparee : SerializableXml<TravailImpressionPreparee>
    {
        public List<Etiquettes.LigneEtiquette> Lignes = new List<Etiquettes.LigneEtiquette>();
        public int NoDemarque;
        /// <summary>Les étiquettes dans le langage de l'imprimante Eltron, prêtes à envoyer.</summary>
        public string EltronData = "";
        public Etiquettes.ParamsEtiqEdit ParamsEtiqEdit;
        public string No_Etiquette = "";
        public List<string> NoLigBons = new List<string>();
    }
}
