// Additions for 003 to the plain stand-in for the product's EditionsSpec report library (not in this repository): the photo reports (contact sheet, barcode referencer, analytic card), built from the database without rendering.
using System;
using System.Collections.Generic;
using System.Globalization;
using RepGestionBase;
using RepGestionSQL;

namespace EditionsSpec.EditionsPhotos
{
    /// <summary>Nombre de modèles par page et leur disposition.</summary>
    public enum EditionsPhotosPresentations { FrontMulti1, FrontMulti2V, FrontMulti4 }
    /// <summary>Regroupement des lignes de l'état : par modèle, par critère, ou selon les photos.</summary>
    public enum EditionsPhotosRegroupement { Auto, Modeles, Criteres }

    /// <summary>
    /// État photo : les modèles-critères que le filtre retient (code, libellés, séquence de photos, prix d'achat, de
    /// vente de la tarification, soldé du plan choisi), lus à la construction ; le rendu n'est pas fait.
    /// </summary>
    public abstract partial class EditionPhotos : VReport.VReport
    {
        public readonly ContexteMetier Contexte;
        public Filters.FilterComponent Filter;
        public bool OptionPA, OptionPV, OptionPVSolde;
        public EditionsPhotosPresentations OptionPresentation;
        public EditionsPhotosRegroupement OptionRegroupement = EditionsPhotosRegroupement.Modeles;
        public RepCommon.Tarification Tarification = RepCommon.Tarification.Standard;
        /// <summary>Plan de soldes (numéro), sa démarque (1 à 6) et la date des prix soldés.</summary>
        public string SpecificPromoNo = "";
        public int SpecificPromoDemarque = 1;
        public DateTime SpecificPromoDate = DateTime.Now;
        /// <summary>Lignes construites : code, libellé du modèle, du critère, séquence de photos, PA, PV, PV soldé.</summary>
        public readonly List<object[]> Lignes = new List<object[]>();

        protected EditionPhotos(ContexteMetier Contexte) { this.Contexte = Contexte; }

        /// <summary>Requête des articles sur laquelle portent les filtres de l'état.</summary>
        public static string GetQueryForFilter()
        {
            return "SELECT cm.no_critmod FROM critmod cm JOIN modele mod ON mod.no_modele = cm.no_modele JOIN article a ON a.no_critmod = cm.no_critmod";
        }

        /// <summary>Nombre de modèles d'une page selon la présentation.</summary>
        public int ParPage { get { return OptionPresentation == EditionsPhotosPresentations.FrontMulti4 ? 4 : OptionPresentation == EditionsPhotosPresentations.FrontMulti2V ? 2 : 1; } }

        public override object Build(object Pool, object Traitment, CultureInfo Culture)
        {
            Lignes.Clear();
            string pv = "a.pv" + (char)('a' + Math.Max(0, (int)Tarification));
            string solde = "NULL";
            object[] valeurs = new object[0];
            long plan;
            if (OptionPVSolde && long.TryParse(SpecificPromoNo, out plan))
            {
                valeurs = new object[] { plan };
                solde = "(SELECT MIN(sp.pvs" + Math.Min(6, Math.Max(1, SpecificPromoDemarque)) + ") FROM soldeprix sp JOIN soldemagasin sm ON sm.no_soldemagasin = sp.no_soldemagasin"
                    + " WHERE sm.no_soldeentete = @p0 AND sp.no_article = ANY(array_agg(a.no_article)))";
            }
            bool criteres = OptionRegroupement != EditionsPhotosRegroupement.Modeles;
            string where = Filter == null ? "" : Filter.SQLFilter;
            string q = "SELECT mod.code_modele, mod.libelle, " + (criteres ? "cm.libelle" : "MIN(cm.libelle)") + ", MIN(cm.no_sequencephoto), MIN(a.pa), MIN(" + pv + "), " + solde
                + " FROM critmod cm JOIN modele mod ON mod.no_modele = cm.no_modele JOIN article a ON a.no_critmod = cm.no_critmod"
                + " WHERE cm.quarantaine = 0" + (where == "" ? "" : " AND " + where)
                + " GROUP BY mod.no_modele, mod.code_modele, mod.libelle" + (criteres ? ", cm.no_critmod, cm.libelle" : "") + " ORDER BY mod.code_modele";
            Contexte.SQLReaderParam(q, valeurs, delegate (SQLReaderResult R)
            {
                object[] l = new object[7];
                R.DataReader.GetValues(l);
                for (int i = 0; i < l.Length; i++) if (l[i] is DBNull) l[i] = null;
                if (!OptionPA) l[4] = null;
                if (!OptionPV) l[5] = null;
                Lignes.Add(l);
            });
            return base.Build(Pool, Traitment, Culture);
        }
    }

    /// <summary>Planche contact : les photos des modèles, ParPage par page, en NbPointsParPixel (0 : pleine qualité).</summary>
    public partial class PlancheContact : EditionPhotos
    {
        public int NbPointsParPixel;
        public PlancheContact(ContexteMetier Contexte) : base(Contexte) { }
    }

    /// <summary>Référencier : les modèles avec leurs codes-barres.</summary>
    public partial class ReferencierCB : EditionPhotos
    {
        public ReferencierCB(ContexteMetier Contexte) : base(Contexte) { }
    }

    /// <summary>Fiche analytique : une fiche par modèle (ou critère), sa photo et ses prix.</summary>
    public partial class FicheAnalytique : EditionPhotos
    {
        public FicheAnalytique(ContexteMetier Contexte) : base(Contexte) { }
    }
}
