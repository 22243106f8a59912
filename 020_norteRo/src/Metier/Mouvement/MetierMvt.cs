/*
 * Builds lists of MetierDiff discrepancy lines by comparing quantities recorded in transfer
 * control data against the stock movement lines (mvtmagasin, mvtlig, mvtdet) they relate to. Both
 * GetMetierDiffs overloads group data under the same string key, "critmod-emitting store-receiving
 * store", and then by size order. For each matched size they emit "Reliquat de commande" when
 * movement quantity is left over and "En surplus de réception" when more was counted than
 * expected. The first overload works from a list of enttrabar ids and also reports unknown
 * barcodes and counted sizes that belong to no movement. The second works from a MajCde and uses a
 * per-record flag to find counted records that no movement row matched.
 */
using System;
using System.Collections.Generic;
using System.Text;
using System.Data;
using RepGestionBase;
using RepGestionSQL;
using RepCommon;
using RepClient;
using RepMetier;
using TemplateObjet.ParamsControl;
using RepGestionBase.Utilitaire;
using norteRo.Metier;
using norteRo.Metier.BaseSetup;
using logger;
using LoadResources;
using CustomReports;

namespace norteRo.Metier.Mouvement
{
    public partial class MetierMvt : CMetier, IOptionOArondi
    {
        /// <summary>
        /// Instance state of the partial class; neither static GetMetierDiffs method below reads
        /// any of these fields.
        /// </summary>
        private TClassTable _MvtEnt = null;
        private TClassTable _ModeleEnCours = null;
        private TArticles _Articles = null;
        /// <summary>
        /// Being readonly, it can only be assigned in a field initializer or a constructor.
        /// </summary>
        private readonly IParamsValues _ParamsValues;
        private TypeUniversalMvt _SousType;
        private bool _ForceSauveEntete = false;
        /// <summary>
        /// Public field that starts as true.
        /// </summary>
        public bool ControlMagasin = true;
        private object _TarifcationEncours = null;
        private object _SaisiePrix = null;
        private TypeRealMvt _TypeRealMvtConfiguration;
        private Boolean _IsSaisie = false;
        private Dictionary<long, MetierMonnaiesParites> _DicMonnaies = null;
        private int _NLigne = 0;
        private List<MvtTaille> _Listaille;
        /// <summary>
        /// Nullable, and null until something assigns it.
        /// </summary>
        private long? _no_magasinreception = null;
        private decimal _no_coefpaception=0;

        /// <summary>
        /// For each requested id whose soustype is one of the two control types, compares counted
        /// quantities with the movement lines loaded for that document. Every discrepancy from
        /// every id is appended to one shared list, which is returned.
        /// </summary>
        public static List<MetierDiff> GetMetierDiffs(ContexteMetier ContexteMetier, List<string> No_EntTraBars)
        {
            // The logging scope opened here is disposed when the using block ends, which is after
            // the return statement has run.
            using (ContexteMetier.UseLog("Ctrl-Diff"))
            {
                // Read inside the scope and handed to ControlEntTraBar further down.
                var LoggerProcess = ContexteMetier.Logs;
                var l = new List<MetierDiff>();
                var la = new List<long>();
                var sb = new StringBuilder();
                sb.Append("SELECT no_enttrabar ");
                sb.Append("FROM enttrabar ");
                // Only ids whose soustype is ControleTraCI or ControleTraRE survive this filter;
                // other ids yield no diff at all.
                sb.AppendFormat("WHERE no_enttrabar IN({0}) AND (soustype = {1} OR soustype = {2})", StringSQL.GenerationIN(No_EntTraBars), (int)TypeUniversalMvt.ControleTraCI, (int)TypeUniversalMvt.ControleTraRE);
                la = ContexteMetier.SqlQueryListInt64(sb.ToString());
                // If no id passes the filter, the loop is skipped and an empty list is returned.
                if (la.Count > 0)
                {
                    // Each document starts with fresh dictionaries, so quantities from one
                    // document never mix with another's; only the result list l is shared.
                    foreach (var fso in la)
                    {

                        // Filled by CalculInfoTra: dic maps a string key, then an int size key, to
                        // InfoTra records; CodeBars maps a barcode string to an int count,
                        // reported later as unknown barcodes.
                        var dic = new Dictionary<string, Dictionary<int, List<InfoTra>>>();
                        var CodeBars = new Dictionary<string, int>();

                        int nbrLigneBon = 0;
                        int nbrLigne = 0;

                        CalculInfoTra(ContexteMetier, dic, CodeBars, ref nbrLigneBon, ref nbrLigne, fso.ToString());


                        // Regroups the InfoTra records by "critmod-magE-magR" and sums their
                        // quantities per size. For example, two records with critmod 12, emitting
                        // store 3, receiving store 7, size key 2 and quantities 1 and 4 give key
                        // "12-3-7" with Tailles["2"].Qte equal to 5.
                        var dicLigne = new Dictionary<string, LigneTra>();
                        foreach (var iR in dic)
                        {
                            foreach (var item in iR.Value)
                            {
                                string ordre = item.Key.ToString();
                                foreach (var rec in item.Value)
                                {
                                    string cle = string.Format("{0}-{1}-{2}", rec.No_Critmod, rec.No_MagasinE, rec.No_MagasinR);
                                    if (!dicLigne.ContainsKey(cle))
                                    {
                                        var addlignetra = new LigneTra();
                                        addlignetra.No_MagasinE = rec.No_MagasinE.ToString();
                                        addlignetra.No_MagasinR = rec.No_MagasinR.ToString();
                                        addlignetra.No_CritMod = rec.No_Critmod.ToString();
                                        dicLigne.Add(cle, addlignetra);
                                    }
                                    // The first record for a size creates the entry at 0 and every
                                    // record then adds to it, so the order of the records does not
                                    // change the total.
                                    if (!dicLigne[cle].Tailles.ContainsKey(ordre))
                                    {
                                        var taille = new LigneTra.CTailles(rec.Ordre);
                                        taille.Qte = 0;
                                        taille.No_LibTaille = rec.No_LibTaille;
                                        dicLigne[cle].Tailles.Add(ordre, taille);
                                    }
                                    dicLigne[cle].Tailles[ordre].Qte += rec.Qte();
                                }
                            }
                        }


                        #region Valeurs  dans le bon
                        // TypeEnt and Maj start at -2 and, together with the id list, are passed
                        // by ref to ControlEntTraBar. The result list l is passed as well, so any
                        // diff it appends comes before the ones added below.
                        List<long> ListNo_EntTraBar = new List<long>();
                        int TypeEnt = -2;
                        int Maj = -2;

                        // Récupère les informations du bon.
                        ControlEntTraBar(ContexteMetier, fso.ToString(), LoggerProcess, ListNo_EntTraBar, ref TypeEnt, ref Maj, l);
                        #endregion



                        // Une fois la liste des informations du bon remplies

                        var dicMouvement = new Dictionary<string, Dictionary<long, LigneTra>>();
                        var dicArticleAcheval = new Dictionary<long, HashSet<long>>();

                        // Loads the movement lines for the ids that ControlEntTraBar collected
                        // into dicMouvement, keyed with the same "critmod-magE-magR" format, plus
                        // per-line LigneTra objects; DateTime.Now is passed as the reference date.
                        LectureBonMaj(ContexteMetier, dicMouvement, dicArticleAcheval, DateTime.Now, ListNo_EntTraBar);


                        // Gathers counted quantities that could not be attached to any movement,
                        // merged through RefErreur.Add and reported as header lines at the end.
                        var dicRefErreur = new Dictionary<string, RefErreur>();

                        foreach (var item in dicLigne.Values)
                        {
                            // The key is rebuilt from the LigneTra string fields, which were
                            // produced by ToString on the same numbers, so it matches the keys of
                            // dicMouvement.
                            string cle = string.Format("{0}-{1}-{2}", item.No_CritMod, item.No_MagasinE, item.No_MagasinR);
                            if (dicMouvement.ContainsKey(cle))
                            {
                                // CleTaille yields one counter per size order for this key; it is
                                // decremented below each time a movement carrying that size is
                                // visited.
                                Dictionary<int, int> dicQtTCde = CleTaille(dicMouvement[cle]);
                                foreach (var mouvement in dicMouvement[cle])
                                {
                                    foreach (var taille in item.Tailles.Values)
                                    {
                                        if (mouvement.Value.Tailles.ContainsKey(taille.Ordre.ToString()))
                                        {
                                            // Decremented before CalculMiseAJour, so the value
                                            // passed shrinks as the loop moves through the
                                            // movements of this key that carry the size.
                                            dicQtTCde[taille.Ordre]--;
                                            int qtr = 0, qtrc = 0, qtmaj = 0;


                                            // taille.Qte is passed by ref: whatever value
                                            // CalculMiseAJour leaves in it is what the next
                                            // movement of the same key sees. qtr, qtrc and qtmaj
                                            // start at 0 and are read only after this call.
                                            CalculMiseAJour(false, mouvement.Value.Tailles[taille.Ordre.ToString()], dicQtTCde[taille.Ordre], ref taille.Qte, ref qtr, ref qtrc, ref qtmaj);

                                            // Zeroing the movement size marks it as handled, so
                                            // the leftover loop over dicMouvement further down
                                            // does not report it again as a remainder.
                                            mouvement.Value.Tailles[taille.Ordre.ToString()].Qte = 0;

                                            // A size is queried only when there is something to
                                            // report; the remainder and the surplus may both be
                                            // reported for the same size.
                                            if (qtmaj > 0 || qtr > qtrc)
                                            {

                                                var sbi = new StringBuilder();


                                                // Column layout: 0 is the model code, 1 to 4 are the
                                                // four level labels, 5 is the size label, 6 the size
                                                // order, 7 the collection label, 8 code_ent, and 9
                                                // and 10 the two coderef values.
                                                sbi.Append("SELECT distinct m.code_modele, n1.libelle, n2.libelle, n3.libelle, n4.libelle, lt.libelle, lt.ordre, co.libelle, mm.code_ent, m.coderef, c.coderef ");
                                                sbi.Append("FROM critcode AS cc ");
                                                sbi.Append("LEFT JOIN critmod AS c ON(c.no_critmod = cc.no_critmod) ");
                                                sbi.Append("LEFT JOIN modele AS m ON(m.no_modele = c.no_modele) ");
                                                sbi.Append("LEFT JOIN niveau1 AS n1 ON(c.no_niveau1 = n1.no_niveau1) ");
                                                sbi.Append("LEFT JOIN niveau2 AS n2 ON(c.no_niveau2 = n2.no_niveau2) ");
                                                sbi.Append("LEFT JOIN niveau3 AS n3 ON(c.no_niveau3 = n3.no_niveau3) ");
                                                sbi.Append("LEFT JOIN niveau4 AS n4 ON(c.no_niveau4 = n4.no_niveau4) ");
                                                sbi.Append("LEFT JOIN libtaille AS lt ON(cc.no_libtaille = lt.no_libtaille) ");

                                                // mvtmagasin is joined on a constant id rather than
                                                // a column, so every row carries that movement's
                                                // collection and code_ent.
                                                sbi.AppendFormat("LEFT JOIN mvtmagasin AS mm ON(mm.no_mvtmagasin = {0}) ", mouvement.Value.No_MvtMagasin);
                                                sbi.Append("LEFT JOIN collection AS co ON(co.no_collection = mm.no_collection) ");

                                                sbi.AppendFormat("WHERE cc.no_critmod = {0} AND cc.no_libtaille = {1} ", item.No_CritMod, taille.No_LibTaille);

                                                ContexteMetier.SQLReader(sbi.ToString(), delegate (SQLReaderResult SqlDataResult)
                                                {
                                                    // A slot of ssRef stays null when its coderef column
                                                    // is NULL; only those two columns are tested for
                                                    // NULL.
                                                    var ssRef = new object[2];
                                                    if (!SqlDataResult.DataReader.IsDBNull(9))
                                                    {
                                                        ssRef[0] = SqlDataResult.DataReader.GetInt32(9);
                                                    }
                                                    if (!SqlDataResult.DataReader.IsDBNull(10))
                                                    {
                                                        ssRef[1] = SqlDataResult.DataReader.GetInt32(10);
                                                    }

                                                    if (qtmaj > 0)
                                                    {
                                                        // Remainder line whose quantity is qtmaj; its size
                                                        // part is [order, size label].
                                                        l.Add(new MetierDiff(new object[] { SqlDataResult.DataReader.GetString(0), SqlDataResult.DataReader.GetString(1), SqlDataResult.DataReader.GetString(2), SqlDataResult.DataReader.GetString(3), SqlDataResult.DataReader.GetString(4) },
                                                            new object[] { SqlDataResult.DataReader.GetInt32(6), SqlDataResult.DataReader.GetString(5) }, ssRef, LoadPack.Translate("Reliquat de commande"), Typeligne.Ligne, qtmaj, SqlDataResult.DataReader.GetString(7), SqlDataResult.DataReader.GetInt64(8)));
                                                    }
                                                    if (qtr > qtrc)
                                                    {
                                                        // Surplus line whose quantity is the excess; for
                                                        // example, qtr 5 and qtrc 3 report 2.
                                                        l.Add(new MetierDiff(new object[] { SqlDataResult.DataReader.GetString(0), SqlDataResult.DataReader.GetString(1), SqlDataResult.DataReader.GetString(2), SqlDataResult.DataReader.GetString(3), SqlDataResult.DataReader.GetString(4) },
                                                            new object[] { SqlDataResult.DataReader.GetInt32(6), SqlDataResult.DataReader.GetString(5) }, ssRef, LoadPack.Translate("En surplus de réception"), Typeligne.Ligne, qtr - qtrc, SqlDataResult.DataReader.GetString(7), SqlDataResult.DataReader.GetInt64(8)));
                                                    }
                                                });
                                            }
                                        }
                                        else
                                        {
                                            // The movement lacks this size. The counted size is
                                            // set aside as belonging to no document only when no
                                            // movement of the key has that size at all, that is,
                                            // when the counter dictionary has no entry for its
                                            // order.
                                            if (!dicQtTCde.ContainsKey(taille.Ordre))
                                            {
                                                var rec = new RefErreur(item.No_CritMod, taille.No_LibTaille, item.No_MagasinR, item.No_MagasinE, taille.Qte);
                                                RefErreur.Add(dicRefErreur, rec);


                                            }
                                        }
                                    }
                                }
                            }
                            else
                            {
                                // No movement exists for this key, so every counted size of the
                                // line goes to the "no document" set.
                                foreach (var taille in item.Tailles.Values)
                                {
                                    var rec = new RefErreur(item.No_CritMod, taille.No_LibTaille, item.No_MagasinR, item.No_MagasinE, taille.Qte);
                                    RefErreur.Add(dicRefErreur, rec);

                                }

                            }
                        }

                        // Each unknown barcode becomes a header line: the barcode is the first
                        // descriptor, its count is the quantity, the collection is empty and the
                        // code is 0.
                        foreach (var item in CodeBars)
                        {
                            l.Add(new MetierDiff(new object[] { item.Key, "", "", "", "" }, new object[] { 0, "" }, new object[2], LoadPack.Translate("Code barres inconnu"), Typeligne.Entete, item.Value, "", 0));
                        }


                        // Movement sizes not zeroed during matching, meaning sizes that were never
                        // counted, are reported as remainders with their stored quantity; any
                        // nonzero value qualifies, negative ones included.
                        foreach (var lmvtag in dicMouvement.Values)
                        {
                            foreach (var lrecG in lmvtag.Values)
                            {
                                foreach (var taille in lrecG.Tailles.Values)
                                {
                                    if (taille.Qte != 0)
                                    {
                                        var sbr = new StringBuilder();

                                        sbr.Append("SELECT distinct m.code_modele, n1.libelle, n2.libelle, n3.libelle, n4.libelle, lt.libelle, lt.ordre, co.libelle, mm.code_ent, m.coderef, c.coderef  ");
                                        sbr.Append("FROM critcode AS cc ");
                                        sbr.Append("LEFT JOIN critmod AS c ON(c.no_critmod = cc.no_critmod) ");
                                        sbr.Append("LEFT JOIN modele AS m ON(m.no_modele = c.no_modele) ");
                                        sbr.Append("LEFT JOIN niveau1 AS n1 ON(c.no_niveau1 = n1.no_niveau1) ");
                                        sbr.Append("LEFT JOIN niveau2 AS n2 ON(c.no_niveau2 = n2.no_niveau2) ");
                                        sbr.Append("LEFT JOIN niveau3 AS n3 ON(c.no_niveau3 = n3.no_niveau3) ");
                                        sbr.Append("LEFT JOIN niveau4 AS n4 ON(c.no_niveau4 = n4.no_niveau4) ");
                                        sbr.Append("LEFT JOIN libtaille AS lt ON(cc.no_libtaille = lt.no_libtaille) ");

                                        sbr.AppendFormat("LEFT JOIN mvtmagasin AS mm ON(mm.no_mvtmagasin = {0}) ", lrecG.No_MvtMagasin);
                                        sbr.Append("LEFT JOIN collection AS co ON(co.no_collection = mm.no_collection) ");

                                        sbr.AppendFormat("WHERE cc.no_critmod = {0} AND cc.no_libtaille = {1} ", lrecG.No_CritMod, taille.No_LibTaille);


                                        ContexteMetier.SQLReader(sbr.ToString(), delegate (SQLReaderResult SqlDataResult)
                                        {
                                            var ssRef = new object[2];
                                            if (!SqlDataResult.DataReader.IsDBNull(9))
                                            {
                                                ssRef[0] = SqlDataResult.DataReader.GetInt32(9);
                                            }
                                            if (!SqlDataResult.DataReader.IsDBNull(10))
                                            {
                                                ssRef[1] = SqlDataResult.DataReader.GetInt32(10);
                                            }

                                            l.Add(new MetierDiff(
                                                            new object[] { SqlDataResult.DataReader.GetString(0), SqlDataResult.DataReader.GetString(1), SqlDataResult.DataReader.GetString(2), SqlDataResult.DataReader.GetString(3), SqlDataResult.DataReader.GetString(4) },
                                                            new object[] { SqlDataResult.DataReader.GetInt32(6), SqlDataResult.DataReader.GetString(5) },
                                                            ssRef, LoadPack.Translate("Reliquat de commande"), Typeligne.Ligne, taille.Qte
                                                           , SqlDataResult.DataReader.GetString(7), SqlDataResult.DataReader.GetInt64(8)));
                                        });
                                    }
                                }
                            }
                        }
                        // Each orphan counted quantity is described with both store codes so the
                        // user can see which transfer it seems to belong to.
                        if (dicRefErreur.Count > 0)
                        {
                            foreach (var lref in dicRefErreur.Values)
                            {
                                var sbe = new StringBuilder();

                                // Different column layout from the other queries: 6 and 7 are the
                                // emitting and receiving store codes, 8 is the size order, and 9
                                // and 10 are still the coderef values.
                                sbe.Append("SELECT distinct m.code_modele, n1.libelle, n2.libelle, n3.libelle, n4.libelle, lt.libelle, me.code_magasin, mr.code_magasin, lt.ordre, m.coderef, c.coderef ");
                                sbe.Append("FROM critcode AS cc ");
                                sbe.Append("LEFT JOIN critmod AS c ON(c.no_critmod = cc.no_critmod) ");
                                sbe.Append("LEFT JOIN modele AS m ON(m.no_modele = c.no_modele) ");
                                sbe.Append("LEFT JOIN niveau1 AS n1 ON(c.no_niveau1 = n1.no_niveau1) ");
                                sbe.Append("LEFT JOIN niveau2 AS n2 ON(c.no_niveau2 = n2.no_niveau2) ");
                                sbe.Append("LEFT JOIN niveau3 AS n3 ON(c.no_niveau3 = n3.no_niveau3) ");
                                sbe.Append("LEFT JOIN niveau4 AS n4 ON(c.no_niveau4 = n4.no_niveau4) ");
                                sbe.Append("LEFT JOIN libtaille AS lt ON(cc.no_libtaille = lt.no_libtaille) ");
                                // The store joins use constant ids, so every row carries the same
                                // pair of store codes.
                                sbe.AppendFormat("LEFT JOIN magasin AS me ON(me.no_magasin = {0}) ", lref.No_MagasinE);
                                sbe.AppendFormat("LEFT JOIN magasin AS mr ON(mr.no_magasin = {0}) ", lref.No_MagasinR);

                                sbe.AppendFormat("WHERE cc.no_critmod = {0} AND cc.no_libtaille = {1} ", lref.No_Critmod, lref.No_LibTaille);


                                ContexteMetier.SQLReader(sbe.ToString(), delegate (SQLReaderResult SqlDataResult)
                                {
                                    var ssRef = new object[2];
                                    if (!SqlDataResult.DataReader.IsDBNull(9))
                                    {
                                        ssRef[0] = SqlDataResult.DataReader.GetInt32(9);
                                    }
                                    if (!SqlDataResult.DataReader.IsDBNull(10))
                                    {
                                        ssRef[1] = SqlDataResult.DataReader.GetInt32(10);
                                    }

                                    // Emitted as a header line with empty collection and code 0;
                                    // the message embeds the two store codes read as integers.
                                    l.Add(new MetierDiff(
                                                    new object[] { SqlDataResult.DataReader.GetString(0), SqlDataResult.DataReader.GetString(1), SqlDataResult.DataReader.GetString(2), SqlDataResult.DataReader.GetString(3), SqlDataResult.DataReader.GetString(4) },
                                                    new object[] { SqlDataResult.DataReader.GetInt32(8), SqlDataResult.DataReader.GetString(5) },
                                                    ssRef, LoadPack.StringFormat("Appartenant à aucun bon : Mag {0} -> Mag {1}", SqlDataResult.DataReader.GetInt32(6),
                                                    SqlDataResult.DataReader.GetInt32(7)), Typeligne.Entete, lref.Qte, "", 0));
                                });
                            }
                        }
                    }
                }
                // The list holds the diffs of every processed document, in processing order.
                return l;
            }
        }

        /// <summary>
        /// Compares the counted data held by MajCde with the outstanding quantities of its movement
        /// detail rows. The first pass walks the movement rows and marks the counted records they
        /// match. The second pass reports every counted record that was not marked as surplus.
        /// </summary>
        public static List<MetierDiff> GetMetierDiffs(ContexteMetier ContexteMetier,MajCde MajCde)
        {
            var l = new List<MetierDiff>();

            var dicTra = new Dictionary<string, Dictionary<int, List<InfoTra>>>();


            // Fills dicTra with InfoTra records keyed by "critmod-magE-magR", then by size order;
            // the flag field of these records is set during the first pass below.
            MajCde.CalculInfoTra(ContexteMetier,dicTra);

            var sb = new StringBuilder();
            // The two CASE expressions swap no_magasin and no_magasinlien when typeent equals
            // x'80', so columns 1 and 2 follow the magE/magR order used in the dicTra key.
            // Columns: 3 qt_cde, 5 qt_a, 7 code_ent, 8 no_article, 9 to 13 the descriptor, 14 size
            // order, 15 size label, 16 qt_mvtcde, 17 collection, 18 no_mvtlig, 19 and 20 the
            // coderef values.
            sb.Append("SELECT l.no_critmod, CASE WHEN mm.typeent = x'80'::int THEN mm.no_magasinlien ELSE  mm.no_magasin END, CASE WHEN mm.typeent = x'80'::int THEN mm.no_magasin ELSE  mm.no_magasinlien END, d.qt_cde, d.qt_mvt, d.qt_a, lt.no_libtaille, mm.code_ent, d.no_article, m.code_modele, n1.libelle, n2.libelle, n3.libelle, n4.libelle, lt.ordre, lt.libelle, d.qt_mvtcde, co.libelle, l.no_mvtlig, m.coderef, c.coderef ");
            sb.Append("FROM mvtdet AS d ");
            sb.Append("LEFT JOIN mvtlig AS l ON(d.no_mvtlig = l.no_mvtlig) ");
            sb.Append("LEFT JOIN mvtmagasin AS mm ON(mm.no_mvtmagasin = l.no_mvtmagasin) ");
            sb.Append("LEFT JOIN collection AS co ON(mm.no_collection = co.no_collection) ");
            sb.Append("LEFT JOIN article AS a ON(d.no_article = a.no_article) ");
            sb.Append("LEFT JOIN libtaille AS lt ON(lt.no_libtaille = a.no_libtaille) ");
            sb.Append("LEFT JOIN critmod AS c ON(c.no_critmod = l.no_critmod) ");
            sb.Append("LEFT JOIN modele AS m ON(m.no_modele = c.no_modele) ");
            // Appends one join per level; for example, i = 2 produces "LEFT JOIN niveau2 AS n2
            // ON(n2.no_niveau2 = c.no_niveau2)".
            for (int i = 1; i <= 4; i++)
            {
                sb.AppendFormat("LEFT JOIN niveau{0} AS n{0} ON(n{0}.no_niveau{0} = c.no_niveau{0}) ", i);
            }
            // Only detail rows of the movements returned by MajCde.GetMvtMagasins are read.
            sb.AppendFormat("WHERE mm.no_mvtmagasin IN({0})", StringSQL.GenerationIN(MajCde.GetMvtMagasins()));

            ContexteMetier.SQLReader(sb.ToString(), delegate (SQLReaderResult SqlDataResult)
            {
                long No_Critmod = SqlDataResult.DataReader.GetInt64(0);
                long No_MagasinE = SqlDataResult.DataReader.GetInt64(1);
                long No_MagasinR = SqlDataResult.DataReader.GetInt64(2);
                var ss = new object[]{SqlDataResult.DataReader.GetString(9), SqlDataResult.DataReader.GetString(10)
                                , SqlDataResult.DataReader.GetString(11), SqlDataResult.DataReader.GetString(12), SqlDataResult.DataReader.GetString(13)};
                int key = SqlDataResult.DataReader.GetInt32(14);
                var ssKey = new object[] { key, SqlDataResult.DataReader.GetString(15) };

                var ssRef = new object[2];
                if (!SqlDataResult.DataReader.IsDBNull(19))
                {
                    ssRef[0] = SqlDataResult.DataReader.GetInt32(19);
                }
                if (!SqlDataResult.DataReader.IsDBNull(20))
                {
                    ssRef[1] = SqlDataResult.DataReader.GetInt32(20);
                }

                

                // Outstanding quantity is qt_cde minus qt_mvtcde minus qt_a; for example, 10 - 4 -
                // 1 gives 5.
                int Qte_mvt = SqlDataResult.DataReader.GetInt32(3) - SqlDataResult.DataReader.GetInt32(16) - SqlDataResult.DataReader.GetInt32(5);
                long No_Article = SqlDataResult.DataReader.GetInt64(8);
                long Code_Ent = SqlDataResult.DataReader.GetInt64(7);
                string Collection = SqlDataResult.DataReader.GetString(17);
                long No_MvtLig = SqlDataResult.DataReader.GetInt64(18);

                string cle = string.Format("{0}-{1}-{2}", No_Critmod, No_MagasinE, No_MagasinR);
                // A counted record matches only when the key, the size order and No_MvtLig all
                // agree. Any miss at any level reports the whole outstanding quantity as a
                // remainder, provided it is nonzero.
                if (dicTra.ContainsKey(cle))
                {
                    if (dicTra[cle].ContainsKey(key))
                    {
                        bool flagi = false;
                        foreach (var rec in dicTra[cle][key])
                        {
                            if (rec.No_MvtLig == No_MvtLig)
                            {
                                // With Qte_mvt 5, a counted Qte_d of 3 reports a remainder of 2
                                // and a Qte_d of 7 reports a surplus of 2; equal quantities report
                                // nothing, but the record is still marked.
                                if (rec.Qte_d < Qte_mvt)
                                {
                                    l.Add(new MetierDiff(ss, ssKey, ssRef, LoadPack.Translate("Reliquat de commande"), Typeligne.Ligne, Qte_mvt - rec.Qte_d, Collection, Code_Ent));
                                }
                                else if (rec.Qte_d > Qte_mvt)
                                {
                                    l.Add(new MetierDiff(ss, ssKey, ssRef, LoadPack.Translate("En surplus de réception"), Typeligne.Ligne, rec.Qte_d - Qte_mvt, Collection, Code_Ent));
                                }

                                // Marking the record keeps the second pass from reporting it. The
                                // break stops at the first record with this No_MvtLig, so a later
                                // record with the same line is left unmarked.
                                rec.flag = 1;
                                flagi = true;
                                break;
                            }
                        }
                        if (!flagi)
                        {
                            if (Qte_mvt != 0)
                            {
                                l.Add(new MetierDiff(ss, ssKey, ssRef, LoadPack.Translate("Reliquat de commande"), Typeligne.Ligne, Qte_mvt, Collection, Code_Ent));
                            }
                        }
                    }
                    else
                    {
                        if (Qte_mvt != 0)
                        {
                            l.Add(new MetierDiff(ss, ssKey, ssRef, LoadPack.Translate("Reliquat de commande"), Typeligne.Ligne, Qte_mvt, Collection, Code_Ent));
                        }
                    }
                }
                else
                {
                    if (Qte_mvt != 0)
                    {
                        l.Add(new MetierDiff(ss, ssKey, ssRef, LoadPack.Translate("Reliquat de commande"), Typeligne.Ligne, Qte_mvt, Collection, Code_Ent));
                    }
                }
            });
            // Second pass: every record left unmarked with a nonzero Qte_d had no matching
            // movement row and is reported as surplus for its full quantity.
            foreach (var magE in dicTra.Values)
            {
                foreach (var IdArt in magE.Values)
                {
                    foreach (var rec in IdArt)
                    {
                        if (rec.flag != 1)
                        {
                            if (rec.Qte_d != 0)
                            {
                                // The query is rebuilt for a single movement line, with the same
                                // column layout as the first query.
                                sb = new StringBuilder();
                                sb.Append("SELECT distinct l.no_critmod, CASE WHEN mm.typeent = x'80'::int THEN mm.no_magasinlien ELSE  mm.no_magasin END, CASE WHEN mm.typeent = x'80'::int THEN mm.no_magasin ELSE  mm.no_magasinlien END, d.qt_cde, d.qt_mvt, d.qt_a, lt.no_libtaille, mm.code_ent, d.no_article, m.code_modele, n1.libelle, n2.libelle, n3.libelle, n4.libelle, lt.ordre, lt.libelle, d.qt_mvtcde, co.libelle, l.no_mvtlig, m.coderef, c.coderef ");
                                sb.Append("FROM mvtdet AS d ");
                                sb.Append("LEFT JOIN mvtlig AS l ON(d.no_mvtlig = l.no_mvtlig) ");
                                sb.Append("LEFT JOIN mvtmagasin AS mm ON(mm.no_mvtmagasin = l.no_mvtmagasin) ");
                                sb.Append("LEFT JOIN collection AS co ON(mm.no_collection = co.no_collection) ");
                                // libtaille is joined on the record's own No_LibTaille, so the
                                // size order and label shown come from the counted record rather
                                // than from the movement row.
                                sb.AppendFormat("LEFT JOIN libtaille AS lt ON(lt.no_libtaille = {0}) ", rec.No_LibTaille);
                                sb.Append("LEFT JOIN critmod AS c ON(c.no_critmod = l.no_critmod) ");
                                sb.Append("LEFT JOIN modele AS m ON(m.no_modele = c.no_modele) ");

                                for (int i = 1; i <= 4; i++)
                                {
                                    sb.AppendFormat("LEFT JOIN niveau{0} AS n{0} ON(n{0}.no_niveau{0} = c.no_niveau{0}) ", i);
                                }
                                // LIMIT 1 gives at most one diff per record; if the movement line
                                // is not found, no diff is emitted for that record.
                                sb.AppendFormat("WHERE l.no_mvtlig IN({0}) LIMIT 1", rec.No_MvtLig);


                                ContexteMetier.SQLReader(sb.ToString(), delegate (SQLReaderResult SqlDataResult)
                                {

                                    long No_Critmod = SqlDataResult.DataReader.GetInt64(0);
                                    long No_MagasinE = SqlDataResult.DataReader.GetInt64(1);
                                    long No_MagasinR = SqlDataResult.DataReader.GetInt64(2);
                                    var ss = new object[]{SqlDataResult.DataReader.GetString(9), SqlDataResult.DataReader.GetString(10)
                                , SqlDataResult.DataReader.GetString(11), SqlDataResult.DataReader.GetString(12), SqlDataResult.DataReader.GetString(13)};
                                    int key = SqlDataResult.DataReader.GetInt32(14);
                                    var ssKey = new object[] { key, SqlDataResult.DataReader.GetString(15) };

                                    var ssRef = new object[2];
                                    if (!SqlDataResult.DataReader.IsDBNull(19))
                                    {
                                        ssRef[0] = SqlDataResult.DataReader.GetInt32(19);
                                    }
                                    if (!SqlDataResult.DataReader.IsDBNull(20))
                                    {
                                        ssRef[1] = SqlDataResult.DataReader.GetInt32(20);
                                    }



                                    int Qte_cde = SqlDataResult.DataReader.GetInt32(3);
                                    int Qte_mvt = SqlDataResult.DataReader.GetInt32(16);
                                    int Qte_mvtcde = SqlDataResult.DataReader.GetInt32(5);
                                    long No_Article = SqlDataResult.DataReader.GetInt64(8);
                                    long Code_Ent = SqlDataResult.DataReader.GetInt64(7);
                                    string Collection = SqlDataResult.DataReader.GetString(17);

                                    // The quantity reported is the record's whole Qte_d, not a
                                    // difference.
                                    l.Add(new MetierDiff(
                                                    ss,
                                                    ssKey,
                                                    ssRef, LoadPack.Translate("En surplus de réception"), Typeligne.Ligne, rec.Qte_d, Collection, Code_Ent));
                                });
                            }
                        }
                    }
                }
            }
            // Holds the first-pass remainders and surpluses followed by the second-pass surpluses.
            return l;
        }
    }
}
