// Replaces the product's piu_iCatalog library (not in this repository): a carrier's shipping-cost grid for one country
// (si_det_fports): tiers of order amount, weight or quantity, and the cost from each tier up.
using System;
using System.Collections;
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;
using RepGestionBase.Replication;
using RepGestionSQL;
using TemplateObjet;

namespace piu_iCatalog.GestionFP
{
    /// <summary>Ce que les paliers d'une grille mesurent.</summary>
    public enum TypePalier { [Description("Montant de la commande")] Montant = 0, [Description("Poids (grammes)")] Poids = 1, [Description("Nombre d'articles")] Quantite = 2 }

    /// <summary>Grille des frais de port d'un transporteur pour un pays.</summary>
    public partial class FraisDePort : IEnumerable<FraisDePort.Palier>
    {
        /// <summary>A partir de MontantPalier (inclus), le port vaut Valeur. Zombie : palier retiré, effacé à l'enregistrement.</summary>
        public partial class Palier
        {
            public int MontantPalier;
            public decimal Valeur;
            public bool Zombie;
        }

        public string NoTransporteur = "", NoPays = "";
        public TypePalier MethodeGestionPanier = TypePalier.Montant;
        private readonly List<Palier> _Paliers = new List<Palier>();

        public IEnumerator<Palier> GetEnumerator() { return _Paliers.OrderBy(p => p.MontantPalier).GetEnumerator(); }
        IEnumerator IEnumerable.GetEnumerator() { return GetEnumerator(); }

        public static FraisDePort CreateNew(string NoTransporteur, string NoPays) { return new FraisDePort { NoTransporteur = NoTransporteur ?? "", NoPays = NoPays }; }

        /// <summary>Les grilles du transporteur, une par pays.</summary>
        public static List<FraisDePort> LoadFromBase(ProgressTraitment Traitment, ISqlConnectionsPool Pool, string NoTransporteur)
        {
            Dictionary<string, FraisDePort> Grilles = new Dictionary<string, FraisDePort>();
            SqlParametres.Lire(Pool, Traitment, "SELECT no_pays, type_palier, palier, valeur FROM si_det_fports WHERE no_si_transporteur = @p0 AND quarantaine = 0 ORDER BY no_pays, palier",
                R =>
                {
                    string Pays = SqlParametres.Texte(R, 0);
                    FraisDePort G;
                    if (!Grilles.TryGetValue(Pays, out G))
                        Grilles.Add(Pays, G = new FraisDePort { NoTransporteur = NoTransporteur, NoPays = Pays, MethodeGestionPanier = (TypePalier)Convert.ToInt32(R.GetValue(1)) });
                    G._Paliers.Add(new Palier { MontantPalier = Convert.ToInt32(R.GetValue(2)), Valeur = Convert.ToDecimal(R.GetValue(3)) });
                }, SqlParametres.No(NoTransporteur));
            return Grilles.Values.ToList();
        }

        private Palier _Get(int Montant) { return _Paliers.Find(p => p.MontantPalier == Montant && !p.Zombie); }

        public bool IsPalierExists(int Montant) { return _Get(Montant) != null; }

        /// <summary>Fixe le port du palier (le crée s'il manque).</summary>
        public void ConfigurationPalier(int Montant, decimal Valeur)
        {
            Palier P = _Get(Montant);
            if (P == null) _Paliers.Add(P = new Palier { MontantPalier = Montant });
            P.Valeur = Valeur;
        }

        public void ChangePalier(int Ancien, int Nouveau)
        {
            Palier P = _Get(Ancien);
            if (P != null && !IsPalierExists(Nouveau)) P.MontantPalier = Nouveau;
        }

        public void DropPalier(int Montant)
        {
            Palier P = _Get(Montant);
            if (P != null) P.Zombie = true;
        }

        /// <summary>Les paliers et la méthode d'une autre grille remplacent ceux-ci.</summary>
        public void ReplaceWithGrid(FraisDePort Autre)
        {
            foreach (Palier P in _Paliers) P.Zombie = true;
            foreach (Palier P in Autre._Paliers.Where(p => !p.Zombie)) _Paliers.Add(new Palier { MontantPalier = P.MontantPalier, Valeur = P.Valeur });
            MethodeGestionPanier = Autre.MethodeGestionPanier;
        }

        /// <summary>Port pour cette mesure (montant, poids ou quantité) : celui du plus haut palier atteint, 0 sous le premier.</summary>
        public decimal Calcul(decimal Mesure)
        {
            Palier P = _Paliers.Where(p => !p.Zombie && p.MontantPalier <= Mesure).OrderByDescending(p => p.MontantPalier).FirstOrDefault();
            return P == null ? 0 : P.Valeur;
        }

        /// <summary>Enregistrement de la grille : ses lignes sont effacées puis écrites à nouveau (paliers retirés exclus).</summary>
        public Instruction GetInstructionSave()
        {
            Field[] Cle = { new Field("no_si_transporteur", NoTransporteur), new Field("no_pays", NoPays) };
            InstructionDeleteMasse Del = new InstructionDeleteMasse("si_det_fports", new List<string>(), "no_si_transporteur = {1} AND no_pays = {2}", Cle);
            foreach (Palier P in _Paliers.Where(p => !p.Zombie))
                Del.Instructions.Add(new InsInsertMagic("si_det_fports", new MagicField("no_si_det_fports"), Cle[0], Cle[1],
                    new Field("type_palier", (int)MethodeGestionPanier), new Field("palier", P.MontantPalier), new Field("valeur", P.Valeur)));
            return Del;
        }
    }
}
