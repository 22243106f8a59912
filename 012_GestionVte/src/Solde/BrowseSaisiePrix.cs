using System;
using System.Collections.Generic;
using System.Globalization;
using Listes;
using RepCommon;
using norteRo.Metier.Mouvement;

namespace GestionVte.Solde
{
    /// <summary>
    /// Saisie des prix d'un plan de soldes : une ligne par groupe d'articles (MetierSolde.SoldePrix) avec ses magasins, niveaux, tailles et
    /// prix de vente, puis pour chaque démarque son pourcentage et son prix soldé. Une case saisie écrit le pourcentage ou le prix dans le plan.
    /// </summary>
    internal class BrowseSaisiePrix : BrowseMem<MetierSolde.SoldePrix>
    {
        private const int _Magasin = 0, _PremierNiveau = 1, _Taille = 5, _Pv = 6, _PremiereDemarque = 7, _NbDemarques = 6;
        private int _NDemarque = _NbDemarques;
        private bool _SaisieP100 = true, _SaisiePv = true;
        private decimal[] _Copie;

        /// <summary>Unité de vente du modèle et nombre d'unités par taille vendue.</summary>
        public SystemeMetrique SystemeMetrique { get; set; }
        public int TailleConvert { get; set; } = 1;
        /// <summary>Colonne en saisie (-1 : aucune).</summary>
        public int ColSelect { get; set; } = -1;

        public BrowseSaisiePrix()
        {
            SaisieBox = true;
            List<BColumnHeader> c = new List<BColumnHeader> { new BColumnHeader("Magasins", 90) };
            for (int i = 1; i <= 4; i++) c.Add(new BColumnHeader("Niveau " + i, 70));
            c.Add(new BColumnHeader("Tailles", 80));
            c.Add(new BColumnHeader("PV", 60));
            for (int d = 1; d <= _NbDemarques; d++)
            {
                c.Add(new BColumnHeader(d + " : %", 50) { ColonneEdit = true });
                c.Add(new BColumnHeader(d + " : PVS", 60) { ColonneEdit = true });
            }
            Columns.AddRange(c.ToArray());
            AppelLigneParLigne += _Ligne;
            ValideChampSaisie += _Valide;
            EvColonneEdit += (s, e) => ColSelect = e.Colonne;
        }

        private static int _ColonneP(int Demarque) { return _PremiereDemarque + 2 * (Demarque - 1); }

        private string _Prix(decimal Prix, MetierSolde.SoldePrix Ligne) { return ProcedureFormatage.PPrix(null, null, Prix, Ligne.Symbole); }

        private void _Ligne(List<MetierSolde.SoldePrix> Liste, MetierSolde.SoldePrix L, BListViewItem Ligne)
        {
            Ligne.data[_Magasin].donnee = L.NomMagasin;
            Ligne.data[_PremierNiveau].donnee = L.Niveau1;
            Ligne.data[_PremierNiveau + 1].donnee = L.Niveau2;
            Ligne.data[_PremierNiveau + 2].donnee = L.Niveau3;
            Ligne.data[_PremierNiveau + 3].donnee = L.Niveau4;
            Ligne.data[_Taille].donnee = L.Taille;
            Ligne.data[_Pv].donnee = _Prix(L.Pv, L);
            for (int d = 1; d <= _NbDemarques; d++)
            {
                Ligne.data[_ColonneP(d)].donnee = (L.GetP(d) * 100).ToString("0.##", CultureInfo.CurrentCulture);
                Ligne.data[_ColonneP(d) + 1].donnee = _Prix(L.GetPv(d), L);
            }
            Ligne.data[Columns.Count].donnee = L;
        }

        /// <summary>Un pourcentage (sur 100) ou un prix saisi passe dans le plan ; une saisie qui n'est pas un nombre est refusée.</summary>
        private void _Valide(object sender, EventArgsEdit e)
        {
            decimal v;
            string t = Convert.ToString(e.ControlSaisie.Donnee).Replace(" ", "");
            if (e.Colonne < _PremiereDemarque || !decimal.TryParse(t, NumberStyles.Number, CultureInfo.CurrentCulture, out v)) { e.Valide = false; return; }
            MetierSolde.SoldePrix L = (MetierSolde.SoldePrix)GetChampDeReference(e.Ligne);
            int d = (e.Colonne - _PremiereDemarque) / 2 + 1;
            if ((e.Colonne - _PremiereDemarque) % 2 == 0) L.SetP(d, v / 100);
            else L.SetPv(d, v);
            _Ligne(Liste, L, Items[e.Ligne]);
        }

        /// <summary>Montre les colonnes des NDemarque premières démarques.</summary>
        public void Metier_EvChangedNDemarque(int NDemarque)
        {
            _NDemarque = Math.Max(1, Math.Min(_NbDemarques, NDemarque));
            _Colonnes();
        }

        /// <summary>Saisie des pourcentages (P100) et des prix soldés (Pv).</summary>
        public void SelectSaisie(bool P100, bool Pv)
        {
            _SaisieP100 = P100;
            _SaisiePv = Pv;
            _Colonnes();
        }

        private void _Colonnes()
        {
            for (int d = 1; d <= _NbDemarques; d++)
            {
                BColumnHeader p = Columns[_ColonneP(d)], pv = Columns[_ColonneP(d) + 1];
                p.ColonneEdit = _SaisieP100;
                pv.ColonneEdit = _SaisiePv;
                if (d <= _NDemarque) { p.Montrer(); pv.Montrer(); }
                else { p.Cacher(); pv.Cacher(); }
            }
        }

        public void MagasinHide() { Columns[_Magasin].Cacher(); }
        public void MagasinUnHide() { Columns[_Magasin].Montrer(); }
        public void NiveauHide() { for (int i = 0; i < 4; i++) Columns[_PremierNiveau + i].Cacher(); }
        public void NiveauUnHide() { for (int i = 0; i < 4; i++) Columns[_PremierNiveau + i].Montrer(); }

        private static decimal[] _Valeurs(MetierSolde.SoldePrix L)
        {
            decimal[] v = new decimal[2 * _NbDemarques];
            for (int d = 1; d <= _NbDemarques; d++) { v[2 * (d - 1)] = L.GetP(d); v[2 * (d - 1) + 1] = L.GetPv(d); }
            return v;
        }

        private void _Applique(MetierSolde.SoldePrix L, decimal[] v)
        {
            for (int d = 1; d <= _NDemarque; d++)
            {
                if (_SaisieP100) L.SetP(d, v[2 * (d - 1)]);
                if (_SaisiePv) L.SetPv(d, v[2 * (d - 1) + 1]);
            }
        }

        /// <summary>Retient les pourcentages et prix de la ligne choisie.</summary>
        public void Copier()
        {
            if (SelectValide()) _Copie = _Valeurs((MetierSolde.SoldePrix)ChampDeReference);
        }

        /// <summary>Donne les valeurs retenues aux lignes choisies.</summary>
        public void Coller()
        {
            if (_Copie == null) return;
            foreach (BListViewItem i in GetMultiSelect()) _Applique((MetierSolde.SoldePrix)GetChampDeReference(i), _Copie);
            GeneListeNonThread(Selected);
        }

        /// <summary>Donne les valeurs de la ligne choisie aux lignes qui la suivent (Suivantes), ou à toutes.</summary>
        public void IdentiqueLigne(bool Suivantes)
        {
            if (!SelectValide()) return;
            int s = Selected;
            decimal[] v = _Valeurs((MetierSolde.SoldePrix)ChampDeReference);
            for (int i = Suivantes ? s + 1 : 0; i < Items.Count; i++) _Applique((MetierSolde.SoldePrix)GetChampDeReference(i), v);
            GeneListeNonThread(s);
        }

        /// <summary>Remet à zéro les pourcentages et prix des lignes choisies.</summary>
        public void Supp()
        {
            foreach (BListViewItem i in GetMultiSelect()) _Applique((MetierSolde.SoldePrix)GetChampDeReference(i), new decimal[2 * _NbDemarques]);
            GeneListeNonThread(Selected);
        }
    }
}
