/*
 * Replicates one sale detail line (detvte) on the server. It first resolves magic-number fields
 * against a dictionary shared by the whole operation space. It then reads the line joined with its
 * ticket, store, barcode, size, article and model, and decides what to write. Codes that are
 * unknown, or unknown in this store, queue child instructions and the read is repeated after those
 * children run. Once the line resolves, it builds an article stock update and a detvte update,
 * logs deferred warnings enriched with model details, runs both updates and records a NoReturn for
 * the table.
 */
using System;
using System.Collections.Generic;
using System.Text;
using RepCommon;

namespace RepGestionBase.Replication
{
    public class InstMajDetvteMagic : InstructionIU
    {

        /// <summary>
        /// Optional redirection rule, kept out of binary and XML serialization. When it is set,
        /// active and has a non-empty No_Sous_Famille, a sale whose barcode is unknown everywhere
        /// is rewritten onto that sub-family instead of being left as is.
        /// </summary>
        [NonSerialized]
        [System.Xml.Serialization.XmlIgnore]
        public StuctureCorrection _StuctureCorrection;


        public class StuctureCorrection
        {
            public bool Actif = true;
            public string No_Sous_Famille = "";
        }
        

        #region Constructeurs
        public InstMajDetvteMagic() { }

        /// <summary>
        /// Targets the detvte row whose no_detvte key is the given internal number.
        /// </summary>
        public InstMajDetvteMagic(long No_Interne)
            : base("detvte", new Field[] { new Field("no_detvte", No_Interne)})
        {
        }

        /// <summary>
        /// Targets the detvte row through a magic-number key field, which _WriteSql resolves
        /// through the operation's magic dictionary.
        /// </summary>
        public InstMajDetvteMagic(MagicField Numero)
            : base("detvte", new Field[] { Numero })
        {

        }
        #endregion

        #region Méthodes

        #region Serveur

        /// <summary>
        /// Not supported for this instruction; all of its SQL is produced by _WriteSql.
        /// </summary>
        protected internal override string _SqlQuery()
        {
            throw new Exception("The method or operation is not implemented.");
        }

        /// <summary>
        /// Runs only inside a replication operation: it needs the business context and the
        /// operation space's _DicMagic, and it appends its own NoReturn to NoReturns at the end.
        /// </summary>
        protected internal override void _WriteSql(Operation Operation, double Version, NoReturns NoReturns)
        {
            string n;

            _InitEnvironement(Operation);
            ContexteMetier ctx = GetContexteMetier(Operation);

			var noREturn = new NoReturn(this, Table);

            _ChangeNumeroKey();

            
            #region Detvte Magic
            List<Field> listMagic = new List<Field>();
            // For each magic field, an empty or "%nil%" value is resolved from _DicMagic by
            // MagicID, and an unresolved ID raises ErreurMagicNil. A concrete value is registered
            // under its MagicID unless that ID is already known, in which case the existing entry
            // wins.
            foreach (Field f in _Fields)
            {
                if (f is MagicField)
                {
                    uint MagicID = (f as MagicField).MagicID;
                    if (f.Value == "" || f.Value == "%nil%")
                    {
                        if (Operation._EspaceOperation._DicMagic.ContainsKey(MagicID))
                        {
                            // Resolved values go into a side list and are appended after the loop,
                            // so _Fields is not modified while it is being enumerated.
                            listMagic.Add(new Field(f.Champ, Operation._EspaceOperation._DicMagic[MagicID].Valeur));
                        }
                        else
                        {
                            throw new logger.UEG_Exception((uint)RepCommon.Erreur.ErreurMagicNil, Table, f.Champ);
                        }
                    }
                    else
                    {
                        if (!Operation._EspaceOperation._DicMagic.ContainsKey(MagicID))
                        {
                            Operation._EspaceOperation._DicMagic.Add(MagicID, new NoReturns.IDRetour(MagicID, f.Value, true));
                        }
                    }
                }
            }
            foreach (Field f in listMagic)
            {
                _Fields.Add(f);
            }

            #endregion

            // The annulation flag of the parent ligvte is only consulted when the barcode is
            // unknown and no sub-family correction applies.
            bool annulation = (bool) ctx.SQLReader($"SELECT annulation FROM ligvte LEFT JOIN detvte USING(no_ligvte) WHERE no_detvte = {LitteralSql(_Fields.ValeurChamp("no_detvte"))}");

            List<string> warningModele = new List<string>();

            string CommandArticle = "";
            string CommandDetVte = "";

            string no_critmod = "";

            // Column layout used below: 0 barcode, 1 article number, 2 critmod, 3 size label
            // number, 4 to 8 store, 9 sale date, 10 till, 11 debit number, 12 maj state, 13 to 15
            // quantity and prices, 20 size label, 21 model flag, 22 and 23 the article and critmod
            // already stored on the line. The FULL JOIN on code is restricted by
            // ConditionCode.RetourWhereArticle.
            n = string.Format("SELECT DISTINCT d.code, a.no_article, cc.no_critmod, cc.no_libtaille, ma.no_magasin, ma.code_magasin, ma.nom, ma.ville, ma.t_nomsociete, e.date_vte, e.caisse, l.n_debit, d.maj, d.qt_vte, d.pv, d.pvt, a.stock, a.qvt, a.qvs, a.pamp, lt.libelle, m.flag, d.no_article, d.no_critmod\r\nFROM detvte AS d \r\nLEFT JOIN ligvte AS l USING(no_ligvte) \r\nLEFT JOIN entvte AS e USING(no_entvte) \r\nLEFT JOIN magasin AS ma USING(no_magasin) \r\nFULL JOIN code AS co ON(co.code = d.code AND {1}) \r\nLEFT JOIN critcode AS cc ON(co.no_code = cc.no_code) \r\nLEFT JOIN libtaille AS lt ON(cc.no_libtaille = lt.no_libtaille) \r\nLEFT JOIN article as a ON (cc.no_libtaille = a.no_libtaille and cc.no_critmod = a.no_critmod and a.no_magasin = ma.no_magasin)\r\nLEFT JOIN critmod as c ON(c.no_critmod = cc.no_critmod)\r\nLEFT JOIN modele as m ON(c.no_modele = m.no_modele)\r\n\r\nWHERE d.no_detvte = {0}", LitteralSql(_Fields.ValeurChamp("no_detvte")), RepCommon.ConditionCode.RetourWhereArticle("co"));

            // The loop runs once unless a branch clears sortir after queuing a child instruction.
            // Each pass first replays every queued child, then re-reads the line so that the rows
            // the children created are seen.
            bool sortir = true;
            do
            {

                if (Instructions.Count > 0)
                {
                    foreach (Instruction i in Instructions)
                    {
                        i._WriteSql(Operation, Version, NoReturns);
                    }
                }

                
                #region Select article
                try
                {
                    ctx.SQLReader(n, (data) =>
                    {
                        var read = data.DataReader;

                        //Detvte dans le vide
                        if (read.IsDBNull(0))
                        {
                            CommandDetVte = string.Format("UPDATE detvte SET maj = '{0}' WHERE no_detvte = {1}", (int)RepCommon.Maj.Maj, LitteralSql(_Fields.ValeurChamp("no_detvte")));

                            ctx.Logs.Debug("Vente RFS : {0}", _Fields.ValeurChamp("no_detvte"));
                            sortir = true;
                        }
                        //Article non trouvé, code non référencé
                        else if (read.IsDBNull(1) && (read.IsDBNull(2) || read.IsDBNull(3)))
                        {
                            ctx.Logs.Warning("{1}: Le code [{0}] est inexistant.", TemplateObjet.API.FormatString.FormatageCodeBarre(read.GetString(0)), InfoJournee(read));

                            if (_StuctureCorrection != null && _StuctureCorrection.Actif && _StuctureCorrection.No_Sous_Famille != "")
                            {
                                ctx.Logs.Warning("{0}: Modification en vente sous-famille pour analyse. (le ticket ne change pas)", InfoJournee(read));
                                // Rewrites the line onto the correction sub-family with a "%nil%"
                                // code, then asks for one more pass.
                                Instructions.Add(new InsUpdateMagic("detvte",
                                    new Field[] {
                                    new Field("code", "%nil%"),
                                    new Field("no_sous_famille", _StuctureCorrection.No_Sous_Famille) }
                                    ,_Fields.ValeurChamp("no_detvte")).NewIdReplicateur());
                                sortir = false;

                            }
                            else
                            {
                                sortir = true;
                                // Without a correction, only a cancelled sale is marked as
                                // updated; any other sale keeps its maj state and is seen again on
                                // a later replication.
                                if (annulation)
                                {
                                    CommandDetVte = string.Format("UPDATE detvte SET maj = '{0}' WHERE no_detvte = {1}", (int)RepCommon.Maj.Maj, LitteralSql(_Fields.ValeurChamp("no_detvte")));

                                }

                            }

                        }
                        else if (read.IsDBNull(1))
                        {
                            ctx.Logs.Warning("{1} : Le code[{0}] est inexistant dans ce magasin. article est automatiquement créer", TemplateObjet.API.FormatString.FormatageCodeBarre(read.GetString(0)), InfoJournee(read));
                            sortir = false;

                            // The barcode exists but this store has no article for it: an
                            // InstArticle is queued from the critmod, store and size label
                            // columns, and the loop runs again so it is created before the sale is
                            // applied.
                            Instructions.Add(new InstArticle(read.GetString(2), read.GetString(4), read.GetString(3)).NewIdReplicateur());

                        }

                        //Problème d'intégrité de la base
                        else if (read.IsDBNull(2))
                        {
                            ctx.Logs.Error("{0} : Erreur sur le numéro de critmod null (0x1000034). Contacter votre revendeur", InfoJournee(read));
                            sortir = true;
                        }
                        else
                        {
                            sortir = true;
                            // A line already in the Maj state produced no commands, so replaying
                            // it never counts the sale twice.
                            if (read.GetInt32(12) != (int)RepCommon.Maj.Maj)
                            {


                                sortir = true;

                                // The model flag is masked to its stock-management bits; only
                                // colour-and-size managed models get the qlv adjustment below.
                                int FLAG_GEST_STOCK = read.GetInt32(21) & (int)RepCommon.Warehouse.AnalyseFLAG_GEST_STOCK;

                                no_critmod = read.GetString(2);

                                int qt_vte = read.GetInt32(13);
                                decimal pv = read.GetDecimal(14);
                                decimal pvt = read.GetDecimal(15);
                                int qvt = read.GetInt32(16);
                                int qvs = read.GetInt32(17);
                                int rabais = read.GetInt32(18);
                                decimal pamp = read.GetDecimal(19);

                                string NoArticle = read.GetString(1);

                                string NoMagasin = read.GetString(4);

                                bool vteRabais = false;
                                string isQlv = "";

                                // Example: qt_vte = 3, qvt = 1 gives ", qlv = qlv + '2'" and qvt
                                // is raised to 3, so the negative-stock warning further down is
                                // not raised for this case.
                                if (FLAG_GEST_STOCK == (int)RepCommon.Warehouse.FLAG_GEST_STOCK_COLOR_SIZE && qt_vte > 0 && qvt < qt_vte)
                                {
                                    if (qt_vte - qvt > 0)
                                    {
                                        isQlv = string.Format(", qlv = qlv + '{0}'", qt_vte - qvt);
                                    }
                                    qvt = qt_vte;
                                }
                                // A sale counts as discounted when the unit price times quantity
                                // exceeds the line total in absolute value. Example: pv 10, qt_vte
                                // 3 and pvt 30 gives a plain sale, while pvt 24 gives a discounted
                                // one that also adds qt_vte to qvs. Absolute values let returns,
                                // where qt_vte is negative, follow the same rule.
                                if (Math.Abs(pv * qt_vte) <= Math.Abs(pvt))
                                {
                                    CommandArticle = string.Format("UPDATE article SET qvt = qvt + '{0}'{2} WHERE no_article = '{1}'", qt_vte, NoArticle, isQlv);
                                    vteRabais = false;
                                }
                                else
                                {
                                    CommandArticle = string.Format("UPDATE article SET qvt = qvt + '{0}'{2}, qvs = qvs + '{0}' WHERE no_article = '{1}'", qt_vte, NoArticle, isQlv);
                                    vteRabais = true;
                                }

                                // Copies the weighted average cost onto the line, marks it as
                                // updated and stores the article and critmod it was resolved to.
                                CommandDetVte = string.Format("UPDATE detvte SET pamp = '{0}', maj = '{1}', no_article = {3}, no_critmod = {4} WHERE no_detvte = {2}",
                                    StringSQL.FormatSQLDecimal(pamp),
                                    (int)RepCommon.Maj.Maj,
                                    LitteralSql(_Fields.ValeurChamp("no_detvte")), NoArticle, no_critmod);

                                #region Create Warning
                                // Warnings are collected rather than logged at once, because they
                                // need model details read by a second query. Passing "{0}" as the
                                // first format argument keeps a {0} placeholder in each message,
                                // which is filled later with the model description.
                                if (!read.IsDBNull(22) && NoArticle != read.GetString(22))
                                {
                                    warningModele.Add(LoadResources.LoadPack.StringFormat("{3} : la vente du modèle ({0} de la taille {1} [{2}]) ne correspond pas à l'article d'origine", "{0}", read.GetString(20).ToUpper(), TemplateObjet.API.FormatString.FormatageCodeBarre(read.GetString(0)), InfoJournee(read)));
                                }
                                if (!read.IsDBNull(23) && no_critmod != read.GetString(23))
                                {
                                    warningModele.Add(LoadResources.LoadPack.StringFormat("{3} : la vente du modèle ({0} de la taille {1} [{2}]) ne correspond pas dans le critère d'origine", "{0}", read.GetString(20).ToUpper(), TemplateObjet.API.FormatString.FormatageCodeBarre(read.GetString(0)), InfoJournee(read)));
                                }
                                // Sales check the quantity against qvt; returns and zero
                                // quantities check qvs, and also rabais when the sale is
                                // discounted.
                                if (qt_vte > 0)
                                {
                                    if (qvt < qt_vte)
                                    {
                                        warningModele.Add(LoadResources.LoadPack.StringFormat("{4} : Le stock du modèle ({0} de la taille {1} [{3}]) est négatif <b>({2})</b>", "{0}", read.GetString(20).ToUpper(), qvt - qt_vte, TemplateObjet.API.FormatString.FormatageCodeBarre(read.GetString(0)), InfoJournee(read)));

                                    }
                                }
                                else if (qt_vte <= 0)
                                {
                                    if (qvs < Math.Abs(qt_vte))
                                    {
                                        warningModele.Add(LoadResources.LoadPack.StringFormat("{4} : Les ventes du modèle ({0} de la taille {1} [{3}]) sont négatives <b>({2})</b>", "{0}", read.GetString(20).ToUpper(), qvs - qt_vte, TemplateObjet.API.FormatString.FormatageCodeBarre(read.GetString(0)), InfoJournee(read)));
                                    }
                                    if (vteRabais && rabais < Math.Abs(qt_vte))
                                    {
                                        warningModele.Add(LoadResources.LoadPack.StringFormat("{4} : Les ventes au rabais du modèle ({0} de la taille {1} [{3}]) sont négatives <b>({2})</b>", "{0}", read.GetString(20).ToUpper(), rabais - qt_vte, TemplateObjet.API.FormatString.FormatageCodeBarre(read.GetString(0)), InfoJournee(read)));
                                    }
                                }
                                #endregion
                            }
                        }
                    });
                #endregion
                }
                catch (Exception e)
                {
                    // Any failure while reading, including an exception raised inside the
                    // callback, is rewrapped as ErreurSql carrying the query text.
                    throw new logger.UEG_Exception(e, (uint)Erreur.ErreurSql, n);
                }


            } while (!sortir);

            // Model details are only fetched when a fully resolved article set no_critmod and at
            // least one warning exists.
            if (no_critmod != "" && warningModele.Count > 0)
            {
                try
                {
                    n = string.Format("SELECT m.code_modele, n1.libelle, n2.libelle, n3.libelle, n4.libelle FROM critmod AS c LEFT JOIN modele AS m ON(m.no_modele = c.no_modele) LEFT JOIN niveau1 AS n1 ON(n1.no_niveau1 = c.no_niveau1) LEFT JOIN niveau2 AS n2 ON(n2.no_niveau2 = c.no_niveau2) LEFT JOIN niveau3 AS n3 ON(n3.no_niveau3 = c.no_niveau3) LEFT JOIN niveau4 AS n4 ON(n4.no_niveau4 = c.no_niveau4) WHERE c.no_critmod = {0} ", no_critmod);
                    ctx.SQLReader(n, (data) =>
                    {
                        var read = data.DataReader;
                        foreach (string w in warningModele)
                        {
                            // Each stored message is used as a format string whose single argument
                            // is the bold model code plus the four level labels, passed through
                            // SansChaineVide.
                            ctx.Logs.Warning(w, TemplateObjet.API.FormatString.SansChaineVide(
                                "<b>" + TemplateObjet.API.FormatString.Style(read.GetString(0).Trim()) + "</b>",
                                TemplateObjet.API.FormatString.Style(read.GetString(1)),
                                TemplateObjet.API.FormatString.Style(read.GetString(2)),
                                TemplateObjet.API.FormatString.Style(read.GetString(3)),
                                TemplateObjet.API.FormatString.Style(read.GetString(4))
                                ));
                        }

                    });
                }
                catch (Exception e)
                {
                    throw new logger.UEG_Exception(e, (uint)Erreur.ErreurSql, n);
                }
            }


            // The stock update runs before the line update; each runs only if a branch above built
            // it.
            if (CommandArticle.Length > 0)
            {
                _Execute(CommandArticle);
            }

            if (CommandDetVte.Length > 0)
            {
                _Execute(CommandDetVte);
            }

            // Switches the instruction type to Insert once the SQL has been written.
            TypeInstruction = TypeInstruction.Insert;

            NoReturns.Add(noREturn);
        }

        /// <summary>
        /// Builds a quoted SQL literal by doubling single quotes, so l'an becomes 'l''an'. A null
        /// value converts to an empty string and gives ''.
        /// </summary>
        private static string LitteralSql(object valeur)
        {
            return "'" + Convert.ToString(valeur).Replace("'", "''") + "'";
        }

        /// <summary>
        /// Builds the journal label for log messages from the sale date (column 9), the store
        /// formatted from columns 5 to 8, the till (column 10) and the debit number (column 11). It
        /// expects the reader to be positioned on a row of the main detvte query.
        /// </summary>
        private string InfoJournee(System.Data.IDataReader read)
        {
            return LoadResources.LoadPack.StringFormat("{0:d} {1} caisse {2} débit {3}",
                read.GetDateTime(9),
                RepCommon.ProcedureFormatage.PMagasin(_Operation._Environment.UserParams, null,
                read.GetInt32(5),
                read.GetString(6),
                read.GetString(7),
                read.GetString(8)),
            read.GetInt32(10),
            RepCommon.ProcedureFormatage.PCode(_Operation._Environment.UserParams, null,
            read.GetInt64(11)));
        }

        #endregion

        #endregion
    }
}
