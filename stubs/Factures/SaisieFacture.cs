// Replaces the product's invoice-entry library (Factures; not in this repository): the windows that invoice transfers (professional) or members' sales through norteRo's MetierFacture, and show an invoice already made.
using System;
using System.Collections.Generic;
using System.Windows.Forms;
using DesignProgress;
using LienSGBDM;
using LoadResources;
using norteRo.Metier.Mouvement;

namespace Factures.Facturation
{
    /// <summary>
    /// Saisie d'une facture : LoadData d'un numéro montre cette facture ; LoadData("") après SetBrowseContext
    /// (arguments de facturation) montre ce qui sera facturé, et Valider fait les factures (délai de paiement saisi).
    /// </summary>
    public abstract partial class SaisieFacture : TemplateRecord.RecordObjectControl
    {
        protected readonly Label vInfos = new Label { Dock = DockStyle.Fill, AutoSize = false };
        protected readonly NumericUpDown vDelai = new NumericUpDown { Dock = DockStyle.Bottom, Maximum = 365, Value = 30 };
        /// <summary>Numéros des factures faites à la validation.</summary>
        public readonly List<string> Factures = new List<string>();

        protected SaisieFacture()
        {
            Size = new System.Drawing.Size(420, 180);
            Controls.Add(vInfos);
            Controls.Add(vDelai);
            Controls.Add(new Label { Dock = DockStyle.Bottom, Text = LoadPack.Translate("Délai de paiement (jours)") });
        }

        protected override string GetSQLTableName() { return "facture"; }

        /// <summary>Une facture existante : sa lecture ; une facture à faire : rien à lire.</summary>
        public override void LoadData(object Reference, bool Clone = false, string NamePluginsAddons = "")
        {
            base.LoadData(string.IsNullOrEmpty(Convert.ToString(Reference)) ? null : Reference, Clone, NamePluginsAddons);
        }

        protected override object LoadingData(Traitment ReadingTraitment)
        {
            return MetierFacture.LoadFromNoFacture(new ContexteFrontEnd(ReadingTraitment), Convert.ToString(_Reference));
        }

        protected override void DataLoaded(object LoadedData)
        {
            MetierFacture f = (MetierFacture)LoadedData;
            vInfos.Text = LoadPack.StringFormat("Facture {0}", f.GetFactureNumero());
            vDelai.Enabled = false;
        }

        protected override string GetTitleOnCreate() { return LoadPack.Translate("Facturation"); }
        protected override string GetTitleOnUpdate() { return LoadPack.Translate("Facture"); }
        protected override object GetWritingData() { return (int)vDelai.Value; }

        /// <summary>Une facture déjà faite n'est pas réécrite.</summary>
        protected override void WritingData(Traitment WritingTraitment, object Data)
        {
            if (_Reference != null) return;
            Factures.Clear();
            Factures.AddRange(Facturer(new ContexteFrontEnd(WritingTraitment), (int)Data));
            if (Factures.Count > 0) _Reference = Factures[0];
        }

        protected abstract List<string> Facturer(ContexteFrontEnd Contexte, int Delai);
    }

    /// <summary>Facturation de transferts (MetierFacture.SaisieFactureArgsTra).</summary>
    public partial class SaisieFacturePro : SaisieFacture
    {
        private MetierFacture.SaisieFactureArgsTra _Args;

        public override void SetBrowseContext(object Data)
        {
            base.SetBrowseContext(Data);
            _Args = Data as MetierFacture.SaisieFactureArgsTra;
            if (_Args != null) vInfos.Text = LoadPack.StringFormat("Mouvements à facturer : {0}", string.Join(", ", _Args.Nos));
        }

        protected override List<string> Facturer(ContexteFrontEnd Contexte, int Delai)
        {
            if (_Args == null) return new List<string>();
            return MetierFacture.GenerateFacturesTra(Contexte, Delai, new[] { _Args }, _Args.ModeTra);
        }
    }

    /// <summary>Facturation des ventes d'un membre (MetierFacture.SaisieFactureArgsDet).</summary>
    public partial class SaisieFactureMembre : SaisieFacture
    {
        private MetierFacture.SaisieFactureArgsDet _Args;

        public override void SetBrowseContext(object Data)
        {
            base.SetBrowseContext(Data);
            _Args = Data as MetierFacture.SaisieFactureArgsDet;
            if (_Args != null) vInfos.Text = LoadPack.StringFormat("Lignes à facturer : {0}", string.Join(", ", _Args.Nos));
        }

        /// <summary>Le membre (NoRecept) facturé depuis la société ou le magasin émetteur (NoEmet) selon le mode.</summary>
        protected override List<string> Facturer(ContexteFrontEnd Contexte, int Delai)
        {
            if (_Args == null) return new List<string>();
            List<long> nos = new List<long>();
            foreach (string n in _Args.Nos) nos.Add(Convert.ToInt64(n));
            if (_Args.ModeMembre == MetierFacture.ModeFacturationMembre.Point_Vente || _Args.ModeMembre == MetierFacture.ModeFacturationMembre.Societe)
            {
                // Les lignes de vente de la fiche (onglet Ventes) ; les autres modes facturent des mouvements (transferts).
                MetierFacture f = new MetierFacture();
                f.SetFactureNoMembre(Contexte, _Args.NoRecept);
                if (_Args.ModeMembre == MetierFacture.ModeFacturationMembre.Point_Vente) f.SetFactureNoMagasinE(_Args.NoEmet);
                else f.SetFactureNoSocieteE(_Args.NoEmet);
                bool lignes = false;
                foreach (long no in nos) if (f.AddLigVte(Contexte, no) != null) lignes = true;
                if (!lignes) return new List<string>();
                f.SetFactureDateExigibilite(DateTime.Now.AddDays(Delai));
                f.Sauvegarde(Contexte, true);
                return new List<string> { f.GetFactureNumero() };
            }
            Dictionary<Tuple<long, long>, List<long>> mvts = new Dictionary<Tuple<long, long>, List<long>> { { Tuple.Create(_Args.NoRecept, _Args.NoEmet), nos } };
            MetierFacture.ModeFacturationTra mode = _Args.ModeMembre == MetierFacture.ModeFacturationMembre.MembreTerminal
                ? MetierFacture.ModeFacturationTra.Societe : MetierFacture.ModeFacturationTra.Magasin;
            return MetierFacture.GenerateFacturesMembre(Contexte, Delai, mvts, mode);
        }
    }
}
