// Replaces the product's TemplateObjet library (not in this repository): user comfort settings, dates and numbers read from text (added for 016_Listes).
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;

namespace TemplateObjet
{
    /// <summary>Un contrôle qui applique les réglages d'un utilisateur.</summary>
    public partial interface IUpdateIU
    {
        void UpdateIU(UserConfort UserConfort);
    }

    /// <summary>Réglages de confort d'un utilisateur (mise en page des listes...), clé = valeur, gardés dans un fichier.</summary>
    public partial class UserConfort
    {
        private readonly Dictionary<string, string> _Params = new Dictionary<string, string>();
        public readonly string Fichier;

        public UserConfort(string fichier = null)
        {
            Fichier = fichier;
            if (Fichier != null && File.Exists(Fichier))
            {
                foreach (string ligne in File.ReadAllLines(Fichier))
                {
                    int i = ligne.IndexOf('=');
                    if (i > 0)
                        _Params[Uri.UnescapeDataString(ligne.Substring(0, i))] = Uri.UnescapeDataString(ligne.Substring(i + 1));
                }
            }
        }

        public object LoadParam(string Nom, object Defaut)
        {
            string v;
            if (!_Params.TryGetValue(Nom, out v))
                return Defaut;
            return Defaut == null ? v : Convert.ChangeType(v, Defaut.GetType(), CultureInfo.InvariantCulture);
        }

        public void SauvParam(string Nom, object Valeur)
        {
            _Params[Nom] = Convert.ToString(Valeur, CultureInfo.InvariantCulture);
            if (Fichier != null)
            {
                List<string> lignes = new List<string>();
                foreach (KeyValuePair<string, string> p in _Params)
                    lignes.Add(Uri.EscapeDataString(p.Key) + "=" + Uri.EscapeDataString(p.Value));
                File.WriteAllLines(Fichier, lignes);
            }
        }
    }
}

namespace TemplateObjet.ParamsControl
{
    /// <summary>Les réglages qu'une procédure de formatage peut lire.</summary>
    public partial interface IParamsValues
    {
    }
}

namespace TemplateObjet.API
{
    public partial class FormatDate
    {
        /// <summary>Date lue d'un texte (culture courante) ; DateTime.MinValue si le texte n'en est pas une.</summary>
        public static DateTime GetDate(string Texte)
        {
            DateTime d;
            return DateTime.TryParse(Texte, out d) ? d.Date : DateTime.MinValue;
        }

        /// <summary>Heure lue d'un texte ("hh:mm[:ss]" ou date et heure) ; DateTime.MinValue sinon.</summary>
        public static DateTime GetTime(string Texte)
        {
            DateTime d;
            TimeSpan t;
            if (TimeSpan.TryParse(Texte, out t))
                return DateTime.MinValue + t;
            return DateTime.TryParse(Texte, out d) ? DateTime.MinValue + d.TimeOfDay : DateTime.MinValue;
        }
    }

    public partial class FormatString
    {
        public static bool IsNumeric(string Texte)
        {
            double d;
            return Texte != null && double.TryParse(Texte.Trim(), NumberStyles.Any, CultureInfo.CurrentCulture, out d);
        }
    }
}
