// Addition for 009 to the replacement of the product's GestionBase library (not in this repository): a model with its colours, a size grid with its sizes, read from the database.
using System;
using System.Collections.Generic;
using System.Data;

namespace GestionBase
{
    public partial class ClassWrite
    {
        /// <summary>Les structures lues des tables.</summary>
        public static partial class StuctureTable { }

        public partial class SCritMod
        {
            public string No_Critmod = "";
            /// <summary>Le critère a des prix propres à chaque magasin (critmod.pm).</summary>
            public bool Pm;
            public string No_Interne { get { return No_Critmod; } }
        }

        public partial class SModele
        {
            public string No_Modele = "", No_Grille_Taille = "";
            public List<SCritMod> CritMods = new List<SCritMod>();

            /// <summary>Le modèle du critère No_Critmod et tous ses critères, lus sur la connexion de Reader.</summary>
            public static SModele CreateModeleOnCritmod(string No_Critmod, object Reader)
            {
                SModele m = new SModele();
                foreach (object[] r in Lire(Reader, "SELECT m.no_modele, m.no_grille_taille, c2.no_critmod, c2.pm FROM critmod AS c JOIN modele AS m ON m.no_modele = c.no_modele JOIN critmod AS c2 ON c2.no_modele = m.no_modele WHERE c.no_critmod = @p0 ORDER BY c2.no_critmod", No_Critmod))
                {
                    m.No_Modele = Convert.ToString(r[0]);
                    m.No_Grille_Taille = Convert.ToString(r[1]);
                    m.CritMods.Add(new SCritMod { No_Critmod = Convert.ToString(r[2]), Pm = Convert.ToBoolean(r[3]) });
                }
                return m;
            }
        }

        public partial class TLibTaille
        {
            public string No_LibTaille = "", Libelle = "";
            public int Ordre;
            public string No_Interne { get { return No_LibTaille; } }
        }

        public partial class TGrille_Taille
        {
            public string No_Grille_Taille = "";
            public List<TLibTaille> LibTailles = new List<TLibTaille>();

            /// <summary>La grille et ses tailles, dans leur ordre.</summary>
            public static TGrille_Taille CreateGrille_Taille(string No_Grille_Taille, object Reader)
            {
                TGrille_Taille g = new TGrille_Taille { No_Grille_Taille = No_Grille_Taille };
                foreach (object[] r in Lire(Reader, "SELECT no_libtaille, libelle, ordre FROM libtaille WHERE no_grille_taille = @p0 AND quarantaine = 0 ORDER BY ordre", No_Grille_Taille))
                    g.LibTailles.Add(new TLibTaille { No_LibTaille = Convert.ToString(r[0]), Libelle = Convert.ToString(r[1]), Ordre = Convert.ToInt32(r[2]) });
                return g;
            }
        }

        /// <summary>Les lignes de Sql, ses numéros @p0, @p1... donnés en Numeros (passés en paramètres, comme entiers).</summary>
        private static List<object[]> Lire(object Reader, string Sql, params string[] Numeros)
        {
            List<object[]> lignes = new List<object[]>();
            // Reader est le SQLDirectReader en cours : sa connexion (SQLConnection) est encore prise.
            IDbConnection cnx = (IDbConnection)Reader.GetType().GetProperty("SQLConnection").GetValue(Reader, null);
            using (IDbCommand cmd = cnx.CreateCommand())
            {
                cmd.CommandText = Sql;
                for (int i = 0; i < Numeros.Length; i++)
                {
                    IDbDataParameter p = cmd.CreateParameter();
                    p.ParameterName = "p" + i;
                    p.Value = string.IsNullOrEmpty(Numeros[i]) ? (object)System.DBNull.Value : long.Parse(Numeros[i]);
                    cmd.Parameters.Add(p);
                }
                using (IDataReader dr = cmd.ExecuteReader())
                    while (dr.Read())
                    {
                        object[] l = new object[dr.FieldCount];
                        dr.GetValues(l);
                        lignes.Add(l);
                    }
            }
            return lignes;
        }
    }
}

