// Plain stand-in for the label designs of the product's report engine VReport (not in this repository): a design is its sheet layout, kept as XML; no rendering.
using System;
using System.IO;
using System.Xml.Serialization;

namespace VReport.Etiquette
{
    /// <summary>Dessin d'une étiquette : nombre d'étiquettes par planche (colonnes × lignes) et taille en millimètres.</summary>
    [Serializable]
    public partial class Etiquette
    {
        public int Colonnes = 3;
        public int Lignes = 8;
        public double LargeurMM = 70;
        public double HauteurMM = 37;

        [XmlIgnore]
        public int ParPlanche { get { return Math.Max(1, Colonnes * Lignes); } }
    }

    /// <summary>Un format d'étiquettes (table etiquette) : son nom et ses dessins normal, de solde et de promotion.</summary>
    [Serializable]
    public partial class Etiquettes
    {
        public string Libelle = "";
        public Etiquette Normal = new Etiquette();
        public Etiquette Solde = new Etiquette();
        public Etiquette Solde2 = new Etiquette();

        /// <summary>Dessins lus de leur XML (etiquette.xml_def) ; un texte vide donne les dessins par défaut.</summary>
        public static Etiquettes FromXml(string Xml)
        {
            if (string.IsNullOrWhiteSpace(Xml)) return new Etiquettes();
            return (Etiquettes)new XmlSerializer(typeof(Etiquettes)).Deserialize(new StringReader(Xml));
        }
    }
}
