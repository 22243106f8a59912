// Replaces the product's piu_iCatalog library (not in this repository): a parcel of a customer order (si_colis) and the
// quantities of the order's details it holds (si_colisdet); its carrier label through the carrier's service stand-in.
using System;
using System.Collections.Generic;
using System.Linq;
using InfosReaders;
using piu_iCatalog.TransportIntegration;
using piu_iCatalog.TransportIntegration.WebserviceColissimo;
using ralrifen_iCatalog.TransportIntegration;
using RepGestionBase;
using RepGestionBase.Replication;
using RepGestionSQL;
using TemplateObjet;
using TemplateObjet.ParamsControl;

namespace piu_iCatalog.GestionCdes
{
    /// <summary>Réception d'un colis par le client.</summary>
    public enum ReceptionColis { Inconnue = 0, Recu = 1, NonRecu = 2 }

    /// <summary>Colis d'une commande : les quantités des détails qu'il emporte, son transporteur, ses dates d'envoi et de réception.</summary>
    public partial class Colis : IColisTransport
    {
        /// <summary>Date d'une date jamais renseignée.</summary>
        public static readonly DateTime SansDate = new DateTime(2000, 1, 1);

        public readonly CommandeClient Commande;
        public string NoColis = "", IdColis = "", Etiquette = "";
        public int Poids { get; set; }
        public InfosTransporteur Transporteur = InfosTransporteur.Empty;
        public InfosAdresse AdresseExpedition;
        public InfosProfil ProfilExpediteur = InfosProfil.Empty;
        public DateTime DateEnvoi = SansDate, DateReception = SansDate;
        public ReceptionColis Reception = ReceptionColis.Inconnue;
        /// <summary>Ligne de vente (facture) du colis, 0 tant qu'il n'est pas facturé.</summary>
        public long NoLigVte;
        internal readonly Dictionary<DetailLigneCommandeClient, int> Quantites = new Dictionary<DetailLigneCommandeClient, int>();
        internal MagicField Magic;
        internal object Tag;

        public Colis(CommandeClient Commande)
        {
            this.Commande = Commande;
            Transporteur = Commande.Transporteur;
            AdresseExpedition = Commande.AdresseLivraison;
        }

        public bool IsSent { get { return DateEnvoi != SansDate; } }
        public int ColisQte { get { return Quantites.Values.Sum(); } }

        public int QueryQty(DetailLigneCommandeClient Detail) { int Q; return Quantites.TryGetValue(Detail, out Q) ? Q : 0; }

        /// <summary>Ajoute (ou retire) des unités du détail, entre 0 et ce qui reste à expédier du détail.</summary>
        public void ChangeQty(DetailLigneCommandeClient Detail, int Qte)
        {
            if (IsSent) return;
            int Actuel = QueryQty(Detail);
            int Autres = Commande.GetColis().Where(c => c != this && !c.IsSent).Sum(c => c.QueryQty(Detail));
            int Nouveau = Math.Max(0, Math.Min(Actuel + Qte, Detail.Qte_restante - Autres));
            if (Nouveau == 0) Quantites.Remove(Detail); else Quantites[Detail] = Nouveau;
        }

        public void ChangeQty(string NoCritmod, string NoLibTaille, int Qte)
        {
            DetailLigneCommandeClient D = Commande.GetDetail(NoCritmod, NoLibTaille);
            if (D != null) ChangeQty(D, Qte);
        }

        public void Vider() { if (!IsSent) Quantites.Clear(); }

        public NoReturns Sauvegarde(ContexteMetier Contexte) { return Commande.Sauvegarde(Contexte); }

        /// <summary>Le colis enregistré sous ce numéro, dans sa commande relue (null s'il n'existe pas).</summary>
        public static Colis CreateFromNoColis(ProgressTraitment Traitment, ISqlConnectionsPool Pool, IParamsValues UserParams, string NoColis)
        {
            string NoCde = null;
            SqlParametres.Lire(Pool, Traitment, "SELECT no_si_entcdecli FROM si_colis WHERE no_si_colis = @p0", R => NoCde = SqlParametres.Texte(R, 0), SqlParametres.No(NoColis));
            CommandeClient C = NoCde == null ? null : CommandeClient.CreateFromNoCdeClient(Traitment, Pool, UserParams, NoCde);
            return C == null ? null : C.FindColisByNo(NoColis);
        }

        public void ConfirmationReception() { Reception = ReceptionColis.Recu; DateReception = DateTime.Now; }
        public void ConfirmationNonReception() { Reception = ReceptionColis.NonRecu; DateReception = SansDate; }

        #region Etiquette de transport
        public bool PossedeUneEtiquetteTransport() { return Etiquette != ""; }

        /// <summary>Vrai si le transporteur du colis a un service d'étiquettes.</summary>
        public bool SupportGenerationEtiquetteTransport(ContexteMetier Contexte)
        {
            return Transporteur != null && Transporteur.Integration != null && Transporteur.Integration.Type != TransportServiceType.None;
        }

        public void DestructionEtiquetteTransport(ContexteMetier Contexte)
        {
            Etiquette = "";
            Commande.Sauvegarde(Contexte);
        }

        /// <summary>
        /// Etiquette du colis (et CN23 hors de l'Union européenne) demandée au service du transporteur et ajoutée à Etiquettes ;
        /// le poids manquant ou le pays de livraison manquant est demandé par une TransportIntegrationMissingException.
        /// </summary>
        public void ObtenirEtiquettes(ContexteMetier Contexte, List<FichierEtiquette> Etiquettes)
        {
            if (!SupportGenerationEtiquetteTransport(Contexte)) return;
            ParametresColissimoTransporteur P = Transporteur.Integration.ParamsColissimo ?? new ParametresColissimoTransporteur();
            InfosAdresse A = AdresseExpedition ?? Commande.AdresseLivraison;
            if (A == null || A.Pays == null)
                throw new TransportIntegrationMissingException(TransportIntegrationMissingException.MissingInfoTransport.Country, null,
                    LoadResources.LoadPack.Translate("Le pays de livraison du colis n'est pas connu."), this);
            int PoidsEnvoi = Poids;
            if (P.PoidsAutomatique)
            {
                PoidsEnvoi = P.PoidsEmballage;
                foreach (KeyValuePair<DetailLigneCommandeClient, int> Q in Quantites)
                {
                    int PoidsModele = 0;
                    SqlParametres.Lire(Contexte.Pool, Contexte.ProgressTraitment, "SELECT poids FROM modele WHERE no_modele = @p0", R => PoidsModele = Convert.ToInt32(R.GetValue(0)), SqlParametres.No(Q.Key.LigneCdeClient.Produit.NoModele));
                    if (PoidsModele <= 0)
                        throw new TransportIntegrationMissingException(TransportIntegrationMissingException.MissingInfoTransport.Poids, Q.Key.LigneCdeClient.Produit.NoModele,
                            Q.Key.LigneCdeClient.Produit.ToString(), this);
                    PoidsEnvoi += PoidsModele * Q.Value;
                }
            }
            if (PoidsEnvoi <= 0)
                throw new TransportIntegrationMissingException(TransportIntegrationMissingException.MissingInfoTransport.PoidsColis, null,
                    LoadResources.LoadPack.Translate("Le poids du colis n'est pas renseigné."), this);
            EnvoiColissimo E = new EnvoiColissimo
            {
                NoColis = NoColis, Destinataire = Commande.Client == null ? "" : Commande.Client.ToString(), Adresse = (A.Adresse1 + " " + A.Adresse2).Trim(),
                CodePostal = A.CodePostal, Ville = A.Ville, Pays = A.Pays.Nom, CodeIsoPays = A.Pays.CodeIso, PoidsGrammes = PoidsEnvoi,
                Douane = A.Pays.CodeIso != "" && !A.Pays.CodeIso.ToLower().EndsWith("fr")
            };
            FichierEtiquette F = new IPSColissimoService(Contexte.UserParams).Etiquette(Contexte, P, E);
            Etiquette = IPSColissimoService.NumeroSuivi(NoColis);
            Etiquettes.Add(F);
        }
        #endregion

        /// <summary>Avis d'envoi au client (message de la commande, par courriel).</summary>
        public void SendMailEnvoi(ContexteMetier Contexte)
        {
            Commande.EnvoiMessage(Contexte, LoadResources.LoadPack.StringFormat("Votre commande {0} a été expédiée (colis {1}).", Commande.CodeCdeFormated, IdColis != "" ? IdColis : NoColis));
        }

        /// <summary>Factures des colis (les lignes de vente des colis facturés).</summary>
        public static CustomReports.CustomReportFormater GetFactures(ContexteMetier Contexte, ManagedReports.Elements.EMElementLibrary Library, params string[] NoColis)
        {
            List<string> Ventes = new List<string>();
            foreach (string No in NoColis)
                SqlParametres.Lire(Contexte.Pool, Contexte.ProgressTraitment, "SELECT no_ligvte FROM si_colis WHERE no_ligvte IS NOT NULL AND no_si_colis = @p0", R => Ventes.Add(SqlParametres.Texte(R, 0)), SqlParametres.No(No));
            return new CustomReports.CustomReport(Contexte, "INTERNET_FACTURE").BuildAndRender(Contexte, Library, null, null, false, Ventes.ToArray());
        }

        public override string ToString() { return IdColis != "" ? IdColis : NoColis; }
    }
}
