// Replaces the product's InfosReaders library (not in this repository): the shops read from the database (table magasin).
using System;
using System.Collections.Generic;
using Filters;
using RepGestionSQL;
using TemplateObjet;

namespace InfosReaders
{
    /// <summary>Un magasin : son numéro et son libellé.</summary>
    public partial class InfosMagasin
    {
        public string No = "";
        public string Libelle = "";
        /// <summary>Le profil connecté peut émettre (transférer) depuis ce magasin, y recevoir.</summary>
        public bool Emetteur = true, Recepteur = true;

        /// <summary>Les magasins hors quarantaine que le filtre (et les filtres imposés au profil) laisse passer, avec leur monnaie.</summary>
        public static InfosMagasins CreateFromBase(ProgressTraitment Traitment, ISqlConnectionsPool Pool, FilterComponent Filtre)
        {
            string sql = "FROM magasin AS m";
            Filtre.FilterQuery(sql);
            string condition = Filtre.SQLFilter;
            InfosMagasins liste = new InfosMagasins();
            SQLDirectReader dr = new SQLDirectReader(Pool, "SELECT m.no_magasin, m.nom, m.no_monnaies, (SELECT mo.symbole FROM monnaies AS mo WHERE mo.no_monnaies = m.no_monnaies) " + sql + " WHERE m.quarantaine = 0" + (condition == "" ? "" : " AND " + condition) + " ORDER BY m.no_magasin");
            dr.DatasTraitment += delegate (SQLDirectReader Reader, SQLReaderResult Result)
            {
                while (Result.DataReader.Read())
                    liste.Add(new InfosMagasin { No = Convert.ToString(Result.DataReader.GetValue(0)), Libelle = Convert.ToString(Result.DataReader.GetValue(1)), Monnaie = new InfosMonnaie { NoMonnaie = Convert.ToString(Result.DataReader.GetValue(2)), Symbole = Convert.ToString(Result.DataReader.GetValue(3)) } });
            };
            dr.Execute(Traitment);
            return liste;
        }
    }

    /// <summary>Les magasins lus.</summary>
    public partial class InfosMagasins : List<InfosMagasin>
    {
        /// <summary>Le magasin No, ou un magasin vide s'il n'est pas dans la liste.</summary>
        public InfosMagasin GetByNoSafe(string No)
        {
            return Find(m => m.No == No) ?? new InfosMagasin { No = No ?? "" };
        }

        /// <summary>Le magasin No, null s'il n'est pas dans la liste.</summary>
        public InfosMagasin GetByNo(object No) { return Find(m => m.No == Convert.ToString(No)); }

        /// <summary>Les magasins de la liste dont le profil peut émettre.</summary>
        public static InfosMagasins CreateFromProfilEmetteurOnly(InfosMagasins Magasins)
        {
            InfosMagasins l = new InfosMagasins();
            l.AddRange(Magasins.FindAll(m => m.Emetteur));
            return l;
        }

        /// <summary>Les magasins de la liste où le profil peut recevoir.</summary>
        public static InfosMagasins CreateFromProfilRecepteurOnly(InfosMagasins Magasins)
        {
            InfosMagasins l = new InfosMagasins();
            l.AddRange(Magasins.FindAll(m => m.Recepteur));
            return l;
        }
    }
}
