// Replaces part of the product's RepCommon library (not in this repository): members that 020_norteRo and its business objects use.
using System;

namespace RepCommon
{
    /// <summary>
    /// Lecture/écriture d'une table ou d'une colonne d'un métier (bits : lecture 1, écriture 2, écrite à la création 4,
    /// création bloquée 8, modification bloquée 16). Les noms des appelants pour un même mode sont des alias.
    /// </summary>
    [Flags]
    public enum TypeRW
    {
        Aucun = 0, Off = Aucun, N = Aucun, No = Aucun, T_AUCUN = Aucun, Notype = Aucun, NoAccess = Aucun,
        Read = 1, Lecture = Read, READ = Read, eLecture = Read, ReadOnly = Read, READONLY = Read, eLectureSeule = Read, R = Read,
        T_LECTURE = Read, LECTURE = Read, SELECT = Read,
        // écriture seule : une liste ainsi déclarée n'est pas lue avec son parent (MetierMvt, MetierLotPlan lisent la leur à part)
        Write = 2, W = Write, Ecriture = Read | Write, Ecrit = Write, WriteAll = Write,
        RW = Read | Write, ReadWrite = RW, Yes = RW, LectureEcriture = RW,
        T_MODIF_IF_NOTNULL = RW, ReadModif = RW, Update = RW, ReadPreWrite = RW, All = RW, RWI = RW,
        ReadAdd = RW, WRTable = RW, Autorise = RW,
        PremierCree = 4 | Read,
        T_CREATION_BLOQUE = 8 | RW, T_MODIF_BLOQUE = 16 | RW,
    }
}

namespace RepCommon
{
    public static partial class StringSQL
    {
        /// <summary>Image lue de son texte base64 ; Size reçoit sa taille.</summary>
        public static System.Drawing.Image ImgFromBase64(this string Base64, ref System.Drawing.SizeF Size)
        {
            System.Drawing.Image Img = ImgFromBase64(Base64);
            Size = Img.Size;
            return Img;
        }

        /// <summary>Texte base64 de l'image enregistrée au format donné (colonne d'image de la base).</summary>
        public static string ImgToSQL(this System.Drawing.Image Img, System.Drawing.Imaging.ImageFormat Format)
        {
            System.IO.MemoryStream M = new System.IO.MemoryStream();
            Img.Save(M, Format);
            return System.Convert.ToBase64String(M.ToArray());
        }

        /// <summary>Numéro de téléphone tel qu'enregistré : chiffres seuls, avec le « + » d'un indicatif.</summary>
        public static string PhoneNumberToSQL(string Numero)
        {
            if (string.IsNullOrEmpty(Numero)) return "";
            System.Text.StringBuilder R = new System.Text.StringBuilder();
            foreach (char C in Numero) if (char.IsDigit(C) || C == '+' && R.Length == 0) R.Append(C);
            return R.ToString();
        }

        /// <summary>Liste de textes entre apostrophes pour un IN (...) : 'a', 'b' ; NULL pour une liste vide, comme GenerationIN.</summary>
        public static string GenerationINCote(System.Collections.Generic.IEnumerable<string> Valeurs)
        {
            System.Collections.Generic.List<string> L = new System.Collections.Generic.List<string>();
            foreach (string V in Valeurs) L.Add("'" + (V ?? "").Replace("'", "''") + "'");
            return L.Count == 0 ? "NULL" : string.Join(", ", L);
        }
    }
}

namespace RepCommon
{
    public static partial class ConditionCode
    {
        /// <summary>Codes des cartes internes (cartes prépayées et de fidélité des clients).</summary>
        public static string RetourWhereCarteInterne(string Alias) { return Alias + ".type IN (" + (int)TTypeDeCode.Client + ")"; }
    }

    /// <summary>Codes des erreurs levées par les métiers (UEG_Exception).</summary>
    public enum ReturnCode { OK = 0, InvalidLinkValue = 0x1000140, ModifGrilleUse = 0x1000141 }

    public partial class ConvertionMetrique
    {
        /// <summary>Nombre d'articles de la taille Metrique (millièmes de l'unité) pour une valeur saisie dans l'unité (« 1,5 » kg).</summary>
        public static int NormalisationValeur(string Valeur, SystemeMetrique Systeme, int Metrique)
        {
            decimal V = decimal.Parse((Valeur ?? "").Trim().Replace(',', '.'), System.Globalization.CultureInfo.InvariantCulture);
            return (int)Math.Round(V * 1000m / (Metrique == 0 ? 1 : Metrique));
        }
    }

    public static partial class ProcedureFormatage
    {
        /// <summary>Référence d'un article : référence du modèle puis celle de la déclinaison (valeurs vides omises).</summary>
        public static string PCodeRef(TemplateObjet.ParamsControl.IParamsValues UserParams, IDonneeTransform Donnee, params object[] Reader)
        {
            return PMagasin(UserParams, Donnee, Array.FindAll(Reader, O => O != null && !(O is DBNull)));
        }
    }

    /// <summary>Lignes de mvtmagasin qui ne sont pas des mouvements de stock (typeent) : entête de ticket, détail de vente, règlement.</summary>
    public enum TTable { ENTMVTMAG = 0x100, DTVTE = 0x101, DREGLT = 0x102 }
}

namespace RepCommon
{
    /// <summary>Sorte d'une commande (colonne flag_type de l'entête de commande).</summary>
    public enum TypeCde { NonDefini = 0, Magasin = 1, CdeAchat = 2, TypeCdeUniversalCde = 3 }

    /// <summary>Mode de saisie d'une réception sur commande (bits 0 à 2 du drapeau de l'entête).</summary>
    public enum TSaisieRecCde { }
}

namespace RepCommon
{
    /// <summary>Rang d'une taxe d'un pays (colonne ordre) : la taxe de vente (nomtaxe1), puis la taxe fédérale (nomtaxe2).</summary>
    public enum TypeTaxe { VENTE = 1, FEDERALE = 2 }
}

namespace RepCommon
{
    /// <summary>État d'un inventaire (colonne invent.state) : créé, en préparation, préparé, terminé.</summary>
    public enum InventaireStates { Nouveau = 0, EnPreparation = 1, Prepare = 2, Finish = 3 }
}

namespace RepCommon
{
    /// <summary>Sorte d'un journal comptable (colonne cpt_journal.type).</summary>
    public enum JournauxCompta { }
}
