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

namespace Filters.Extractor
{
    /// <summary>Où un filtre lit ses valeurs : colonne SQL et table de leurs numéros internes.</summary>
    public partial class ExtractInfos
    {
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
    public partial class FilterCategory
    {
        public string Name = "";
        public Extractor.ExtractInfos ExtractInfos = new Extractor.ExtractInfos();
    }

    /// <summary>Filtre enregistré dans un composant.</summary>
    public partial class FilterDefinition
    {
        public FilterCategory Category = new FilterCategory();
    }

    /// <summary>Valeurs choisies d'un filtre, incluses ou exclues.</summary>
    public partial class Filter
    {
        public enum FilterMode { Include, Exclude, Accepted }

        public string Name = "";
        public readonly ConcurrentDictionary<string, FilterMode> Datas = new ConcurrentDictionary<string, FilterMode>();
    }

    /// <summary>
    /// Composant de filtres : lit et écrit le XML &lt;filters&gt;&lt;filter name=".."&gt;&lt;data mode="Include"&gt;valeur&lt;/data&gt;...,
    /// et en tire la condition SQL des filtres enregistrés dont l'alias figure dans la requête filtrée.
    /// </summary>
    public partial class FilterComponent
    {
        public readonly ISqlConnectionsPool Pool;
        public bool ControlInterphace = true;
        public bool ActiveHaving;
        public readonly Dictionary<string, Filter> RAWFilter = new Dictionary<string, Filter>();

        private readonly Dictionary<string, FilterDefinition> _Definitions = new Dictionary<string, FilterDefinition>(StringComparer.OrdinalIgnoreCase);
        private readonly List<FilterComponent> _SubComponents = new List<FilterComponent>();
        private readonly HashSet<string> _Impossibles = new HashSet<string>(StringComparer.OrdinalIgnoreCase);
        private string _Query = "";

        public FilterComponent(ISqlConnectionsPool Pool) { this.Pool = Pool; }

        /// <summary>Enregistre un filtre : colonne SQL (alias.colonne) et table des numéros internes.</summary>
        public void Register(string Name, string SqlField, string MappageTable)
        {
            FilterDefinition D = new FilterDefinition();
            D.Category.Name = Name;
            D.Category.ExtractInfos.SqlField = SqlField;
            D.Category.ExtractInfos.MappageTable = MappageTable;
            _Definitions[Name] = D;
        }

        /// <summary>Enregistre les filtres de base sur les articles.</summary>
        public virtual void RegisterAllFilters()
        {
            Register("Magasin", "a.no_magasin", "magasin");
            Register("Modele", "mod.no_modele", "modele");
            Register("Critmod", "cm.no_critmod", "critmod");
            Register("Taille", "a.no_libtaille", "libtaille");
            for (int i = 1; i <= 4; i++) Register("Niveau" + i, "cm.no_niveau" + i, "niveau" + i);
        }

        public bool Contains(string Name) { return _Definitions.ContainsKey(Name); }

        public FilterDefinition this[string Name] { get { return _Definitions[Name]; } }

        /// <summary>Filtres qui ne doivent pas s'appliquer à la requête.</summary>
        public void AddImpossibleExtraction(string[] Names) { _Impossibles.UnionWith(Names); }

        /// <summary>Requête à laquelle la condition sera ajoutée.</summary>
        public void FilterQuery(string Query) { _Query = Query ?? ""; }

        public List<FilterComponent> GetFilterComponentsList() { return _SubComponents; }

        /// <summary>Oublie les filtres lus.</summary>
        public void Invalidate()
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
                Invalidate();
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
                foreach (Filter F in RAWFilter.Values)
                {
                    if (!Contains(F.Name) || _Impossibles.Contains(F.Name)) continue;
                    string Champ = this[F.Name].Category.ExtractInfos.SqlField;
                    string Alias = Champ.Split('.')[0];
                    if (!Regex.IsMatch(_Query, @"(?i)\b(FROM|JOIN)\s+\w+\s+(AS\s+)?" + Regex.Escape(Alias) + @"\b")) continue;
                    List<string> In = new List<string>(), Out = new List<string>();
                    foreach (KeyValuePair<string, Filter.FilterMode> D in F.Datas) (D.Value == Filter.FilterMode.Include ? In : Out).Add(D.Key);
                    if (In.Count > 0) Conditions.Add(Champ + " IN (" + StringSQL.GenerationIN(In) + ")");
                    if (Out.Count > 0) Conditions.Add(Champ + " NOT IN (" + StringSQL.GenerationIN(Out) + ")");
                }
                foreach (FilterComponent Sub in _SubComponents)
                {
                    Sub.FilterQuery(_Query);
                    string S = Sub.SQLFilter;
                    if (S != "") Conditions.Add("(" + S + ")");
                }
                return string.Join(" AND ", Conditions);
            }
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
    }
}
