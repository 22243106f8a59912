/*
 * Applies one replicated sales detail (a detvte row, found by its no_detvte) to the local
 * database. _WriteSql reads that row joined with its article, critmod, model, size, sale header
 * and shop. From the NULL columns and the stock and sales counters, it picks one outcome: mark the
 * detail as processed (maj = 2), turn it into a sub-family sale, add the quantity to the article's
 * qvt/qvs/qlv counters, or leave both tables untouched. When a StuctureCorrection is attached and
 * active, details that cannot be applied are set aside in its shared dictionaries, keyed by shop,
 * code or article, and are not written. The article UPDATE always runs before the detail UPDATE,
 * and each one must change at least one row.
 */
using System;
using System.Collections.Generic;
using TemplateObjet.API;
using LoadResources;
using RepCommon;
using logger;
using System.Data;
using System.Xml.Serialization;
using System.ComponentModel;

namespace RepGestionBase.Replication
{
    /// <summary>
    /// Instruction de mise à jour du stock d'un article
    /// </summary>
    [Obsolete]
    public class InstMajDetvte : InstructionIU
    {
        //# Region "Structure de correction"

        /// <summary>
        /// Structure interne de correction des problèmes de replication
        /// </summary>
        public class StuctureCorrection
        {
            /// <summary>
            /// Enables auto-correction. _GetAutoCorrection returns true only when a structure is
            /// attached and this flag is set. Because it defaults to true, attaching a structure is
            /// enough to turn correction on.
            /// </summary>
            public bool Actif = true;

            /// <summary>
            /// Si true : retour autotique sinon pas de retour
            /// </summary>
            public bool Retour;

            public string No_Sous_Famille = "";

            /// <summary>
            /// Details set aside for a later update, grouped by the shop number read from column 21
            /// (ma.no_magasin). One _WriteSql call adds this instance to the list at most once,
            /// because the branches that add it are mutually exclusive.
            /// </summary>
            public Dictionary<string, List<InstMajDetvte>> ListARemettreAJour = new Dictionary<string, List<InstMajDetvte>>();

            /// <summary>
            /// Codes to create, keyed by "no_critmod-no_magasin-no_libtaille". A repeated key only
            /// adds to Qte; Ordre, PVU and PVT keep the first detail's values. For example, sales
            /// of 1 and then 3 for the same critmod, shop and size give a single entry with Qte 4.
            /// </summary>
            public Dictionary<string, InfoCode> ListCodeACreer = new Dictionary<string, InfoCode>();

            /// <summary>
            /// Per-article totals, keyed by no_article. Qte adds up the quantities of sales that
            /// found too little stock. QteVte and QteVts add up returned quantities as positive
            /// numbers, because the negative return quantity is subtracted.
            /// </summary>
            public Dictionary<string, InfoStock> ListArticleStock = new Dictionary<string, InfoStock>();
        }

        /// <summary>
        /// The correction structure is not part of the serialized instruction, so it has to be
        /// assigned at run time. While it is null, _GetAutoCorrection returns false and every
        /// inconsistency is only logged.
        /// </summary>
        [NonSerialized, XmlIgnore]
        public StuctureCorrection _StuctureCorrection;

        /// <summary>
        /// One code waiting to be created. It holds the critmod, the shop, the size and its display
        /// order, the accumulated quantity and the prices of the first detail that needed it.
        /// </summary>
        public class InfoCode
        {
            public string No_CritMod = "";
            public string No_Magasin = "";
            public string No_LibTaille = "";
            /// <summary>
            /// Size display order, read from lt.ordre (column 24).
            /// </summary>
            public int Ordre;
            public int Qte;
            public decimal PVU;
            public decimal PVT;

            public InfoCode()
            {
            }

            public InfoCode(string No_CritMod, string No_Magasin, string No_LibTaille, int Ordre, int Qte, decimal PVU, decimal PVT)
            {
                this.No_CritMod = No_CritMod;
                this.No_Magasin = No_Magasin;
                this.No_LibTaille = No_LibTaille;
                this.Ordre = Ordre;
                this.Qte = Qte;
                this.PVU = PVU;
                this.PVT = PVT;
            }
        }

        /// <summary>
        /// Per-article quantities gathered while auto-correcting. Qte comes from sales that lacked
        /// stock, QteVte from returns that lacked sales, and QteVts from discounted returns that
        /// lacked discounted sales.
        /// </summary>
        public class InfoStock
        {
            public string No_Article = "";
            public int Qte;
            public int QteVte;
            public int QteVts;

            public InfoStock()
            {
            }

            /// <summary>
            /// Used for a sale with too little stock; only Qte is set.
            /// </summary>
            public InfoStock(string No_Article, int Qte)
            {
                this.No_Article = No_Article;
                this.Qte = Qte;
            }

            /// <summary>
            /// Used for a return that exceeds the article's qvt; Qte is 0 and QteVte holds the
            /// returned quantity.
            /// </summary>
            public InfoStock(string No_Article, int Qte, int QteVte)
            {
                this.No_Article = No_Article;
                this.Qte = Qte;
                this.QteVte = QteVte;
            }

            /// <summary>
            /// Used for a discounted return that exceeds qvs; the returned quantity goes into both
            /// QteVte and QteVts.
            /// </summary>
            public InfoStock(string No_Article, int Qte, int QteVte, int QteVts)
            {
                this.No_Article = No_Article;
                this.Qte = Qte;
                this.QteVte = QteVte;
                this.QteVts = QteVts;
            }
        }


        //# Fin Region

        /// <summary>
        /// Contient le numéro de sous-famille inconnue (nom du produit 'ANONYME'#)
        /// </summary>
        [XmlAttribute("No_RFS")]
        public string No_Sous_Famille = "";

        /// <summary>
        /// Autorisation du stock ou de la vente négatif
        /// </summary>
        [DefaultValue(false), XmlAttribute("Negatif")]
        public bool Negatif;

        /// <summary>
        /// Parameterless constructor, which XmlSerializer needs to rebuild the instruction from its
        /// XML attributes.
        /// </summary>
        public InstMajDetvte() : base()
        {
        }

        /// <summary>
        /// Targets table detvte with the single field no_detvte. _WriteSql reads that value back
        /// through _Fields.ValeurChamp("no_detvte") for the SELECT and for every UPDATE.
        /// </summary>
        public InstMajDetvte(string No_Interne)
            : base("detvte", new Field("no_detvte", No_Interne))
        {
        }

        void _LogWarning(string msg)
        {
        }
        void _LogErreur(string msg)
        {
        }
        void _LogInformation(string msg)
        {
        }

        protected internal override string _SqlQuery()
        {
            throw new Exception("The method or operation is not implemented.");
        }

        /// <summary>
        /// Reads the detail once, builds at most two UPDATE statements (article and detvte), runs
        /// them in that order, and then adds this instruction's NoReturn. If anything throws,
        /// NoReturns is left unchanged.
        /// </summary>
        protected internal override void _WriteSql(Operation Operation, double Version, NoReturns NoReturns)
        {
            // Initialisation de l'environement
            _InitEnvironement(Operation);

            // Objet résultat de l'opération
            NoReturn NoReturn = new NoReturn(this, this.Table);

            // On nettoit le code des caractère spéciaux
            _ChangeNumeroKey();
            // An empty string means "run nothing". Each branch sets these strings, and the
            // inconsistency branches reset both to empty, so neither table is modified and the
            // detail keeps its maj value.
            string SQL_Article = "";
            string SQL_Detvte = "";

            // A single command is reused for the SELECT and for both UPDATEs; its CommandText is
            // replaced before each run.
            IDbCommand C = _Operation._SqlConnection.CreateCommand();

            // Every join is a LEFT JOIN, so the detail row comes back even when its article,
            // critmod, code, sale header or shop is missing; those columns are then NULL, and the
            // branches below test them. The code join also applies the extra condition from
            // ConditionCode.RetourWhereArticle("co") (argument {1}). The size columns are filled
            // only when that join matches.
            string szSQL = string.Format(
                "SELECT DISTINCT d.maj, d.no_article, d.qt_vte, d.pv, d.pvt, a.stock, a.qvt, a.qvs, m.code_modele, " +
                "n1.libelle, n2.libelle, n3.libelle, n4.libelle, lt.libelle, d.code, e.date_vte, e.caisse, ma.code_magasin, " +
                "d.no_critmod, l.n_debit, a.pamp, ma.no_magasin, cc.no_libtaille, d.no_detvte, lt.ordre, m.flag " +
                "FROM detvte AS d " +
                "LEFT JOIN article AS a ON(d.no_article = a.no_article) " +
                "LEFT JOIN critmod AS c ON(c.no_critmod = d.no_critmod) " +
                "LEFT JOIN modele AS m ON(m.no_modele = c.no_modele) " +
                "LEFT JOIN niveau1 AS n1 ON(n1.no_niveau1 = c.no_niveau1) " +
                "LEFT JOIN niveau2 AS n2 ON(n2.no_niveau2 = c.no_niveau2) " +
                "LEFT JOIN niveau3 AS n3 ON(n3.no_niveau3 = c.no_niveau3) " +
                "LEFT JOIN niveau4 AS n4 ON(n4.no_niveau4 = c.no_niveau4) " +
                "LEFT JOIN ligvte AS l ON(l.no_ligvte = d.no_ligvte) " +
                "LEFT JOIN entvte AS e ON(e.no_entvte = l.no_entvte) " +
                "LEFT JOIN magasin AS ma ON(ma.no_magasin = e.no_magasin) " +
                "LEFT JOIN code AS co ON(co.code = d.code AND {1}) " +
                "LEFT JOIN critcode AS cc ON(co.no_code = cc.no_code) " +
                "LEFT JOIN libtaille AS lt ON(cc.no_libtaille = lt.no_libtaille) " +
                "WHERE d.no_detvte = '{0}'", SqlValue.Escape(_Fields.ValeurChamp("no_detvte")), RepCommon.ConditionCode.RetourWhereArticle("co"));

            C.CommandText = szSQL;

            // Declared outside the try so that the finally block can close it.
            IDataReader R = null;
            try
            {
                R = new DataVega(C.ExecuteReader());
                // Only the first row is used. If no row matches, both SQL strings stay empty and
                // only the NoReturn is recorded.
                if (R.Read())
                {
                    // 0 : maj
                    // 1 : no_article
                    // 2 : qt_vte
                    // 3 : PV
                    // 4 : PVT
                    // 5 : stock
                    // 6 : qvt
                    // 7 : qvs
                    // 8 : code_modele
                    // 9 : libniv1
                    // 10 : libniv2
                    // 11 : libniv3
                    // 12 : libniv4
                    // 13 : libelle de la taille
                    // 14 : code barre
                    // 15 : Date de facturation
                    // 16 : Caisse
                    // 17 : Numéro de magasin
                    // 18 : no_critmod
                    // 19 : No débit
                    // 20 : pamp
                    // 21 : No du magasin GARNOVIA
                    // 22 : No libtaille
                    // 23 : no_detvte
                    // 24 : ordre de la taille
                    // 25 : flag du modèle


                    // Si pas de code => on met a jour le detail de la vente et on passe au suivant

                    if (R.IsDBNull(14))
                    {
                        // With no barcode (column 14 NULL), the detail is simply marked as
                        // processed (maj = 2) and no stock is touched.
                        SQL_Detvte = string.Format("UPDATE detvte SET maj = '{0}' WHERE no_detvte = '{1}'", 2, SqlValue.Escape(_Fields.ValeurChamp("no_detvte")));
                    }
                    else
                    {
                        // A NULL no_article means the barcode matched no article in this shop.
                        // Without a critmod or a size, nothing can be rebuilt automatically, so
                        // the choice depends only on whether a sub-family number was supplied.
                        if (R.IsDBNull(1))
                        {
                            // No_artcile NULL -> Le produit n'est pas dans le magasin courant

                            // Si l'article n'existe pas : pas de no_critmod. On ne peut pas le corriger automatiquement
                            if (R.IsDBNull(18) || R.IsDBNull(22))
                            {
                                // When a sub-family number is configured, the detail becomes a
                                // sub-family sale: critmod, article and code are cleared, pamp is
                                // set to 0, and maj is set to 2.
                                if(No_Sous_Famille != "")
                                {
                                    // Message arguments: {0} is the formatted barcode (column 14),
                                    // {1} the sale date, {2} column 17, {3} the till (column 16),
                                    // and {4} the debit number (column 19) formatted through
                                    // ProcedureFormatage.PCode. The other messages in this method
                                    // reuse this order, shifted where needed.
                                    string Dml = LoadResources.LoadPack.StringFormat("{1:d} [(MAG {2})] caisse {3} débit {4} : Le code [{0}] est inexistant. Le détail de la vente a été transformé en vente sous-famille", new object[] { TemplateObjet.API.FormatString.FormatageCodeBarre(R.GetString(14)), R.GetDateTime(15), R.GetInt32(17), R.GetInt32(16), ProcedureFormatage.PCode(_Operation._Environment.UserParams, null, new object[] { R.GetInt64(19) })});

                                    // Through array covariance, the string[] is passed as the
                                    // whole argument array, so {0} = "2", {1} = the escaped
                                    // no_detvte and {2} = the escaped sub-family number.
                                    SQL_Detvte = String.Format("UPDATE detvte SET maj = '{0}', no_sous_famille = '{2}', no_critmod = null, no_article = null, code = null, pamp = 0 WHERE no_detvte = '{1}'", new string[] { 2.ToString(), SqlValue.Escape(_Fields.ValeurChamp("no_detvte")), SqlValue.Escape(this.No_Sous_Famille) });

                                    _LogInformation(Dml);
                                }
                                else
                                {
                                    // No sub-family is configured, so only a warning is produced;
                                    // no SQL is built and the detail stays unprocessed.
                                    string Dml = LoadResources.LoadPack.StringFormat("{1:d} [(MAG {2})] caisse {3} débit {4} : Le code [{0}] est inexistant.", new object[] { TemplateObjet.API.FormatString.FormatageCodeBarre(R.GetString(14)), R.GetDateTime(15), R.GetInt32(17), R.GetInt32(16), ProcedureFormatage.PCode(_Operation._Environment.UserParams, null, new object[] { R.GetInt64(19) })});

                                    _LogWarning(Dml);
                                }
                            }
                            else if (_GetAutoCorrection())
                            {
                                // Autocorrection : 2 cas => 
                                // 1 -> le code existe mais dans un autre magasin : une demande de transfert automatique doit se faire
                                // 2 -> le code n'existe pas => il faut le rajouter : il est donc traité à la fin pour l'ensemble des cas

                                // Pas les accents : non géré pour le moment dans les trad.
                                string Dml = LoadResources.LoadPack.StringFormat("{1:d} [(MAG {2})] caisse {3} débit {4} : Le code [{0}] est inexistant dans ce magasin. " + "Demande de transfert ou d'ajustment automatique demandé !", new object[] { TemplateObjet.API.FormatString.FormatageCodeBarre(R.GetString(14)), R.GetDateTime(15), R.GetInt32(17), R.GetInt32(16), ProcedureFormatage.PCode(_Operation._Environment.UserParams, null, new object[] { R.GetInt64(19) })});

                                // On met de côté pour une mise a jour future
                                // La clé est le no_magasin dans lequel il faut remettre à jour le stock
                                string key_no_mag = R.GetString(21);
                                // Creates the shop's list on first use and then appends this
                                // instruction.
                                if (!_StuctureCorrection.ListARemettreAJour.ContainsKey(key_no_mag))
                                {
                                    _StuctureCorrection.ListARemettreAJour.Add(key_no_mag, new List<InstMajDetvte>());
                                }
                                _StuctureCorrection.ListARemettreAJour[key_no_mag].Add(this);

                                /////////////////////////////////////////////////////////////////
                                // Création des codes manquants :
                                //  Pour chaque code manquant il ajoute une demande de création de code
                                //  dans article et un update sur : no_critmod, no_modele, n1, n2, n3, n4, code dans la structure detvte
                                string No_CritMod = R.GetString(18);
                                // Columns 18 and 22 cannot be NULL here, because the branch above
                                // caught either of them being NULL.
                                string No_LibTaille = R.GetString(22);
                                int Ordre = R.GetInt32(24);
                                int Qte = R.GetInt32(2);
                                decimal PVU = R.GetDecimal(3);
                                decimal PVT = R.GetDecimal(4);
                                // For example, critmod "12", shop "3" and size "7" give the key
                                // "12-3-7". Several sales of the same size in the same shop
                                // therefore share one entry.
                                string key_code = No_CritMod + "-" + key_no_mag + "-" + No_LibTaille;
                                if (!_StuctureCorrection.ListCodeACreer.ContainsKey(key_code))
                                {
                                    _StuctureCorrection.ListCodeACreer.Add(key_code, new InfoCode(No_CritMod, key_no_mag, No_LibTaille, Ordre, Qte, PVU, PVT));
                                }
                                else
                                {
                                    // Only the quantity is accumulated; the prices and order stay
                                    // those of the first detail.
                                    _StuctureCorrection.ListCodeACreer[key_code].Qte += Qte;
                                }

                                // This branch builds no SQL, so the detail stays unprocessed until
                                // the correction has been applied.
                                _LogInformation(Dml);
                            }
                            else
                            {
                                // Pas les accents : non géré pour le moment dans les trad.
                                string Dml = LoadResources.LoadPack.StringFormat("{1:d} [(MAG {2})] caisse {3} débit {4} : Le code [{0}] est inexistant dans ce magasin.", new object[] { TemplateObjet.API.FormatString.FormatageCodeBarre(R.GetString(14)), R.GetDateTime(15), R.GetInt32(17), R.GetInt32(16), ProcedureFormatage.PCode(_Operation._Environment.UserParams, null, new object[] { R.GetInt64(19) })});
                                // Without auto-correction, the missing code is only reported, and
                                // neither table changes.
                                _LogWarning(Dml);
                            }
                        }
                        else
                        {
                            // Le code article est présent dans la base

                            if (R.IsDBNull(18))
                            {
                                // No_crimod null -> Le code barre est associé à un article du magasin
                                // mais l'article n'a pas de cridmod
                                // RFS sous-famille inconnue trouvée

                                // Pas de no_critmod correspondant : erreur ou caractéristique inconnue
                                if (No_Sous_Famille != "")
                                {
                                    // Here the article exists but column 18 (d.no_critmod) is
                                    // NULL. With a sub-family, the detail is converted in the same
                                    // way as for an unknown code.
                                    string Dml = LoadResources.LoadPack.StringFormat("{0:d} [(MAG {1})] caisse {2} débit {3} : Erreur sur le numéro de critmod (0x1000034).", new object[] { R.GetDateTime(15), R.GetInt32(17), R.GetInt32(16), ProcedureFormatage.PCode(_Operation._Environment.UserParams, null, new object[] { R.GetInt64(19) })});

                                    // Here the argument array is declared as object[]; the
                                    // placeholders match those of the earlier sub-family update.
                                    SQL_Detvte = string.Format("UPDATE detvte SET maj = '{0}', no_sous_famille = '{2}', no_critmod = null, no_article = null, code = null, pamp = 0 WHERE no_detvte = '{1}'",
                                        new object[] { 2.ToString(), SqlValue.Escape(_Fields.ValeurChamp("no_detvte")), SqlValue.Escape(this.No_Sous_Famille) });

                                    _LogInformation(Dml);
                                }
                                else
                                {
                                    // Pas les accents : non géré pour le moment dans les trad.
                                    _LogErreur(LoadResources.LoadPack.StringFormat("{0:d} [(MAG {1})] caisse {2} débit {3} : Erreur sur le numéro de critmod (0x1000034). Contacter votre revendeur",
                                        new object[] { R.GetDateTime(15), R.GetInt32(17), R.GetInt32(16), ProcedureFormatage.PCode(_Operation._Environment.UserParams, null, new object[] { R.GetInt64(19) })}));
                                }
                            }
                            else if (R.GetInt32(0) != 2)  // On ne fait rien si la maj a deja ete effectuée
                            {
                                // Plusivurs cas :
                                // 1 - Le code barre est défini mais le critmod n'est pas affecté -> On ajoute le critmod avec un update sur detvte
                                // 2 - Le code barre est défini le critmod aussi
                                //     -> le détail de vente est positif ou nul (vente)
                                //     -> le détail de vente est négatif (un retour)
                                // Verification de la caracteristique manquante
                                // on ne met pas à jour le libellé manquant si une correction automatique sera faite par la suite

                                Int64 No_Reference = R.GetInt32(25) & 0xf;
                                // The low four bits of the model flag (column 25) are kept in
                                // No_Reference above. Qte is signed: a positive value is a sale,
                                // while zero or a negative value is handled as a return or credit.
                                int Qte = R.GetInt32(2);  // qte en non raduite
                                decimal PVU = R.GetDecimal(3);
                                decimal PVT = R.GetDecimal(4);
                                // Current article counters: stock (column 5), qvt (column 6) and
                                // qvs (column 7). They are checked against the quantity before any
                                // change is applied.
                                int StockAct = R.GetInt32(5);
                                int VenteAct = R.GetInt32(6);
                                int VenteRabaisAct = R.GetInt32(7);
                                string No_Article = R.GetString(1);
                                // Same shop key as the one used by the correction dictionaries.
                                string key_no_mag = R.GetString(21);  // no du magasin GARNOVIA

                                // Si abonnment traitement par le magasin Pa

                                bool Abonnement_Retourne = false;
                                // An extra SET fragment for the article UPDATE; it stays empty
                                // except in the case just below.
                                string Who = "";

                                // When No_Reference equals 2 and a sale exceeds the stock, the
                                // shortfall is added to qlv and StockAct is raised to Qte, so the
                                // shortage check below passes. Example: stock 1 and sale 4 give ",
                                // qlv = qlv + '3'", StockAct becomes 4, and the sale goes through.
                                if (No_Reference == 2 && Qte > 0 && StockAct < Qte)
                                {
                                    if (Qte - StockAct > 0)
                                        Who = string.Format(", qlv = qlv + '{0}'", Qte - StockAct);
                                    StockAct = Qte;
                                }

                                // Compares the unit-price total with the line total. If |PVU ×
                                // Qte| is at most |PVT|, only qvt changes. Otherwise qvs changes
                                // as well and Abonnement_Retourne becomes true. Example: PVU 10,
                                // Qte 2, PVT 15 gives 20 > 15, so qvt and qvs both rise by 2.
                                if (System.Math.Abs(PVU * Qte) <= System.Math.Abs(PVT))
                                {
                                    // Qte is signed, so a return lowers qvt by its quantity.
                                    SQL_Article = string.Format("UPDATE article SET qvt = qvt + '{0}'{2} WHERE no_article = '{1}'", Qte, SqlValue.Escape(No_Article), Who);
                                    Abonnement_Retourne = false;
                                }
                                else
                                {
                                    SQL_Article = string.Format("UPDATE article SET qvt = qvt + '{0}'{2}, qvs = qvs + '{0}' WHERE no_article = '{1}'", Qte, SqlValue.Escape(No_Article), Who);
                                    Abonnement_Retourne = true;
                                }

                                // Prepared in advance: it copies the article's pamp (column 20)
                                // into the detail and marks the detail as processed. A failed
                                // consistency check clears it again.
                                SQL_Detvte = string.Format("UPDATE detvte SET pamp = '{0}', maj = '{1}' WHERE no_detvte = '{2}'",
                                    StringSQL.FormatSQLDecimal(R.GetDecimal(20)), 2, SqlValue.Escape(_Fields.ValeurChamp("no_detvte")));

                                // A sale requires StockAct ≥ Qte, unless negative stock is
                                // allowed.
                                if (Qte > 0)
                                {
                                    // Vente
                                    if (StockAct < Qte)
                                    {
                                        // When negative values are allowed, the shortage is only
                                        // reported, and both prepared UPDATEs still run. Example:
                                        // stock 1 and sale 3 report -2.
                                        if (Negatif)
                                        {
                                            string Dml = LoadResources.LoadPack.StringFormat("{4:d} [(MAG {5})] caisse {6} débit {7} : Le stock du modèle ({0} de la taille {1} [{3}]) est négatif <b>({2})</b>",
                                                new object[] { FormatString.SansChaineVide(new string[] {"<b>" + FormatString.Style(R.GetString(8).Trim()) + "</b>",
                                                                        FormatString.Style(R.GetString(9)), FormatString.Style(R.GetString(10)), 
                                                                        FormatString.Style(R.GetString(11)), FormatString.Style(R.GetString(12))}),
                                                                  R.GetString(13).ToUpper(), 
                                                                  StockAct - Qte, FormatString.FormatageCodeBarre(R.GetString(14)),
                                                                  R.GetDateTime(15), R.GetInt32(17), R.GetInt32(16), ProcedureFormatage.PCode(_Operation._Environment.UserParams, null, new object[] { R.GetInt64(19) })});

                                            _LogWarning(Dml);
                                        }
                                        else
                                        {
                                            // {2} is the current stock and {8} the sale quantity.
                                            string Dml = LoadResources.LoadPack.StringFormat("{4:d} [(MAG {5})] caisse {6} débit {7} : Le stock <b>({2})</b> du modèle ({0} de la taille {1} [{3}]) est insuffisant pour une vente de {8} pièces",
                                                new object[] {FormatString.SansChaineVide(new string[] {"<b>" + FormatString.Style(R.GetString(8).Trim()) + "</b>",
                                                                             FormatString.Style(R.GetString(9)), FormatString.Style(R.GetString(10)), 
                                                                             FormatString.Style(R.GetString(11)), FormatString.Style(R.GetString(12))}), 
                                                                  R.GetString(13).ToUpper(), 
                                                                  StockAct, FormatString.FormatageCodeBarre(R.GetString(14)),
                                                                  R.GetDateTime(15), R.GetInt32(17), R.GetInt32(16), ProcedureFormatage.PCode(_Operation._Environment.UserParams, null, new object[] { R.GetInt64(19) }), Qte});

                                            // With auto-correction, the detail is set aside and
                                            // the full sale quantity Qte (not the shortfall) is
                                            // added to the article's InfoStock.Qte. Example: stock
                                            // 1 and sale 3 add 3.
                                            if (_GetAutoCorrection())
                                            {
                                                // On met de côté pour une mise a jour future
                                                if (!_StuctureCorrection.ListARemettreAJour.ContainsKey(key_no_mag))
                                                {
                                                    _StuctureCorrection.ListARemettreAJour.Add(key_no_mag, new List<InstMajDetvte>());
                                                }
                                                _StuctureCorrection.ListARemettreAJour[key_no_mag].Add(this);

                                                // Ajout d'un retour avec Qte = Qté manquante
                                                _LogInformation(Dml);

                                                if (!_StuctureCorrection.ListArticleStock.ContainsKey(No_Article))
                                                {
                                                    _StuctureCorrection.ListArticleStock.Add(No_Article, new InfoStock(No_Article, Qte));
                                                }
                                                else
                                                {
                                                    _StuctureCorrection.ListArticleStock[No_Article].Qte += Qte;
                                                }
                                            }
                                            else
                                            {
                                                _LogWarning(Dml);
                                            }

                                            // Erreur de cohérence
                                            SQL_Article = "";
                                            // Both statements are cleared, so the article counters
                                            // stay as they are and the detail keeps a maj other
                                            // than 2.
                                            SQL_Detvte = "";
                                        }
                                    }
                                }
                                else if (Qte <= 0)
                                {
                                    // Avoir ou retour
                                    if (VenteAct < System.Math.Abs(Qte))
                                    {
                                        // The detail is a return whose quantity exceeds the
                                        // article's qvt. With Negatif, this is only a warning, and
                                        // the prepared UPDATEs still run.
                                        if (Negatif)
                                        {
                                            string Dml = LoadResources.LoadPack.StringFormat("{4:d} [(MAG {5})] caisse {6} débit {7} : Les ventes du modèle ({0} de la taille {1} [{3}]) sont négatives <b>({2})</b>",
                                                new object[] { FormatString.SansChaineVide(new string[] {"<b>" + FormatString.Style(R.GetString(8).Trim()) + "</b>",
                                                                        FormatString.Style(R.GetString(9)), FormatString.Style(R.GetString(10)), 
                                                                        FormatString.Style(R.GetString(11)), FormatString.Style(R.GetString(12))}), 
                                                                  R.GetString(13).ToUpper(), 
                                                                  VenteAct - Qte, FormatString.FormatageCodeBarre(R.GetString(14)),
                                                                  R.GetDateTime(15), R.GetInt32(17), R.GetInt32(16), ProcedureFormatage.PCode(_Operation._Environment.UserParams, null, new object[] { R.GetInt64(19) })});

                                            _LogWarning(Dml);
                                        }
                                        else if (!Abonnement_Retourne)
                                        {
                                            // This check applies only to non-discounted returns.
                                            // When Abonnement_Retourne is true, the discounted
                                            // check below handles the shortage instead.
                                            string Dml = LoadResources.LoadPack.StringFormat("{4:d} [(MAG {5})] caisse {6} débit {7} : Les ventes <b>({2})</b> du modèle ({0} de la taille {1} [{3}]) sont insuffisant pour un retour de {8} pièces)",
                                                new object[] {FormatString.SansChaineVide(new string[] {"<b>" + FormatString.Style(R.GetString(8).Trim()) + "</b>",
                                                                       FormatString.Style(R.GetString(9)), FormatString.Style(R.GetString(10)), 
                                                                       FormatString.Style(R.GetString(11)), FormatString.Style(R.GetString(12))}), R.GetString(13).ToUpper(), 
                                                                  VenteAct, FormatString.FormatageCodeBarre(R.GetString(14)),
                                                                  R.GetDateTime(15), R.GetInt32(17), R.GetInt32(16), ProcedureFormatage.PCode(_Operation._Environment.UserParams, null, new object[] { R.GetInt64(19) }), Math.Abs(Qte)});

                                            // Setting aside a return needs both active correction
                                            // and the Retour flag; otherwise the return is only
                                            // reported.
                                            if (_GetAutoCorrection() && _StuctureCorrection.Retour)
                                            {
                                                _LogInformation(Dml);

                                                // On met de côté pour une mise a jour future
                                                if (!_StuctureCorrection.ListARemettreAJour.ContainsKey(key_no_mag))
                                                {
                                                    _StuctureCorrection.ListARemettreAJour.Add(key_no_mag, new List<InstMajDetvte>());
                                                }
                                                _StuctureCorrection.ListARemettreAJour[key_no_mag].Add(this);

                                                if (!_StuctureCorrection.ListArticleStock.ContainsKey(No_Article))
                                                {
                                                    // -Qte is the positive returned quantity: a return
                                                    // of -2 records QteVte = 2.
                                                    _StuctureCorrection.ListArticleStock.Add(No_Article, new InfoStock(No_Article, 0, -Qte));
                                                }
                                                else
                                                {
                                                    _StuctureCorrection.ListArticleStock[No_Article].Qte += 0;
                                                    // Subtracting the negative Qte adds the returned
                                                    // quantity to the existing total.
                                                    _StuctureCorrection.ListArticleStock[No_Article].QteVte -= Qte;
                                                }
                                            }
                                            else
                                            {
                                                _LogWarning(Dml);
                                            }

                                            // Erreur de cohérence
                                            SQL_Article = "";
                                            SQL_Detvte = "";
                                        }
                                    }

                                    // Runs after the qvt check and applies only to discounted
                                    // returns. It compares qvs with the returned quantity in the
                                    // same way.
                                    if (Abonnement_Retourne && VenteRabaisAct < Math.Abs(Qte))
                                    {
                                        if (Negatif)
                                        {
                                            string Dml = LoadResources.LoadPack.StringFormat("{4:d} [(MAG {5})] caisse {6} débit {7} : Les ventes au rabais du modèle ({0} de la taille {1} [{3}]) sont négatives <b>({2})</b>",
                                                new object[] { FormatString.SansChaineVide(new string[] {"<b>" + FormatString.Style(R.GetString(8).Trim()) + "</b>",
                                                                        FormatString.Style(R.GetString(9)), FormatString.Style(R.GetString(10)), 
                                                                        FormatString.Style(R.GetString(11)), FormatString.Style(R.GetString(12))}), 
                                                                  R.GetString(13).ToUpper(), 
                                                                  VenteRabaisAct - Qte, FormatString.FormatageCodeBarre(R.GetString(14)),
                                                                  R.GetDateTime(15), R.GetInt32(17), R.GetInt32(16), ProcedureFormatage.PCode(_Operation._Environment.UserParams, null, new object[] { R.GetInt64(19) })});

                                            _LogWarning(Dml);
                                        }
                                        else
                                        {
                                            string Dml = LoadResources.LoadPack.StringFormat("{4:d} [(MAG {5})] caisse {6} débit {7} : Les ventes au rabais <b>({2})</b> du modèle ({0} de la taille {1} [{3}]) sont insuffisant pour un retour soldé de {8} pièces",
                                                new object[] {FormatString.SansChaineVide(new string[] {"<b>" + FormatString.Style(R.GetString(8).Trim()) + "</b>",
                                                                       FormatString.Style(R.GetString(9)), FormatString.Style(R.GetString(10)), 
                                                                       FormatString.Style(R.GetString(11)), FormatString.Style(R.GetString(12))}), 
                                                                  R.GetString(13).ToUpper(), 
                                                                  VenteRabaisAct, FormatString.FormatageCodeBarre(R.GetString(14)),
                                                                  R.GetDateTime(15), R.GetInt32(17), R.GetInt32(16), ProcedureFormatage.PCode(_Operation._Environment.UserParams, null, new object[] { R.GetInt64(19) }), Math.Abs(Qte)});

                                            if (_GetAutoCorrection() && _StuctureCorrection.Retour)
                                            {
                                                _LogInformation(Dml);

                                                // On met de côté pour une mise a jour future
                                                if (!_StuctureCorrection.ListARemettreAJour.ContainsKey(key_no_mag))
                                                {
                                                    _StuctureCorrection.ListARemettreAJour.Add(key_no_mag, new List<InstMajDetvte>());
                                                }
                                                _StuctureCorrection.ListARemettreAJour[key_no_mag].Add(this);

                                                if (!_StuctureCorrection.ListArticleStock.ContainsKey(No_Article))
                                                {
                                                    // A discounted return is counted against both qvt
                                                    // and qvs, so the same positive quantity goes into
                                                    // QteVte and QteVts.
                                                    _StuctureCorrection.ListArticleStock.Add(No_Article, new InfoStock(No_Article, 0, -Qte, -Qte));
                                                }
                                                else
                                                {
                                                    _StuctureCorrection.ListArticleStock[No_Article].Qte += 0;
                                                    _StuctureCorrection.ListArticleStock[No_Article].QteVte -= Qte;
                                                    _StuctureCorrection.ListArticleStock[No_Article].QteVts -= Qte;
                                                }
                                            }
                                            else
                                            {
                                                _LogWarning(Dml);
                                            }

                                            // Erreur de cohérence
                                            SQL_Article = "";
                                            SQL_Detvte = "";
                                        }
                                    }
                                }
                                else
                                {
                                    // Cette requete est traité par les 2 autres instructions 
                                    SQL_Article = "";
                                    SQL_Detvte = "";
                                }
                            }
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                // Any exception raised while reading or choosing the branch is rethrown wrapped,
                // with the SELECT text as its argument.
                throw new UEG_Exception(ex, 0x1000033, new object[]{ szSQL});
            }
            finally
            {
                // Closes the reader before the same command is reused for the UPDATE statements.
                if (R != null)
                {
                    R.Close();
                }
                R = null;
            }

            // Stock

            if (SQL_Article.Length > 0)
            {
                C.CommandText = SQL_Article;
                try
                {
                    // Affecting no row counts as a failure. The exception thrown here is caught
                    // just below and rethrown with the article SQL text attached.
                    if (C.ExecuteNonQuery() < 1)
                    {
                        throw new UEG_Exception(0x1000035, new object[] { "" });
                    }

                }
                catch (Exception ex)
                {
                    throw new UEG_Exception(ex, 0x1000035, new object[] { SQL_Article});
                }
            }

            // Détail de ventes
            if (SQL_Detvte.Length > 0)
            {
                // Runs only after the article update has succeeded, so a detail is never marked
                // maj = 2 while its article counters are unchanged.
                C.CommandText = SQL_Detvte;
                try
                {
                    if (C.ExecuteNonQuery() < 1)
                    {
                        throw new UEG_Exception(0x1000035, new object[] { "" });
                    }

                }
                catch (Exception ex)
                {
                    throw new UEG_Exception(ex, 0x1000035, new object[] { SQL_Detvte});
                }
            }

            TypeInstruction = TypeInstruction.IU;

            // Objet résultat de l'opération
            NoReturns.Add(NoReturn);
        }

        /// <summary>
        /// Retourne true s'il doit y avoir une corection automatique du stock (s'il demande ou non)
        /// </summary>
        bool _GetAutoCorrection()
        {
            // Returns false whenever no structure is attached, even though Actif defaults to true.
            return (_StuctureCorrection != null && _StuctureCorrection.Actif);
        }
    }

}
