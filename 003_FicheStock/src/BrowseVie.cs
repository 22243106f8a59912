/*
 * Lists the history of the chosen model-criteria as the rows of a derived table v. v joins
 * store-movement lines, which carry their summed detail quantities, a date and a translated
 * movement label, with single sale details, and each row is joined to its shop's name. The
 * constructor only declares columns and ordering. Load rebuilds the SQL text and its values and
 * then generates the list, so no rows appear until Load is called.
 */
using System;
using Browse;
using LoadResources;

namespace FicheStock
{
    /// <summary>
    /// Vie du produit : les mouvements magasin (réceptions, transferts, ajustements...) et les ventes des modèles-critères
    /// choisis, par date, avec le magasin, le genre du mouvement et la quantité ; Load les relit.
    /// </summary>
    public partial class BrowseVie : Browse.Browse
    {
        /// <summary>
        /// The columns name fields of v and ma, which exist only once Load has set SqlAddTable.
        /// </summary>
        public BrowseVie()
        {
            Columns.Add(new BrowseColumnHeader { Text = LoadPack.Translate("Date"), ChampSQL = "v.date", Width = 120 });
            Columns.Add(new BrowseColumnHeader { Text = LoadPack.Translate("Mouvement"), ChampSQL = "v.genre", Width = 180 });
            Columns.Add(new BrowseColumnHeader { Text = LoadPack.Translate("Magasin"), ChampSQL = "ma.nom", Width = 140 });
            Columns.Add(new BrowseColumnHeader { Text = LoadPack.Translate("Qté"), ChampSQL = "v.qte", Width = 60 });
            SqlChampDeReference = "v.no";
            SqlAddOrder = "v.date DESC";
            ActiveLecture = false;
        }

        /// <summary>Relit la vie des modèles-critères NoCritmods (liste SQL de numéros), d'un magasin (0 : tous).</summary>
        public void Load(string NoCritmods, long No_Magasin)
        {
            // La liste SQL vient telle quelle de VieDuProduit (GenerationIN) : elle reste dans le texte.
            string critmods = string.IsNullOrEmpty(NoCritmods) ? "NULL" : NoCritmods;
            // Values from a previous Load are cleared first, because every SqlAddValeur call below
            // adds another value to the query.
            SqlValeurs.Clear();
            string genre = "CASE mm.typeent";
            // Each of these six movement types becomes one WHEN branch: its integer value maps to
            // the translated description of that type. Any other typeent falls to the ELSE label
            // "Mouvement".
            foreach (norteRo.Metier.Mouvement.MetierMvt.TypeRealMvt t in new[] { norteRo.Metier.Mouvement.MetierMvt.TypeRealMvt.ReceptionFournisseur,
                norteRo.Metier.Mouvement.MetierMvt.TypeRealMvt.AjustementStock, norteRo.Metier.Mouvement.MetierMvt.TypeRealMvt.CommandeInterne,
                norteRo.Metier.Mouvement.MetierMvt.TypeRealMvt.EmissionStock, norteRo.Metier.Mouvement.MetierMvt.TypeRealMvt.ReceptionStock,
                norteRo.Metier.Mouvement.MetierMvt.TypeRealMvt.VenteClient })
                genre += " WHEN " + SqlAddValeur((int)t) + " THEN " + SqlAddValeur(LoadPack.Translate(EnumDescription(t)));
            genre += " ELSE " + SqlAddValeur(LoadPack.Translate("Mouvement")) + " END";
            // In the movement branch, detail quantities are summed per movement line, and the date
            // falls back to t_dateoriginale when datevaleur is null. Quarantined rows and
            // cancelled sale lines are left out of both branches.
            SqlAddTable = "(SELECT l.no_mvtlig AS no, COALESCE(mm.datevaleur, mm.t_dateoriginale) AS date, " + genre + " AS genre, mm.no_magasin, SUM(d.qt_mvt) AS qte"
                + " FROM mvtmagasin mm JOIN mvtlig l ON l.no_mvtmagasin = mm.no_mvtmagasin JOIN mvtdet d ON d.no_mvtlig = l.no_mvtlig"
                + " WHERE mm.quarantaine = 0 AND l.no_critmod IN (" + critmods + ") GROUP BY l.no_mvtlig, mm.datevaleur, mm.t_dateoriginale, mm.typeent, mm.no_magasin"
                + " UNION ALL SELECT dv.no_detvte, ev.date_vte, " + SqlAddValeur(LoadPack.Translate("Vente")) + ", ev.no_magasin, dv.qt_vte"
                + " FROM detvte dv JOIN ligvte lv ON lv.no_ligvte = dv.no_ligvte JOIN entvte ev ON ev.no_entvte = lv.no_entvte JOIN article a ON a.no_article = dv.no_article"
                + " WHERE dv.quarantaine = 0 AND lv.annulation = false AND a.no_critmod IN (" + critmods + ")) v LEFT JOIN magasin ma ON ma.no_magasin = v.no_magasin";
            // A shop number of 0 adds no filter, so every shop is listed.
            SqlAddWhere = No_Magasin == 0 ? "" : "v.no_magasin = " + SqlAddValeur(No_Magasin);
            GeneListe();
        }

        /// <summary>
        /// Returns the DescriptionAttribute text of the enum field named by the value, or else the
        /// value's name. f is null when no field has that name, for example for a number outside
        /// the enum.
        /// </summary>
        private static string EnumDescription(Enum Valeur)
        {
            System.Reflection.FieldInfo f = Valeur.GetType().GetField(Valeur.ToString());
            object[] a = f == null ? new object[0] : f.GetCustomAttributes(typeof(System.ComponentModel.DescriptionAttribute), false);
            return a.Length > 0 ? ((System.ComponentModel.DescriptionAttribute)a[0]).Description : Valeur.ToString();
        }
    }
}
