// Replaces the product's LienSGBDM library (not in this repository): the shops known to the client, the database's address and versions as the client sees them.
using System;
using System.Data;
using System.IO;
using NetworkLayer.Utilitaires;

namespace LienSGBDM
{
    public static partial class SGBDM
    {
        /// <summary>Magasins lus à la connexion (liste vide avant).</summary>
        public static InfosReaders.InfosMagasins Magasins = new InfosReaders.InfosMagasins();
    }

    public partial class ListeConnexions
    {
        /// <summary>Adresse de la base (null : celle du service, inconnue du poste).</summary>
        public VNWURL DbURL;

        /// <summary>Version de PostgreSQL voulue par le produit (même version majeure et plus récente : une mise à jour est proposée).</summary>
        public Version Version_A_Avoir { get { return new Version(15, 0); } }

        /// <summary>Version du serveur PostgreSQL du service (SHOW server_version).</summary>
        public Version Version_Actuelle
        {
            get
            {
                DataTable t = new DataTable();
                t.ReadXml(new StringReader(Replicateur.Query(new TemplateObjet.ProgressTraitment(), "sql", "SHOW server_version")));
                return new Version(t.Rows[0][0].ToString().Split(' ')[0]);
            }
        }
    }
}
