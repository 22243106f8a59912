/*
 * Replicates a rev_entite instruction and, on INSERT, records a revision of a store's or a
 * company's identity data along with audit entries. _WriteSql first resolves magic fields through
 * the operation's shared _DicMagic dictionary. It then reads the current rows and the revision
 * each row currently points to, using CalculRev, which turns each row into a Fields set plus a
 * tab-joined string and its md5. CreateRev queues, for each row, an insert into rev_entite and a
 * conditional update linking the source row to it. _WriteSql writes these queued instructions in
 * _InsRev at its end and leaves the instruction typed UPDATE.
 */
using logger;
using RepGestionSQL;
using System;
using System.Collections.Generic;
using RepCommon;
using System.Text;
using System.Xml.Serialization;

namespace RepGestionBase.Replication
{
    public class InsRevEntite : InstructionIU, IInstructionCascade
    {
        /// <summary>
        /// Cascade flag returned by DoCascade and cleared by StopCascade; the updates built in
        /// CreateRev get theirs set to false.
        /// </summary>
        public bool MAJUpdate = true;
        /// <summary>
        /// Liste
        /// </summary>
        [XmlArray("InsRev")]
        [XmlArrayItem("InpRev")]
        public Instructions InsRev
        {
            get
            {
                return _InsRev;
            }
        }
        /// <summary>
        /// Child instructions filled by CreateRev and written, in queue order, at the end of
        /// _WriteSql; the InsRev property exposes them for XML serialization.
        /// </summary>
        protected Instructions _InsRev = new Instructions();

        /// <summary>
        /// XmlSerializer needs a public parameterless constructor to rebuild this instruction.
        /// </summary>
        public InsRevEntite()
        {
        }

        /// <summary>
        /// Binds the instance to table rev_entite, with Numero as its key field.
        /// </summary>
        public InsRevEntite(Field Numero) : base("rev_entite", Numero) { }

        protected internal override string _SqlQuery()
        {
            throw new Exception("The method or operation is not implemented.");
        }

        protected internal override void _WriteSql(Replication.Operation Operation, double Version,
            Replication.NoReturns NoReturns)
        {

            _InitEnvironement(Operation);
            ContexteMetier Contexte = GetContexteMetier(Operation);

            // Created before any work but added to NoReturns only at the very end, after the child
            // instructions are written.
            NoReturn NoR = new NoReturn(this, Table);

            if (this.TypeInstruction == TypeInstruction.INSERT)
            {
                List<Field> addFields = new List<Field>();
                foreach (Field Fi in this._Fields)
                {
                    if (Fi is MagicField)
                    {
                        uint IDMagic = (Fi as MagicField).MagicID;
                        // An empty or "%nil%" magic value must already be known in the operation
                        // space; its resolved Valeur is copied as a plain field on the same
                        // column, otherwise a UEG_Exception is thrown.
                        if (Fi.Value == "" || Fi.Value == "%nil%")
                        {
                            if (Operation._EspaceOperation._DicMagic.ContainsKey(IDMagic))
                            {
                                addFields.Add(new Field(Fi.Champ, Operation._EspaceOperation._DicMagic[IDMagic].Valeur));
                            }
                            else
                            {
                                throw new UEG_Exception(16777373, Table, Fi.Champ);
                            }
                        }
                        else if (!Operation._EspaceOperation._DicMagic.ContainsKey(IDMagic))
                        {
                            // A magic field that carries a value registers it the first time its
                            // id is seen, so later instructions of the same operation can resolve
                            // it; if the id is already present, the first entry is kept.
                            Operation._EspaceOperation._DicMagic.Add(IDMagic, new Replication.NoReturns.IDRetour(IDMagic, Fi.Value, true));
                        }
                    }
                }

                // New fields are appended only after the loop, so _Fields is not changed while it
                // is being enumerated.
                foreach (Field Fi in addFields)
                {
                    this._Fields.Add(Fi);
                }


                // The 24 selected columns form a positional contract with CalculRev, which reads
                // them by index. This query returns the store's current data, with pays and
                // province as separate columns and the company name in the raison sociale slot.
                string queryM = @"SELECT m.no_magasin, p.no_pays, m.adresse1, m.adresse2, m.adresse3, m.code_postal, m.ville, s.siret, s.tva_intra, s.code_naf, m.tel1, m.fax, m.mail1, p.pays, p.province, m.nom, s.nom, s.no_societe, m.code_magasin, mo.symbole, m.codefederal, m.codeprovinciale, s.codefsoc, s.date_exercice 
                    FROM magasin AS m  LEFT JOIN monnaies as mo USING(no_monnaies) LEFT JOIN pays as p USING(no_pays) LEFT JOIN societe as s USING(no_societe) WHERE ";

                // Returns the revision currently referenced by the store through no_rev_entite, in
                // the same column layout; the province slot is '' so the stored pays is kept as
                // is.
                string queryRM = @"SELECT m.no_magasin, m.no_pays, m.adresse1, m.adresse2, m.adresse3, m.code_postal, m.ville, m.siret, m.tva_intra, m.code_naf, m.tel1, m.fax, m.mail1, m.pays, '', m.nom, m.nom, s.no_societe, m.code_entite, m.symbole, m.codefederal, m.codeprovinciale, m.codefsoc, m.date_exercice     
                    FROM rev_entite AS m LEFT JOIN pays as p USING(no_pays) LEFT JOIN magasin as s USING(no_rev_entite) WHERE ";

                // Returns the company in the same layout: the no_societe slot is null, the
                // store-name slot is '', and the symbol is the highest currency symbol among its
                // stores, or 'NC' when none is found.
                string queryS = @"SELECT s.no_societe, p.no_pays, s.adresse1, s.adresse2, s.adresse3, s.code_postal, s.ville, s.siret, s.tva_intra, s.code_naf, s.tel1, s.fax, s.mail1, p.pays, p.province, '', s.nom, null, null, COALESCE((SELECT max(mo.symbole) FROM monnaies as mo LEFT JOIN magasin as m USING(no_monnaies) WHERE  m.no_societe = s.no_societe LIMIT 1), 'NC'), '', '', s.codefsoc, s.date_exercice  
                    FROM societe as s LEFT JOIN pays as p USING(no_pays) WHERE ";

                string queryRS = @"SELECT m.no_magasin, m.no_pays, m.adresse1, m.adresse2, m.adresse3, m.code_postal, m.ville, m.siret, m.tva_intra, m.code_naf, m.tel1, m.fax, m.mail1, m.pays, '', m.nom, m.nom, s.no_societe, m.code_entite, m.symbole, m.codefederal, m.codeprovinciale, m.codefsoc, m.date_exercice    
                    FROM rev_entite AS m LEFT JOIN pays as p USING(no_pays) LEFT JOIN societe as s USING(no_rev_entite) WHERE ";



                // no_magasin takes precedence: when present only that store is revised; otherwise
                // the company and every store of that company are revised.
                Field NoM = this._Fields.ReturnObjectIfExists("no_magasin");

                ContexteMetier metier = GetContexteMetier(Operation);

                List<string> last_md5 = new List<string>();
                List<string> md5 = new List<string>();

                if (NoM == null)
                {
                    NoM = this._Fields.ReturnObjectIfExists("no_societe");
                    if (NoM == null)
                    {
                        throw new UEG_Exception(16777373, Table, "Impossible de trouver le no_societe");
                    }
                    // Each key value goes through SqlLiteral, so quotes inside it are doubled
                    // before being spliced into the WHERE clause.
                    queryM += $"s.no_societe = {SqlLiteral(NoM.Value)} ORDER BY m.no_magasin";
                    queryS += $"s.no_societe = {SqlLiteral(NoM.Value)}";
                    queryRM += $"s.no_societe = {SqlLiteral(NoM.Value)} ORDER BY s.no_magasin";
                    queryRS += $"s.no_societe = {SqlLiteral(NoM.Value)}";
                    // Calul des différence avec la dernière version de rev_entite
                    CalculRev(metier, queryRS, last_md5);
                    // With no earlier revision, an empty string stands as the old value, so index
                    // 0 exists for the audit call below.
                    if (last_md5.Count == 0)
                    {
                        last_md5.Add("");
                    }
                    // The Fields list goes straight to CreateRev, while md5 receives the raw
                    // tab-joined strings for the audit.
                    CreateRev(metier, CalculRev(metier, queryS, md5), "societe");
                    // Logs the previous company string against the first current one, both
                    // formatted by StringAudit.FormatAuditNF.
                    metier.Logs.NF525.Audit270_ModificationParametre("societe", StringAudit.FormatAuditNF(last_md5[0]), StringAudit.FormatAuditNF(md5[0]), null);


                }
                else
                {
                    queryM += $"m.no_magasin = {SqlLiteral(NoM.Value)} ORDER BY m.no_magasin";
                    queryRM += $"s.no_magasin = {SqlLiteral(NoM.Value)} ORDER BY s.no_magasin";
                }
                // The lists are reused for the store pass, so the company results must not leak
                // into it.
                last_md5.Clear();
                md5.Clear();
                // AUDIT 26 Modifier les infos métiers/coordonnées de l’établissement (ou de la société)
                // Calul des différence avec la dernière version de rev_entite
                CalculRev(metier, queryRM, last_md5);
                if (last_md5.Count == 0)
                {
                    last_md5.Add("");
                }
                CreateRev(metier, CalculRev(metier, queryM, md5), "magasin");
                // Old and new strings are paired by position, which is why both queries order by
                // store number. For example, if a company has two stores and only one has a prior
                // revision, last_md5 has one entry and only that pair is logged.
                for (int i = 0; i < last_md5.Count; i++)
                {
                    if (md5.Count > i)
                    {
                        metier.Logs.NF525.Audit270_ModificationParametre("magasin", StringAudit.FormatAuditNF(last_md5[i]), StringAudit.FormatAuditNF(md5[i]), null);
                    }
                }
            }
            else
            {
                // Non-insert instructions build no revision and only have their numero key
                // rewritten.
                this._ChangeNumeroKey();
            }

            // This check runs before TypeInstruction is forced to UPDATE below, so on this call an
            // INSERT never queues the extra InsRevEntite built from the first field.
            if (this._Operation._Environment.Daemon.IsTLR && TypeInstruction == TypeInstruction.UPDATE)
            {
                var New = new InsRevEntite(this._Fields[0]);
                New.NewIdReplicateur();
                this.AddUpdate(New);
            }

            // From here the instruction counts as an UPDATE, which is the same state
            // SetReplicateurInstruction sets.
            TypeInstruction = TypeInstruction.UPDATE;
            if (this._InsRev.Count != 0)
            {
                // Each revision insert is written before the update that refers to its magic
                // no_rev_entite field, because CreateRev queued them in that order.
                foreach (Instruction Ins in this._InsRev)
                {
                    Ins._WriteSql(Operation, Version, NoReturns);
                }
            }

            NoReturns.Add(NoR);

        }

        /// <summary>
        /// Écrit une valeur comme littéral SQL entre apostrophes
        /// </summary>
        private static string SqlLiteral(string value)
        {
            // Null becomes an empty literal; for example, O'Brien becomes 'O''Brien'.
            return "'" + (value ?? "").Replace("'", "''") + "'";
        }

        /// <summary>
        /// Fait une lecture SQL et renvoie une liste de liste de donnée
        /// </summary>
        /// <param name="query">Le query qui sera envoyé au SQLReader</param>
        /// <param name="donnee">Un pointeur de liste qui serat remplie par des String correspondant a toutes les données recus en une seule StringBuilder</param>
        List<Fields> CalculRev(ContexteMetier ContexteMetier, string query, List<string> donnee)
        {
            // One Fields entry per row read, returned in reader order.
            List<Fields> listrev = new List<Fields>();
            // The callback runs once per row and adds to listrev and donnee together, so
            // listrev[i] and donnee[i] describe the same row.
            ContexteMetier.SQLReader(query, (SQLReaderResult data) =>
            {
                Fields vs = new Fields();
                StringBuilder donneeLocal = new StringBuilder();
                // i is the column cursor; each Append reads i - 1, the column just stored, so the
                // hashed string starts at no_pays (column 1) and never includes the key in column
                // 0.
                int i = 0;

                /*Il faut selectionner les données dans l’ordre donnée dans la requete*/

                vs.Add(new Field(data.DataReader.GetName(0), data.DataReader.GetInt64(i++))); // no_magasin ou no_societe

                vs.Add(new Field("no_pays", data.DataReader.GetInt64(i++)));

                donneeLocal.Append(data.DataReader.GetString(i - 1) + "\t");
                vs.Add(new Field("adresse1", data.DataReader.GetString(i++)));

                donneeLocal.Append(data.DataReader.GetString(i - 1) + "\t");
                vs.Add(new Field("adresse2", data.DataReader.GetString(i++)));

                donneeLocal.Append(data.DataReader.GetString(i - 1) + "\t");
                vs.Add(new Field("adresse3", data.DataReader.GetString(i++)));

                donneeLocal.Append(data.DataReader.GetString(i - 1) + "\t");
                vs.Add(new Field("code_postal", data.DataReader.GetString(i++)));

                donneeLocal.Append(data.DataReader.GetString(i - 1) + "\t");
                vs.Add(new Field("ville", data.DataReader.GetString(i++)));

                donneeLocal.Append(data.DataReader.GetString(i - 1) + "\t");
                vs.Add(new Field("siret", data.DataReader.GetString(i++)));

                donneeLocal.Append(data.DataReader.GetString(i - 1) + "\t");
                vs.Add(new Field("tva_intra", data.DataReader.GetString(i++)));

                donneeLocal.Append(data.DataReader.GetString(i - 1) + "\t");
                vs.Add(new Field("code_naf", data.DataReader.GetString(i++)));

                donneeLocal.Append(data.DataReader.GetString(i - 1) + "\t");
                vs.Add(new Field("tel1", data.DataReader.GetString(i++)));

                donneeLocal.Append(data.DataReader.GetString(i - 1) + "\t");
                vs.Add(new Field("fax", data.DataReader.GetString(i++)));

                donneeLocal.Append(data.DataReader.GetString(i - 1) + "\t");
                vs.Add(new Field("mail1", data.DataReader.GetString(i++)));

                donneeLocal.Append(data.DataReader.GetString(i - 1) + "\t");
                // Reads columns 13 and 14 in one expression, evaluated left to right; "France" and
                // "" give "France" after Trim.
                vs.Add(new Field("pays", (data.DataReader.GetString(i++) + " " + data.DataReader.GetString(i++)).Trim()));

                // Re-reads the same two columns through i - 2 and i - 1 so the string holds the
                // trimmed combined value.
                donneeLocal.Append((data.DataReader.GetString(i - 2) + " " + data.DataReader.GetString(i - 1)).Trim() + "\t");
                vs.Add(new Field("nom", data.DataReader.GetString(i++)));

                donneeLocal.Append(data.DataReader.GetString(i - 1) + "\t");
                vs.Add(new Field("raisonsociale", data.DataReader.GetString(i++)));
                donneeLocal.Append(data.DataReader.GetString(i - 1) + "\t");

                // The optional columns from index 17 on are skipped entirely when null, adding
                // neither a value nor a tab; no_societe is kept in the fields but never in the
                // hashed string.
                if (!data.DataReader.IsDBNull(i++))
                {
                    vs.Add(new Field("no_societe", data.DataReader.GetString(i - 1)));
                }

                if (!data.DataReader.IsDBNull(i++))
                {
                    vs.Add(new Field("code_entite", data.DataReader.GetString(i - 1)));
                    donneeLocal.Append(data.DataReader.GetString(i - 1) + "\t");
                }

                if (!data.DataReader.IsDBNull(i++))
                {
                    vs.Add(new Field("symbole", data.DataReader.GetString(i - 1)));
                    donneeLocal.Append(data.DataReader.GetString(i - 1) + "\t");
                }

                if (!data.DataReader.IsDBNull(i++))
                {
                    vs.Add(new Field("codefederal", data.DataReader.GetString(i - 1)));
                    donneeLocal.Append(data.DataReader.GetString(i - 1) + "\t");
                }

                if (!data.DataReader.IsDBNull(i++))
                {
                    vs.Add(new Field("codeprovinciale", data.DataReader.GetString(i - 1)));
                    donneeLocal.Append(data.DataReader.GetString(i - 1) + "\t");
                }

                if (!data.DataReader.IsDBNull(i++))
                {
                    vs.Add(new Field("codefsoc", data.DataReader.GetString(i - 1)));
                    donneeLocal.Append(data.DataReader.GetString(i - 1) + "\t");
                }

                if (!data.DataReader.IsDBNull(i++))
                {
                    vs.Add(new Field("date_exercice", data.DataReader.GetString(i - 1)));
                    donneeLocal.Append(data.DataReader.GetString(i - 1) + "\t");
                }

                // date_modif is the read time and is left out of the hashed string, so identical
                // data gives the same md5 at different times.
                DateTime dt = DateTime.Now;
                string Datet = StringSQL.FormatSQLDateTime(dt);

                vs.Add(new Field("date_modif", Datet));

                string donneePassed = donneeLocal.ToString();

                // The md5 is taken over the tab-joined string built above.
                vs.Add(new Field("md5", Crypte.BaseMd5(donneePassed)));
                listrev.Add(vs);
                donnee.Add(donneePassed);
            });

            return listrev;
        }

        /// <summary>
        /// Insère une revision dans la base de donnée a partir du MD5 donné et met a jour la metable assosié
        /// </summary>
        /// <param name="listrev">Les champs des plusieur revisions</param>
        /// <param name="table">La table qui sera mis a jour</param>
        void CreateRev(ContexteMetier ContexteMetier, List<Fields> listrev, string table)
        {
            foreach (Fields vs in listrev)
            {
                string md5 = vs.ReturnObject("md5").Value;
                // The key field name is built from table, so the name of column 0 in the query
                // (no_magasin or no_societe) must match the table passed in.
                string no_t = vs.ReturnObject("no_" + table).Value;

                // The magic field is added without a value, and the conditional update below
                // shares the same instance.
                MagicField mgf = new MagicField("no_rev_entite");

                vs.Add(mgf);

                // Queues the revision row with a fresh replicator id.
                this._InsRev.Add(new InstructionInsert("rev_entite", vs.ToArray()).NewIdReplicateur());

                // {0} is filled with the key field. The update applies only when no revision
                // already linked to the row has a date_modif later than this one, so an older
                // revision never replaces a newer link.
                InsUpdateConditionMagic updateMagic = new InsUpdateConditionMagic(table, new Field[] { mgf },
                    $"no_{table} = {{0}}  and (SELECT count(*) FROM rev_entite as r WHERE r.no_rev_entite = {table}.no_rev_entite and date_modif > \'{vs.ReturnObject("date_modif").Value }\') = 0"
                    , new Field[] { new Field("no_" + table, no_t) });
                // Disables cascading for this linking update.
                updateMagic.MAJUpdate = false;
                updateMagic.NewIdReplicateur();
                this._InsRev.Add(updateMagic);
            }
        }

        public void StopCascade()
        {
            // Sets MAJUpdate to false, which DoCascade then returns.
            this.MAJUpdate = false;
        }

        public bool DoCascade()
        {
            return this.MAJUpdate;
        }

        public void SetReplicateurInstruction()
        {
            // Marks the instruction as UPDATE when it is used as a replicator instruction.
            this.TypeInstruction = TypeInstruction.UPDATE;
        }

        public Instruction GetInstruction()
        {
            // The cascade interface receives this same instance.
            return this;
        }
    }
}
