// Additions for 020_norteRo (entries, barcode files) to the replacement of the product's RepCommon library (not in this repository).
using System;
using System.Globalization;

namespace RepCommon.Constantes
{
    /// <summary>Valeur de la colonne quarantaine d'une ligne.</summary>
    public enum Quarantaine { False = 0, True = 1 }

    /// <summary>Etat « maj » d'une ligne d'un fichier de terminal : à traiter, en cours, traitée.</summary>
    public enum FlagMaj { False = 0, EnCours = 1, True = 2 }
}

namespace RepCommon.Client
{
    /// <summary>Organisation du client (la société qui exploite le logiciel).</summary>
    public partial class Client
    {
        /// <summary>Le client gère plusieurs magasins.</summary>
        public bool GerantMultimagasin;
        /// <summary>Magasin sonde (0 : aucun).</summary>
        public long MagasinSonde;
    }

    /// <summary>Accès au client en cours.</summary>
    public partial class ClientLocator
    {
        public static readonly ClientLocator Instance = new ClientLocator();
        private Client _Client = new Client();
        public Client GetClient() { return _Client; }
        public void SetClient(Client Client) { _Client = Client; }
    }
}

namespace RepCommon
{
    public static partial class StringSQL
    {
        /// <summary>Texte coupé à Longueur caractères.</summary>
        public static string Trunc(this string S, int Longueur) { return S == null || S.Length <= Longueur ? S : S.Substring(0, Longueur); }
    }

    public partial class ConvertionMetrique
    {
        /// <summary>Texte d'une quantité d'unités du système (taille 1000 millièmes).</summary>
        public static string AfficheQte(SystemeMetrique Systeme, decimal Qte) { return AfficheQte(Systeme, Qte, 1000); }

        /// <summary>Valeur d'une taille de vente ramenée à la taille d'achat, comme Convert(int, ...).</summary>
        public static decimal Convert(decimal Valeur, int TailleEnVente, int TailleEnAchat) { return TailleEnAchat == 0 ? Valeur : Valeur * TailleEnVente / TailleEnAchat; }

        /// <summary>Taille à laquelle se rapporte le prix de vente : l'unité du système (1000 millièmes), sinon la taille vendue.</summary>
        public static int BasePv(SystemeMetrique Systeme, int TailleEnVente) { return Systeme == SystemeMetrique.None ? TailleEnVente : 1000; }
    }
}
