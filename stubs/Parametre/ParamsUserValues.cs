// Replaces the product's Parametre library (not in this repository): the signed-in user's settings as values by name, and the user's comfort settings file.
using System;
using System.IO;
using TemplateObjet.ParamsControl;

namespace Parametre
{
    /// <summary>Paramètres de l'utilisateur : valeurs par nom (ParamsValues) et réglages d'affichage.</summary>
    public partial class ParamsUser : ParamsValues
    {
        /// <summary>Mode brouillon (service isolé ou en mode école) : ce qui est saisi sera annulé.</summary>
        public bool Drafting;
    }

    public partial class ParamsComportement
    {
        /// <summary>Durée d'affichage des alertes, en secondes.</summary>
        public int AlertDurationSec = 10;
        /// <summary>Minutes d'inactivité avant la déconnexion (0 : jamais).</summary>
        public int IdleMaxTime;
    }

    public partial class ConfortParams
    {
        /// <summary>Enregistre les réglages dans leur fichier.</summary>
        public void SauveXml()
        {
            lock (_Valeurs)
            {
                if (Fichier == null) return;
                System.Xml.Linq.XElement root = new System.Xml.Linq.XElement("confort");
                foreach (System.Collections.Generic.KeyValuePair<string, string> p in _Valeurs)
                    root.Add(new System.Xml.Linq.XElement("p", new System.Xml.Linq.XAttribute("k", p.Key), p.Value));
                Directory.CreateDirectory(Path.GetDirectoryName(Fichier));
                root.Save(Fichier);
            }
        }
    }

    /// <summary>Réglages de confort d'un utilisateur nommé, dans le dossier ./Local du poste.</summary>
    public partial class UtilisateurParam : ConfortParams
    {
        public UtilisateurParam(string Nom) : base(Path.Combine("Local", Nom + ".xml")) { }

        /// <summary>Relit les réglages ; un fichier illisible est remplacé par des réglages vides si Ecraser.</summary>
        public static UtilisateurParam OverwriteIfError(string Nom, bool Ecraser)
        {
            try { return new UtilisateurParam(Nom); }
            catch
            {
                if (!Ecraser) throw;
                File.Delete(Path.Combine("Local", Nom + ".xml"));
                return new UtilisateurParam(Nom);
            }
        }
    }
}

namespace Parametre
{
    public partial class Params
    {
        /// <summary>Paramètres déclarés par les plug-ins (SetParamsList).</summary>
        public static ParamsSet Set = new ParamsSet();

        /// <summary>Thème appliqué : les fenêtres ouvertes relisent les réglages d'affichage.</summary>
        public static void AppliquerTheme()
        {
            foreach (System.Windows.Forms.Form f in System.Windows.Forms.Application.OpenForms)
                f.Invalidate(true);
        }
    }
}
