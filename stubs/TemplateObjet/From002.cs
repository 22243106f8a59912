// Additions for 002 to the replacement of the product's TemplateObjet library: the EAN-13 check digit.
namespace TemplateObjet.API
{
    public static partial class Ean13
    {
        /// <summary>Vrai pour un texte non vide fait de chiffres seuls.</summary>
        public static bool Numeric(string Code)
        {
            if (string.IsNullOrEmpty(Code)) return false;
            foreach (char C in Code) if (C < '0' || C > '9') return false;
            return true;
        }

        /// <summary>Clé d'un code sans sa clé : poids 3 et 1 en partant de la droite (zéros de tête sans effet).</summary>
        public static int CalCulKey(string SansCle)
        {
            int Somme = 0;
            for (int i = 0; i < SansCle.Length; i++) Somme += (SansCle[SansCle.Length - 1 - i] - '0') * (i % 2 == 0 ? 3 : 1);
            return (10 - Somme % 10) % 10;
        }

        /// <summary>Vrai quand le dernier chiffre du code est la clé des autres.</summary>
        public static bool VerificationKey(string Code)
        {
            return Numeric(Code) && CalCulKey(Code.Substring(0, Code.Length - 1)) == Code[Code.Length - 1] - '0';
        }
    }
}
