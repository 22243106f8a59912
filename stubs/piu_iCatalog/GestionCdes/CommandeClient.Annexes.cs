// Replaces the product's piu_iCatalog library (not in this repository): what an order holds beside its lines — its site, customer,
// addresses, carrier and shipping cost, working profile, payments (si_cdecli_regl), parcels (si_colis, si_colisdet), barcodes, reports.
using System;
using System.Collections.Generic;
using System.Linq;
using InfosReaders;
using piu_iCatalog.GestionFP;
using RepCommon;
using RepGestionBase;
using RepGestionBase.Replication;
using RepGestionSQL;
using TemplateObjet;
using TemplateObjet.ParamsControl;

namespace piu_iCatalog.GestionCdes
{
    public partial class CommandeClient
    {
        public ConfigSiteInternet SiteInternet = new ConfigSiteInternet();
        public InfosClient Client;
        public InfosAdresse AdresseLivraison, AdresseFacturation;
        private InfosTransporteur _Transporteur = InfosTransporteur.Empty;
        public InfosProfil CurrentProfil = InfosProfil.Empty;
        public readonly List<InfosCdeCliReglement> Reglements = new List<InfosCdeCliReglement>();
        private readonly List<Colis> _Colis = new List<Colis>();
        private readonly Dictionary<string, string[]> _Codes = new Dictionary<string, string[]>();
        private readonly List<string> _Journal = new List<string>();

        /// <summary>Nouvelle commande internet du site, prise par ce profil.</summary>
        public CommandeClient(ConfigSiteInternet Site, string NoProfil, IParamsValues UserParams) : this(UserParams)
        {
            SiteInternet = Site;
            _NoSite = Site.NoSite;
            No_Magasin = Site.Magasin.NoMagasin;
            DateCde = DateTime.Now;
            this.NoProfil = NoProfilCreateur = NoProfil;
        }

        partial void OnLoadAnnexes(ProgressTraitment Traitment, ISqlConnectionsPool Pool)
        {
            if (IsNoValid(_NoSite)) SiteInternet = ConfigSiteInternet.CreateFromNo(Traitment, Pool, _NoSite);
            else if (IsNoValid(No_Magasin)) SiteInternet.Magasin = InfosMagasin.CreateFromNo(Traitment, Pool, No_Magasin);
            if (IsNoValid(NoMembre)) Client = InfosClient.CreateFromNo(Traitment, Pool, NoMembre);
            if (IsNoValid(NoAdresseLivraison)) AdresseLivraison = InfosAdresse.CreateFromNo(Traitment, Pool, NoAdresseLivraison);
            if (IsNoValid(NoAdresseFacturation)) AdresseFacturation = InfosAdresse.CreateFromNo(Traitment, Pool, NoAdresseFacturation);
            if (IsNoValid(_NoTransporteur)) _Transporteur = InfosTransporteur.CreateFromNo(Traitment, Pool, _NoTransporteur);
            if (IsNoValid(NoProfil)) CurrentProfil = InfosProfil.CreateFromNo(Traitment, Pool, NoProfil);

            SqlParametres.Lire(Pool, Traitment,
                "SELECT r.no_si_cdecli_regl, r.no_reglement, COALESCE(g.type_reg, ''), r.date_regl, r.montant, r.transac_id FROM si_cdecli_regl AS r " +
                "LEFT JOIN reglement AS g ON (g.no_reglement = r.no_reglement) WHERE r.no_si_entcdecli = @p0 AND r.quarantaine = 0 ORDER BY r.date_regl",
                R => Reglements.Add(new InfosCdeCliReglement
                {
                    NoReglementCde = SqlParametres.Texte(R, 0), NoReglement = SqlParametres.Texte(R, 1), ShortLibelle = SqlParametres.Texte(R, 2),
                    DateReg = Convert.ToDateTime(R.GetValue(3)), Montant = Convert.ToDecimal(R.GetValue(4)), TransacID = SqlParametres.Texte(R, 5)
                }), SqlParametres.No(NoCde));

            Dictionary<string, Colis> Parcels = new Dictionary<string, Colis>();
            SqlParametres.Lire(Pool, Traitment,
                "SELECT c.no_si_colis, c.id_colis, c.poids, c.no_si_transporteur, c.no_adresses, c.no_profil, c.date_envoi, c.date_recu, c.reception, c.no_ligvte, c.etiquette " +
                "FROM si_colis AS c WHERE c.no_si_entcdecli = @p0 AND c.quarantaine = 0 ORDER BY c.no_si_colis",
                R =>
                {
                    Colis C = new Colis(this)
                    {
                        NoColis = SqlParametres.Texte(R, 0), IdColis = SqlParametres.Texte(R, 1), Poids = Convert.ToInt32(R.GetValue(2)),
                        DateEnvoi = R.IsDBNull(6) ? Colis.SansDate : Convert.ToDateTime(R.GetValue(6)), DateReception = R.IsDBNull(7) ? Colis.SansDate : Convert.ToDateTime(R.GetValue(7)),
                        Reception = (ReceptionColis)Convert.ToInt32(R.GetValue(8)), NoLigVte = R.IsDBNull(9) ? 0 : Convert.ToInt64(R.GetValue(9)), Etiquette = SqlParametres.Texte(R, 10)
                    };
                    C.Tag = new[] { SqlParametres.Texte(R, 3), SqlParametres.Texte(R, 4), SqlParametres.Texte(R, 5) };
                    Parcels.Add(C.NoColis, C);
                    _Colis.Add(C);
                }, SqlParametres.No(NoCde));
            foreach (Colis C in _Colis)
            {
                string[] T = (string[])C.Tag;
                if (IsNoValid(T[0])) C.Transporteur = T[0] == _NoTransporteur ? _Transporteur : InfosTransporteur.CreateFromNo(Traitment, Pool, T[0]);
                if (IsNoValid(T[1])) C.AdresseExpedition = InfosAdresse.CreateFromNo(Traitment, Pool, T[1]);
                if (IsNoValid(T[2])) C.ProfilExpediteur = InfosProfil.CreateFromNo(Traitment, Pool, T[2]);
            }
            Dictionary<string, DetailLigneCommandeClient> Details = _Lignes.SelectMany(l => l).ToDictionary(d => d.NoDetail);
            SqlParametres.Lire(Pool, Traitment,
                "SELECT d.no_si_colis, d.no_si_detcdecli, d.qte_liv FROM si_colisdet AS d JOIN si_colis AS c ON (c.no_si_colis = d.no_si_colis) " +
                "WHERE c.no_si_entcdecli = @p0 AND d.quarantaine = 0",
                R =>
                {
                    Colis C; DetailLigneCommandeClient D;
                    if (Parcels.TryGetValue(SqlParametres.Texte(R, 0), out C) && Details.TryGetValue(SqlParametres.Texte(R, 1), out D))
                        C.Quantites[D] = Convert.ToInt32(R.GetValue(2));
                }, SqlParametres.No(NoCde));
        }

        #region Client, adresses, transporteur, profil
        public void SetClient(InfosClient Client)
        {
            this.Client = Client;
            NoMembre = Client == null ? "" : Client.NoMembre;
        }

        public void SetAdresseLivraison(InfosAdresse Adresse)
        {
            AdresseLivraison = Adresse;
            NoAdresseLivraison = Adresse == null ? "" : Adresse.NoAdresse;
        }

        public void SetAdresseFacturation(InfosAdresse Adresse)
        {
            AdresseFacturation = Adresse;
            NoAdresseFacturation = Adresse == null ? "" : Adresse.NoAdresse;
        }

        public InfosTransporteur Transporteur
        {
            get { return _Transporteur; }
            set { _Transporteur = value ?? InfosTransporteur.Empty; _NoTransporteur = _Transporteur.NoTransporteur; }
        }

        /// <summary>Profil qui travaille sur la commande (préparation, colis).</summary>
        public void SetProfilDeTravail(InfosProfil Profil) { CurrentProfil = Profil ?? InfosProfil.Empty; }

        /// <summary>Affecte la commande au profil ; l'affectation est notée au journal de l'enregistrement suivant.</summary>
        public void AffecteCommandeWithMsg(InfosProfil Profil)
        {
            NoProfil = Profil.NoProfil;
            _Journal.Add(LoadResources.LoadPack.StringFormat("Commande {0} affectée à {1}", CodeCdeFormated, Profil.Username));
        }
        #endregion

        #region Montants et règlements
        public decimal TotalReglement { get { return Reglements.Sum(r => r.Montant); } }

        /// <summary>Ce qui reste dû : articles non annulés, moins la remise, plus le port, moins les règlements.</summary>
        public decimal ResteAPayer { get { return TotalTTC - TotalRemise + TotalFraisDePortTTC - TotalReglement; } }

        public int ResteALivrer { get { return QteRestante; } }

        /// <summary>Ajoute un règlement du mode donné (table reglement) ; une commande en attente de paiement réglée devient à traiter.</summary>
        public void AddReglement(ContexteMetier Contexte, string NoReglement, decimal Montant, string TransacID)
        {
            string Libelle = "";
            SqlParametres.Lire(Contexte.Pool, Contexte.ProgressTraitment, "SELECT type_reg FROM reglement WHERE no_reglement = @p0", R => Libelle = SqlParametres.Texte(R, 0), SqlParametres.No(NoReglement));
            Reglements.Add(new InfosCdeCliReglement { NoReglement = NoReglement, ShortLibelle = Libelle, DateReg = DateTime.Now, Montant = Montant, TransacID = TransacID ?? "" });
            if (ResteAPayer <= 0 && (Etat == CdeClientState.Paying || Etat == CdeClientState.OnHold)) Etat = CdeClientState.New;
        }

        /// <summary>Port du transporteur pour le pays de livraison, d'après sa grille (montant, poids ou nombre d'articles).</summary>
        public decimal CalculFraisDePort(ProgressTraitment Traitment, ISqlConnectionsPool Pool)
        {
            if (AdresseLivraison == null || AdresseLivraison.Pays == null) return 0;
            FraisDePort Grille = FraisDePort.LoadFromBase(Traitment, Pool, Transporteur.NoTransporteur).Find(g => g.NoPays == AdresseLivraison.Pays.NoPays);
            if (Grille == null) return 0;
            List<DetailLigneCommandeClient> Details = _Lignes.SelectMany(l => l).ToList();
            switch (Grille.MethodeGestionPanier)
            {
                case TypePalier.Quantite: return Grille.Calcul(Details.Sum(d => d.Qte_cde - d.Qte_annul));
                case TypePalier.Poids:
                    decimal Poids = 0;
                    foreach (DetailLigneCommandeClient D in Details)
                        SqlParametres.Lire(Pool, Traitment, "SELECT poids FROM modele WHERE no_modele = @p0", R => Poids += Convert.ToDecimal(R.GetValue(0)) * (D.Qte_cde - D.Qte_annul), SqlParametres.No(D.LigneCdeClient.Produit.NoModele));
                    return Grille.Calcul(Poids);
                default: return Grille.Calcul(TotalTTC - TotalRemise);
            }
        }
        #endregion

        #region Colis
        public List<Colis> GetColis() { return new List<Colis>(_Colis); }

        public Colis FindColisByNo(string NoColis) { return _Colis.Find(c => c.NoColis == NoColis); }

        public void AddColis(Colis Colis) { if (!_Colis.Contains(Colis)) _Colis.Add(Colis); }

        /// <summary>Annule les colis non envoyés (ils sont effacés à l'enregistrement).</summary>
        public void CancelColis(List<Colis> Colis)
        {
            foreach (Colis C in Colis)
                if (C != null && !C.IsSent)
                {
                    _Colis.Remove(C);
                    if (C.NoColis != "") _ColisAnnules.Add(C.NoColis);
                }
        }
        private readonly List<string> _ColisAnnules = new List<string>();

        /// <summary>Nouveau colis de tout ce qui reste à expédier (hors colis non envoyés) ; Ajout : il est ajouté à la commande.</summary>
        public Colis CreationColisAvecQteRestante(bool Ajout)
        {
            Colis C = new Colis(this) { ProfilExpediteur = CurrentProfil };
            foreach (DetailLigneCommandeClient D in _Lignes.SelectMany(l => l))
                C.ChangeQty(D, D.Qte_restante);
            if (Ajout && C.ColisQte > 0) AddColis(C);
            if (C.ColisQte > 0 && (Etat == CdeClientState.New || Etat == CdeClientState.Creation)) Etat = CdeClientState.Preparation;
            return C;
        }

        /// <summary>Envoi du colis : daté, ses quantités passent en expédié, l'état de la commande suit.</summary>
        public void ConfirmationEnvoiColis(ProgressTraitment Traitment, IParamsValues UserParams, ISqlConnectionsPool Pool, Colis Colis)
        {
            if (Colis.IsSent) return;
            foreach (KeyValuePair<DetailLigneCommandeClient, int> Q in Colis.Quantites)
                Q.Key.Qte_exp += Q.Value;
            Colis.DateEnvoi = DateTime.Now;
            if (Etat == CdeClientState.New || Etat == CdeClientState.Preparation) Etat = CdeClientState.Sent;
            RecalculEtat();
        }

        /// <summary>Vrai si un colis de la commande est facturé.</summary>
        public bool HavingFacture { get { return _Colis.Exists(c => c.NoLigVte != 0); } }
        #endregion

        #region Annulation, codes-barres, messages
        /// <summary>Annule tout ce qui reste à expédier de la commande.</summary>
        public void Annulation(ContexteMetier Contexte)
        {
            foreach (DetailLigneCommandeClient D in _Lignes.SelectMany(l => l))
                D.Qte_annul += D.Qte_restante;
            Etat = CdeClientState.CancelByOwner;
        }

        /// <summary>Codes-barres des produits de la commande (table critcode).</summary>
        public void LoadBarCodes(ProgressTraitment Traitment, ISqlConnectionsPool Pool)
        {
            _Codes.Clear();
            // One parameter per model: the link carries single values, not arrays.
            object[] Critmods = _Lignes.Select(l => (object)SqlParametres.No(l.Produit.NoCritmod)).ToArray();
            if (Critmods.Length == 0) return;
            SqlParametres.Lire(Pool, Traitment, "SELECT co.code, cc.no_critmod, cc.no_libtaille FROM critcode AS cc JOIN code AS co ON (co.no_code = cc.no_code) " +
                "WHERE co.quarantaine = 0 AND cc.no_critmod IN (" + string.Join(", ", Critmods.Select((c, i) => "@p" + i)) + ")",
                R => _Codes[SqlParametres.Texte(R, 0)] = new[] { SqlParametres.Texte(R, 1), SqlParametres.Texte(R, 2) }, Critmods);
        }

        /// <summary>Produit et taille de la commande que le code désigne (null s'il n'en désigne aucun).</summary>
        public InfosCodeBarre GetInfosBarCode(string Code)
        {
            string[] CT;
            if (!_Codes.TryGetValue(Code, out CT)) return null;
            DetailLigneCommandeClient D = GetDetail(CT[0], CT[1]);
            return D == null ? null : new InfosCodeBarre { Critere = D.LigneCdeClient.Produit, Taille = D.Taille };
        }

        /// <summary>Message au client de la commande (courriel, s'il en a un).</summary>
        public void EnvoiMessage(ContexteMetier Contexte, string Texte)
        {
            if (Client == null || Client.Mail == "") return;
            ralrifen_Systeme.IMail.UMessage M = new ralrifen_Systeme.IMail.UMessage { Subject = LoadResources.LoadPack.StringFormat("Commande {0}", CodeCdeFormated), BigBody = Texte };
            M.AddRecipient(Client.Mail);
            M.Send(Contexte);
        }

        /// <summary>Résumé HTML de la commande pour un mail (%RESUME_CDE%) ; sans commande, un exemple.</summary>
        public static string GetResumeCde(CommandeClient Commande)
        {
            System.Text.StringBuilder sb = new System.Text.StringBuilder("<table>");
            if (Commande == null)
                sb.Append("<tr><td>MODELE-1 Exemple, T2</td><td>1</td><td>19.90</td></tr>");
            else
                foreach (LigneCommandeClient l in Commande)
                    foreach (DetailLigneCommandeClient d in l)
                        sb.AppendFormat(System.Globalization.CultureInfo.InvariantCulture, "<tr><td>{0}, {1}</td><td>{2}</td><td>{3:0.00}</td></tr>",
                            System.Net.WebUtility.HtmlEncode(l.Produit.ToString()), System.Net.WebUtility.HtmlEncode(d.Taille.ToString()), d.Qte_cde - d.Qte_annul, d.Pvuttc);
            return sb.Append("</table>").ToString();
        }
        #endregion

        #region Editions
        /// <summary>Bon de préparation de la commande.</summary>
        public CustomReports.CustomReportFormater GetBonPrepa(ContexteMetier Contexte, ManagedReports.Elements.EMElementLibrary Library)
        {
            return new CustomReports.CustomReport(Contexte, "INTERNET_CDE_PREPA").BuildAndRender(Contexte, Library, null, null, false, NoCde);
        }

        /// <summary>Factures des colis de la commande.</summary>
        public CustomReports.CustomReportFormater GetFactures(ContexteMetier Contexte, ManagedReports.Elements.EMElementLibrary Library)
        {
            return Colis.GetFactures(Contexte, Library, _Colis.Select(c => c.NoColis).ToArray());
        }

        /// <summary>Factures des colis de ces commandes.</summary>
        public static CustomReports.CustomReportFormater GetFactures(ContexteMetier Contexte, ManagedReports.Elements.EMElementLibrary Library, params string[] NoCdes)
        {
            List<string> NoColis = new List<string>();
            foreach (string No in NoCdes)
                SqlParametres.Lire(Contexte.Pool, Contexte.ProgressTraitment, "SELECT no_si_colis FROM si_colis WHERE quarantaine = 0 AND no_si_entcdecli = @p0", R => NoColis.Add(SqlParametres.Texte(R, 0)), SqlParametres.No(No));
            return Colis.GetFactures(Contexte, Library, NoColis.ToArray());
        }
        #endregion

        #region Enregistrement des annexes
        partial void OnInstructionsAnnexes(Instructions Ins)
        {
            foreach (InfosCdeCliReglement R in Reglements.Where(r => r.NoReglementCde == ""))
                Ins.Add(new InsInsertMagic("si_cdecli_regl", R.Magic = new MagicField("no_si_cdecli_regl"), ChampNoCde(), new Field("no_reglement", R.NoReglement),
                    new Field("date_regl", R.DateReg), new Field("montant", R.Montant), new Field("transac_id", R.TransacID)));
            foreach (string No in _ColisAnnules)
                Ins.Add(new InstructionDelete("si_colis", No));
            foreach (Colis C in _Colis)
            {
                Field[] F =
                {
                    new Field("id_colis", C.IdColis), new Field("poids", C.Poids), new Field("no_si_transporteur", IsNoValid(C.Transporteur.NoTransporteur) ? C.Transporteur.NoTransporteur : Field.Nil),
                    new Field("no_adresses", C.AdresseExpedition != null && IsNoValid(C.AdresseExpedition.NoAdresse) ? C.AdresseExpedition.NoAdresse : Field.Nil),
                    new Field("no_profil", IsNoValid(C.ProfilExpediteur.NoProfil) ? C.ProfilExpediteur.NoProfil : Field.Nil),
                    new Field("date_envoi", C.IsSent ? (object)C.DateEnvoi : null), new Field("date_recu", C.DateReception != Colis.SansDate ? (object)C.DateReception : null),
                    new Field("reception", (int)C.Reception), new Field("etiquette", C.Etiquette)
                };
                Field NoColis;
                Instruction Parent;
                if (C.NoColis == "")
                {
                    C.Magic = new MagicField("no_si_colis");
                    NoColis = new MagicField("no_si_colis", "", C.Magic.GetMagicNumber());
                    Parent = new InsInsertMagic("si_colis", F.Concat(new[] { C.Magic, ChampNoCde() }).ToArray());
                }
                else
                {
                    NoColis = new Field("no_si_colis", C.NoColis);
                    Parent = new InsUpdateMagic("si_colis", F, C.NoColis);
                }
                Ins.Add(Parent);
                if (C.IsSent && C.NoColis != "") continue;
                if (C.NoColis != "") Ins.Add(new InstructionDeleteMasse("si_colisdet", new List<string>(), "no_si_colis = {1}", NoColis));
                foreach (KeyValuePair<DetailLigneCommandeClient, int> Q in C.Quantites)
                    Ins.Add(new InsInsertMagic("si_colisdet", new MagicField("no_si_colisdet"), NoColis, Q.Key.ChampNoDetail(), new Field("qte_liv", Q.Value)));
            }
        }

        /// <summary>Numéros donnés aux nouveaux colis ; le journal de la commande (affectations) passe au contexte.</summary>
        partial void OnSauvegardee(ContexteMetier Contexte, NoReturns Retours)
        {
            foreach (Colis C in _Colis.Where(c => c.Magic != null))
            {
                C.NoColis = Retours.ReturnMagic(C.Magic.GetMagicNumber()) ?? "";
                C.Magic = null;
            }
            foreach (InfosCdeCliReglement R in Reglements.Where(r => r.Magic != null))
            {
                R.NoReglementCde = Retours.ReturnMagic(R.Magic.GetMagicNumber()) ?? "";
                R.Magic = null;
            }
            _ColisAnnules.Clear();
            foreach (string L in _Journal) Contexte.Logs.Info("{0}", L);
            _Journal.Clear();
        }
        #endregion
    }
}
