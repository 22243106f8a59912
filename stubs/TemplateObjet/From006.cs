// Additions for 006_lansaVex to the replacement of the product's TemplateObjet library (not in this repository).
namespace TemplateObjet.API
{
    public partial class FormatDate
    {
        /// <summary>Jours d'ouverture d'un magasin (magasin.jourouverture) : le bit n est le DayOfWeek n, dimanche le bit 0.</summary>
        [System.Flags]
        public enum JourBase { Sunday = 1, Monday = 2, Tuesday = 4, Wednesday = 8, Thursday = 16, Friday = 32, Saturday = 64 }
    }

    public partial class FormatString
    {
        /// <summary>Vrai pour une adresse e-mail présente et bien formée.</summary>
        public static bool IsMailForce(string Mail) { return !string.IsNullOrEmpty(Mail) && IsMail(Mail); }
    }
}

namespace TemplateObjet
{
    public partial class SerializableJSON<T>
    {
        /// <summary>Texte JSON de l'objet.</summary>
        public static string ToJSON(T Objet)
        {
            using (System.IO.MemoryStream ms = new System.IO.MemoryStream())
            {
                new System.Runtime.Serialization.Json.DataContractJsonSerializer(typeof(T)).WriteObject(ms, Objet);
                return System.Text.Encoding.UTF8.GetString(ms.ToArray());
            }
        }
    }
}
