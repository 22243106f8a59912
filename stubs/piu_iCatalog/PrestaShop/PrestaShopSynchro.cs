// Replaces the product's piu_iCatalog library (not in this repository): the synchronisation of a PrestaShop site — the models
// published on the site (si_critmod) sent as products (one combination a size, reference "critère-taille"), their stock and price,
// and the site's orders brought back as internet orders (si_entcdecli, no_external: the site's order number).
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Xml;
using InfosReaders;
using piu_iCatalog.GestionCdes;
using piu_iCatalog.PrestaShop.Cron;
using RepCommon;
using RepGestionBase;
using RepGestionBase.Replication;

namespace piu_iCatalog.PrestaShop
{
    public partial class PrestaShopSynchro
    {
        public readonly PrestaShopWebSiteConfiguration Site;
        private readonly ContexteMetier _Contexte;
        /// <summary>Compte rendu : produits envoyés, commandes reçues.</summary>
        public int ProduitsEnvoyes, StocksEnvoyes, CommandesRecues;

        public PrestaShopSynchro(ContexteMetier Contexte, PrestaShopWebSiteConfiguration Site)
        {
            _Contexte = Contexte;
            this.Site = Site;
        }

        private PrestaShopXmlConfig Cfg { get { return Site.Config; } }
        private XmlDocument _Demande(string Methode, string Ressource, XmlDocument Corps = null) { return PrestaShopWebService.Demande(Cfg.URL, Cfg.APIKey, Methode, Ressource, Corps); }
        private static string _Texte(object V) { return Convert.ToString(V, CultureInfo.InvariantCulture); }

        /// <summary>Ce que les arguments de la tâche demandent, dans l'ordre : catalogue, stocks et prix, ventes.</summary>
        public void Synchronise(PrestaShopCronArgs Args)
        {
            if (string.IsNullOrEmpty(Cfg.URL)) throw new InvalidOperationException(LoadResources.LoadPack.StringFormat("Le site {0} n'a pas d'adresse", Site.Libelle));
            if (Args.ExportCatalogue) ExportCatalogue(Args.ResyncAll);
            if (Args.ExportStockEtPrix) ExportStockEtPrix();
            if (Args.ImportVentes && (Cfg.Options & PrestaShopSyncOptions.NoSalesOrder) == 0) ImportVentes();
        }

        #region Catalogue
        /// <summary>
        /// Les critères publiés (ou dépubliés) du site pas encore envoyés (tous si Tout) : créés sur le site (son numéro gardé dans
        /// si_critmod.id_prestashop) ou mis à jour, leurs tailles en déclinaisons ; un critère dépublié devient inactif.
        /// </summary>
        public void ExportCatalogue(bool Tout)
        {
            List<object[]> criteres = new List<object[]>();
            _Contexte.SQLReaderParam("SELECT sc.no_si_critmod, sc.no_critmod, COALESCE(sc.id_prestashop, ''), sc.published, COALESCE(NULLIF(sc.libelle, ''), m.libelle || ' ' || c.libelle), " +
                "COALESCE(sc.description, ''), COALESCE(sc.summary, ''), m.code_modele, m.no_grille_taille FROM si_critmod AS sc JOIN critmod AS c ON (c.no_critmod = sc.no_critmod) " +
                "JOIN modele AS m ON (m.no_modele = c.no_modele) WHERE sc.no_si_site = @p0 AND sc.quarantaine = 0 AND (@p1 OR sc.ps_sync = 0) ORDER BY sc.no_si_critmod",
                new object[] { Site.NoSite, Tout }, R => { object[] v = new object[R.DataReader.FieldCount]; R.DataReader.GetValues(v); criteres.Add(v); });

            foreach (object[] c in criteres)
            {
                string id = _Texte(c[2]);
                bool publie = Convert.ToInt32(c[3]) == 1;
                if (id == "" && !publie) continue;
                List<KeyValuePair<string, string>> champs = new List<KeyValuePair<string, string>> {
                    new KeyValuePair<string, string>("reference", _Texte(c[7])),
                    new KeyValuePair<string, string>("name", _Texte(c[4]).Trim()),
                    new KeyValuePair<string, string>("description", _Texte(c[5])),
                    new KeyValuePair<string, string>("description_short", _Texte(c[6])),
                    new KeyValuePair<string, string>("id_category_default", Cfg.RootCategoryID),
                    new KeyValuePair<string, string>("active", publie ? "1" : "0"),
                    new KeyValuePair<string, string>("price", _Prix(_Texte(c[1])).ToString("0.00####", CultureInfo.InvariantCulture)),
                };
                if (id == "")
                {
                    XmlDocument rep = _Demande("POST", "products", PrestaShopWebService.Document("product", champs));
                    id = PrestaShopWebService.Valeur((XmlElement)rep.DocumentElement.FirstChild, "id");
                    if (id == "") throw new InvalidOperationException(LoadResources.LoadPack.StringFormat("Le site n'a pas rendu le numéro du produit {0}", c[7]));
                    _Contexte.SQLReaderParam("SELECT no_libtaille FROM libtaille WHERE no_grille_taille = @p0 AND quarantaine = 0 ORDER BY ordre", new object[] { c[8] }, R =>
                        _Demande("POST", "combinations", PrestaShopWebService.Document("combination", new[] {
                            new KeyValuePair<string, string>("id_product", id),
                            new KeyValuePair<string, string>("reference", _Texte(c[1]) + "-" + _Texte(R.DataReader.GetValue(0))) })));
                }
                else
                {
                    champs.Insert(0, new KeyValuePair<string, string>("id", id));
                    _Demande("PUT", "products/" + id, PrestaShopWebService.Document("product", champs));
                }
                _Contexte.SendToReplicateur(new InstructionUpdate("si_critmod", new[] { new Field("id_prestashop", id), new Field("ps_sync", 1) }, _Texte(c[0])));
                ProduitsEnvoyes++;
            }
        }

        /// <summary>Prix de vente du critère dans le magasin du site (le plus haut de ses tailles).</summary>
        private decimal _Prix(string NoCritmod)
        {
            object p = _Contexte.SQLReaderParam("SELECT MAX(pva) FROM article WHERE no_critmod = @p0 AND no_magasin = @p1 AND quarantaine = 0",
                long.Parse(NoCritmod), RepGestionSQL.SqlParametres.No(Site.NoMagasin));
            return p == null ? 0 : Convert.ToDecimal(p);
        }
        #endregion

        #region Stocks et prix
        /// <summary>Stock (magasin du site) de chaque taille des produits envoyés, et leur prix, sauf si le site les garde pour lui.</summary>
        public void ExportStockEtPrix()
        {
            bool stock = (Cfg.Options & PrestaShopSyncOptions.DoNotSyncStock) == 0, prix = (Cfg.Options & PrestaShopSyncOptions.DoNotSyncPrice) == 0;
            Dictionary<string, string> produits = _Contexte.SqlQueryMap<string, string>("SELECT id_prestashop, CAST(no_critmod AS text) FROM si_critmod WHERE no_si_site = @p0 AND quarantaine = 0 AND published = 1 AND COALESCE(id_prestashop, '') <> ''",
                new object[] { Site.NoSite });
            foreach (KeyValuePair<string, string> p in produits)
            {
                if (prix)
                    _Demande("PUT", "products/" + p.Key, PrestaShopWebService.Document("product", new[] {
                        new KeyValuePair<string, string>("id", p.Key), new KeyValuePair<string, string>("price", _Prix(p.Value).ToString("0.00####", CultureInfo.InvariantCulture)) }));
                if (!stock) continue;
                foreach (XmlElement d in PrestaShopWebService.Elements(_Demande("GET", "combinations?display=full&filter[id_product]=" + p.Key)))
                {
                    string[] r = PrestaShopWebService.Valeur(d, "reference").Split('-');
                    if (r.Length != 2) continue;
                    object q = _Contexte.SQLReaderParam("SELECT COALESCE(SUM(stock), 0) FROM article WHERE no_critmod = @p0 AND no_libtaille = @p1 AND no_magasin = @p2 AND quarantaine = 0",
                        long.Parse(r[0]), long.Parse(r[1]), RepGestionSQL.SqlParametres.No(Site.NoMagasin));
                    string id = PrestaShopWebService.Valeur(d, "id");
                    _Demande("PUT", "combinations/" + id, PrestaShopWebService.Document("combination", new[] {
                        new KeyValuePair<string, string>("id", id), new KeyValuePair<string, string>("id_product", p.Key),
                        new KeyValuePair<string, string>("reference", PrestaShopWebService.Valeur(d, "reference")),
                        new KeyValuePair<string, string>("quantity", _Texte(q)) }));
                }
                StocksEnvoyes++;
            }
        }
        #endregion

        #region Ventes
        /// <summary>Les commandes du site pas encore reçues ; une ligne désigne la déclinaison envoyée (sa référence « critère-taille »).</summary>
        public void ImportVentes()
        {
            CommandesRecues += ImportCommandes(_Contexte, Site.NoSite.ToString(CultureInfo.InvariantCulture), Site.Libelle, ConfigSiteInternet.SiteTypes.PrestaShop, Site.NoMagasin,
                Site.NoProfilVendeur, PrestaShopWebService.Elements(_Demande("GET", "orders?display=full")),
                l => PrestaShopWebService.Valeur((XmlElement)_Demande("GET", "combinations/" + PrestaShopWebService.Valeur(l, "product_attribute_id")).DocumentElement.FirstChild, "reference"));
        }

        /// <summary>
        /// Les commandes d'un site pas encore reçues (leur numéro n'est pas le no_external d'une commande du site) deviennent des
        /// commandes internet du magasin du site, le client retrouvé par son mail ; Reference donne la référence « critère-taille »
        /// d'une ligne (associations/order_rows/order_row). Rend le nombre de commandes créées.
        /// </summary>
        public static int ImportCommandes(ContexteMetier Contexte, string NoSite, string Libelle, ConfigSiteInternet.SiteTypes Type, string NoMagasin, string NoProfil,
            IEnumerable<XmlElement> Commandes, Func<XmlElement, string> Reference)
        {
            int n = 0;
            HashSet<string> recues = new HashSet<string>();
            Contexte.SQLReaderParam("SELECT no_external FROM si_entcdecli WHERE no_si_site = @p0", new object[] { long.Parse(NoSite) }, R => recues.Add(_Texte(R.DataReader.GetValue(0))));
            ConfigSiteInternet site = new ConfigSiteInternet { NoSite = NoSite, Libelle = Libelle, TypeSite = Type };
            foreach (XmlElement o in Commandes)
            {
                string id = PrestaShopWebService.Valeur(o, "id");
                if (id == "" || recues.Contains(id)) continue;
                DateTime date;
                if (!DateTime.TryParse(PrestaShopWebService.Valeur(o, "date_add"), CultureInfo.InvariantCulture, DateTimeStyles.None, out date)) date = DateTime.Now;
                string membre = _Texte(Contexte.SQLReaderParam("SELECT no_membre FROM membre WHERE lower(mail) = lower(@p0) AND quarantaine = 0 ORDER BY no_membre LIMIT 1",
                    PrestaShopWebService.Valeur(o, "email")));
                CommandeClient cde = new CommandeClient(site, NoProfil, Contexte.UserParams);
                cde.SetCommandeClient(TypeCdeClient.Internet, NoMagasin, membre, "", date, PrestaShopWebService.Valeur(o, "reference"), DateTime.MinValue, NoProfil);
                cde.NoExternal = id;
                XmlElement lignes = o["associations"] == null ? null : o["associations"]["order_rows"];
                if (lignes != null)
                    foreach (XmlElement l in lignes.ChildNodes)
                    {
                        string[] r = (Reference(l) ?? "").Split('-');
                        if (r.Length != 2) continue;
                        decimal pu = decimal.Parse(PrestaShopWebService.Valeur(l, "unit_price_tax_incl"), CultureInfo.InvariantCulture);
                        cde.AddQte(InfosProduit.CreateFromNo(Contexte.ProgressTraitment, Contexte.Pool, NoSite, r[0]),
                            InfosTaille.CreateFromNo(Contexte.ProgressTraitment, Contexte.Pool, r[1]), int.Parse(PrestaShopWebService.Valeur(l, "product_quantity")),
                            new DetailLigneCommandeClient.DetailCommandeClientArgs(pu, pu, 1, 1, date, StatutVte.aucun));
                    }
                cde.Sauvegarde(Contexte);
                n++;
            }
            return n;
        }
        #endregion
    }
}
