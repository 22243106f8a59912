// Additions for 001 to the replacement of the product's Parametre library: the user's comfort settings (recent choices...), kept in a file of the user's profile.
using System;
using System.Collections.Generic;
using System.IO;
using System.Xml.Linq;

namespace Parametre
{
    public partial class CurrentUser
    {
        public static ConfortParams ConfortParams = new ConfortParams(Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.ApplicationData), "Rensaren", "confort.xml"));
    }

    /// <summary>Réglages de confort : valeurs rangées par section et nom, enregistrées à chaque changement.</summary>
    public partial class ConfortParams
    {
        public readonly string Fichier;
        private readonly Dictionary<string, string> _Valeurs = new Dictionary<string, string>();

        public ConfortParams(string Fichier)
        {
            this.Fichier = Fichier;
            if (Fichier != null && File.Exists(Fichier))
                foreach (XElement e in XDocument.Load(Fichier).Root.Elements("p"))
                    _Valeurs[(string)e.Attribute("k")] = e.Value;
        }

        public object GetParam(string Section, string Nom, object Defaut)
        {
            lock (_Valeurs)
            {
                string v;
                return _Valeurs.TryGetValue(Section + "/" + Nom, out v) ? v : Defaut;
            }
        }

        public void SetParam(string Section, string Nom, object Valeur)
        {
            lock (_Valeurs)
            {
                _Valeurs[Section + "/" + Nom] = Convert.ToString(Valeur);
                if (Fichier == null) return;
                XElement root = new XElement("confort");
                foreach (KeyValuePair<string, string> p in _Valeurs)
                    root.Add(new XElement("p", new XAttribute("k", p.Key), p.Value));
                Directory.CreateDirectory(Path.GetDirectoryName(Fichier));
                root.Save(Fichier);
            }
        }
    }
}
