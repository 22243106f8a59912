// Additions for 004 to the plain stand-in of the product's licence library: a profile's rights read from their text (profil.rights).
using System;

namespace IOLicence
{
    public partial class Rights
    {
        /// <summary>Droits nommés dans le texte (noms de CSTRights séparés par des virgules, points-virgules ou espaces)</summary>
        public static Rights FromString(string Droits, bool Tous = false)
        {
            Rights R = new Rights(Tous);
            foreach (string D in (Droits ?? "").Split(new[] { ',', ';', ' ' }, StringSplitOptions.RemoveEmptyEntries))
            {
                CSTRights Droit;
                if (Enum.TryParse(D, true, out Droit)) R.Add(Droit);
            }
            return R;
        }
    }
}
