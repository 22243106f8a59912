/*
 * Wraps one loyalty card record and its child tables (codes, card type, floating point lots,
 * member with family, address and country) as a CMetier business object with typed getters and
 * setters. The public constructor subscribes to the save and load events. Before saving, it tidies
 * barcodes and sets barcode masks. After loading, it builds the gift list and, when FidelisaApi is
 * enabled, pulls points from the remote service. After saving, it pushes points back, and before
 * commit it writes a his_carte history row through the replicator. _CarteClient is created in
 * NewClass, or supplied by the internal read-only constructor. The card-type helper is cached
 * lazily and cleared whenever the record or its type changes. Static loaders find cards by member,
 * family, card number, barcode or mail and load each card separately.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using RepMetier;
using RepGestionBase;
using RepGestionBase.Replication;
using RepCommon.Constantes;
using RepCommon;
using TemplateObjet;
using TemplateObjet.API;
using RepGestionSQL;
using Filters;
using RepCommon.TypeFilters;
using ralrifen_Systeme.Utilitaire;

namespace torbeZo
{
    public class MetierCarteClient : CMetier
    {
        /// <summary>
        /// Gift cache. It stays null until LoadCadeaux first runs, and once filled it is never
        /// rebuilt in this class, even if the card type changes afterwards.
        /// </summary>
        private List<InfoCadeaux> _Cadeaux;
        /// <summary>
        /// Root "carte" record. Every getter and setter here reads or writes a field on it or on
        /// one of its child tables.
        /// </summary>
        private TClassTable _CarteClient;
        /// <summary>
        /// Cached card-type helper, cleared by NewClass and SetCarteClientNoTypeCarte.
        /// GetCarteClientPRemise, GetPointFlottantRestant and the before-save handler read this
        /// field directly instead of the property, so they depend on it having been built already.
        /// </summary>
        private MetierTypeCarteClient _MetierTypeCarteClient;

        /// <summary>
        /// Card and Customer are filled through the out parameters of GetPoint in ApresLoad. Gains
        /// is filled only when the card has a member number. All three stay null when FidelisaApi
        /// is not enabled or ImportFidelisa is set.
        /// </summary>
        public ralrifen_Systeme.Utilitaire.FidelisaApi.card Card;
        public ralrifen_Systeme.Utilitaire.FidelisaApi.customer Customer;
        public ralrifen_Systeme.Utilitaire.FidelisaApi.Gains Gains;

        /// <summary>
        /// Returns the cached list itself, so changes made by the caller change the cache. When
        /// nothing is loaded yet, it returns a fresh empty list rather than triggering a load.
        /// </summary>
        public List<InfoCadeaux> GetCadeaux()
        {
            if (_Cadeaux == null)
                return new List<InfoCadeaux>();
            return _Cadeaux;
        }

        /// <summary>
        /// Builds the cache on the first call only. With no Point, it returns the cached list
        /// itself. With a Point, it returns a new list of the gifts costing at most that many
        /// points. For example, gifts costing 100 and 250 points with Point = 200 return only the
        /// 100-point gift.
        /// </summary>
        internal List<InfoCadeaux> LoadCadeaux(ContexteMetier ContexteMetier, int? Point = null)
        {
            if (_Cadeaux == null)
                _Cadeaux = _LoadCadeaux(ContexteMetier);
            if (Point == null)
                return _Cadeaux;
            List<InfoCadeaux> Ret = new List<InfoCadeaux>();
            foreach (InfoCadeaux ic in _Cadeaux)
            {
                if (ic.Point <= Point.Value)
                    Ret.Add(ic);
            }
            return Ret;
        }
        /// <summary>
        /// Assembles gifts from two sources. Amount and percentage tiers come from the point
        /// options of a CartePoint card. Article gifts come from the selector queries when the card
        /// type's Cadeau option is on. The tiers come first in the list.
        /// </summary>
        private List<InfoCadeaux> _LoadCadeaux(ContexteMetier ContexteMetier)
        {
            #region liste cadeaux
            List<InfoCadeaux> Ret = new List<InfoCadeaux>();
            bool DefCadeau = false;
            // Only these two card kinds contribute anything. Any other ActionCarte value leaves
            // DefCadeau false and the list empty.
            switch (MetierTypeCarteClient.GetOptionCarte().ActionCarte)
            {
                case TypeCarte.CarteFidelite:
                    DefCadeau = MetierTypeCarteClient.GetOptionFidelite().Cadeau;
                    break;
                case TypeCarte.CartePoint:
                    TPoint OptionPoint = MetierTypeCarteClient.GetOptionPoint();
                    DefCadeau = OptionPoint.Cadeau;
                    if (OptionPoint.Montant)
                    {
                        // Each ListMontant entry is read as a pair: index 0 is the amount and
                        // index 1 is the point cost. The cast to int truncates, so an entry of
                        // [10, 150.9] becomes a 10-unit gift costing 150 points. An entry with
                        // fewer than two values throws.
                        foreach (List<decimal> ic in OptionPoint.ListMontant)
                        {
                            InfoCadeaux infoc = new InfoCadeaux();
                            infoc.Montant = ic[0];
                            infoc.Point = (int)ic[1];
                            infoc.cheque = OptionPoint.Cheque;
                            Ret.Add(infoc);
                        }   
                    }
                    if (OptionPoint.Pourcentage)
                    {
                        // Same pair layout as the amounts: index 0 is the percentage and index 1
                        // is the point cost.
                        foreach (List<decimal> ic in OptionPoint.ListPourcentage)
                        {
                            InfoCadeaux infoc = new InfoCadeaux();
                            infoc.Pourcentage = ic[0];
                            infoc.Point = (int)ic[1];
                            infoc.cheque = OptionPoint.Cheque;
                            Ret.Add(infoc);
                        }
                    }
                    break;
            }
            // Article gifts are only queried when the card type enables gifts, whichever card kind
            // set the flag.
            if (DefCadeau)
            {
                string SQlI = "";
                // The filter is given the base query, then reused for each selector: its XML
                // parameters are assigned to XMLFilter, and the resulting SQLFilter text becomes
                // that selector's WHERE clause.
                var filter = ContexteMetier.CreateFilter();
                filter.FilterQuery("SELECT distinct m.code_modele, m.libelle, c.libelle, n1.libelle, n2.libelle, n3.libelle, n3.libelle, lt.libelle, 0, " + 0 + ", c.no_critmod, lt.no_libtaille FROM critmod AS c " +
                       "LEFT JOIN critcode USING(no_critmod) " +
                       "LEFT JOIN libtaille AS lt USING(no_libtaille) " +
                                "LEFT JOIN modele AS m USING(no_modele) " +
                       "LEFT JOIN niveau1 AS n1 USING (no_niveau1) " +
                       "LEFT JOIN niveau2 AS n2 USING (no_niveau2) " +
                       "LEFT JOIN niveau3 AS n3 USING(no_niveau3) " +
                       "LEFT JOIN niveau4 AS n4 USING (no_niveau4)");
                // Only selectors that are both Valide and Inclure are used. Each one adds one
                // SELECT whose tenth column is its Donnee converted to int, and that column is
                // later read back as the gift's point cost.
                foreach (MetierTypeCarteClient.Selecteur selecteur in MetierTypeCarteClient.GetSelecteurs())
                {
                    if (selecteur.Quarantaine == TypeQuarantaine.Valide && selecteur.Type == TypeSelecteur.Inclure)
                    {
                        filter.XMLFilter = selecteur.ParamSelecteur;
                        var sql1 = filter.SQLFilter;
                        string strSQl = "";
                        // When the selector yields no SQL condition, its query has no WHERE
                        // clause, so it covers every row of the joined tables.
                        if (sql1 != "")
                        {
                            strSQl = $"SELECT distinct m.code_modele, m.libelle, c.libelle, n1.libelle, n2.libelle, n3.libelle, n3.libelle, lt.libelle, 0, {Convert.ToInt32(selecteur.Donnee)}, c.no_critmod, lt.no_libtaille FROM critmod AS c " +
                                "LEFT JOIN critcode USING(no_critmod) " +
                                "LEFT JOIN libtaille AS lt USING(no_libtaille) " +
                                "LEFT JOIN modele AS m USING(no_modele) " +
                                "LEFT JOIN niveau1 AS n1 USING (no_niveau1) " +
                                "LEFT JOIN niveau2 AS n2 USING (no_niveau2) " +
                                "LEFT JOIN niveau3 AS n3 USING(no_niveau3) " +
                                "LEFT JOIN niveau4 AS n4 USING (no_niveau4)" +
                                $" WHERE {sql1}";

                        }
                        else
                            strSQl = $"SELECT distinct m.code_modele, m.libelle, c.libelle, n1.libelle, n2.libelle, n3.libelle, n3.libelle, lt.libelle, 0, {Convert.ToInt32(selecteur.Donnee)}, c.no_critmod, lt.no_libtaille FROM critmod AS c " +
                                "LEFT JOIN critcode USING(no_critmod) " +
                                "LEFT JOIN libtaille AS lt USING(no_libtaille) " +
                                "LEFT JOIN modele AS m USING(no_modele) " +
                                "LEFT JOIN niveau1 AS n1 USING (no_niveau1) " +
                                "LEFT JOIN niveau2 AS n2 USING (no_niveau2) " +
                                "LEFT JOIN niveau3 AS n3 USING(no_niveau3) " +
                                "LEFT JOIN niveau4 AS n4 USING (no_niveau4)";
                        // The selector queries are joined with UNION. UNION only merges rows whose
                        // columns are all equal, so the same article reached by two selectors with
                        // different Donnee values appears twice.
                        if (SQlI == "")
                            SQlI = strSQl;
                        else
                            SQlI += " UNION " + strSQl;
                    }
                }
                // Without any valid including selector, no query runs and only the tiers are
                // returned.
                if (SQlI != "")
                {
                    // LIMIT 50 applies to the whole UNION. The Count check also counts the tiers
                    // added earlier, so the total list is capped at 50. For example, with 3 tiers,
                    // at most 47 article rows are added.
                    ContexteMetier.SQLReader(SQlI + " LIMIT 50 ", data =>
                    {
                        if (Ret.Count >= 50)
                            return;
                        List<string> Libelle = new List<string>();
                        // The label is built from the uppercased model code, the styled level
                        // labels from columns 3 to 6 joined by SansChaineVide, and the size label
                        // uppercased in parentheses. The parts are then joined again through
                        // SansChaineVide.
                        Libelle.Add(data.DataReader.GetString(0).ToUpper());
                        Libelle.Add(FormatString.SansChaineVide(FormatString.Style(data.DataReader.GetString(3)), FormatString.Style(data.DataReader.GetString(4)), FormatString.Style(data.DataReader.GetString(5)), FormatString.Style(data.DataReader.GetString(6))));
                        Libelle.Add($"({data.DataReader.GetString(7).ToUpper()})");
                        InfoCadeaux cad = new InfoCadeaux();
                        cad.Libelle = FormatString.SansChaineVide(Libelle);
                        // The point cost comes from column 9, which holds the selector's Donnee.
                        // Columns 10 and 11 give the criterion and size identifiers of the
                        // article.
                        cad.Point = Convert.ToInt32(data.DataReader.GetString(9));
                        cad.No_CritMod = data.DataReader.GetInt64(10);
                        cad.No_LibTaille = data.DataReader.GetInt64(11);
                        Ret.Add(cad);
                    }
                    );
                }

            }
            return Ret;
            #endregion
        }

        /// <summary>
        /// Gives other code a Ref_Carte description with the requested access mode, so a carte
        /// table can be built with the same child structure as this class uses.
        /// </summary>
        public static TRefTable GetRefCarte(TypeRW TypeRW)
        {
            return new Ref_Carte(TypeRW);
        }

        /// <summary>
        /// Public constructor, used by the static loaders. It sets transactional client mode and
        /// Membre replication priority, then attaches the four event handlers. The internal
        /// read-only constructor attaches none of them.
        /// </summary>
        public MetierCarteClient(List<PluginMetier> PluginMetiers = null) :
            base(PluginMetiers)
        {
            TransactionClient = true;
            RepPriorities = Constantes.RepPriorities.Membre;
            // modif avant la sauvegarde 
            EvAvantSauvegarde += (sender, e) =>
            {
                // First pass: code rows created in this session and still blank are deleted. Next,
                // if the code collection is empty, one fresh row is added. Last pass: every new
                // row with no code gets a barcode mask, so a code is generated for it on insert.
                foreach (TClassTable CodeCarte in _CarteClient.GetTables("codecarte").A_Afficher)
                {
                    TClassTable table = CodeCarte.GetTable("code");
                    if (table.IsCreation && (string)table["code"] == "")
                        CodeCarte.Delete();
                }
                TClassTables CodeCartes = _CarteClient.GetTables("codecarte");
                if (CodeCartes.Count == 0)
                    CodeCartes.AddNewClassTable();
                foreach (TClassTable CodeCarte in _CarteClient.GetTables("codecarte").A_Afficher)
                {
                    TClassTable table = CodeCarte.GetTable("code");
                    if (table.IsCreation)
                    {
                        if ((string)table["code"] == "" || table["code"] == null)
                        {
                            // AutoCalCuls[0] is the AutoCodeBarres that Ref_Code attaches. The
                            // card type's FormatCode is used unless EncodageDefaut is set, in
                            // which case the same default mask as Ref_Code is applied.
                            AutoCodeBarres AutoCB = table.AutoCalCuls[0] as AutoCodeBarres;
                            if (!_MetierTypeCarteClient.GetOptionCarte().EncodageDefaut)
                            {
                                AutoCB.Masque = _MetierTypeCarteClient.GetOptionCarte().FormatCode;
                            }
                            else
                                AutoCB.Masque = "29<id>______<key>";
                        }
                        }
                }
            };

            //modif après le load
            EvApresLoad += (sender, e) => ApresLoad(e.ContexteMetier);

            // modif après la sauvegarde
            EvApresSauvegarde += (sender, e) =>
            {
                // After a save, the card's points are posted with a note naming the user who
                // saved. Setting ImportFidelisa skips this step.
                if (FidelisaApi.IsFidelisa(e.ContexteMetier.UserParams) && !ImportFidelisa)
                {
                    FidelisaApi FAPI = new FidelisaApi(e.ContexteMetier, true);
                    FAPI.PostPoint(e.ContexteMetier, GetCarteNoCarte(), null, "Modification utilisateur : " + e.ContexteMetier.UserParams.Username);
                }
            };

            // événement pour écrire dans l'historique
            EvApresSauvegardeAvantCommit += (sender, e) =>
            {
                // On va récupérer le rev_user
                long no_rev_user = (long)e.ContexteMetier.SQLReader($"SELECT no_rev_user FROM rev_user WHERE no_profil = {e.ContexteMetier.UserParams.No_Profil}");
                // On crée tous nos champs
                List<Field> fields = new List<Field> {
                    new Field("n_point", GetCarteClientNPoint()),
                    new Field("n_article", GetCarteClientNArticle()),
                    new Field("n_passage", GetCarteClientNPassage()),
                    new Field("vente", GetCarteClientVente()),
                    new Field("montant_cadeaux", GetCarteClientMontantCadeaux()),
                    new Field("typemodif", 3),
                    GetPrincipalMagicField("no_carte"),
                    new Field("heure", (StringSQL.FormatSQLUDateTime(DateTime.UtcNow))),
                    new Field("no_rev_user", no_rev_user)
                };
                // On ajoute à l'historique.
                InsInsertMagic instruction = new InsInsertMagic("his_carte", fields.ToArray());
                // The history row records the current counters, typemodif 3, the card's key as a
                // magic field, the UTC save time and the rev_user found for the user's profile. It
                // is queued to the replicator with the class priority before the transaction
                // commits.
                e.ContexteMetier.SendToReplicateur(instruction, RepPriorities, JobTypes.JobUse, null, false);
            };
        }

        /// <summary>
        /// When FidelisaApi is enabled and this is not an import, Reload is forced to true whatever
        /// the caller passed. Otherwise the caller's choice is kept.
        /// </summary>
        public override void Sauvegarde(ContexteMetier ContexteMetier, bool Reload = false)
        {
            if (FidelisaApi.IsFidelisa(ContexteMetier.UserParams) && !ImportFidelisa)
            {
                base.Sauvegarde(ContexteMetier, true);
            }
            else
                base.Sauvegarde(ContexteMetier, Reload);
        }
        /// <summary>
        /// Wraps an existing record as read-only. _ReadOnly stops NewClass from replacing
        /// _CarteClient and makes ListCheckData report error 3. No save or load handlers are
        /// attached, so ApresLoad is called directly here.
        /// </summary>
        protected internal MetierCarteClient(ContexteMetier ContexteMetier, TClassTable CarteClient) : base(null)
        {
            _ReadOnly = true;
             _CarteClient = CarteClient;
            ApresLoad(ContexteMetier);
        }

        /// <summary>
        /// The code is normalised by trimming spaces and leading zeros, so "000123 " becomes "123".
        /// A null or empty input does nothing.
        /// </summary>
        public void SetCode(string codebarre)
        {
            if (codebarre == null || codebarre == "")
                return;
            codebarre = codebarre.Trim().TrimStart(new Char[] { '0' });
            bool exist = false;
            foreach (TClassTable CodeCarte in _CarteClient.GetTables("codecarte").A_Afficher)
            {
                TClassTable table = CodeCarte.GetTable("code");
                // Every new row that is still blank receives the code. A row that already holds
                // the same code also counts as a match, so no duplicate row is added.
                if (table.IsCreation && (string)table["code"] == "")
                {
                    table["code"] = codebarre;
                    exist = true;
                }
                else
                if ((string)table["code"] == codebarre)
                    exist = true;
            }
            // Only when no row was filled or matched is a new code row created, and the normalised
            // code written into it.
            if (!exist)
            {
                MagicNumber magic = AddCodeCarte();
                _CarteClient.GetTables("codecarte")[magic].GetTable("code")["code"] = codebarre;
            }
        }
        /// <summary>
        /// Loads the gift list first, since it needs the card type. The remote point fetch runs
        /// inside try, so any failure only logs a warning and keeps the points as loaded from the
        /// database.
        /// </summary>
        private void ApresLoad(ContexteMetier ContexteMetier)
        {
            LoadCadeaux(ContexteMetier);
            try
            {
                if (FidelisaApi.IsFidelisa(ContexteMetier.UserParams) && !ImportFidelisa)
                {
                    FidelisaApi FAPI = new FidelisaApi(ContexteMetier, true);
                    // When the service returns null points, n_point stays unchanged. Card and
                    // Customer are set whichever way the call returns.
                    int? Point = FAPI.GetPoint(ContexteMetier, GetCarteNoCarte(), out Card, out Customer);
                    if (Point != null)
                        SetCarteClientNPoint(Point.Value);
                    if (GetCarteClientNoMembre() != null)
                        Gains = FAPI.GetGains(ContexteMetier, GetCarteClientNoMembre().Value);
                }
            }
            catch (Exception ex)
            {
                ContexteMetier.Logs.Warning(ex);
            }
            // Set outside the try, so it holds even when the fetch failed. It is true only with
            // FidelisaApi enabled and the FidelisaPeremption parameter on. When true,
            // MiseAJourDate and IsCarteValide ignore the expiry date.
            _ForceExterieur = FidelisaApi.IsFidelisa(ContexteMetier.UserParams) && ContexteMetier.UserParams.GetBool("FidelisaPeremption");
        }

        /// <summary>
        /// Runs under the same lock as the MetierTypeCarteClient getter. A new record is built only
        /// for writable instances. The type cache is always cleared so it is rebuilt from the
        /// current record's typecarte child.
        /// </summary>
        protected override TClassTable[] NewClass(TClassTable Parent, CMetier.ContexteCMetier ContexteCMetier)
        {
            lock (this)
            {
                if (!_ReadOnly)
                    _CarteClient = new TClassTable(Parent, new Ref_Carte(), ContexteCMetier);
                _MetierTypeCarteClient = null;
                return new TClassTable[] { _CarteClient };
            }
        }

        /// <summary>
        /// A card counts as having a member only when the membre child exists and is keyed. Every
        /// GetMembre* shortcut below relies on this and returns an empty or zero default otherwise.
        /// </summary>
        public bool IsMembre()
        {
            TClassTable Membre = _CarteClient.GetTable("membre");
            if (Membre == null) return false;
            return Membre.IsPrimaryKey;
        }

        /// <summary>
        /// Builds the helper lazily from the typecarte child of the current record. It locks on
        /// this, so it cannot interleave with NewClass swapping the record.
        /// </summary>
        public MetierTypeCarteClient MetierTypeCarteClient
        {
            get
            {
                lock (this)
                {
                    if (_MetierTypeCarteClient == null)
                        _MetierTypeCarteClient = new MetierTypeCarteClient(_CarteClient.GetTable("typecarte"));
                    return _MetierTypeCarteClient;
                }
            }
        }

        // Get/Set

        public long? GetCarteClientNoCarte()
        {
            return (long?)_CarteClient["no_carte"];
        }
        public long? GetCarteClientNoMembre()
        {
            return (long?)_CarteClient["no_membre"];
        }

        /// <summary>
        /// Unlike the GetMembre* shortcuts, this reads the membre child without checking IsMembre
        /// first.
        /// </summary>
        public long? GetCarteClientFamilleClient()
        {
            return (long?)_CarteClient.GetTable("membre")["no_familleclient"];
        }

        /// <summary>
        /// Non-nullable version of GetCarteClientNoCarte: the cast throws when no_carte is null
        /// instead of returning null.
        /// </summary>
        public long GetCarteNoCarte()
        {
            return (long)_CarteClient["no_carte"];
        }

        public long GetCarteClientNoTypeCarte()
        {
            return (long)_CarteClient["no_typecarte"];
        }
        public DateTime? GetCarteClientDateValidite()
        {
            return (DateTime?)_CarteClient["date_validite"];
        }
        /// <summary>
        /// Ref_Carte gives the counter fields 0 as their read default through SetLecture. These
        /// casts expect values boxed as exactly int or decimal.
        /// </summary>
        public int GetCarteClientNArticle()
        {
            return (int)_CarteClient["n_article"];
        }
        public int GetCarteClientNPassage()
        {
            return (int)_CarteClient["n_passage"];
        }
        public decimal GetCarteClientVente()
        {
            return (decimal)_CarteClient["vente"];
        }
        public decimal GetCarteClientMontantCadeaux()
        {
            return (decimal)_CarteClient["montant_cadeaux"];
        }
        public int GetCarteClientTotalArticle()
        {
            return (int)_CarteClient["total_article"];
        }
        public int GetCarteClientTotalPassage()
        {
            return (int)_CarteClient["total_passage"];
        }
        public decimal GetCarteClientTotalVente()
        {
            return (decimal)_CarteClient["total_vente"];
        }
        public int GetCarteClientNPoint()
        {
            return (int)_CarteClient["n_point"];
        }
        public DateTime? GetCarteClientDatePassage()
        {
            return (DateTime?)_CarteClient["date_passage"];
        }
        public DateTime GetCarteClientDateEmit()
        {
            return (DateTime)_CarteClient["date_emit"];
        }
        /// <summary>
        /// A forced default percentage on the card type wins over the stored rate. For example, a
        /// forced 10 returns 10 even if p_rem holds 5. Without a discount option, or without
        /// forcing, p_rem is returned.
        /// </summary>
        public decimal GetCarteClientPRemise()
        {
            TRemise OptionRemise = _MetierTypeCarteClient.GetOptionRemise();
            if (OptionRemise != null)
            {
                if (OptionRemise.ForcerPourcentageDefaut)
                {
                    return OptionRemise.PourcentageDefaut;
                }
                return (decimal)_CarteClient["p_rem"];

            }
            return (decimal)_CarteClient["p_rem"];
        }
        private bool _ReadOnly;
        public bool ImportFidelisa;
        
        public bool GetCarteClientDefault()
        {
            // Bit 0 of flag marks the default card. The other bits are left alone by the setter.
            return ((((int)_CarteClient["flag"]) & 1) == 1);
        }

        /// <summary>
        /// Starts from the fixed n_point and adds the unused part (point minus pointconso) of each
        /// floating lot that is valid for the sale date. For example, n_point 20, a valid lot of
        /// 100 with 30 used, and an expired lot of 50 give 20 + 70 = 90. Validity is decided by the
        /// card-type helper, not by CartePointFlottant.IsPointFlottantValide.
        /// </summary>
        public int GetPointFlottantRestant(DateTime DateVente)
        {
            int PointRestant = (int)_CarteClient["n_point"];
            foreach (TClassTable PF in _CarteClient.GetTables("cartepointflottant").A_Afficher)
            {
                CartePointFlottant CPF = new CartePointFlottant(PF, this);
                if (_MetierTypeCarteClient.IsPointFlottantValide(CPF.DateCreation, DateVente))
                {
                    PointRestant = PointRestant + CPF.Point - CPF.PointConso;
                }
            }
            return PointRestant;
        }

        public TypeQuarantaine GetCarteQuarantaine()
        {
            return (TypeQuarantaine)_CarteClient["quarantaine"];
        }

        /// <summary>
        /// Wraps each displayed code row. Changes made through the returned objects write straight
        /// into the card's child rows.
        /// </summary>
        public List<CodeCarte> GetCodes()
        {
            List<CodeCarte> Codes = new List<CodeCarte>();
            foreach (TClassTable albl in _CarteClient.GetTables("codecarte").A_Afficher)
            {
                Codes.Add(new CodeCarte(albl));
            }
            return Codes;
        }

        public List<CartePointFlottant> GetPointFlottants()
        {
            List<CartePointFlottant> Codes = new List<CartePointFlottant>();
            foreach (TClassTable albl in _CarteClient.GetTables("cartepointflottant").A_Afficher)
            {
                Codes.Add(new CartePointFlottant(albl, this));
            }
            return Codes;
        }

        /// <summary>
        /// New code rows are created with type 4. The returned magic number is the key for
        /// addressing the row later, as SetCode does.
        /// </summary>
        public MagicNumber AddCodeCarte()
        {
            TClassTable CodeCarte = _CarteClient.GetTables("codecarte").AddNewClassTable();
            CodeCarte["type"] = 4;
            return CodeCarte.MagicNumber;
        }

        /// <summary>
        /// The creation date is stored with the local time of day, not truncated. Only the
        /// DateCreation setter truncates to the day. pointconso starts from
        /// Ref_CartePointFlottant's read default of 0.
        /// </summary>
        public MagicNumber AddCartePointFlottant(Int32 NPoint = 0)
        {
            TClassTable CartePointFloatant = _CarteClient.GetTables("cartepointflottant").AddNewClassTable();
            CartePointFloatant["datecreation"] = DateTime.Now;
            CartePointFloatant["point"] = NPoint;
            return CartePointFloatant.MagicNumber;
        }

        /// <summary>
        /// The row is removed by its magic number in the codecarte collection.
        /// </summary>
        public void DeleteCodeCarte(MagicNumber MagicCodeCarte)
        {
            _CarteClient.GetTables("codecarte").Delete(MagicCodeCarte);
        }

        public void DeleteCartePointFlottant(MagicNumber MagicCartePointFlottant)
        {
            _CarteClient.GetTables("cartepointflottant").Delete(MagicCartePointFlottant);
        }

        /// <summary>
        /// Convenience overloads that delete by each wrapper's MagicRef.
        /// </summary>
        public void DeleteCartePointFlottant(CartePointFlottant CartePointFlottant)
        {
            DeleteCartePointFlottant(CartePointFlottant.MagicRef);
        }

        public void DeleteCartePointFlottant(List<CartePointFlottant> CartePointFlottants)
        {
            foreach (CartePointFlottant CPF in CartePointFlottants)
            {
                DeleteCartePointFlottant(CPF.MagicRef);
            }
        }

        public void SetCarteClientNoMembre(long? No_Membre)
        {
            _CarteClient["no_membre"] = No_Membre;
        }
        public void SetCarteClientNoMembre(MagicField MagicMembre)
        {
            _CarteClient.SetMagicField("no_membre", MagicMembre);
        }
        /// <summary>
        /// Does nothing when the type is unchanged. A null stored type always counts as changed.
        /// The helper is loaded and linked before no_typecarte is written. For a card not yet
        /// saved, validity, starting points and discount are then taken from the type, and
        /// AutoCreatePoint depends on the new helper already being cached.
        /// </summary>
        public void SetCarteClientNoTypeCarte(ContexteMetier ContexteMetier, long No_TypeCarte)
        {
            if ((long?)_CarteClient["no_typecarte"] != No_TypeCarte)
            {
                _MetierTypeCarteClient = null;
                _MetierTypeCarteClient = MetierTypeCarteClient.LoadFromTypeCarteClient(ContexteMetier, No_TypeCarte);
                _MetierTypeCarteClient.SetTypeCarte(_CarteClient);
                _CarteClient["no_typecarte"] = No_TypeCarte;
                if (_CarteClient.IsCreation)
                {
                    SetCarteClientDateValidite(_MetierTypeCarteClient.CalculDateValidite());
                    AutoCreatePoint(_MetierTypeCarteClient.CalculNPoint());
                    SetCarteClientPRemise(_MetierTypeCarteClient.CalculPRemise());
                }
            }
        }
        /// <summary>
        /// Dates are stored without their time part, and null clears the validity.
        /// </summary>
        public void SetCarteClientDateValidite(DateTime? DateValidite)
        {
            if (DateValidite == null)
                _CarteClient["date_validite"] = DateValidite;
            else
                _CarteClient["date_validite"] = DateValidite.Value.Date;
        }
        public void SetCarteClientNArticle(int N_Article)
        {
            _CarteClient["n_article"] = N_Article;
        }
        public void SetCarteClientNPassage(int N_Passage)
        {
            _CarteClient["n_passage"] = N_Passage;
        }
        public void SetCarteClientVente(decimal Vente)
        {
            _CarteClient["vente"] = Vente;
        }
        public void SetCarteClientMontantCadeaux(decimal MontantCadeaux)
        {
            _CarteClient["montant_cadeaux"] = MontantCadeaux;
        }
        public void SetCarteClientTotalArticle(int TotalArticle)
        {
            _CarteClient["total_article"] = TotalArticle;
        }
        public void SetCarteClientTotalPassage(int TotalPassage)
        {
            _CarteClient["total_passage"] = TotalPassage;
        }
        public void SetCarteClientTotalVente(decimal TotalVente)
        {
            _CarteClient["total_vente"] = TotalVente;
        }
        public void AutoCreatePoint(int NPoint)
        {
            // Only a TPoint card option gives points. Floating-point cards get a new lot, and only
            // when NPoint is positive, so 0 adds nothing. Otherwise n_point is set directly. Any
            // other card kind has its points reset to 0.
            TPoint TP = this.MetierTypeCarteClient.GetOptionCarte() as TPoint;
            if (TP != null)
            {
                if (TP.PointFlottant)
                {
                    if (NPoint > 0)
                        this.AddCartePointFlottant(NPoint);
                }
                else
                    SetCarteClientNPoint(NPoint);
            }
            else
            {
                SetCarteClientNPoint(0);
            }
        }
        public void SetCarteClientNPoint(int NPoint)
        {
            _CarteClient["n_point"] = NPoint;
        }
        /// <summary>
        /// Stored as a date only, and null clears it.
        /// </summary>
        public void SetCarteClientDatePassage(DateTime? DatePassage)
        {
          
            if(DatePassage.HasValue)
                _CarteClient["date_passage"] = DatePassage.Value.Date;
            else
                _CarteClient["date_passage"] = null;
        }
        public void SetCarteClientDateEmit(DateTime DateEmit)
        {
            _CarteClient["date_emit"] = DateEmit.Date;
        }
        public void SetCarteClientPRemise(decimal PRemise)
        {
            _CarteClient["p_rem"] = PRemise;
        }
        public void SetCarteClientDefault(bool Default)
        {
            // Sets or clears bit 0 and keeps the other bits. For example, flag 6 with true gives
            // 7, flag 7 with true stays 7, and flag 7 with false gives 6.
            if (Default)
                _CarteClient["flag"] = ((((int)_CarteClient["flag"]) & ~1) + 1);
            else
                _CarteClient["flag"] = (((int)_CarteClient["flag"]) & ~1);
        }

        public static MetierCarteClient LoadFromCarteClient(ContexteMetier Contexte, string No_Carte, List<PluginMetier> PluginMetiers = null)
        {
            // Convert.ToInt64 throws when the text is not a number.
            return LoadFromCarteClient(Contexte, Convert.ToInt64(No_Carte), PluginMetiers);
        }
        public static MetierCarteClient LoadFromCarteClient(ContexteMetier Contexte, long No_Carte, List<PluginMetier> PluginMetiers = null)
        {
            // Each call creates a fresh instance and loads it with a filter on carte.no_carte.
            MetierCarteClient MCC = new MetierCarteClient(PluginMetiers);
            MCC.Load(Contexte, new ChampWhere("carte", $"carte.no_carte = {No_Carte}", "", ""));
            return MCC;
        }
        /// <summary>
        /// Only the first non-null criterion is used, in this order: member, family, card number,
        /// barcode, mail. With no criterion, an empty list is returned. Each matching card is
        /// loaded separately through the single-card loader, which is called without PluginMetiers.
        /// </summary>
        public static List<MetierCarteClient> LoadFromCarteClient(ContexteMetier Contexte, long? No_FamilleClient = null, long? No_Membre = null, long? No_Carte = null, string CodeCarte = null, string Mail = null)
        {
            List<MetierCarteClient> MCCs = new List<MetierCarteClient>();
            string Where = "";
            if (No_Membre != null)
            {
                Where = $"membre.no_membre = {No_Membre}";
            }
            else if (No_FamilleClient != null)
            {
                Where = $"membre.no_familleclient = {No_FamilleClient}";
            }
            else if (No_Carte != null)
            {
                Where = $"carte.no_carte = {No_Carte}";
            }
            else if (CodeCarte != null)
            {
                // The barcode is normalised like SetCode does, so " 00123" is searched as "123",
                // and its quotes are escaped before being placed in the subquery.
                Where = $"carte.no_carte IN(SELECT no_carte FROM codecarte LEFT JOIN code USING(no_code) WHERE code = '{EchapperSQL(CodeCarte.Trim().TrimStart(new Char[] { '0' }))}')";
            }
            else if (Mail != null)
            {
                Where = $"membre.Mail = '{EchapperSQL(Mail.Trim())}'";
            }
            else
                return MCCs;
            List<long> No_CartesIn = new List<long>();
            Contexte.SQLReader($"SELECT no_carte FROM carte LEFT JOIN membre USING(no_membre) WHERE {Where}", data =>
            {
                No_CartesIn.Add(data.DataReader.GetInt64(0));
            }
            );
            foreach (long No_Cart in No_CartesIn)
            {
                MCCs.Add(LoadFromCarteClient(Contexte, No_Cart));
            }
            return MCCs;
        }

        /// <summary>
        /// Doubles backslashes, then single quotes. For example, O'Neil becomes O''Neil.
        /// </summary>
        private static string EchapperSQL(string Valeur)
        {
            return Valeur.Replace("\\", "\\\\").Replace("'", "''");
        }

        // Fonctions de vérification intégrés

        [ErreurAttribut(" 1 : Aucun type carte de lié\r\n" +
                        "                         2 : Le code barres ne être supprimé\r\n" +
                        "                         3 : Lecture seul")]
        public override List<int> ListCheckData(ContexteMetier ContexteMetier)
        {
            // Codes follow the attribute above. Code 2 is added once per saved code row whose code
            // is now empty, so it can appear several times in the list.
            List<int> List = new List<int>();

            if (_ReadOnly)
                List.Add(3);

            if (_CarteClient["no_typecarte"] == null)
                List.Add(1);

            foreach (TClassTable CC in _CarteClient.GetTables("codecarte").A_Afficher)
            {
                TClassTable table = CC.GetTable("code");
                if (!table.IsCreation && (string)table["code"] == "")
                    List.Add(2);
            }

            return List;
        }

        public override string GetQualification()
        {
            // Formats as " [name first-name postcode mail]". For a card without a member, each
            // part is empty.
            return $" [{GetMembreNom()} {GetMembrePrenom()} {GetMembreCodePostal()} {GetMembreMail1()}]";
        }

        /// <summary>
        /// Only cards usable at the given store are considered, and false is returned otherwise. A
        /// validity on or after the sale date, or _ForceExterieur, returns true unchanged. A null
        /// validity compares as false and falls through to the next branch.
        /// </summary>
        public bool MiseAJourDate(long No_Magasin, DateTime DateVte)
        {
            if (MetierTypeCarteClient.IsMagasin(No_Magasin))
            {
                if (GetCarteClientDateValidite() >= DateVte || _ForceExterieur)
                {
                    //Normal  
                    return true;
                }
                // A card without a validity date gets one from its type's rule and is always
                // accepted. For example, RelativeVente with NbJour 30 and sale day D gives
                // validity D + 30. Fix and RelativeCreation only apply when AutoModifValidite is
                // on.
                if (GetCarteClientDateValidite() == null)
                {
                    // On fixe la date de validite s'il a pas spécifié de date de validite avec une mention Relative vente
                    TOptionCarte option = MetierTypeCarteClient.GetOptionCarte();
                    if (option.Validite == Validite.RelativeVente)
                    {
                        SetCarteClientDateValidite(DateVte.AddDays(Convert.ToDouble(option.NbJour)));
                    }
                    else if (option.Validite == Validite.Fix && option.AutoModifValidite)
                    {
                        SetCarteClientDateValidite(FormatDate.ScriptDate(DateVte, option.ScriptDate));
                    }
                    else if (option.Validite == Validite.RelativeCreation && option.AutoModifValidite)
                    {
                        SetCarteClientDateValidite(DateVte.AddDays(Convert.ToDouble(option.NbJour)));
                    }
                    return true;
                }
                else
                {
                    // On reinitialise ses ventes
                    TOptionCarte option = MetierTypeCarteClient.GetOptionCarte();
                    // An expired card is renewed only under one of these rules. It then gets a new
                    // validity and its period counters are cleared. When no rule applies, the
                    // method ends up returning false.
                    if (option.Validite == Validite.RelativeVente)
                    {
                        SetCarteClientDateValidite(DateVte.AddDays(Convert.ToDouble(option.NbJour)));
                        _Reset();
                        return true;
                    }
                    else if (option.Validite == Validite.Fix && option.AutoModifValidite)
                    {
                        SetCarteClientDateValidite(FormatDate.ScriptDate(DateVte, option.ScriptDate));
                        _Reset();
                        return true;
                    }
                    else if (option.Validite == Validite.RelativeCreation && option.AutoModifValidite)
                    {
                        SetCarteClientDateValidite(DateVte.AddDays(Convert.ToDouble(option.NbJour)));
                        _Reset();
                        return true;
                    }
                }
            }
            return false;
        }
        private bool _ForceExterieur;

        /// <summary>
        /// Clears only the current-period counters: sales, articles, visits and gift amount. Totals
        /// and points are kept. The Reset flag is raised for callers and is never lowered in this
        /// class.
        /// </summary>
        private void _Reset()
        {
            SetCarteClientVente(0);
            SetCarteClientNArticle(0);
            SetCarteClientNPassage(0);
            SetCarteClientMontantCadeaux(0);
            Reset = true;
        }
        public bool Reset;

        /// <summary>
        /// Needs both postcode and city, and at least one of surname or first name. A card without
        /// a member always fails, since every field then reads as empty.
        /// </summary>
        public bool IsFacture()
        {
            if (GetMembreCodePostal() == null || GetMembreCodePostal() == "" ||
                 GetMembreVille() == null || GetMembreVille() == "")
            {
                return false;
            }
            if (GetMembreNom() == null || GetMembreNom() == "")
            {
                if (GetMembrePrenom() == null || GetMembrePrenom() == "")
                    return false;
            }
            return true;
        }

        /// <summary>
        /// Valid only at an allowed store, when not blocked, and when not expired. A null validity
        /// never expires, and _ForceExterieur ignores expiry altogether.
        /// </summary>
        public bool IsCarteValide(long No_Magasin, DateTime Date)
        {
            if (MetierTypeCarteClient.IsMagasin(No_Magasin))
            {
                if (GetCarteClientDateValidite() != null && GetCarteClientDateValidite() < Date && !_ForceExterieur)
                {
                    return false;
                }
                if (GetCarteQuarantaine() != TypeQuarantaine.Bloquée)
                {
                    return true;
                }
            }
            return false;
        }

        // raccourcit membre rapide
        public string GetMembreRaisonSocial()
        {
            // The member shortcuts all return "", 0, false or Indefini when the card has no keyed
            // member.
            if (IsMembre())
                return (string)_CarteClient.GetTable("membre")["raisonsociale"];
            return "";
        }

        public string GetMembreNAF()
        {
            if (IsMembre())
                return (string)_CarteClient.GetTable("membre")["code_naf"];
            return "";
        }

        public string GetMembreSIRET()
        {
            if (IsMembre())
                return (string)_CarteClient.GetTable("membre")["siret"];
            return "";
        }

        public string GetMembreTVAIntra()
        {
            if (IsMembre())
                return (string)_CarteClient.GetTable("membre")["tva_intra"];
            return "";
        }

        public string GetMembreIdent()
        {
            if (IsMembre())
                return (string)_CarteClient.GetTable("membre")["ident"];
            return "";
        }

        public string GetMembreNom()
        {
            if (IsMembre())
                return (string)_CarteClient.GetTable("membre")["nom"];
            return "";
        }
        public string GetMembrePrenom()
        {
            if (IsMembre())
                return (string)_CarteClient.GetTable("membre")["prenom"];
            return "";
        }
        public string GetMembreTel1()
        {
            if (IsMembre())
                return (string)_CarteClient.GetTable("membre")["tel1"];
            return "";
        }
        public string GetMembreTel2()
        {
            if (IsMembre())
                return (string)_CarteClient.GetTable("membre")["tel2"];
            return "";
        }
        public string GetMembreMail1()
        {
            if (IsMembre())
                return (string)_CarteClient.GetTable("membre")["mail"];
            return "";
        }

        public bool GetMembreOkMail()
        {
            if (IsMembre())
                return (bool)_CarteClient.GetTable("membre")["okmail"];
            return false;
        }
        /// <summary>
        /// True when the mail is empty or well-formed, so a card without a member also counts as
        /// valid here.
        /// </summary>
        public bool IsMail
        {
            get
            {
                if (this.GetMembreMail1() != "" && !FormatString.IsMail(this.GetMembreMail1()))
                    return false;
                return true;
            }
        }
        public short GetMembreJJ1()
        {
            if (IsMembre())
                return (short)_CarteClient.GetTable("membre")["jj1"];
            return 0;
        }
        public short GetMembreJJ2()
        {
            if (IsMembre())
                return (short)_CarteClient.GetTable("membre")["jj2"];
            return 0;
        }
        public short GetMembreJJ3()
        {
            if (IsMembre())
                return (short)_CarteClient.GetTable("membre")["jj3"];
            return 0;
        }
        public short GetMembreMM1()
        {
            if (IsMembre())
                return (short)_CarteClient.GetTable("membre")["mm1"];
            return 0;
        }
        public short GetMembreMM2()
        {
            if (IsMembre())
                return (short)_CarteClient.GetTable("membre")["mm2"];
            return 0;
        }
        public short GetMembreMM3()
        {
            if (IsMembre())
                return (short)_CarteClient.GetTable("membre")["mm3"];
            return 0;
        }
        public short GetMembreAA1()
        {
            if (IsMembre())
                return (short)_CarteClient.GetTable("membre")["aa1"];
            return 0;
        }
        public short GetMembreAA2()
        {
            if (IsMembre())
                return (short)_CarteClient.GetTable("membre")["aa2"];
            return 0;
        }
        public short GetMembreAA3()
        {
            if (IsMembre())
                return (short)_CarteClient.GetTable("membre")["aa3"];
            return 0;
        }

        public short GetMembreCrit1()
        {
            if (IsMembre())
                return (short)_CarteClient.GetTable("membre")["crit1"];
            return 0;
        }

        public short GetMembreCrit2()
        {
            if (IsMembre())
                return (short)_CarteClient.GetTable("membre")["crit2"];
            return 0;
        }

        public short GetMembreCrit3()
        {
            if (IsMembre())
                return (short)_CarteClient.GetTable("membre")["crit3"];
            return 0;
        }

        public RepCommon.Sexe GetMembreSexe()
        {
            if (IsMembre())
                return (Sexe)Convert.ToInt32(_CarteClient.GetTable("membre")["sexe"]);
            return Sexe.Indefini;
        }

        public string GetMembreMemo()
        {
            if (IsMembre())
                return (string)_CarteClient.GetTable("membre")["memo"];
            return "";
        }
        /// <summary>
        /// Address fields come from the chain membre, then familleclient, then adresses. The
        /// country fields go one level further, to pays.
        /// </summary>
        public string GetMembreAdresse1()
        {
            if (IsMembre())
                return (string)_CarteClient.GetTable("membre").GetTable("familleclient").GetTable("adresses")["adresse1"];
            return "";
        }
        public string GetMembreAdresse2()
        {
            if (IsMembre())
                return (string)_CarteClient.GetTable("membre").GetTable("familleclient").GetTable("adresses")["adresse2"];
            return "";
        }
        public string GetMembreAdresse3()
        {
            if (IsMembre())
                return (string)_CarteClient.GetTable("membre").GetTable("familleclient").GetTable("adresses")["adresse3"];
            return "";
        }

        public string GetMembreCodePostal()
        {
            if (IsMembre())
                return (string)_CarteClient.GetTable("membre").GetTable("familleclient").GetTable("adresses")["code_postal"];
            return "";
        }

        public string GetMembreVille()
        {
            if (IsMembre())
                return (string)_CarteClient.GetTable("membre").GetTable("familleclient").GetTable("adresses")["ville"];
            return "";
        }

        public string GetMembrePays()
        {
            if (IsMembre())
                return (string)_CarteClient.GetTable("membre").GetTable("familleclient").GetTable("adresses").GetTable("pays")["pays"];
            return "";
        }

        public string GetMembreProvince()
        {
            if (IsMembre())
                return (string)_CarteClient.GetTable("membre").GetTable("familleclient").GetTable("adresses").GetTable("pays")["province"];
            return "";
        }

        public string GetAdresseTel1()
        {
            if (IsMembre())
                return (string)_CarteClient.GetTable("membre").GetTable("familleclient").GetTable("adresses")["tel1"];
            return "";
        }

        public string GetAdresseFax()
        {
            if (IsMembre())
                return (string)_CarteClient.GetTable("membre").GetTable("familleclient").GetTable("adresses")["fax"];
            return "";
        }

        /// <summary>
        /// DateTime.MinValue stands for a card without a member.
        /// </summary>
        public DateTime GetMembreDateCreation()
        {
            if (IsMembre())
                return (DateTime)_CarteClient.GetTable("membre").GetTable("familleclient")["date_create"];
            return DateTime.MinValue;
        }

        /// <summary>
        /// Returns a date only when day, month and year are all set and non-zero. new DateTime
        /// throws for an impossible combination such as day 31 of month 2.
        /// </summary>
        public DateTime? GetCarteClientDateDeNaissance()
        {
            if (IsMembre())
            {
                TClassTable Tb = _CarteClient.GetTable("membre");
                if (Tb["jj1"] != null && Tb["mm1"] != null && Tb["aa1"] != null)
                {
                    if ((short)Tb["jj1"] != 0 &&
                        (short)Tb["mm1"] != 0 &&
                        (short)Tb["aa1"] != 0)
                    {
                        return new DateTime(GetMembreAA1(), GetMembreMM1(), GetMembreJJ1());
                    }
                }
            }
            return null;
        }
        /// <summary>
        /// Requires both a usable mail (an empty mail counts, see IsMail) and the member's okmail
        /// consent.
        /// </summary>
        public bool IsPostEMail
        {
            get
            {
                if (this.IsMail && this.GetMembreOkMail())
                {
                    return true;
                }
                return false;
            }
        }

        #region class
        /// <summary>
        /// One entry in the gift list. An amount tier fills Montant, a percentage tier fills
        /// Pourcentage, and an article gift fills Libelle, No_CritMod and No_LibTaille. Point is
        /// the cost in every case, and cheque is copied from the point options for tiers only. Qte
        /// and code_barre are not set in this class.
        /// </summary>
        public class InfoCadeaux : SerializableJSON<InfoCadeaux>
        {
            public decimal? Pourcentage;
            public decimal? Montant;
            public long? No_CritMod;
            public long? No_LibTaille;
            public int Point;
            public int Qte;
            public string Libelle;
            public bool cheque;
            public string code_barre;
            public InfoCadeaux() : base() { }
        }

        #endregion

        #region Declaration TRefTable

        /// <summary>
        /// Describes the carte table. Construction attaches the code, type, floating-lot and member
        /// children, gives the counters and rates a read default of 0, and stamps date_emit with
        /// today's date.
        /// </summary>
        private class Ref_Carte : TRefTable
        {
            public Ref_Carte() : this(TypeRW.Read)
            {
            }
            public Ref_Carte(TypeRW TypeRW) : base("carte")
            {
                this.TypeRW = TypeRW;
                EvConstruction += delegate (object sender, EventArgsConstruction e)
                {
                    new TClassTables(e.Parent, new Ref_CodeCarte());
                    new TClassTable(e.Parent, new MetierTypeCarteClient.Ref_TypeCarte( TypeRW.ReadWrite));
                    new TClassTables(e.Parent, new Ref_CartePointFlottant());
                    new TClassTable(e.Parent, new Ref_Membre());

                    e.Parent.SetLecture("n_article", 0);
                    e.Parent.SetLecture("n_passage", 0);
                    e.Parent.SetLecture("n_point", 0);
                    e.Parent.SetLecture("total_article", 0);
                    e.Parent.SetLecture("total_passage", 0);
                    e.Parent.SetLecture("flag", 0);
                    e.Parent.SetLecture("montant_cadeaux", 0m);
                    e.Parent.SetLecture("vente", 0m);
                    e.Parent.SetLecture("total_vente", 0m);
                    e.Parent.SetLecture("p_rem", 0m);
                    e.Parent["date_emit"] = DateTime.Now.Date;
                };
            }
        }

        /// <summary>
        /// Each code-card row carries one code child. Writes use the TypeInsWrite.Reads mode.
        /// </summary>
        private class Ref_CodeCarte : TRefTable
        {
            public Ref_CodeCarte() : base("codecarte")
            {
                TypeInsWrite = TypeInsWrite.Reads;
                EvConstruction += delegate (object sender, EventArgsConstruction e)
                {
                    new TClassTable(e.Parent, new Ref_Code());
                };
            }
        }

        private class Ref_Code : TRefTable
        {
            public Ref_Code() : base("code")
            {
                EvConstruction += delegate (object sender, EventArgsConstruction e)
                {
                    // Code barres calculé à l'insertion d'un code laissé vide (masque fixé avant la sauvegarde).
                    e.Parent.AddAutoCalcul(new AutoCodeBarres("29<id>______<key>", new TTypeDeCode[] { TTypeDeCode.Client }));
                };
            }
        }

        /// <summary>
        /// Floating lots default their points, used points and quarantine to 0.
        /// </summary>
        private class Ref_CartePointFlottant : TRefTable
        {
            public Ref_CartePointFlottant() : base("cartepointflottant")
            {
                EvConstruction += delegate (object sender, EventArgsConstruction e)
                {
                    e.Parent.SetLecture("point", 0);
                    e.Parent.SetLecture("pointconso", 0);
                    e.Parent.SetLecture("quarantaine", 0);
                };
            }
        }

        /// <summary>
        /// Membre, familleclient, adresses and pays form the read-write chain that the member and
        /// address shortcuts walk.
        /// </summary>
        private class Ref_Membre : TRefTable
        {
            public Ref_Membre() : base("membre", TypeRW.ReadWrite)
            {
                EvConstruction += delegate (object sender, EventArgsConstruction e)
                {
                    new TClassTable(e.Parent, new Ref_Familleclient());
                };
            }
        }

        private class Ref_Familleclient : TRefTable
        {
            public Ref_Familleclient() : base("familleclient", TypeRW.ReadWrite)
            {
                EvConstruction += delegate (object sender, EventArgsConstruction e)
                {
                    new TClassTable(e.Parent, new Ref_Adresses());
                };
            }
        }

        private class Ref_Adresses : TRefTable
        {
            public Ref_Adresses() : base("adresses", TypeRW.ReadWrite)
            {
                EvConstruction += delegate (object sender, EventArgsConstruction e)
                {
                    new TClassTable(e.Parent, new Ref_Pays());
                };
            }
        }

        private class Ref_Pays : TRefTable
        {
            public Ref_Pays() : base("pays", TypeRW.ReadWrite)
            {
                EvConstruction += delegate (object sender, EventArgsConstruction e)
                {

                };
            }
        }
        #endregion

        //Gestion code cartes
        public class CodeCarte : MetierData
        {
            private TClassTable _CodeCarte;
            /// <summary>
            /// The magic number is the key that the Delete methods and SetCode use to address the
            /// row.
            /// </summary>
            public MagicNumber MagicRef { get { return _CodeCarte.MagicNumber; } }

            /// <summary>
            /// The getter trims the stored code and returns null when there is none. The setter
            /// trims and strips leading zeros, as SetCode does, so "0042" is stored as "42". A null
            /// value throws.
            /// </summary>
            public string Code
            {
                get
                {
                    if (_CodeCarte.GetTable("code")["code"] != null)
                        return ((string)_CodeCarte.GetTable("code")["code"]).Trim();
                    return null;
                }
                set
                {
                    _CodeCarte.GetTable("code")["code"] = value.Trim().TrimStart(new Char[] { '0' });
                }
            }
            internal CodeCarte(TClassTable CodeCarte) : base(CodeCarte)
            {
                _CodeCarte = CodeCarte;
            }
        }

        //Gestion point flottant
        public class CartePointFlottant : MetierData
        {
            private TClassTable _CartePointFlottant;
            public MagicNumber MagicRef { get { return _CartePointFlottant.MagicNumber; } }
            /// <summary>
            /// The setter drops the time part. A lot created by AddCartePointFlottant keeps its
            /// time until this setter is used.
            /// </summary>
            public DateTime DateCreation { get { return (DateTime)_CartePointFlottant["datecreation"]; } set { _CartePointFlottant["datecreation"] = value.Date; } }
            public int Point { get { return (int)_CartePointFlottant["point"]; } set { _CartePointFlottant["point"] = value; } }
            public int PointConso { get { return (int)_CartePointFlottant["pointconso"]; } }
            private MetierCarteClient _MetierCarteClient;
            internal CartePointFlottant(TClassTable CartePointFlottant, MetierCarteClient MetierCarteClient) : base(CartePointFlottant)
            {
                _CartePointFlottant = CartePointFlottant;
                _MetierCarteClient = MetierCarteClient;
            }

            /// <summary>
            /// The reference date is the first day of the sale's month, moved back
            /// NMoisPointFlottant months. A lot is valid when it was created on or after that day.
            /// For example, with a sale on the 15th of month M and N = 3, lots created from the 1st
            /// of M−3 onwards count. Without the floating option, every lot is valid.
            /// </summary>
            public bool IsPointFlottantValide(DateTime DateVte)
            {
                TPoint option = _MetierCarteClient.MetierTypeCarteClient.GetOptionPoint();
                if (option != null && option.PointFlottant)
                {
                    DateTime DateReference = new DateTime(DateVte.Year, DateVte.Month, 1).AddMonths(-option.NMoisPointFlottant);
                    return (this.DateCreation.Date >= DateReference.Date);
                }
                return true;
            }
        }
    }
}
