// Replaces the product's piu_Systeme library (not in this repository): the settings of a shop or a profile, defaults of the plug-ins' set overridden by the rows of params_<table>.
using System;
using System.Collections.Generic;
using RepMetier;
using TemplateObjet.ParamsControl;

namespace piu_Systeme.Parametre
{
    public partial class MetierParametre
    {
        public readonly IOLicence.IOLicence Licence;
        public readonly ParamsSet Set;
        public readonly ParamLocationParam Locations;
        public readonly string No_Profil;
        /// <summary>Magasin des paramètres (il suit le magasin chargé).</summary>
        public string No_Magasin;
        /// <summary>Seules les valeurs par défaut du jeu sont prises (aucune ligne lue).</summary>
        public readonly bool Defaut;
        private readonly Dictionary<string, object> _Valeurs = new Dictionary<string, object>(StringComparer.OrdinalIgnoreCase);

        public MetierParametre(IOLicence.IOLicence Licence, ParamsSet Set, ParamLocationParam Locations, string No_Magasin, string No_Profil, bool Defaut)
        {
            this.Licence = Licence; this.Set = Set; this.Locations = Locations;
            this.No_Magasin = No_Magasin; this.No_Profil = No_Profil; this.Defaut = Defaut;
            ((ParamsValues)this).No_Profil = No_Profil ?? "";
            foreach (Param p in Set.Params) if (p.Defaut != null) _Valeurs[p.Name] = p.Defaut;
        }

        /// <summary>Valeur du paramètre (null s'il n'en a pas).</summary>
        public object GetValue(string Nom) { object V; return _Valeurs.TryGetValue(Nom, out V) ? V : null; }

        public bool GetBool(string Nom)
        {
            object V = GetValue(Nom);
            string S = V as string;
            return S != null ? S.Trim() == "1" || S.Trim().Equals("true", StringComparison.OrdinalIgnoreCase) : Convert.ToBoolean(V);
        }

        public int GetInt32(string Nom) { return Convert.ToInt32(GetValue(Nom), System.Globalization.CultureInfo.InvariantCulture); }

        /// <summary>Plug-in du métier de la table (profil, magasin) : ses lignes params_&lt;table&gt; sont lues avec lui.</summary>
        public PluginMetier CreatePluginMetier(string Table) { return new PluginParametre(this, Table); }

        private partial class PluginParametre : PluginMetier
        {
            private readonly MetierParametre _Metier;
            private readonly TableParametre _Table;
            private TClassTables _Lignes;

            public PluginParametre(MetierParametre Metier, string Table) : base(Table)
            {
                _Metier = Metier;
                _Table = new TableParametre(this);
                EvApresLoad += (s, e) =>
                {
                    if (_Metier.Defaut || _Lignes == null) return;
                    foreach (TClassTable L in _Lignes.A_Afficher)
                        if (Convert.ToInt32(L["quarantaine"] ?? 0) == 0) _Metier._Valeurs[(string)L["params_key"]] = L["params_value"];
                };
            }

            protected override TPluginTable PluginTable { get { return _Table; } }

            private partial class TableParametre : TPluginTable
            {
                private readonly PluginParametre _Plugin;
                public TableParametre(PluginParametre Plugin) { _Plugin = Plugin; }

                public override void EvConstruction(object sender, TRefTable.EventArgsConstruction e)
                {
                    _Plugin._Lignes = new TClassTables(e.Parent, new TRefTable("params_" + _Plugin.Table) { TypeRW = RepCommon.TypeRW.LECTURE });
                }
            }
        }
    }
}
