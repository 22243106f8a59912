// Replaces the product's piu_iCatalog library (not in this repository): what each web site publishes of a model's criterion (si_critmod),
// added by 007's Critmod tab to the model's business object.
using System;
using System.Collections.Generic;
using ralrifen_iCatalog.PluginMetier.PluginTable;
using RepGestionBase.Replication;
using RepMetier;

namespace piu_iCatalog
{
    /// <summary>
    /// Textes publiés sur un site d'un critère (si_critmod) : le plug-in s'attache au modèle et suit le critère que SetData lui donne
    /// (son numéro magique) ; les lignes des sites de chaque critère sont lues à sa première demande.
    /// </summary>
    public partial class PMSiCritMod : PMSiTable
    {
        private readonly Dictionary<uint, TClassTables> _Criteres = new Dictionary<uint, TClassTables>();

        public PMSiCritMod() : base("modele") { }

        /// <summary>Le critère suivi a changé.</summary>
        public event EventHandler EvSetData;
        /// <summary>Numéro magique du critère suivi (null : aucun).</summary>
        public MagicNumber MagicCritMod { get; private set; }

        /// <summary>« Nouveau jusqu'au » d'un produit tout juste publié : dans un mois.</summary>
        public static DateTime DefaultNewUntil() { return DateTime.Today.AddMonths(1); }

        public override void SetData(object Data)
        {
            base.SetData(Data);
            MagicCritMod = Data as MagicNumber;
            _Sites = null;
            if (MagicCritMod != null && _Parent != null)
            {
                TClassTable critere = _Parent.GetTables("critmod")[MagicCritMod];
                if (!_Criteres.TryGetValue(MagicCritMod.Magic, out _Sites))
                {
                    _Criteres[MagicCritMod.Magic] = _Sites = new TClassTables(critere, new TRefTable("si_critmod"));
                    if (!critere.IsCreation && _Contexte != null) _Sites.Read(_Contexte);
                }
            }
            if (EvSetData != null) EvSetData(this, EventArgs.Empty);
        }

        protected override TPluginTable PluginTable { get { return _Aucune; } }
        private static readonly AucuneTable _Aucune = new AucuneTable();
        /// <summary>Le modèle n'a pas de ligne de site à lui : celles des critères viennent de SetData.</summary>
        private partial class AucuneTable : TPluginTable { public override void EvConstruction(object sender, TRefTable.EventArgsConstruction e) { } }

        public MagicNumber AddSiCritMod(long NoSite) { return _Ajoute(NoSite); }
        public bool GetSiCritModPublished(MagicNumber Magic) { return _Entier(Magic, "published") == 1; }
        public void SetSiCritModPublished(MagicNumber Magic, bool Valeur) { _Ecrit(Magic, "published", Valeur ? 1 : 0); if (Valeur && _Lit(Magic, "date_first_publish") == null) _Ecrit(Magic, "date_first_publish", DateTime.Today); }
        public bool GetSiCritModIsAlswaysStock(MagicNumber Magic) { return _Entier(Magic, "is_always_stock") == 1; }
        public void SetSiCritModIsAlswaysStock(MagicNumber Magic, bool Valeur) { _Ecrit(Magic, "is_always_stock", Valeur ? 1 : 0); }
        public string GetSiCritModLibelle(MagicNumber Magic) { return _Texte(Magic, "libelle"); }
        public void SetSiCritModLibelle(MagicNumber Magic, string Valeur) { _Ecrit(Magic, "libelle", Valeur); }
        public string[] GetSiCritModDescription(MagicNumber Magic) { return _Lignes(Magic, "description"); }
        public void SetSiCritModDescription(MagicNumber Magic, string Valeur) { _Ecrit(Magic, "description", Valeur); }
        public string GetSiCritModSummary(MagicNumber Magic) { return _Texte(Magic, "summary"); }
        public void SetSiCritModSummary(MagicNumber Magic, string Valeur) { _Ecrit(Magic, "summary", Valeur); }
        public DateTime GetSiCritModNewUntil(MagicNumber Magic) { return _Date(Magic, "new_until"); }
        public void SetSiCritModNewUntil(MagicNumber Magic, DateTime Valeur) { _Ecrit(Magic, "new_until", Valeur.Date); }
    }
}
