// Additions for 009 to the replacement of the product's Browse library (not in this repository): column formats.
namespace Browse
{
    public partial class BrowseColumnHeader
    {
        /// <summary>La colonne a son total en pied de liste.</summary>
        public bool AutoTotal;
    }

    public static partial class AutoFormat
    {
        /// <summary>Donne à la colonne le titre de son type (Alias : alias SQL de la table lue).</summary>
        public static void ForceFormat(Listes.BColumnHeader Colonne, FormatHeaderType Type, string Alias)
        {
            if (Colonne is BrowseColumnHeader b) { ForceFormat(b, Type, new[] { Alias }); return; }
            if (Type == FormatHeaderType.SocieteMagasinDepot) Colonne.Text = LoadResources.LoadPack.Translate("Magasins");
        }
    }
}

// BaseSetup, the product's settings screens (not in this repository): the quantity grids of a size grid.
namespace BaseSetup
{
    /// <summary>Choix d'une grille quantitative (grille_qte) d'une grille de tailles : OnSelect rend son numéro.</summary>
    public partial class ParamGestionQtes : Templates.ManagingParent
    {
        private readonly System.Windows.Forms.ListView _Liste = new System.Windows.Forms.ListView { Dock = System.Windows.Forms.DockStyle.Fill, View = System.Windows.Forms.View.Details, FullRowSelect = true };
        private string _NoGrilleTaille = "";

        public ParamGestionQtes()
        {
            Text = LoadResources.LoadPack.Translate("Grilles quantitatives");
            _Liste.Columns.Add(LoadResources.LoadPack.Translate("Libellé"), 300);
            Controls.Add(_Liste);
            Load += (s, e) => Charger();
            _Liste.DoubleClick += (s, e) =>
            {
                if (_Liste.SelectedItems.Count == 0) return;
                Selection(new Listes.BrowseEventDataArgs { ChampDeSelection = _Liste.SelectedItems[0].Tag });
                Close();
            };
        }

        /// <summary>Ne montre que les grilles de la grille de tailles donnée.</summary>
        public void Filtre(string No_Grille_Taille) { _NoGrilleTaille = No_Grille_Taille ?? ""; }

        private void Charger()
        {
            _Liste.Items.Clear();
            System.Data.IDbConnection cnx = LienSGBDM.SGBDM.ListeConnexions.GetConnection(new TemplateObjet.ProgressTraitment());
            try
            {
                using (System.Data.IDbCommand cmd = cnx.CreateCommand())
                {
                    cmd.CommandText = "SELECT no_grille_qte, libelle FROM grille_qte WHERE quarantaine = 0 AND no_grille_taille = @g ORDER BY libelle";
                    System.Data.IDbDataParameter g = cmd.CreateParameter();
                    g.ParameterName = "g";
                    g.Value = _NoGrilleTaille == "" ? (object)System.DBNull.Value : long.Parse(_NoGrilleTaille);
                    cmd.Parameters.Add(g);
                    using (System.Data.IDataReader dr = cmd.ExecuteReader())
                        while (dr.Read())
                            _Liste.Items.Add(new System.Windows.Forms.ListViewItem(System.Convert.ToString(dr.GetValue(1))) { Tag = System.Convert.ToString(dr.GetValue(0)) });
                }
            }
            finally { LienSGBDM.SGBDM.ListeConnexions.Delock(cnx); }
        }
    }
}
