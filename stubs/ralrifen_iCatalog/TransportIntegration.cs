// Replaces the product's ralrifen_iCatalog library (not in this repository): what a carrier's label service needs and gives back
// (label files, the data it misses). The carrier's own service (Colissimo) is a plain stand-in: AutoConfiguredColissimoService.
using System;
using RepGestionBase;
using RepGestionBase.Replication;
using TemplateObjet.ParamsControl;

namespace ralrifen_iCatalog.TransportIntegration
{
    /// <summary>Un colis tel que le service d'étiquettes le voit : son poids, et son enregistrement (avec sa commande).</summary>
    public interface IColisTransport
    {
        int Poids { get; set; }
        NoReturns Sauvegarde(ContexteMetier Contexte);
    }

    /// <summary>Fichiers PDF d'une étiquette de transport et de sa déclaration en douane (CN23, null sans douane).</summary>
    public partial class FichierEtiquette
    {
        public string NomEtiquette;
        public string NomCN23;
        public FichierEtiquette(string NomEtiquette, string NomCN23) { this.NomEtiquette = NomEtiquette; this.NomCN23 = NomCN23; }
    }

    /// <summary>Le transporteur ne peut faire l'étiquette d'un colis : il lui manque ces informations (du modèle ou du colis).</summary>
    public partial class TransportIntegrationMissingException : Exception
    {
        [Flags]
        public enum MissingInfoTransport { Aucune = 0, HScode = 1, Poids = 2, Country = 4, PoidsColis = 8 }

        public readonly MissingInfoTransport InfoMissing;
        /// <summary>Modèle à compléter (null : c'est le colis qui est incomplet).</summary>
        public readonly string NoModele;
        public readonly string Description;
        public readonly IColisTransport Colis;

        public TransportIntegrationMissingException(MissingInfoTransport InfoMissing, string NoModele, string Description, IColisTransport Colis)
            : base(Description)
        {
            this.InfoMissing = InfoMissing;
            this.NoModele = NoModele;
            this.Description = Description;
            this.Colis = Colis;
        }
    }
}

namespace ralrifen_iCatalog.TransportIntegration.WebserviceColissimo
{
    /// <summary>
    /// Plain stand-in for the carrier's label service (Colissimo is another company's web service): the settings name the
    /// printers that its labels go to ("ImprimanteEtiquetteTransport", "ImprimanteCN23"; "" : the default printer).
    /// </summary>
    public static partial class AutoConfiguredColissimoService
    {
        public static string GetPreferedPrinter(IParamsValues Params) { return _Imprimante(Params, "ImprimanteEtiquetteTransport"); }
        public static string GetPreferedPrinterCN23(IParamsValues Params) { return _Imprimante(Params, "ImprimanteCN23"); }

        private static string _Imprimante(IParamsValues Params, string Nom) { return Params == null ? null : Params.GetString(Nom); }
    }
}
