// Replaces the product's piu_iCatalog library (not in this repository): a customer order (internet order, reservation...) with its lines and details, read from and saved to si_entcdecli, si_ligcdecli, si_detcdecli.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using InfosReaders;
using RepCommon;
using RepCommon.Constantes;
using RepGestionBase;
using RepGestionBase.Replication;
using RepGestionSQL;
using TemplateObjet;
using TemplateObjet.ParamsControl;

namespace piu_iCatalog.GestionCdes
{
    /// <summary>Commande client : entête (si_entcdecli), lignes par produit (si_ligcdecli), détails par taille (si_detcdecli).</summary>
    public partial class CommandeClient : IEnumerable<LigneCommandeClient>
    {
        /// <summary>Numéro interne de la commande ("" tant qu'elle n'est pas enregistrée).</summary>
        public string NoCde = "";
        public long CodeEnt;
        public DateTime DateCde;
        public TypeCdeClient TypeCde = TypeCdeClient.TP_Client;
        /// <summary>Numéro de la commande sur le site qui l'a prise ("" sinon).</summary>
        public string NoExternal = "";
        public CdeClientState Etat = CdeClientState.Creation;
        public string No_Magasin = "";
        public string NoMembre = "";
        public string NoAdresseLivraison = "";
        public string NoAdresseFacturation = "";
        /// <summary>Profil auquel la commande est affectée, profil qui l'a créée.</summary>
        public string NoProfil = "", NoProfilCreateur = "";
        public string Commentaire = "";
        public DateTime DateLivraison = DateTime.MinValue;
        /// <summary>Référence libre de la commande (numéro de réservation importée...).</summary>
        public string Tag = "";
        public decimal TotalRemise;
        public decimal TotalFraisDePortTTC;

        protected readonly List<LigneCommandeClient> _Lignes = new List<LigneCommandeClient>();
        protected IParamsValues _UserParams;
        private MagicField _MagicNoCde;

        public CommandeClient(IParamsValues UserParams) { _UserParams = UserParams; }

        public IEnumerator<LigneCommandeClient> GetEnumerator() { return _Lignes.GetEnumerator(); }
        IEnumerator IEnumerable.GetEnumerator() { return GetEnumerator(); }

        /// <summary>Numéro affiché de la commande.</summary>
        public string CodeCdeFormated { get { return FormatNoCde(NoCde, NoExternal == "" ? "0" : NoExternal, CodeEnt, DateCde, TypeCde); } }

        /// <summary>Total TTC des quantités commandées non annulées.</summary>
        public decimal TotalTTC { get { return _Lignes.SelectMany(l => l).Sum(d => d.Pvuttc * (d.Qte_cde - d.Qte_annul)); } }

        /// <summary>Quantité qui reste à expédier.</summary>
        public int QteRestante { get { return _Lignes.SelectMany(l => l).Sum(d => d.Qte_restante); } }

        #region Numéros
        /// <summary>
        /// Numéro affiché d'une commande : une lettre de sa sorte, puis le numéro que le site lui a donné, sinon son code
        /// (compteur-réplicateur), sinon son numéro interne ; l'année de la commande quand elle est connue.
        /// </summary>
        public static string FormatNoCde(string NoCde, string NoExternal, long CodeEnt, DateTime DateCde, TypeCdeClient Type)
        {
            string Numero = IsNoValid(NoExternal) ? NoExternal : CodeEnt != 0 ? ProcedureFormatage.PCode(null, null, CodeEnt) : NoCde;
            return Prefixe(Type) + Numero + (DateCde > DateTime.MinValue ? "/" + DateCde.ToString("yy") : "");
        }

        private static string Prefixe(TypeCdeClient Type)
        {
            switch (Type)
            {
                case TypeCdeClient.Reservation: return "R";
                case TypeCdeClient.CommandeClient: return "C";
                case TypeCdeClient.Devis: return "D";
                case TypeCdeClient.Vente: return "V";
                default: return "W";
            }
        }

        /// <summary>Vrai pour un numéro renseigné (ni vide, ni "0", ni NULL).</summary>
        public static bool IsNoValid(string No)
        {
            return !string.IsNullOrEmpty(No) && No != "0" && No != Field.Nil && No != "null";
        }
        #endregion

        #region Création
        /// <summary>Nouvelle commande datée, pas encore enregistrée.</summary>
        public static CommandeClient CreateCommande(DateTime DateCde, IParamsValues UserParams)
        {
            return new CommandeClient(UserParams) { DateCde = DateCde, NoProfilCreateur = UserParams == null ? "" : UserParams.No_Profil };
        }

        /// <summary>Sorte, magasin, client, adresse (de livraison et de facturation), dates et profil de la commande.</summary>
        public void SetCommandeClient(TypeCdeClient Type, string No_Magasin, string No_Membre, string No_Adresses, DateTime DateCde, string Commentaire, DateTime DateLivraison, string No_Profil)
        {
            TypeCde = Type;
            this.No_Magasin = No_Magasin;
            NoMembre = No_Membre;
            NoAdresseLivraison = NoAdresseFacturation = No_Adresses;
            this.DateCde = DateCde;
            this.Commentaire = Commentaire ?? "";
            this.DateLivraison = DateLivraison;
            NoProfil = No_Profil;
        }
        #endregion

        #region Lignes
        /// <summary>Ligne du produit (null si la commande n'en a pas).</summary>
        public LigneCommandeClient GetLigne(string NoCritmod) { return _Lignes.Find(l => l.Produit.NoCritmod == NoCritmod); }

        /// <summary>Détail du produit et de la taille (null si la commande n'en a pas).</summary>
        public DetailLigneCommandeClient GetDetail(string NoCritmod, string NoLibTaille)
        {
            LigneCommandeClient L = GetLigne(NoCritmod);
            return L == null ? null : L.GetDetail(NoLibTaille);
        }

        /// <summary>
        /// Ajoute la quantité du produit et de la taille (négative : la retire). Un détail pas encore enregistré qui revient à 0
        /// disparaît avec sa ligne si elle n'a plus rien.
        /// </summary>
        public void AddQte(InfosProduit Produit, InfosTaille Taille, int Qte, DetailLigneCommandeClient.DetailCommandeClientArgs Args)
        {
            LigneCommandeClient L = GetLigne(Produit.NoCritmod);
            if (L == null)
            {
                if (Qte <= 0) return;
                L = new LigneCommandeClient(this, Produit);
                _Lignes.Add(L);
            }
            DetailLigneCommandeClient D = L.GetDetail(Taille.NoLibTaille);
            if (D == null)
            {
                if (Qte <= 0) return;
                D = new DetailLigneCommandeClient(L, Taille, Args);
                L.Details.Add(D);
            }
            D.Qte_cde += Qte;
            if (D.Qte_cde <= 0 && D.NoDetail == "")
            {
                L.Details.Remove(D);
                if (L.Details.Count == 0 && L.NoLigne == "") _Lignes.Remove(L);
            }
        }

        /// <summary>Quantité commandée et prix unitaire du produit et de la taille fixés (la quantité ne descend pas sous l'expédié et l'annulé).</summary>
        public void ChangeQte(InfosProduit Produit, InfosTaille Taille, int Qte, decimal Pvuttc)
        {
            DetailLigneCommandeClient D = GetDetail(Produit.NoCritmod, Taille.NoLibTaille);
            if (D == null) return;
            D.Qte_cde = Math.Max(Qte, D.Qte_exp + D.Qte_annul);
            D.Pvuttc = Pvuttc;
        }

        /// <summary>Annule une quantité du produit et de la taille, au plus ce qui reste à expédier.</summary>
        public void Annulation(string NoCritmod, string NoLibTaille, int Qte)
        {
            DetailLigneCommandeClient D = GetDetail(NoCritmod, NoLibTaille);
            if (D == null) return;
            D.Qte_annul += Math.Min(Math.Max(Qte, 0), D.Qte_restante);
            RecalculEtat();
        }
        #endregion

        #region Lecture
        public static CommandeClient CreateFromNoCdeClient(ContexteMetier Contexte, string NoCde)
        {
            return CreateFromNoCdeClient(Contexte.ProgressTraitment, Contexte.Pool, Contexte.UserParams, NoCde);
        }

        public static List<CommandeClient> CreateFromNoCdesClient(ContexteMetier Contexte, IEnumerable<string> NoCdes)
        {
            return NoCdes.Select(No => CreateFromNoCdeClient(Contexte, No)).Where(C => C != null).ToList();
        }

        /// <summary>La commande enregistrée sous ce numéro, ses lignes et détails (null si elle n'existe pas).</summary>
        public static CommandeClient CreateFromNoCdeClient(ProgressTraitment Traitment, ISqlConnectionsPool Pool, IParamsValues UserParams, string NoCde)
        {
            CommandeClient C = null;
            SqlParametres.Lire(Pool, Traitment,
                "SELECT no_si_entcdecli, code_ent, date_cde, typecommande, no_external, etat, no_magasin, no_membre, no_adresses, no_adresses_fact, " +
                "no_profil, no_profil_createur, commentaire, date_livraison, tag, remise_client, frais_de_port, no_si_site, no_transporteur " +
                "FROM si_entcdecli WHERE no_si_entcdecli = @p0",
                R =>
                {
                    C = new CommandeClient(UserParams);
                    C.NoCde = SqlParametres.Texte(R, 0);
                    C.CodeEnt = R.IsDBNull(1) ? 0 : Convert.ToInt64(R.GetValue(1));
                    C.DateCde = R.IsDBNull(2) ? DateTime.MinValue : Convert.ToDateTime(R.GetValue(2));
                    C.TypeCde = (TypeCdeClient)Convert.ToInt32(R.GetValue(3));
                    C.NoExternal = SqlParametres.Texte(R, 4);
                    C.Etat = (CdeClientState)Convert.ToInt32(R.GetValue(5));
                    C.No_Magasin = SqlParametres.Texte(R, 6);
                    C.NoMembre = SqlParametres.Texte(R, 7);
                    C.NoAdresseLivraison = SqlParametres.Texte(R, 8);
                    C.NoAdresseFacturation = SqlParametres.Texte(R, 9);
                    C.NoProfil = SqlParametres.Texte(R, 10);
                    C.NoProfilCreateur = SqlParametres.Texte(R, 11);
                    C.Commentaire = SqlParametres.Texte(R, 12);
                    C.DateLivraison = R.IsDBNull(13) ? DateTime.MinValue : Convert.ToDateTime(R.GetValue(13));
                    C.Tag = SqlParametres.Texte(R, 14);
                    C.TotalRemise = Convert.ToDecimal(R.GetValue(15));
                    C.TotalFraisDePortTTC = Convert.ToDecimal(R.GetValue(16));
                    C._NoSite = SqlParametres.Texte(R, 17);
                    C._NoTransporteur = SqlParametres.Texte(R, 18);
                }, SqlParametres.No(NoCde));
            if (C == null) return null;

            SqlParametres.Lire(Pool, Traitment,
                "SELECT l.no_si_ligcdecli, l.no_critmod, m.no_modele, m.code_modele, m.libelle, c.libelle, COALESCE(c.coderef, ''), c.no_sequencephoto, " +
                "d.no_si_detcdecli, d.no_article, t.no_libtaille, t.libelle, t.ordre, d.qte_cde, d.qte_exp, d.qte_annul, d.pvuttc, d.pvuttc_normal, d.taxe1, d.taxe2, d.date_pre, d.statutvte " +
                "FROM si_ligcdecli AS l JOIN critmod AS c ON (c.no_critmod = l.no_critmod) JOIN modele AS m ON (m.no_modele = c.no_modele) " +
                "LEFT JOIN si_detcdecli AS d ON (d.no_si_ligcdecli = l.no_si_ligcdecli) LEFT JOIN libtaille AS t ON (t.no_libtaille = d.no_libtaille) " +
                "WHERE l.no_si_entcdecli = @p0 ORDER BY l.no_si_ligcdecli, t.ordre",
                R =>
                {
                    string NoLigne = SqlParametres.Texte(R, 0);
                    LigneCommandeClient L = C._Lignes.Find(x => x.NoLigne == NoLigne);
                    if (L == null)
                    {
                        InfosProduit P = new InfosProduit
                        {
                            NoCritmod = SqlParametres.Texte(R, 1), NoModele = SqlParametres.Texte(R, 2), CodeModele = SqlParametres.Texte(R, 3),
                            Libelle = SqlParametres.Texte(R, 4), Critere = SqlParametres.Texte(R, 5), CodeRef = SqlParametres.Texte(R, 6),
                            NoSequencePhoto = SqlParametres.Texte(R, 7), NoSite = C._NoSite
                        };
                        C._Lignes.Add(L = new LigneCommandeClient(C, P) { NoLigne = NoLigne });
                    }
                    if (R.IsDBNull(8)) return;
                    InfosTaille T = new InfosTaille { NoLibTaille = SqlParametres.Texte(R, 10), Libelle = SqlParametres.Texte(R, 11), Ordre = R.IsDBNull(12) ? 0 : Convert.ToInt32(R.GetValue(12)) };
                    DetailLigneCommandeClient D = new DetailLigneCommandeClient(L, T, new DetailLigneCommandeClient.DetailCommandeClientArgs(
                        Convert.ToDecimal(R.GetValue(16)), Convert.ToDecimal(R.GetValue(17)), Convert.ToDecimal(R.GetValue(18)), Convert.ToDecimal(R.GetValue(19)),
                        R.IsDBNull(20) ? DateTime.MinValue : Convert.ToDateTime(R.GetValue(20)), (StatutVte)Convert.ToInt32(R.GetValue(21))))
                    {
                        NoDetail = SqlParametres.Texte(R, 8), NoArticle = SqlParametres.Texte(R, 9),
                        Qte_cde = Convert.ToInt32(R.GetValue(13)), Qte_exp = Convert.ToInt32(R.GetValue(14)), Qte_annul = Convert.ToInt32(R.GetValue(15))
                    };
                    L.Details.Add(D);
                }, SqlParametres.No(NoCde));
            C.LoadAnnexes(Traitment, Pool);
            return C;
        }

        /// <summary>Ce que la commande tient d'autres tables (site, transporteur, colis, règlements...), lu après l'entête et les lignes.</summary>
        partial void OnLoadAnnexes(ProgressTraitment Traitment, ISqlConnectionsPool Pool);
        protected void LoadAnnexes(ProgressTraitment Traitment, ISqlConnectionsPool Pool) { OnLoadAnnexes(Traitment, Pool); }

        protected string _NoSite = "", _NoTransporteur = "";
        #endregion

        #region Etat
        /// <summary>
        /// Etat tiré des quantités d'une commande enregistrée : tout annulé, tout expédié, une partie expédiée ; sinon l'état
        /// reste (nouvelle, en paiement, en préparation...).
        /// </summary>
        public virtual void RecalculEtat()
        {
            List<DetailLigneCommandeClient> Details = _Lignes.SelectMany(l => l).ToList();
            int Cde = Details.Sum(d => d.Qte_cde), Annul = Details.Sum(d => d.Qte_annul), Exp = Details.Sum(d => d.Qte_exp);
            if (Cde == 0) return;
            if (Annul >= Cde) Etat = CdeClientState.CancelByOwner;
            else if (Exp + Annul >= Cde) Etat = CdeClientState.Finished;
            else if (Exp > 0) Etat = CdeClientState.FinishedPartial;
        }
        #endregion

        #region Enregistrement
        /// <summary>Champ du numéro de la commande : son numéro, ou le numéro magique de son insertion.</summary>
        public Field ChampNoCde(string Colonne = "no_si_entcdecli")
        {
            if (NoCde != "") return new Field(Colonne, NoCde);
            if (_MagicNoCde == null) _MagicNoCde = new MagicField("no_si_entcdecli");
            return new MagicField(Colonne, "", _MagicNoCde.GetMagicNumber());
        }

        private static Field _Champ(string Colonne, string No) { return new Field(Colonne, IsNoValid(No) ? No : Field.Nil); }

        /// <summary>Champs de l'entête écrits à chaque enregistrement.</summary>
        protected virtual List<Field> ChampsEntete()
        {
            return new List<Field>
            {
                new Field("date_cde", StringSQL.FormatSQLDateTime(DateCde)),
                new Field("typecommande", (int)TypeCde),
                new Field("no_external", NoExternal),
                new Field("etat", (int)(Etat == CdeClientState.Creation ? CdeClientState.New : Etat)),
                _Champ("no_magasin", No_Magasin),
                _Champ("no_membre", NoMembre),
                _Champ("no_adresses", NoAdresseLivraison),
                _Champ("no_adresses_fact", NoAdresseFacturation),
                _Champ("no_profil", NoProfil),
                _Champ("no_profil_createur", NoProfilCreateur),
                new Field("commentaire", Commentaire),
                DateLivraison > DateTime.MinValue ? new Field("date_livraison", StringSQL.FormatSQLDateTime(DateLivraison)) : new Field("date_livraison", Field.Nil),
                new Field("tag", Tag),
                new Field("totalttc", TotalTTC),
                new Field("remise_client", TotalRemise),
                new Field("frais_de_port", TotalFraisDePortTTC),
                _Champ("no_si_site", _NoSite),
                _Champ("no_transporteur", _NoTransporteur)
            };
        }

        /// <summary>Instructions qui écrivent ce que la commande tient d'autres tables (colis, règlements...).</summary>
        partial void OnInstructionsAnnexes(Instructions Instructions);
        /// <summary>Après l'enregistrement : numéros donnés à ce que la commande tient d'autres tables.</summary>
        partial void OnSauvegardee(ContexteMetier Contexte, NoReturns Retours);

        /// <summary>
        /// Enregistre la commande (entête, lignes, détails et leurs articles) en une opération du service, puis reprend les
        /// numéros qu'il a donnés aux nouvelles lignes.
        /// </summary>
        public virtual NoReturns Sauvegarde(ContexteMetier Contexte)
        {
            RecalculEtat();
            Instructions Ins = new Instructions();
            List<Field> Entete = ChampsEntete();
            if (NoCde == "")
            {
                Entete.Add(ChampNoCde());
                Ins.Add(new InsInsertMagic("si_entcdecli", Entete.ToArray(), new AutoCode("code_ent", "typecommande")));
            }
            else
                Ins.Add(new InsUpdateMagic("si_entcdecli", Entete.ToArray(), NoCde));

            foreach (LigneCommandeClient L in _Lignes)
            {
                if (L.NoLigne == "")
                {
                    L.Magic = new MagicField("no_si_ligcdecli");
                    Ins.Add(new InsInsertMagic("si_ligcdecli", L.Magic, ChampNoCde(), new Field("no_critmod", L.Produit.NoCritmod)));
                }
                foreach (DetailLigneCommandeClient D in L)
                    Ins.Add(D.Ecriture(No_Magasin));
            }
            OnInstructionsAnnexes(Ins);

            NoReturns Retours = Contexte.SendToReplicateur(Ins, RepPriorities.Haute, JobTypes.User_Action);
            if (NoCde == "" && _MagicNoCde != null) NoCde = Retours.ReturnMagic(_MagicNoCde.GetMagicNumber()) ?? "";
            foreach (LigneCommandeClient L in _Lignes)
            {
                if (L.Magic != null) { L.NoLigne = Retours.ReturnMagic(L.Magic.GetMagicNumber()) ?? ""; L.Magic = null; }
                foreach (DetailLigneCommandeClient D in L) D.Reprise(Retours);
            }
            _MagicNoCde = null;
            OnSauvegardee(Contexte, Retours);
            return Retours;
        }
        #endregion
    }

    /// <summary>Ligne d'une commande client : un produit et ses détails par taille.</summary>
    public partial class LigneCommandeClient : IEnumerable<DetailLigneCommandeClient>
    {
        public readonly CommandeClient CommandeClient;
        public readonly InfosProduit Produit;
        public string NoLigne = "";
        public readonly List<DetailLigneCommandeClient> Details = new List<DetailLigneCommandeClient>();
        internal MagicField Magic;

        public LigneCommandeClient(CommandeClient CommandeClient, InfosProduit Produit)
        {
            this.CommandeClient = CommandeClient;
            this.Produit = Produit;
        }

        public DetailLigneCommandeClient GetDetail(string NoLibTaille) { return Details.Find(d => d.Taille.NoLibTaille == NoLibTaille); }

        /// <summary>Champ du numéro de la ligne : son numéro, ou le numéro magique de son insertion.</summary>
        public Field ChampNoLigne()
        {
            return NoLigne != "" ? new Field("no_si_ligcdecli", NoLigne) : (Field)new MagicField("no_si_ligcdecli", "", Magic.GetMagicNumber());
        }

        public IEnumerator<DetailLigneCommandeClient> GetEnumerator() { return Details.GetEnumerator(); }
        IEnumerator IEnumerable.GetEnumerator() { return GetEnumerator(); }
    }

    /// <summary>Détail d'une ligne de commande : une taille, ses quantités commandée, expédiée, annulée, et son prix.</summary>
    public partial class DetailLigneCommandeClient
    {
        /// <summary>Prix et taxes d'un détail ajouté à une commande.</summary>
        public partial class DetailCommandeClientArgs
        {
            /// <summary>Prix unitaire TTC facturé, prix unitaire TTC normal (hors solde ou promotion).</summary>
            public decimal Pvuttc, Pvuttc_normal;
            /// <summary>Multiplicateurs des taxes (1 + taux).</summary>
            public decimal Taxe1, Taxe2;
            /// <summary>Date de prix (de la commande).</summary>
            public DateTime Date_Pre;
            public StatutVte Statut;

            public DetailCommandeClientArgs(decimal Pvuttc, decimal Pvuttc_normal, decimal Taxe1, decimal Taxe2, DateTime Date_Pre, StatutVte Statut)
            {
                this.Pvuttc = Pvuttc; this.Pvuttc_normal = Pvuttc_normal; this.Taxe1 = Taxe1; this.Taxe2 = Taxe2; this.Date_Pre = Date_Pre; this.Statut = Statut;
            }
        }

        public readonly LigneCommandeClient LigneCdeClient;
        public readonly InfosTaille Taille;
        public string NoDetail = "", NoArticle = "";
        public int Qte_cde, Qte_exp, Qte_annul;
        public decimal Pvuttc, PvuttcNormal, Taxe1, Taxe2;
        public DateTime Date_Pre;
        public StatutVte Statut;
        private MagicField _Magic, _MagicArticle;

        public DetailLigneCommandeClient(LigneCommandeClient Ligne, InfosTaille Taille, DetailCommandeClientArgs Args)
        {
            LigneCdeClient = Ligne;
            this.Taille = Taille;
            Pvuttc = Args.Pvuttc; PvuttcNormal = Args.Pvuttc_normal; Taxe1 = Args.Taxe1; Taxe2 = Args.Taxe2;
            Date_Pre = Args.Date_Pre == DateTime.MinValue ? Ligne.CommandeClient.DateCde : Args.Date_Pre;
            Statut = Args.Statut;
        }

        /// <summary>Quantité qui reste à expédier.</summary>
        public int Qte_restante { get { return Math.Max(Qte_cde - Qte_exp - Qte_annul, 0); } }

        /// <summary>Champ du numéro du détail : son numéro, ou le numéro magique de son insertion.</summary>
        public Field ChampNoDetail(string Colonne = "no_si_detcdecli")
        {
            if (NoDetail != "") return new Field(Colonne, NoDetail);
            if (_Magic == null) _Magic = new MagicField("no_si_detcdecli");
            return new MagicField(Colonne, "", _Magic.GetMagicNumber());
        }

        /// <summary>Ecriture du détail ; un nouveau détail prend l'article du produit et de la taille dans le magasin (créé s'il manque).</summary>
        internal Instructions Ecriture(string No_Magasin)
        {
            Instructions Ins = new Instructions();
            List<Field> F = new List<Field>
            {
                new Field("qte_cde", Qte_cde), new Field("qte_exp", Qte_exp), new Field("qte_annul", Qte_annul),
                new Field("pvuttc", Pvuttc), new Field("pvuttc_normal", PvuttcNormal), new Field("taxe1", Taxe1), new Field("taxe2", Taxe2),
                new Field("date_pre", StringSQL.FormatSQLDateTime(Date_Pre)), new Field("statutvte", (int)Statut)
            };
            if (NoDetail != "")
            {
                Ins.Add(new InsUpdateMagic("si_detcdecli", F.ToArray(), NoDetail));
                return Ins;
            }
            Field Article = new Field("no_article", NoArticle);
            if (NoArticle == "")
            {
                _MagicArticle = new MagicField("no_article");
                Ins.Add(new InstArticle(new Field("no_critmod", LigneCdeClient.Produit.NoCritmod), new Field("no_magasin", No_Magasin),
                    new Field("no_libtaille", Taille.NoLibTaille), _MagicArticle));
                Article = new MagicField("no_article", "", _MagicArticle.GetMagicNumber());
            }
            F.Add(ChampNoDetail());
            F.Add(LigneCdeClient.ChampNoLigne());
            F.Add(Article);
            F.Add(new Field("no_libtaille", Taille.NoLibTaille));
            Ins.Add(new InsInsertMagic("si_detcdecli", F.ToArray()));
            return Ins;
        }

        /// <summary>Numéros donnés par le service au détail et à son article.</summary>
        internal void Reprise(NoReturns Retours)
        {
            if (_Magic != null) { NoDetail = Retours.ReturnMagic(_Magic.GetMagicNumber()) ?? ""; _Magic = null; }
            if (_MagicArticle != null) { NoArticle = Retours.ReturnMagic(_MagicArticle.GetMagicNumber()) ?? ""; _MagicArticle = null; }
        }
    }
}
