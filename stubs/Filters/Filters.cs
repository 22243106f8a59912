// Replaces the product's Filters library (not in this repository): XML selection filters (<filters>) turned into SQL conditions.
using System;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.Text;
using System.Text.RegularExpressions;
using System.Xml;
using RepCommon;
using RepGestionSQL;
using TemplateObjet.ParamsControl;
using Filters.Extractor;

namespace Filters.Extractor
{
    /// <summary>Où un filtre lit ses valeurs : colonne SQL et table de leurs numéros internes.</summary>
    public partial class ExtractInfos
    {
        /// <summary>Nom de la catégorie (RFS, Modele...).</summary>
        public string Id = "";
        public string SqlField = "";
        public string MappageTable = "";
    }
}

namespace Filters.Data
{
    /// <summary>Date relative enregistrée dans un filtre.</summary>
    [Serializable]
    public partial class DateComplexe { }

    /// <summary>Période relative enregistrée dans un filtre.</summary>
    [Serializable]
    public partial class DateComplexePeriode : DateComplexe { }
}

namespace Filters
{
    /// <summary>Catégorie de filtre (Magasin, Modele...).</summary>
    public partial class ExtractCategory
    {
        public string Name = "";
        public Extractor.ExtractInfos ExtractInfos = new Extractor.ExtractInfos();
    }

    /// <summary>Filtre enregistré dans un composant.</summary>
    public partial class FilterDefinition
    {
        public ExtractCategory Category = new ExtractCategory();
    }

}

namespace Filters.Extractor
{
    /// <summary>Valeurs choisies d'un filtre, incluses ou exclues.</summary>
    public partial class Filter
    {
        /// <summary>Included : une valeur qui passe le filtre (ce que rend Filter[valeur]).</summary>
        public enum FilterMode { Include, Exclude, Accepted, Included = Include }

        public string Name = "";
        public readonly ConcurrentDictionary<string, FilterMode> Datas = new ConcurrentDictionary<string, FilterMode>();
    }
}

namespace Filters
{

    /// <summary>
    /// Composant de filtres : lit et écrit le XML &lt;filters&gt;&lt;filter name=".." excludeall="1"&gt;&lt;data mode="Include"&gt;valeur&lt;/data&gt;...,
    /// et en tire la condition SQL des filtres enregistrés sur les tables de la requête filtrée (les valeurs sont des numéros internes).
    /// </summary>
    public partial class FilterComponent
    {
        public readonly ISqlConnectionsPool Pool;
        public bool ControlInterphace = true;
        public bool ActiveHaving;
        public readonly RawFilters RAWFilter = new RawFilters();

        private readonly Dictionary<string, FilterDefinition> _Definitions = new Dictionary<string, FilterDefinition>(StringComparer.OrdinalIgnoreCase);
        private readonly List<FilterComponent> _SubComponents = new List<FilterComponent>();
        private readonly HashSet<string> _Impossibles = new HashSet<string>(StringComparer.OrdinalIgnoreCase);
        private string _Query = "";
        /// <summary>Filtres imposés (au profil) ajoutés à la condition.</summary>
        protected FilterComponent _Forced;

        public FilterComponent(ISqlConnectionsPool Pool) { this.Pool = Pool; }

        /// <summary>Enregistre un filtre : colonne SQL (alias.colonne) et table des numéros internes.</summary>
        public void Register(string Name, string SqlField, string MappageTable)
        {
            FilterDefinition D = new FilterDefinition();
            D.Category.Name = Name;
            D.Category.ExtractInfos.Id = Name;
            D.Category.ExtractInfos.SqlField = SqlField;
            D.Category.ExtractInfos.MappageTable = MappageTable;
            _Definitions[Name] = D;
        }

        /// <summary>Enregistre les filtres de base sur les articles, et sur les membres (clients) et leurs cartes aux alias de 020 MetierMailing.FilterQuery.</summary>
        public virtual void RegisterAllFilters()
        {
            Register("Magasin", "a.no_magasin", "magasin");
            Register("Modele", "mod.no_modele", "modele");
            Register("Critmod", "cm.no_critmod", "critmod");
            Register("Taille", "a.no_libtaille", "libtaille");
            for (int i = 1; i <= 4; i++) Register("Niveau" + i, "cm.no_niveau" + i, "niveau" + i);
            Register("Membre", "m.no_membre", "membre");
            Register("TypeCarte", "c.no_typecarte", "typecarte");
            Register("RFS", "no_sous_famille", "sous_famille");
            Register("Bons", "no_bon", "bon");
        }

        public bool Contains(string Name) { return _Definitions.ContainsKey(Name); }

        public FilterDefinition this[string Name] { get { return _Definitions[Name]; } }

        /// <summary>Filtres qui ne doivent pas s'appliquer à la requête.</summary>
        public void AddImpossibleExtraction(string[] Names) { _Impossibles.UnionWith(Names); }

        /// <summary>Requête à laquelle la condition sera ajoutée.</summary>
        public void FilterQuery(string Query) { _Query = Query ?? ""; }

        public List<FilterComponent> GetFilterComponentsList() { return _SubComponents; }

        /// <summary>Oublie les filtres lus.</summary>
        private void _Vider()
        {
            RAWFilter.Clear();
            _SubComponents.Clear();
        }

        public string XMLFilter
        {
            get
            {
                StringBuilder B = new StringBuilder();
                using (XmlWriter W = XmlWriter.Create(B, new XmlWriterSettings { OmitXmlDeclaration = true }))
                    _Write(W);
                return B.ToString();
            }
            set
            {
                _Vider();
                if (string.IsNullOrEmpty(value)) return;
                XmlDocument Doc = new XmlDocument { XmlResolver = null };
                Doc.LoadXml(value);
                _Read((XmlElement)Doc.DocumentElement);
            }
        }

        private void _Read(XmlElement Filters)
        {
            foreach (XmlNode N in Filters.ChildNodes)
            {
                XmlElement E = N as XmlElement;
                if (E == null) continue;
                if (E.LocalName == "filters")
                {
                    FilterComponent Sub = new FilterComponent(Pool);
                    Sub._Definitions.Clear();
                    foreach (KeyValuePair<string, FilterDefinition> D in _Definitions) Sub._Definitions.Add(D.Key, D.Value);
                    Sub._Read(E);
                    _SubComponents.Add(Sub);
                }
                else if (E.LocalName == "filter")
                {
                    Filter F = new Filter { Name = E.GetAttribute("name") };
                    if (E.GetAttribute("excludeall") == "1") F.ExcludeAll();
                    foreach (XmlElement D in E.GetElementsByTagName("data"))
                        F.Datas[D.InnerText] = D.GetAttribute("mode") == "Exclude" ? Filter.FilterMode.Exclude : Filter.FilterMode.Include;
                    RAWFilter[F.Name] = F;
                }
            }
        }

        private void _Write(XmlWriter W)
        {
            W.WriteStartElement("filters");
            foreach (Filter F in RAWFilter.Values)
            {
                W.WriteStartElement("filter");
                W.WriteAttributeString("name", F.Name);
                if (F.ExcluTout) W.WriteAttributeString("excludeall", "1");
                foreach (KeyValuePair<string, Filter.FilterMode> D in F.Datas)
                {
                    W.WriteStartElement("data");
                    W.WriteAttributeString("mode", D.Value.ToString());
                    W.WriteString(D.Key);
                    W.WriteEndElement();
                }
                W.WriteEndElement();
            }
            foreach (FilterComponent Sub in _SubComponents) Sub._Write(W);
            W.WriteEndElement();
        }

        /// <summary>Condition SQL des filtres applicables à la requête ("" si aucun).</summary>
        public string SQLFilter
        {
            get
            {
                List<string> Conditions = new List<string>();
                Dictionary<string, string> Tables = _Tables(_Query);
                foreach (Filter F in RAWFilter.Values)
                {
                    if (!Contains(F.Name) || _Impossibles.Contains(F.Name)) continue;
                    string Champ = _Champ(this[F.Name].Category.ExtractInfos, Tables);
                    if (Champ == null) continue;
                    List<long> In = new List<long>(), Out = new List<long>();
                    foreach (KeyValuePair<string, Filter.FilterMode> D in F.Datas)
                        (D.Value == Filter.FilterMode.Exclude ? Out : In).Add(long.Parse(D.Key, System.Globalization.CultureInfo.InvariantCulture));
                    // ExcludeAll : seules les valeurs incluses passent (aucune s'il n'y en a pas)
                    if (F.ExcluTout) Conditions.Add(In.Count > 0 ? Champ + " IN (" + string.Join(", ", In) + ")" : "false");
                    else
                    {
                        if (In.Count > 0) Conditions.Add(Champ + " IN (" + string.Join(", ", In) + ")");
                        if (Out.Count > 0) Conditions.Add(Champ + " NOT IN (" + string.Join(", ", Out) + ")");
                    }
                }
                List<FilterComponent> Subs = new List<FilterComponent>(_SubComponents);
                if (_Forced != null) Subs.Add(_Forced);
                foreach (FilterComponent Sub in Subs)
                {
                    Sub.FilterQuery(_Query);
                    string S = Sub.SQLFilter;
                    if (S != "") Conditions.Add("(" + S + ")");
                }
                return string.Join(" AND ", Conditions);
            }
        }

        /// <summary>Tables de la requête (FROM / JOIN table [AS] alias) : alias (ou nom) -> table, dans l'ordre.</summary>
        private static Dictionary<string, string> _Tables(string Query)
        {
            Dictionary<string, string> T = new Dictionary<string, string>(StringComparer.OrdinalIgnoreCase);
            string[] Motscles = { "on", "using", "where", "left", "right", "inner", "full", "join", "cross", "natural", "group", "order", "limit", "having", "union" };
            foreach (Match M in Regex.Matches(Query, @"(?i)\b(?:FROM|JOIN)\s+(\w+)(?:\s+(?:AS\s+)?(\w+))?"))
            {
                string Alias = M.Groups[2].Success && Array.IndexOf(Motscles, M.Groups[2].Value.ToLowerInvariant()) < 0 ? M.Groups[2].Value : M.Groups[1].Value;
                if (!T.ContainsKey(Alias)) T[Alias] = M.Groups[1].Value;
            }
            return T;
        }

        /// <summary>
        /// Colonne filtrée dans la requête : celle de l'alias enregistré s'il y est, sinon celle de la table du filtre (MappageTable),
        /// sinon celle de la première table de la requête qui a la colonne (schéma de la base) ; null si aucune.
        /// </summary>
        private string _Champ(Extractor.ExtractInfos Infos, Dictionary<string, string> Tables)
        {
            string[] P = Infos.SqlField.Split('.');
            string Colonne = P[P.Length - 1];
            if (P.Length > 1 && Tables.ContainsKey(P[0])) return Infos.SqlField;
            foreach (KeyValuePair<string, string> T in Tables)
                if (string.Equals(T.Value, Infos.MappageTable, StringComparison.OrdinalIgnoreCase)) return T.Key + "." + Colonne;
            InfoTables Schema = Pool == null ? null : Pool.BaseSchema;
            if (Schema != null)
                foreach (KeyValuePair<string, string> T in Tables)
                {
                    InfoTable It = Schema.ReturnObject(T.Value);
                    if (It != null && It.Champs.ReturnPos(Colonne) >= 0) return T.Key + "." + Colonne;
                }
            return null;
        }
    }

    /// <summary>Composant de filtres d'un utilisateur (ses paramètres, un nom de session).</summary>
    public partial class UserFilterComponent : FilterComponent
    {
        public readonly IParamsValues UserParams;
        public readonly string Session;

        public UserFilterComponent(ISqlConnectionsPool Pool, IParamsValues UserParams, string Session) : base(Pool)
        {
            this.UserParams = UserParams;
            this.Session = Session;
            // Les appelants (020 ScanStockIdealAlerts, ManageReappro, 022 InstMajInvCode) donnent leur XML sitôt le composant créé.
            RegisterAllFilters();
        }

        /// <summary>Filtres imposés à l'utilisateur (XML &lt;filters&gt;, vide : aucun) : leur condition s'ajoute à celle du composant.</summary>
        public void ForceFilters(string Xml)
        {
            _Forced = null;
            if (string.IsNullOrEmpty(Xml)) return;
            FilterComponent F = new FilterComponent(Pool);
            F.RegisterAllFilters();
            F.XMLFilter = Xml;
            _Forced = F;
        }
    }
}
