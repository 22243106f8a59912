using System;
using System.Collections.Generic;
using IOLicence;
using TemplateObjet.Interfaces;
using RepCommon;
using RepGestionBase;
using RepGestionBase.Replication;

namespace FicheStock
{
    /// <summary>
    /// La corbeille : les lignes mises en quarantaine (colonne quarantaine non nulle) des tables qui ont un numéro
    /// interne (no_table) et un libellé (libelle, nom ou code) ; une ligne restaurée sort de quarantaine.
    /// </summary>
    public partial class CorbeilleSearch
    {
        /// <summary>Une ligne en quarantaine : sa table (la catégorie), son numéro, son libellé.</summary>
        public partial class CorbeilleItem : ICategorizableItem
        {
            public readonly string Table;
            public readonly string No_Interne;

            public CorbeilleItem(string Table, string No_Interne, string Titre)
            {
                this.Table = Table;
                this.No_Interne = No_Interne;
                this.Titre = Titre;
                CategoryPath = Table;
            }

            public string Id { get { return Table + ":" + No_Interne; } }
            public string Titre { get; set; }
            public string Image { get { return "Corbeille"; } }
            public string CategoryPath { get; set; }
            public bool IsEditable { get { return false; } }
            public bool IsEnabled(Rights CurrentRights) { return true; }
        }

        /// <summary>Tables qui ont une quarantaine, avec leur colonne de libellé.</summary>
        private readonly Dictionary<string, string> _Tables = new Dictionary<string, string>();

        public CorbeilleSearch(ContexteMetier Contexte)
        {
            Dictionary<string, HashSet<string>> colonnes = new Dictionary<string, HashSet<string>>();
            Contexte.SQLReader("SELECT c.table_name, c.column_name FROM information_schema.columns c JOIN information_schema.tables t ON t.table_name = c.table_name AND t.table_schema = c.table_schema"
                + " WHERE c.table_schema = current_schema() AND t.table_type = 'BASE TABLE'", delegate (RepGestionSQL.SQLReaderResult R)
            {
                string table = R.DataReader.GetString(0);
                HashSet<string> l;
                if (!colonnes.TryGetValue(table, out l)) colonnes[table] = l = new HashSet<string>();
                l.Add(R.DataReader.GetString(1));
            });
            foreach (KeyValuePair<string, HashSet<string>> t in colonnes)
            {
                if (!t.Value.Contains("quarantaine") || !t.Value.Contains("no_" + t.Key)) continue;
                foreach (string libelle in new[] { "libelle", "nom", "code" })
                    if (t.Value.Contains(libelle)) { _Tables[t.Key] = libelle; break; }
            }
        }

        /// <summary>Les lignes en quarantaine de toutes ces tables.</summary>
        public List<ICategorizableItem> GetQuarantaine(ContexteMetier Contexte)
        {
            List<ICategorizableItem> l = new List<ICategorizableItem>();
            foreach (KeyValuePair<string, string> t in _Tables)
                Contexte.SQLReader("SELECT no_" + t.Key + ", " + t.Value + " FROM " + t.Key + " WHERE quarantaine <> 0 ORDER BY 2",
                    R => l.Add(new CorbeilleItem(t.Key, Convert.ToString(R.DataReader.GetValue(0)), Convert.ToString(R.DataReader.GetValue(1)))));
            return l;
        }

        /// <summary>Les lignes sortent de quarantaine (une opération pour toutes).</summary>
        public void Restaure(ContexteMetier Contexte, List<ICategorizableItem> Items)
        {
            Instructions l = new Instructions();
            foreach (ICategorizableItem i in Items)
            {
                CorbeilleItem c = i as CorbeilleItem;
                if (c != null) l.Add(new InstructionQuarantaine(c.Table, c.No_Interne, TypeQuarantaine.NonEnQuarantaine));
            }
            if (l.Count > 0) Contexte.SendToReplicateur(l);
        }
    }
}
