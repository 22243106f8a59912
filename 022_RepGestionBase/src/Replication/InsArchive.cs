/*
 * Builds a signed ZIP archive of one NUR's sales data for a day, a month or a twelve-month span,
 * and can check such an archive afterwards. _WriteSql is the entry point: it calls
 * GenerationDeArchive, which writes a temporary ZIP and returns its path, then copies that file
 * under the zone's Archives folder. Every entry except the signature is written through one shared
 * SHA-256 CryptoStream. The AR7xxx writers each query the database, write one CSV entry and check
 * stored row signatures, adding failures to a shared error list. The hash is signed last and
 * stored in Signature.txt; the two static Verification methods replay the hash from the ZIP and
 * check it against that line.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Reflection;
using System.Drawing;
using System.Security.Cryptography;
using System.Text;

using ICSharpCode.SharpZipLib.Zip;

using logger;

using Npgsql;

using RepGestionSQL;

using LoadResources;

using RepCommon;

using NetworkLayer.Utilitaires;

namespace RepGestionBase.Replication
{
    /// <summary>
    /// An Instruction whose Assign pass produces the archive file. The public fields DateRef, Code
    /// and TGen carry the request. The private members share no instance state beyond TGen, which
    /// GenerationDeArchive hands to every writer.
    /// </summary>
    public class InsArchive : Instruction
    {
        /// <summary>
        /// Date de génération de l'Archive
        /// </summary>
        public DateTime? DateRef;

        /// <summary>
        /// Code du NUR à archiver
        /// </summary>
        public string Code;

        /// <summary>
        /// Nom de l'entrée contenant la signature de l'archive
        /// </summary>
        private const string NomSignature = "Signature.txt";

        /// <summary>
        /// type de Generation de l'archive
        /// </summary>
        public enum TypeGeneneration
        {
            /// <summary>
            /// These members are only compared by name in this file, through switches and equality
            /// tests, never as numbers.
            /// </summary>
            JourDate = 1,
            MoisDate = 3,
            AnneDate = 5

        }
        /// <summary>
        /// type de Generation de l'archive
        /// </summary>
        public TypeGeneneration TGen = TypeGeneneration.MoisDate;

        /// <summary>
        /// type de Generation de l'archive
        /// </summary>
        [Obsolete]
        public bool Jour
        {
            // True only for JourDate, so an instance set to AnneDate reads as false here, the same
            // as MoisDate.
            get { return TGen == TypeGeneneration.JourDate; }
            set 
            {
                // The setter can only choose between JourDate and MoisDate; AnneDate can only be
                // reached through TGen or the three-argument constructor.
                if (value) TGen = TypeGeneneration.JourDate;
                else TGen = TypeGeneneration.MoisDate;
            } 
        }

        /// <summary>
        /// Leaves DateRef and Code null and TGen at MoisDate. DateRef must be set before an Assign
        /// pass, because _WriteSql reads DateRef.Value, which throws InvalidOperationException when
        /// the nullable has no value.
        /// </summary>
        public InsArchive() { }

        /// <summary>
        /// Construit l'instruction d'archivage d'un NUR pour une date
        /// </summary>
        /// <param name="DateRef">Date de l'archive</param>
        /// <param name="Code">NUR à archiver</param>
        public InsArchive(DateTime DateRef, string Code, TypeGeneneration typeGeneneration)
        {
            // The date is kept as given; each writer later widens it into a day, month or
            // twelve-month range through CalculDate.
            this.DateRef = DateRef;
            this.Code = Code;
            this.TGen = typeGeneneration;
        }

        /// <summary>
        /// Construit l'instruction d'archivage d'un NUR pour une date
        /// </summary>
        /// <param name="DateRef">Date de l'archive</param>
        /// <param name="Code">NUR à archiver</param>
        [Obsolete]
        public InsArchive(DateTime DateRef, string Code, bool Jour)
        {
            // Goes through the obsolete Jour setter, so false gives a monthly archive and true a
            // daily one.
            this.DateRef = DateRef;
            this.Code = Code;
            this.Jour = Jour;
        }

        protected internal override string _SqlQuery()
        {
            // This instruction has no query of its own. Any caller that asks for _SqlQuery always
            // gets an exception, so only the _WriteSql path may be used.
            throw new Exception("The method or operation is not implemented.");
        }

        protected internal override void _WriteSql(Operation Operation, double Version, NoReturns NoReturns)
        {
            // The environment is set up first so that GetContexteMetier and the Table read for
            // NoReturn see the current Operation.
            _InitEnvironement(Operation);
            NoReturn Return = new NoReturn(this, this.Table);
            // The archive is built only on an Assign pass. On any other pass the method skips
            // straight to switching to Return and queuing the NoReturn.
            if (TypeInstruction == TypeInstruction.Assign)
            {
                // Throws InvalidOperationException if DateRef was never set; the parameterless
                // constructor leaves it null.
                DateTime date = DateRef.Value;
                string nur = Code;

                ContexteReplicateur ContexteMetier = GetContexteMetier(Operation);
                // GenerationDeArchive returns the temporary file's path. The switch below only
                // copies that file; the temporary file stays where GetNewTmpFilename put it.
                string fichierarchive = GenerationDeArchive(ContexteMetier, date, TGen);
                // Each case creates its target folder first, because File.Copy needs the folder to
                // exist. The overwrite flag is true, so generating the same period again replaces
                // the earlier copy.
                switch (TGen)
                {
                    case TypeGeneneration.JourDate:
                        Directory.CreateDirectory(Path.Combine(ContexteMetier.Daemon.Config.ZonePath, "Archives/Journee"));
                        // The daily file name holds the full date and the NUR, for example Archive
                        // followed by the yyyyMMdd date, then "-NUR3.zip" for NUR 3.
                        File.Copy(fichierarchive, Path.Combine(ContexteMetier.Daemon.Config.ZonePath, "Archives/Journee", string.Format("Archive{0:yyyyMMdd}-NUR{1}.zip", date, ContexteMetier.NUR)), true);
                        ContexteMetier.Logs.NF525.Audit20_ArchivageFiscalPeriode(LoadResources.LoadPack.StringFormat("Période journalière {0:yyyyMMdd} pour le NUR {1}",date,ContexteMetier.NUR));
                        break;
                    case TypeGeneneration.MoisDate:
                        Directory.CreateDirectory(Path.Combine(ContexteMetier.Daemon.Config.ZonePath, "Archives/Mois"));
                        File.Copy(fichierarchive, Path.Combine(ContexteMetier.Daemon.Config.ZonePath, "Archives/Mois", string.Format("Archive{0:yyyyMM}-NUR{1}.zip", date, ContexteMetier.NUR)), true);
                        ContexteMetier.Logs.NF525.Audit20_ArchivageFiscalPeriode(LoadResources.LoadPack.StringFormat("Période mensuel {0:yyyyMM} pour le NUR {1}", date, ContexteMetier.NUR));
                        break;
                    case TypeGeneneration.AnneDate:
                        string typedate;
                        DateTime DateB;
                        DateTime DateF;

                        // Only the yearly case needs the range bounds, because its file name holds
                        // both ends of the twelve months. DateValeur is false, so the range is the
                        // same one the first writing pass used.
                        CalculDate(TGen, date, false, out typedate, out DateB, out DateF);
                        Directory.CreateDirectory(Path.Combine(ContexteMetier.Daemon.Config.ZonePath, "Archives/Annee"));

                        // The name joins the first and last month of the span, each as yyyyMM,
                        // with the NUR between them in the format's argument order.
                        File.Copy(fichierarchive, Path.Combine(ContexteMetier.Daemon.Config.ZonePath, "Archives/Annee", string.Format("Archive{0:yyyyMM}-{2:yyyyMM}-NUR{1}.zip", DateB, ContexteMetier.NUR, DateF)), true);
                        // Yearly archives are logged with the exercise audit call, while the daily
                        // and monthly cases use the period audit call.
                        ContexteMetier.Logs.NF525.Audit30_ArchivageFiscalExercice(LoadResources.LoadPack.StringFormat("Période annuelle {0:yyyyMM} au {2:yyyyMM} pour le NUR {1}", DateB, ContexteMetier.NUR, DateF));
                        break;
                    default:
                        break;
                }				
            }

            // The switch to Return and the queued NoReturn happen whatever the instruction type
            // was, so the instruction is answered once per call.
            TypeInstruction = TypeInstruction.Return;
            NoReturns.Add(Return);
        }

        /// <summary>
        /// Fonction de signature de l'archive avec la clef privé
        /// </summary>
        /// <param name="zip"></param>
        /// <param name="HashAlgorithm"></param>
        private void SigneArchive(ZipOutputStream zip, HashAlgorithm HashAlgorithm)
        {
            // The signature entry is written straight to the ZIP and not through the hashing
            // stream. This keeps it out of the hash it carries, which is what the Verification
            // methods expect.
            zip.PutNextEntry(new ZipEntry(NomSignature));
            using (StreamWriter hashsignedtxt = new StreamWriter(new NonClosingStream(zip), Encoding.UTF8, 512))
            {
                // HashAlgorithm.Hash is only available once the hashing CryptoStream has been
                // disposed and its final block flushed. GenerationDeArchive therefore calls this
                // method after that using block ends.
                hashsignedtxt.WriteLine(Crypte.SignerHash(HashAlgorithm.Hash));
            }
        }

        /// <summary>
        /// Sauvegarde des erreurs dans l'archive
        /// </summary>
        /// <param name="zip"></param>
        /// <param name="sha256stream"></param>
        /// <param name="ListErreur"></param>
        private void SauvegardeErreur(ZipOutputStream zip, CryptoStream sha256stream, List<string> ListErreur)
        {
            // With an empty list no Erreur.log entry is created. A clean archive therefore has no
            // error entry at all, rather than an empty one.
            if (ListErreur.Count > 0)
            {
                zip.PutNextEntry(new ZipEntry("Erreur.log"));
                // The writer sits on the hashing stream so the error lines count in the signed
                // hash. The wrapper lets the writer be closed while the shared stream stays open
                // for the next entry.
                using (StreamWriter erreur = new StreamWriter(new NonClosingStream(sha256stream), Encoding.UTF8, 512))
                {
                    foreach (string ligne in ListErreur)
                    {
                        erreur.WriteLine(ligne);
                        // Each failure is written to the archive and also reported once to the
                        // application log as an integrity fault.
                        ULog.AppLog.NF525.Audit90_DefautIntegrite(ligne);
                    }
                }
            }
        }

        /// <summary>
        /// Sauvegarde de la documentation 'Documentation de l'archive.html' dans l'archive
        /// </summary>
        /// <param name="zip"></param>
        /// <param name="sha256stream"></param>
        private void SauvegardeDoc(ZipOutputStream zip, CryptoStream sha256stream)
        {
            // Assembly.Load throws if the named assembly cannot be found, and a missing resource
            // name makes GetManifestResourceStream return null, which then fails in the
            // StreamReader constructor. Either case stops the whole archive.
            Assembly ass_piuventes = Assembly.Load("piu-Ventes");
            using (StreamReader sr = new StreamReader(ass_piuventes.GetManifestResourceStream("piu_Ventes.Documentation de l'archive.html")))
            {
                zip.PutNextEntry(new ZipEntry("Documentation de l'archive.html"));
                using (StreamWriter doc = new StreamWriter(new NonClosingStream(sha256stream), Encoding.UTF8, 512))
                {
                    while (!sr.EndOfStream)
                    {
                        // Copying line by line through ReadLine and WriteLine re-encodes the text
                        // as UTF-8 and ends every line, including the last, with the writer's
                        // newline.
                        doc.WriteLine(sr.ReadLine());
                    }
                }
            }
        }

        /// <summary>
        /// Ajout d'un fichier à l'arhive
        /// </summary>
        /// <param name="Fichier"></param>
        /// <param name="cheminzip"></param>
        /// <param name="zip"></param>
        /// <param name="sha256stream"></param>
        private void AddFile(string Fichier, string cheminzip, ZipOutputStream zip, CryptoStream sha256stream)
        {
            // FileShare.ReadWrite lets an audit log be read while another process still has it
            // open for writing.
            using (StreamReader sr = new StreamReader(File.Open(Fichier, FileMode.Open, FileAccess.Read, FileShare.ReadWrite)))
            {
                // Trailing slashes on the folder are trimmed before one "/" is added. For example
                // "audit-nf525/abc/" with file "x.log" gives the entry "audit-nf525/abc/x.log".
                zip.PutNextEntry(new ZipEntry(cheminzip.TrimEnd('/', '\\') + "/" + new FileInfo(Fichier).Name));
                using (StreamWriter docu = new StreamWriter(new NonClosingStream(sha256stream), Encoding.UTF8, 512))
                {
                    while (!sr.EndOfStream)
                    {
                        // As in SauvegardeDoc, the lines are rewritten and not copied byte for
                        // byte, so the entry's line endings can differ from the source file's. The
                        // hash covers the entry as written.
                        docu.WriteLine(sr.ReadLine());
                    }
                }
            }
        }


        /// <summary>
        /// Retourne la désignation de la ligne du tickets
        /// </summary>
        /// <param name="rg"></param>
        /// <param name="type_reg"></param>
        /// <param name="typedebit"></param>
        /// <returns></returns>
        private string GetTypeReglement(decimal rg, string type_reg, TypeDebit typedebit)
        {
            // The label depends first on the sign of the amount. Zero counts as positive. The same
            // customer-account codes give "Comptes clients" on both sides, so only "es", "fc" and
            // the defaults differ by sign.
            if (rg < 0)
            {
                switch (type_reg)
                {
                    case "es" :
                        // For a negative "es" amount the debit type decides the label. For example
                        // rg = -5 with TypeDebit.Debit gives "Rendu monnaies"; any other debit
                        // type gives "Sortie de caisse".
                        return (typedebit == TypeDebit.Debit) ? "Rendu monnaies" :"Sortie de caisse";

                    case "ep":
                    case "epa":
                    case "ea":
                    case "ec":
                    case "eh":
                    case "rp":
                    case "ra":
                    case "rc":
                    case "rh":
                    case "rpp":
                    case "cpp":
                        // Matching is exact and case-sensitive. AR7116 lower-cases type_reg before
                        // calling, so codes stored in upper case still land here.
                        return "Comptes clients";
                    default:
                        // Any other negative amount, including a negative "fc", is labelled as a
                        // refund.
                        return "Remboursement";
                }
            }
            else
            {
                switch (type_reg)
                {
                    case "fc":
                        // "fc" is only recognised for zero or positive amounts.
                        return "Frais de caisse";
                    case "ep":
                    case "epa":
                    case "ea":
                    case "ec":
                    case "eh":
                    case "rp":
                    case "ra":
                    case "rc":
                    case "rh":
                    case "rpp":
                    case "cpp":
                        return "Comptes clients";
                    default:
                        // Any unlisted code with a zero or positive amount, for example "xx" with
                        // rg = 12, is labelled "Encaissement".
                        return "Encaissement";
                }
            }
        }

        /// <summary>
        /// En fonction des paramètres imposés génère l'archive
        /// </summary>
        /// <param name="ContexteMetier"></param>
        /// <param name="DateTraitement"></param>
        /// <param name="typeGeneneration"></param>
        /// <returns></returns>
        public string GenerationDeArchive(ContexteReplicateur ContexteMetier, DateTime DateTraitement, TypeGeneneration typeGeneneration)
        {
            // UseLog scopes the logging of the whole generation under the "Archivages" name until
            // the using block ends.
            using (ContexteMetier.UseLog("Archivages"))
            {
                // The ZIP goes to a fresh temporary file with FileMode.Create. The same path is
                // returned to the caller, which copies it to its final place.
                string nomdefichier = ContexteMetier.Daemon.GetNewTmpFilename();
                FileStream fs = new FileStream(nomdefichier, FileMode.Create);

                try
                {
                    //compression du fichier
                    using (ZipOutputStream zip = new ZipOutputStream(fs))
                    {
                        //génération de l'archive
                        HashAlgorithm sha256 = new SHA256Managed();
                        // Both passes and all later entries feed this single hash instance. It
                        // must not be reused or reset before SigneArchive reads its final value.
                        sha256.Initialize();
                        List<string> ListErreur = new List<string>();
                        // The CryptoStream hashes every byte written to it and passes it on to the
                        // current ZIP entry. The wrapper around zip keeps the CryptoStream's
                        // disposal from closing the ZIP before the signature entry is added.
                        using (CryptoStream sha256stream = new CryptoStream(new NonClosingStream(zip), sha256, CryptoStreamMode.Write))
                        {
                            // The list order fixes the order of entries in the ZIP: 7111 to 7116,
                            // then 7121, 713 and 7141. Verification only checks the hash, so a
                            // reader needs the same order to reproduce it.
                            List<delegateAR> listarchives = new List<delegateAR>();
                            listarchives.Add(AR7111);
                            listarchives.Add(AR7112);
                            listarchives.Add(AR7113);
                            listarchives.Add(AR7114);
                            listarchives.Add(AR7115);
                            listarchives.Add(AR7116);
                            listarchives.Add(AR7121);
                            listarchives.Add(AR713);
                            listarchives.Add(AR7141);
                            // Grand-total writers are added by span: daily archives get 7142,
                            // monthly ones also 7143, and yearly ones also 7144. Any other value
                            // adds none of them.
                            switch (typeGeneneration)
                            {
                                case TypeGeneneration.JourDate:
                                    listarchives.Add(AR7142);
                                    break;
                                case TypeGeneneration.MoisDate:                                    
                                    listarchives.Add(AR7142);
                                    listarchives.Add(AR7143);
                                    break;
                                case TypeGeneneration.AnneDate:
                                    listarchives.Add(AR7142);
                                    listarchives.Add(AR7143);
                                    listarchives.Add(AR7144);
                                    break;                         
                            }
                            foreach (delegateAR ar in listarchives)
                            {
                                
                                // The first pass uses DateValeur false, so every range is on
                                // datecreate. The writers receive the instance field TGen rather
                                // than the typeGeneneration parameter; when called from _WriteSql
                                // the two are the same value.
                                ar(ContexteMetier,DateTraitement, ListErreur, zip, sha256stream, TGen, false);
                            }

                            // Monthly and yearly archives get a second pass with DateValeur true,
                            // which selects date_vte ranges and "-DV" file names. Writers that
                            // return early on DateValeur add nothing in this pass.
                            switch (typeGeneneration)
                            {
                                case TypeGeneneration.MoisDate:
                                case TypeGeneneration.AnneDate:
                                    foreach (delegateAR ar in listarchives)
                                    {                                        
                                        ar(ContexteMetier,DateTraitement, ListErreur, zip, sha256stream, TGen, true);
                                    }
                                    break;

                                case TypeGeneneration.JourDate:
                                default:
                                    break;
                            }

                            // The documentation entry is written after all CSV entries, so it
                            // always follows the data in the ZIP.
                            SauvegardeDoc(zip, sha256stream);

                            // The error entry must come after every writer has run, because
                            // ListErreur is only complete once both passes are done.
                            SauvegardeErreur(zip, sha256stream, ListErreur);

                            string typedateaudit;
                            DateTime debutaudit;
                            DateTime finaudit;
                            // These bounds are used only to filter yearly audit logs by month.
                            // DateValeur false gives the same twelve-month span as the first pass.
                            CalculDate(typeGeneneration, DateTraitement, false, out typedateaudit, out debutaudit, out finaudit);

                            // Directory.GetDirectories throws if the zone has no "audit-nf525"
                            // folder, which would stop the archive. Only files two folder levels
                            // down are read, and only the first level's name is kept in the entry
                            // path.
                            foreach (string repertoire in Directory.GetDirectories(Path.Combine(ContexteMetier.Daemon.Config.ZonePath, "audit-nf525")))
                            {
                                foreach (string sousrepertoire in Directory.GetDirectories(repertoire))
                                {
                                    string filtre = "";
                                    // For the yearly case the pattern matches every audit log of
                                    // the NUR, and the month check below narrows it. Its format
                                    // call passes DateTraitement without using it.
                                    switch (typeGeneneration)
                                    {
                                        case TypeGeneneration.JourDate:
                                            filtre = string.Format("audit-nf525-{0:yyyyMMdd}-NUR{1}.log", DateTraitement, ContexteMetier.NUR);
                                            break;
                                        case TypeGeneneration.MoisDate:
                                            filtre = string.Format("audit-nf525-{0:yyyyMM}*-NUR{1}.log", DateTraitement, ContexteMetier.NUR);
                                            break;
                                        case TypeGeneneration.AnneDate:
                                            filtre = string.Format("audit-nf525-*-NUR{1}.log", DateTraitement, ContexteMetier.NUR);
                                            break;
                                    }

                                    // The audit logs come from every subfolder under audit-nf525.
                                    // The pattern matches the exact day, every day of the month,
                                    // or every day of the twelve months ending with the month of DateTraitement.
                                    foreach (string file in Directory.GetFiles(sousrepertoire, filtre))
                                    {
                                        if (typeGeneneration == TypeGeneneration.AnneDate)
                                        {
                                            // The prefix "audit-nf525-" is 12 characters long, so
                                            // characters 12 to 17 are the yyyyMM part of the name.
                                            // Ordinal string comparison of these six digits orders
                                            // months in calendar order.
                                            string moisaudit = Path.GetFileName(file).Substring(12, 6);
                                            if (string.CompareOrdinal(moisaudit, debutaudit.ToString("yyyyMM")) < 0 || string.CompareOrdinal(moisaudit, finaudit.ToString("yyyyMM")) > 0)
                                                continue;
                                        }
                                        // Each matched log goes under "audit-nf525/" plus the name
                                        // of its first-level folder, whichever second-level folder
                                        // it came from.
                                        AddFile(file, "audit-nf525/" + new DirectoryInfo(repertoire).Name, zip, sha256stream);
                                    }
                                }
                            }
                        }

                        // Called after the hashing stream's using block, so sha256.Hash holds the
                        // final digest of everything written before this point.
                        SigneArchive(zip, sha256);
                    }
                }
                finally
                {
                    // The FileStream is closed even when a writer or query throws. In that case
                    // the partial temporary file is left behind and the exception reaches the
                    // caller.
                    fs.Close();
                }

                // The path is returned only when no exception occurred, so the caller always
                // receives a file that has a signature entry.
                return nomdefichier;
            }
        }
        
        /// <summary>
        /// Délégué pour prendre en compte plusieurs code d'archivage à ce stade 711X représente 1111 et 1112 etc
        /// </summary>
        /// <param name="ContexteMetier"></param>
        /// <param name="DateTraitement"></param>
        /// <param name="Signes"></param>
        /// <param name="zip"></param>
        /// <param name="sha256stream"></param>
        /// <param name="typeGeneneration"></param>
        /// <param name="DateValeur"></param>
        private delegate void delegateAR(ContexteReplicateur ContexteMetier, DateTime DateTraitement, List<string> Signes, ZipOutputStream zip, CryptoStream sha256stream, TypeGeneneration typeGeneneration, bool DateValeur);

        /// <summary>
        /// Archive pour 711 à 7117
        /// </summary>
        /// <param name="ContexteMetier"></param>
        /// <param name="DateTraitement"></param>
        /// <param name="Signes"></param>
        /// <param name="zip"></param>
        /// <param name="sha256stream"></param>
        /// <param name="typeGeneneration"></param>
        /// <param name="DateValeur"></param>
        private void AR7111(ContexteReplicateur ContexteMetier, DateTime DateTraitement, List<string> Signes, ZipOutputStream zip, CryptoStream sha256stream, TypeGeneneration typeGeneneration, bool DateValeur)
        {

            // nur holds the NUR of the rows being written, so a new entry is opened when it
            // changes. The query filters on that same NUR, so within one call only the first row
            // opens an entry.
            long nur = 0;
            StreamWriter csv = null;
            string typedate;
            DateTime DateB;
            DateTime DateF;
            // The range comes from this call's own DateValeur, so the same writer covers
            // datecreate in the first pass and date_vte in the second.
            CalculDate(typeGeneneration, DateTraitement, DateValeur, out typedate, out DateB, out DateF);
            try
            {
                string nomfichier = "";
                //acces base sql               
                using (var contextread = ContexteMetier.GetNewConnexion())
                {
                    // The mask 16383 keeps the low 14 bits of an id and ">> 14" the rest. For
                    // example 49153 = 3 × 16384 + 1 has NUR 1 and sequence 3. Ordering by these
                    // two keys lists one NUR's rows by sequence. Only rows whose header has an
                    // opening value are kept.
                    ContexteMetier.SQLReader(string.Format(@"SELECT l.no_ligvte, l.version, l.ticket,
re.raisonsociale, re.adresse1, re.adresse2, re.adresse3, re.code_postal, re.ville, re.pays, re.siret, re.code_naf, re.tva_intra, ru.code_user, ru.nom || ru.prenom, rp.code_user, rp.nom, e.caisse, l.heure, l.typevente, l.annulation, l.n_ligne, l.modeecole, l.signature
                        FROM ligvte AS l
                        LEFT JOIN rev_entite AS re USING(no_rev_entite)
                        LEFT JOIN rev_user AS ru USING(no_rev_user)
                        LEFT JOIN rev_user AS rp ON(rp.no_rev_user = l.no_rev_profil)
                        LEFT JOIN entvte AS e USING(no_entvte)
                        WHERE e.{3} >= '{0}' and e.{3} <= '{1}' and l.no_ligvte & 16383 = {2} and e.ouverture is not null
                         ORDER BY l.no_ligvte & 16383, l.no_ligvte >> 14", RepCommon.StringSQL.FormatSQLDate(DateB), RepCommon.StringSQL.FormatSQLDate(DateF), ContexteMetier.NUR, typedate), data =>
                        {
                                //ecriture données                                
                                long nolign = data.DataReader.GetInt64(0);

                                // No entry is created when the query returns no rows, so an empty
                                // period leaves no 7111 file in the archive.
                                if (csv == null || nur != (nolign & 16383))
                                {
                                    nur = nolign & 16383;
                                    if (csv != null) csv.Close();
                                    // The file name depends only on the code, span, date, NUR and
                                    // DateValeur, not on the row's NUR.
                                    nomfichier = NameFile("7111", typeGeneneration, DateTraitement, ContexteMetier.NUR, DateValeur);
                                    //création du fichier
                                    zip.PutNextEntry(new ZipEntry(nomfichier));                                    

                                    // The StreamWriter is recreated on the hashing stream for each
                                    // entry. Closing it in the finally block flushes its buffer
                                    // into the current entry before the next writer puts a new
                                    // one.
                                    csv = new StreamWriter(new NonClosingStream(sha256stream), Encoding.UTF8, 512);
                                }

                                // i follows the column index. Column 0 is read as nolign above,
                                // and each "++i" moves to the next column in the SELECT order, so
                                // the SELECT list and these reads must change together.
                                int i = 0;
                                StringBuilder ligne = new StringBuilder();
                                // The first two fields are both derived from the line id: its
                                // internal number and its ticket form. The stored ticket column is
                                // skipped at this point.
                                ligne.Append(Signature.FormatNF525DocumentNoInterne(nolign));
                                ligne.Append("\t");
                                string ticket = Signature.FormatNF525DocumentTicket(nolign);
                                ligne.Append(ticket);
                                ligne.Append("\t");
                                // The first "++i" reads column 1, version.
                                ligne.Append(Signature.FormatNF525Version(data.DataReader.GetInt64(++i)));
                                ligne.Append("\t");
                                ligne.Append(data.DataReader.GetString(++i));
                                ligne.Append("\t");
                                ligne.Append(data.DataReader.GetString(++i));
                                ligne.Append("\t");
                                ligne.Append(data.DataReader.GetString(++i));
                                ligne.Append("\t");
                                ligne.Append(data.DataReader.GetString(++i));
                                ligne.Append("\t");
                                ligne.Append(data.DataReader.GetString(++i));
                                ligne.Append("\t");
                                ligne.Append(data.DataReader.GetString(++i));
                                ligne.Append("\t");
                                ligne.Append(data.DataReader.GetString(++i));
                                ligne.Append("\t");
                                ligne.Append(data.DataReader.GetString(++i));
                                ligne.Append("\t");
                                ligne.Append(data.DataReader.GetString(++i));
                                ligne.Append("\t");
                                ligne.Append(data.DataReader.GetString(++i));
                                ligne.Append("\t");
                                // Column 12 is the VAT number, added with AppendFormat.
                                ligne.AppendFormat(data.DataReader.GetString(++i));
                                ligne.Append("\t");
                                ligne.Append(data.DataReader.GetString(++i));
                                ligne.Append("\t");
                                ligne.AppendFormat(Signature.FormatNF525DocumentNoInterne(data.DataReader.GetInt64(++i)));
                                ligne.Append("\t");
                                ligne.Append(data.DataReader.GetString(++i));
                                ligne.Append("\t");
                                ligne.Append(data.DataReader.GetString(++i));
                                ligne.Append("\t");
                                // The constant "1" is written between the profile code and the
                                // time.
                                ligne.Append("1");
                                ligne.Append("\t");
                                ligne.AppendFormat(Signature.FormatNF525DocumentGDH(data.DataReader.GetDateTime(++i)));
                                ligne.Append("\t");
                                // Column 19 is read as the debit type and column 20 as a boolean;
                                // together they give the operation label.
                                TypeDebit typedebit = (TypeDebit)data.DataReader.GetInt64(++i);
                                bool typevente = data.DataReader.GetBoolean(++i);
                                ligne.Append(Signature.GetTypeOperation(typedebit, typevente));
                                ligne.Append("\t");
                                ligne.Append("Ticket");
                                ligne.Append("\t");
                                ligne.Append(data.DataReader.GetString(++i));/*Opérateur Intervenant piuventes*/
                                ligne.Append("\t");
                                ligne.Append(data.DataReader.GetBoolean(++i) ? "MODE ECOLE" : "Normal");
                                ligne.Append("\t");
                                // Commas are turned into ';' before the stored signature string is
                                // added. Commas inside that string are therefore kept, while the
                                // final Replace turns every tab, including those inside it, into a
                                // comma.
                                ligne.Replace(',', ';');
                                string chaine = data.DataReader.GetString(++i);
                                ligne.Append(chaine);
                                ligne.Replace('\t', ',');
                                csv.WriteLine(ligne.ToString());


                                // The third tab-separated field of the stored string is checked
                                // against the string rebuilt from the database on a second
                                // connection. The reader's connection stays busy while this lambda
                                // runs, so the lookup needs its own. A mismatch is recorded and
                                // the row is still written.
                                if (!Crypte.Verifier(Signature.GetChaineVenteASigner(contextread, nolign), chaine.Split(new char[] { '\t' })[2]))
                                {
                                    string erreurstr = string.Format("Fichier {0} Vente {1} : erreur de signature", nomfichier, ticket);
                                    Signes.Add(erreurstr);
                                }
                            });
                    
                }
            }
            finally
            {
                if (csv != null) csv.Close();                
            }            
        }

        /// <summary>
        /// Archive pour 711 à 7117
        /// </summary>
        /// <param name="ContexteMetier"></param>
        /// <param name="DateTraitement"></param>
        /// <param name="Signes"></param>
        /// <param name="zip"></param>
        /// <param name="sha256stream"></param>
        /// <param name="typeGeneneration"></param>
        /// <param name="DateValeur"></param>
        private void AR7112(ContexteReplicateur ContexteMetier, DateTime DateTraitement, List<string> Signes, ZipOutputStream zip, CryptoStream sha256stream, TypeGeneneration typeGeneneration, bool DateValeur)
        {
            long nur = 0;
            StreamWriter csv = null;
            string typedate;
            DateTime DateB;
            DateTime DateF;
            CalculDate(typeGeneneration, DateTraitement, DateValeur, out typedate, out DateB, out DateF);
            try
            {
                string nomfichier = "";
                //acces base sql
                ContexteMetier.SQLReader(string.Format(@"SELECT d.no_detvte, l.no_ligvte, d.code_ligne, d.code, d.no_sous_famille, l.exterieur, lp.libelle, d.qt_vte, d.code_tva, d.taxe1, 'A', d.pv, d.pvuht, d.pv, d.remise + d.remiseartttc, d.pvtht, d.pvtttc, lp.tailleenvente, lp.unite, l.typevente, l.annulation, rp.code_user, d.heure, re.code_entite, e.caisse, ru.code_user, d.no_detvte
                        FROM detvte as d
                        LEFT JOIN rev_user AS ru USING(no_rev_user)
                        LEFT JOIN libelleproduit as lp USING(no_libelleproduit)
                        LEFT JOIN ligvte AS l USING(no_ligvte)
                        LEFT JOIN rev_entite AS re USING(no_rev_entite)                       
                        LEFT JOIN rev_user AS rp ON(rp.no_rev_user = l.no_rev_profil)
                        LEFT JOIN entvte AS e USING(no_entvte)
                        WHERE e.{3} >= '{0}' and e.{3} <= '{1}' and l.no_ligvte & 16383 = {2} and e.ouverture is not null
                        ORDER BY l.no_ligvte & 16383, l.no_ligvte >> 14, d.code_ligne ", RepCommon.StringSQL.FormatSQLDate(DateB), RepCommon.StringSQL.FormatSQLDate(DateF), ContexteMetier.NUR,typedate), data =>
                        {
                            //ecriture données 
                            long nolign = data.DataReader.GetInt64(0);

                            // Column 0 here is the detail id, not the line id, so the low 14 bits
                            // compared come from no_detvte while the WHERE clause filters on
                            // no_ligvte.
                            if (csv == null || nur != (nolign & 16383))
                            {
                                nur = nolign & 16383;
                                if (csv != null) csv.Close();
                                nomfichier = NameFile("7112", typeGeneneration, DateTraitement, ContexteMetier.NUR, DateValeur);
                                //création du fichier
                                zip.PutNextEntry(new ZipEntry(nomfichier));
                                csv = new StreamWriter(new NonClosingStream(sha256stream), Encoding.UTF8, 512);
                            }

                            int i = 0;
                            StringBuilder ligne = new StringBuilder();
                            ligne.Append(Signature.FormatNF525DocumentNoInterne(nolign));
                            ligne.Append("\t");
                            ligne.Append(Signature.FormatNF525DocumentTicket(data.DataReader.GetInt64(++i)));
                            ligne.Append("\t");
                            ligne.Append(data.DataReader.GetString(++i));
                            ligne.Append("\t");
                            // When the product code is null, the internal-number form of the
                            // column after it is written with an "RFS" prefix in its place.
                            if (!data.DataReader.IsDBNull(++i))
                            {
                                ligne.Append(data.DataReader.GetString(i++).Trim());
                            }
                            else
                            {
                                ligne.Append("RFS" + Signature.FormatNF525DocumentNoInterne(data.DataReader.GetInt64(++i)));
                            }
                            ligne.Append("\t");
                            // The boolean column gives "Ex" when true and "In" when false.
                            if (data.DataReader.GetBoolean(++i))
                            {
                                ligne.Append("Ex");
                            }
                            else
                            {
                                ligne.Append("In");
                            }
                            ligne.Append("\t");
                            ligne.Append(data.DataReader.GetString(++i));
                            ligne.Append("\t");
                            // Quantity is read as an int because it also feeds the metric
                            // conversion below.
                            int qte = data.DataReader.GetInt32(++i);
                            ligne.Append(qte);
                            ligne.Append("\t");
                            ligne.Append(data.DataReader.GetString(++i));
                            ligne.Append("\t");
                            ligne.Append(Signature.FormatNF525DocumentTaxe(data.DataReader.GetDecimal(++i)));
                            ligne.Append("\t");
                            ligne.Append(data.DataReader.GetString(++i));
                            ligne.Append("\t");
                            ligne.Append(Signature.FormatNF525DocumentDecimal(data.DataReader.GetDecimal(++i)));
                            ligne.Append("\t");
                            ligne.Append(Signature.FormatNF525DocumentDecimal(data.DataReader.GetDecimal(++i)));
                            ligne.Append("\t");
                            ligne.Append(Signature.FormatNF525DocumentDecimal(data.DataReader.GetDecimal(++i)));
                            ligne.Append("\t");
                            ligne.Append(Signature.FormatNF525DocumentDecimal(data.DataReader.GetDecimal(++i)));
                            ligne.Append("\t");
                            ligne.Append(Signature.FormatNF525DocumentDecimal(data.DataReader.GetDecimal(++i)));
                            ligne.Append("\t");
                            ligne.AppendFormat(Signature.FormatNF525DocumentDecimal(data.DataReader.GetDecimal(++i)));
                            ligne.Append("\t");
                            // The size-in-sale value and the unit are read in this order and
                            // always advance i by two, whichever branch follows.
                            int metrique = data.DataReader.GetInt32(++i);
                            SystemeMetrique metrig = (SystemeMetrique)data.DataReader.GetInt32(++i);
                            // With no metric system two empty fields are written, so every row
                            // keeps the same number of columns.
                            if (metrig == SystemeMetrique.None)
                            {
                                ligne.Append("\t");
                                ligne.Append("\t");
                            }
                            else
                            {
                                // The quantity and size go to ConvertionMetrique, and the unit's
                                // symbol goes in the next field.
                                ligne.Append(ConvertionMetrique.Qte(metrig, Convert.ToDecimal(qte), metrique));
                                ligne.Append("\t");
                                ligne.Append(ConvertionMetrique.SymboleMetrique(metrig));
                                ligne.Append("\t");
                            }
                            TypeDebit typeope = (TypeDebit)data.DataReader.GetInt64(++i);
                            bool typevente = data.DataReader.GetBoolean(++i);
                            ligne.Append(Signature.GetTypeOperation(typeope, typevente));
                            ligne.Append("\t");
                            ligne.AppendFormat(Signature.FormatNF525DocumentNoInterne(data.DataReader.GetInt64(++i)));
                            ligne.Append("\t");
                            ligne.AppendFormat(Signature.FormatNF525DocumentGDH(data.DataReader.GetDateTime(++i)));
                            ligne.Append("\t");
                            ligne.Append(data.DataReader.GetString(++i));
                            ligne.Append("\t");
                            ligne.Append(data.DataReader.GetString(++i));
                            ligne.Append("\t");
                            ligne.Append(data.DataReader.GetString(++i));
                            ligne.Append("\t");
                            ligne.AppendFormat(Signature.FormatNF525DocumentNoInterne(data.DataReader.GetInt64(++i)));
                            // This entry has no signature column, so both replacements are done at
                            // the end: commas in the data become ';' and tab separators become
                            // commas.
                            ligne.Replace(',', ';').Replace('\t', ',');
                            csv.WriteLine(ligne.ToString());

                        });
            }
            finally
            {
                if (csv != null) csv.Close();
            }
        }

        /// <summary>
        /// Archive pour 711 à 7117
        /// </summary>
        /// <param name="ContexteMetier"></param>
        /// <param name="DateTraitement"></param>
        /// <param name="Signes"></param>
        /// <param name="zip"></param>
        /// <param name="sha256stream"></param>
        /// <param name="typeGeneneration"></param>
        /// <param name="DateValeur"></param>
        private void AR7113(ContexteReplicateur ContexteMetier, DateTime DateTraitement, List<string> Signes, ZipOutputStream zip, CryptoStream sha256stream, TypeGeneneration typeGeneneration, bool DateValeur)
        {
            long nur = 0;
            StreamWriter csv = null;
            string typedate;
            DateTime DateB;
            DateTime DateF;
            CalculDate(typeGeneneration, DateTraitement, DateValeur, out typedate, out DateB, out DateF);
            try
            {
                string nomfichier = "";
                //acces base sql
                ContexteMetier.SQLReader(string.Format(@"SELECT ta.no_tvavte, l.no_ligvte, ta.pvtht, ta.code_tva, ta.taxe1, ta.tva, ta.remisettc + ta.remiseartttc, ta.pvtttc  
                        FROM tvavte as ta
                        LEFT JOIN ligvte AS l USING(no_ligvte)  
                        LEFT JOIN rev_entite AS re USING(no_rev_entite)                        
                        LEFT JOIN entvte AS e USING(no_entvte)
                        WHERE e.{3} >= '{0}' and e.{3} <= '{1}' and l.no_ligvte & 16383 = {2} and e.ouverture is not null
                        ORDER BY l.no_ligvte & 16383, l.no_ligvte >> 14, ta.code_ligne ", RepCommon.StringSQL.FormatSQLDate(DateB), RepCommon.StringSQL.FormatSQLDate(DateF), ContexteMetier.NUR, typedate), data =>
                {
                    //ecriture données    
                    long nolign = data.DataReader.GetInt64(0);

                    // Column 0 is the VAT row id, so its low 14 bits are what the grouping test
                    // compares.
                    if (csv == null || nur != (nolign & 16383))
                    {
                        nur = nolign & 16383;
                        if (csv != null) csv.Close();
                        nomfichier = NameFile("7113", typeGeneneration, DateTraitement, ContexteMetier.NUR, DateValeur);
                        //création du fichier
                        zip.PutNextEntry(new ZipEntry(nomfichier));
                        csv = new StreamWriter(new NonClosingStream(sha256stream), Encoding.UTF8, 512);
                    }

                    int i = 0;
                    StringBuilder ligne = new StringBuilder();
                    // Each row gives the VAT row number, the ticket of its line, and the amounts
                    // in SELECT order: pre-tax total, VAT code, rate, tax, discount sum and total
                    // with tax.
                    ligne.Append(Signature.FormatNF525DocumentNoInterne(nolign));
                    ligne.Append("\t");
                    ligne.Append(Signature.FormatNF525DocumentTicket(data.DataReader.GetInt64(++i)));
                    ligne.Append("\t");
                    ligne.Append(Signature.FormatNF525DocumentDecimal(data.DataReader.GetDecimal(++i)));
                    ligne.Append("\t");
                    ligne.Append(data.DataReader.GetString(++i));
                    ligne.Append("\t");
                    ligne.Append(Signature.FormatNF525DocumentTaxe(data.DataReader.GetDecimal(++i)));
                    ligne.Append("\t");
                    ligne.Append(Signature.FormatNF525DocumentDecimal(data.DataReader.GetDecimal(++i)));
                    ligne.Append("\t");
                    ligne.Append(Signature.FormatNF525DocumentDecimal(data.DataReader.GetDecimal(++i)));
                    ligne.Append("\t");
                    ligne.Append(Signature.FormatNF525DocumentDecimal(data.DataReader.GetDecimal(++i)));
                    // As in the other writers without a signature, commas in values become ';'
                    // before tabs become commas.
                    ligne.Replace(',', ';').Replace('\t', ',');
                    csv.WriteLine(ligne.ToString());

                });
            }
            finally
            {
                if (csv != null) csv.Close();
            }
        }

        /// <summary>
        /// Archive pour 711 à 7117
        /// </summary>
        /// <param name="ContexteMetier"></param>
        /// <param name="DateTraitement"></param>
        /// <param name="Signes"></param>
        /// <param name="zip"></param>
        /// <param name="sha256stream"></param>
        /// <param name="typeGeneneration"></param>
        /// <param name="DateValeur"></param>
        private void AR7114(ContexteReplicateur ContexteMetier, DateTime DateTraitement, List<string> Signes, ZipOutputStream zip, CryptoStream sha256stream, TypeGeneneration typeGeneneration, bool DateValeur)
        {
            long nur = 0;
            StreamWriter csv = null;
            string typedate;
            DateTime DateB;
            DateTime DateF;
            CalculDate(typeGeneneration, DateTraitement, DateValeur, out typedate, out DateB, out DateF);
            try
            {//acces base sql
                string nomfichier = "";
                // The line id is selected twice; the second copy is never read, because both
                // leading fields are formatted from nolign.
                ContexteMetier.SQLReader(string.Format(@"SELECT l.no_ligvte, l.no_ligvte, l.pvtht, pvtttc
                        FROM ligvte AS l
                        LEFT JOIN rev_entite AS re USING(no_rev_entite)
                        LEFT JOIN entvte AS e USING(no_entvte)
                        WHERE e.{3} >= '{0}' and e.{3} <= '{1}' and l.no_ligvte & 16383 = {2} and e.ouverture is not null
                        ORDER BY l.no_ligvte & 16383, l.no_ligvte >> 14", RepCommon.StringSQL.FormatSQLDate(DateB), RepCommon.StringSQL.FormatSQLDate(DateF), ContexteMetier.NUR, typedate), data =>
                {
                    //ecriture données   
                    long nolign = data.DataReader.GetInt64(0);

                    if (csv == null || nur != (nolign & 16383))
                    {
                        nur = nolign & 16383;
                        if (csv != null) csv.Close();
                        nomfichier = NameFile("7114", typeGeneneration, DateTraitement, ContexteMetier.NUR, DateValeur);
                        //création du fichier
                        zip.PutNextEntry(new ZipEntry(nomfichier));
                        csv = new StreamWriter(new NonClosingStream(sha256stream), Encoding.UTF8, 512);
                    }

                    int i = 0;
                    StringBuilder ligne = new StringBuilder();
                    ligne.Append(Signature.FormatNF525DocumentNoInterne(nolign));
                    ligne.Append("\t");
                    ligne.Append(Signature.FormatNF525DocumentNoInterne(nolign));
                    ligne.Append("\t");
                    // Skips column 1, the duplicate id, so the next "++i" reads column 2, the
                    // pre-tax total.
                    i++;
                    ligne.Append(Signature.FormatNF525DocumentDecimal(data.DataReader.GetDecimal(++i)));
                    ligne.Append("\t");
                    ligne.Append(Signature.FormatNF525DocumentDecimal(data.DataReader.GetDecimal(++i)));
                    ligne.Replace(',', ';').Replace('\t', ',');
                    csv.WriteLine(ligne.ToString());

                });
            }
            finally
            {
                if (csv != null) csv.Close();
            }
        }

        /// <summary>
        /// Archive pour 711 à 7117
        /// </summary>
        /// <param name="ContexteMetier"></param>
        /// <param name="DateTraitement"></param>
        /// <param name="Signes"></param>
        /// <param name="zip"></param>
        /// <param name="sha256stream"></param>
        /// <param name="typeGeneneration"></param>
        /// <param name="DateValeur"></param>
        private void AR7115(ContexteReplicateur ContexteMetier, DateTime DateTraitement, List<string> Signes, ZipOutputStream zip, CryptoStream sha256stream, TypeGeneneration typeGeneneration, bool DateValeur)
        {
            long nur = 0;
            StreamWriter csv = null;
            string typedate;
            DateTime DateB;
            DateTime DateF;
            CalculDate(typeGeneneration, DateTraitement, DateValeur, out typedate, out DateB, out DateF);
            try
            {//acces base sql
                string nomfichier = "";
                // Column 0 is the line id, so the grouping uses the same low 14 bits as the WHERE
                // clause, and one call writes at most one 7115 entry.
                ContexteMetier.SQLReader(string.Format(@"SELECT l.no_ligvte, pvtttc, l.no_carte_compte, l.soldepoint
                        FROM ligvte AS l
                        LEFT JOIN rev_entite AS re USING(no_rev_entite)
                        LEFT JOIN entvte AS e USING(no_entvte)
                        WHERE e.{3} >= '{0}' and e.{3} <= '{1}' and l.no_ligvte & 16383 = {2} and e.ouverture is not null
                        ORDER BY l.no_ligvte & 16383, l.no_ligvte >> 14", RepCommon.StringSQL.FormatSQLDate(DateB), RepCommon.StringSQL.FormatSQLDate(DateF), ContexteMetier.NUR, typedate), data =>
                {
                    //ecriture données  
                    long nolign = data.DataReader.GetInt64(0);

                    if (csv == null || nur != (nolign & 16383))
                    {
                        nur = nolign & 16383;
                        if (csv != null) csv.Close();
                        nomfichier = NameFile("7115", typeGeneneration, DateTraitement, ContexteMetier.NUR, DateValeur);
                        //création du fichier
                        zip.PutNextEntry(new ZipEntry(nomfichier));
                        csv = new StreamWriter(new NonClosingStream(sha256stream), Encoding.UTF8, 512);
                    }

                    int i = 0;
                    StringBuilder ligne = new StringBuilder();
                    ligne.Append(Signature.FormatNF525DocumentNoInterne(nolign));
                    ligne.Append("\t");
                    // The ticket is derived from the line id, so the SELECT list has no ticket
                    // column.
                    ligne.Append(Signature.FormatNF525DocumentTicket(nolign));
                    ligne.Append("\t");
                    ligne.Append(Signature.FormatNF525DocumentDecimal(data.DataReader.GetDecimal(++i)));
                    ligne.Append("\t");
                    ligne.Append(Signature.FormatNF525DocumentNoInterne(data.DataReader.GetInt64(++i)));
                    ligne.Append("\t");
                    // Column 3 is read as an int and appended as plain digits with no NF525
                    // formatting.
                    ligne.Append(data.DataReader.GetInt32(++i));
                    ligne.Replace(',', ';').Replace('\t', ',');
                    csv.WriteLine(ligne.ToString());

                });
            }
            finally
            {
                if (csv != null) csv.Close();
            }
        }

        /// <summary>
        /// Archive pour 711 à 7117
        /// </summary>
        /// <param name="ContexteMetier"></param>
        /// <param name="DateTraitement"></param>
        /// <param name="Signes"></param>
        /// <param name="zip"></param>
        /// <param name="sha256stream"></param>
        /// <param name="typeGeneneration"></param>
        /// <param name="DateValeur"></param>
        private void AR7116(ContexteReplicateur ContexteMetier, DateTime DateTraitement, List<string> Signes, ZipOutputStream zip, CryptoStream sha256stream, TypeGeneneration typeGeneneration, bool DateValeur)
        {
            long nur = 0;
            StreamWriter csv = null;
            string typedate;
            DateTime DateB;
            DateTime DateF;
            CalculDate(typeGeneneration, DateTraitement, DateValeur, out typedate, out DateB, out DateF);
            try
            {//acces base sql
                string nomfichier = "";
                // "rr.flag & 4096 <> 4096" drops payment rows whose type has that bit set, so such
                // payment lines never appear in 7116.
                ContexteMetier.SQLReader(string.Format(@"SELECT mr.no_modreg, l.no_ligvte, mr.rg, rr.type_reg, rr.libelle, l.typevente, mr.taux, rr.libelledevise, mr.valeurdevise, l.annulation, rp.code_user, l.heure, re.code_entite 
                        FROM modreg as mr
                        LEFT JOIN rev_reglement as rr USING(no_rev_reglement)
                        LEFT JOIN ligvte AS l USING(no_ligvte)
                        LEFT JOIN rev_entite AS re USING(no_rev_entite)
                        LEFT JOIN rev_user AS ru USING(no_rev_user)
                        LEFT JOIN rev_user AS rp ON(rp.no_rev_user = l.no_rev_profil)
                        LEFT JOIN entvte AS e USING(no_entvte)
                        WHERE e.{4} >= '{0}' and e.{4} <= '{1}' AND rr.flag & {2} <> {2} and l.no_ligvte & 16383 = {3} and e.ouverture is not null
                        ORDER BY l.no_ligvte & 16383, l.no_ligvte >> 14", RepCommon.StringSQL.FormatSQLDate(DateB), RepCommon.StringSQL.FormatSQLDate(DateF), 4096, ContexteMetier.NUR, typedate), data =>
                {
                    //ecriture données  
                    long nolign = data.DataReader.GetInt64(0);

                    if (csv == null || nur != (nolign & 16383))
                    {
                        nur = nolign & 16383;
                        if (csv != null) csv.Close();
                        nomfichier = NameFile("7116", typeGeneneration, DateTraitement, ContexteMetier.NUR, DateValeur);
                        //création du fichier
                        zip.PutNextEntry(new ZipEntry(nomfichier));
                        csv = new StreamWriter(new NonClosingStream(sha256stream), Encoding.UTF8, 512);
                    }

                    int i = 0;
                    StringBuilder ligne = new StringBuilder();
                    ligne.Append(Signature.FormatNF525DocumentNoInterne(nolign));
                    ligne.Append("\t");
                    ligne.Append(Signature.FormatNF525DocumentTicket(data.DataReader.GetInt64(++i)));
                    ligne.Append("\t");
                    decimal rg = data.DataReader.GetDecimal(++i);
                    // Lower-casing here makes the label and code checks below case-insensitive;
                    // the lower-cased code is also what the CSV holds.
                    string type_reg = data.DataReader.GetString(++i).ToLower();
                    string libelle_reg = data.DataReader.GetString(++i);
                    TypeDebit typedebit = (TypeDebit)data.DataReader.GetInt64(++i);
                    // Column 5 is read as the debit type before the label is chosen, and is used
                    // again further on for the operation label.
                    ligne.Append(GetTypeReglement(rg, type_reg, typedebit));
                    ligne.Append("\t");
                    ligne.Append(type_reg);
                    ligne.Append("\t");
                    // A negative "es" row shows "rendu monnaies" instead of its stored label,
                    // matching the label chosen above.
                    if (rg < 0 && type_reg == "es")
                        ligne.Append("rendu monnaies");
                    else
                        ligne.Append(libelle_reg);
                    ligne.Append("\t");
                    ligne.Append(Signature.FormatNF525DocumentDecimal(rg));
                    ligne.Append("\t");
                    // The constant "1" sits between the amount and the rate.
                    ligne.Append("1");
                    ligne.Append("\t");
                    // Columns then follow the SELECT order: rate, currency label, currency value,
                    // and the annulation flag read as a boolean.
                    ligne.Append(Signature.FormatNF525DocumentTaux(data.DataReader.GetDecimal(++i)));
                    ligne.Append("\t");
                    ligne.Append(data.DataReader.GetString(++i));/* code devise */
                    ligne.Append("\t");
                    ligne.Append(Signature.FormatNF525DocumentDecimal(data.DataReader.GetDecimal(++i)));
                    ligne.Append("\t");
                    bool typevente = data.DataReader.GetBoolean(++i);
                    ligne.Append(Signature.GetTypeOperation(typedebit, typevente));
                    ligne.Append("\t");
                    ligne.AppendFormat(Signature.FormatNF525DocumentNoInterne(data.DataReader.GetInt64(++i)));
                    ligne.Append("\t");
                    ligne.AppendFormat(Signature.FormatNF525DocumentGDH(data.DataReader.GetDateTime(++i)));
                    ligne.Append("\t");
                    ligne.AppendFormat(Signature.FormatNF525DocumentNoInterne(data.DataReader.GetInt64(++i)));
                    ligne.Replace(',', ';').Replace('\t', ',');
                    csv.WriteLine(ligne.ToString());

                });
            }
            finally
            {
                if (csv != null) csv.Close();
            }
        }

        /// <summary>
        /// Archive pour 711 à 7117
        /// </summary>
        /// <param name="ContexteMetier"></param>
        /// <param name="DateTraitement"></param>
        /// <param name="Signes"></param>
        /// <param name="zip"></param>
        /// <param name="sha256stream"></param>
        /// <param name="typeGeneneration"></param>
        /// <param name="DateValeur"></param>
        private void AR7121(ContexteReplicateur ContexteMetier, DateTime DateTraitement, List<string> Signes, ZipOutputStream zip, CryptoStream sha256stream, TypeGeneneration typeGeneneration, bool DateValeur)
        {
            // Duplicates are only archived on the first pass, so no "-DV" 7121 file is ever
            // produced.
            if (DateValeur) return;

            long nur = 0;
            StreamWriter csv = null;
            string typedate;
            DateTime DateB;
            DateTime DateF;
            CalculDate(typeGeneneration, DateTraitement, DateValeur, out typedate, out DateB, out DateF);
            try
            {
                string nomfichier = "";

                // A second connection is opened because the signature lookup inside the reader
                // lambda cannot reuse the connection the reader holds.
                using (var contextread = ContexteMetier.GetNewConnexion())
                {
                    //acces base sql
                    ContexteMetier.SQLReader(string.Format(@"SELECT du.no_duplicata, du.no_ligvte, f.codefsoc, f.annee, f.codefacture, du.ticket, du.type_impression, ru.code_user, du.heure, du.signature
                        FROM duplicata as du
                        LEFT JOIN rev_user AS ru USING(no_rev_user)
                        LEFT JOIN ligvte AS l USING(no_ligvte) 
                        LEFT JOIN facture AS f USING(no_facture)                    
                        WHERE du.heure >= '{0}' and du.heure < '{1}' and COALESCE(du.no_ligvte, du.no_facture) & 16383 = {2}
                        ORDER BY du.no_duplicata & 16383, du.no_duplicata >> 14 ", RepCommon.StringSQL.FormatSQLDate(DateB), RepCommon.StringSQL.FormatSQLDate(DateF.AddDays(1)), ContexteMetier.NUR), data =>
                    {
                        //ecriture données   
                        long nolign = data.DataReader.GetInt64(0);

                        // Rows are grouped by the duplicate's own id, while the WHERE clause
                        // filters on the low bits of the line or invoice id. The upper time bound
                        // is the day after DateF, exclusive, so timestamps on the last day are
                        // included.
                        if (csv == null || nur != (nolign & 16383))
                        {
                            nur = nolign & 16383;
                            if (csv != null) csv.Close();
                            nomfichier = NameFile("7121", typeGeneneration, DateTraitement, ContexteMetier.NUR, DateValeur);
                            //création du fichier
                            zip.PutNextEntry(new ZipEntry(nomfichier));
                            csv = new StreamWriter(new NonClosingStream(sha256stream), Encoding.UTF8, 512);
                        }

                        int i = 0;

                        StringBuilder ligne = new StringBuilder();
                        ligne.Append(Signature.FormatNF525DocumentNoInterne(nolign));
                        ligne.Append("\t");
                        string ticket = "";
                        // A duplicate tied to a sale line takes its ticket from that line. One
                        // tied only to an invoice builds it from the invoice's code, year and
                        // number.
                        if (!data.DataReader.IsDBNull(++i))
                        {
                            ticket = Signature.FormatNF525DocumentTicket(data.DataReader.GetInt64(i));
                            // Skips the three invoice columns so that both branches leave i at 4.
                            // For example i is 1 after the null test, and adding 3 gives 4, so the
                            // next "++i" reads column 5, the ticket.
                            i += 3;
                        }
                        else
                        {
                            // In this branch the reads run through columns 2, 3 and 4, so i also
                            // ends at 4.
                            string no_metaprefixe = data.DataReader.GetString(++i);
                            string no_codefacture = data.DataReader.GetString(++i);
                            ticket = no_metaprefixe + no_codefacture + Signature.FormatNF525DocumentNoInterne2(data.DataReader.GetInt64(++i));
                        }
                        ligne.Append(ticket);
                        ligne.Append("\t");
                        ligne.Append(data.DataReader.GetInt64(++i));
                        ligne.Append("\t");                       
                        // The print type is written by its enum name. An unknown number would be
                        // written as digits.
                        TypeDocumment type_impression = (TypeDocumment)data.DataReader.GetInt32(++i);
                        ligne.Append(type_impression.ToString());
                        ligne.Append("\t");
                        ligne.AppendFormat(Signature.FormatNF525DocumentNoInterne(data.DataReader.GetInt64(++i)));
                        ligne.Append("\t");
                        ligne.AppendFormat(Signature.FormatNF525DocumentGDH(data.DataReader.GetDateTime(++i)));
                        ligne.Append("\t");
                        ligne.Replace(',', ';');
                        string chaine = data.DataReader.GetString(++i);
                        ligne.Append(chaine);
                        ligne.Replace('\t', ',');
                        csv.WriteLine(ligne.ToString());

                        // The stored string is checked against the one rebuilt for this duplicate
                        // id. A mismatch adds an error that names the ticket built above.
                        if (!Crypte.Verifier(Signature.GetChaineDuplicataASigner(contextread, nolign), chaine.Split(new char[] { '\t' })[2]))
                        {
                            string erreurstr = string.Format("Fichier {0} Vente {1} : erreur de signature", nomfichier, ticket);
                            Signes.Add(erreurstr);
                        }
                    });
                }
            }
            finally
            {
                if (csv != null) csv.Close();
            }
        }

        /// <summary>
        /// Archive pour 711 à 7117
        /// </summary>
        /// <param name="ContexteMetier"></param>
        /// <param name="DateTraitement"></param>
        /// <param name="Signes"></param>
        /// <param name="zip"></param>
        /// <param name="sha256stream"></param>
        /// <param name="typeGeneneration"></param>
        /// <param name="DateValeur"></param>
        private void AR713(ContexteReplicateur ContexteMetier, DateTime DateTraitement, List<string> Signes, ZipOutputStream zip, CryptoStream sha256stream, TypeGeneneration typeGeneneration, bool DateValeur)
        {
            // Invoices are archived on the first pass only, and they are filtered by creation date
            // whatever DateValeur is.
            if (DateValeur) return;

            long nur = 0;
            StreamWriter csv = null;
            string typedate;
            DateTime DateB;
            DateTime DateF;
            CalculDate(typeGeneneration, DateTraitement, DateValeur, out typedate, out DateB, out DateF);
            try
            {
                string nomfichier = "";

                using (var contextread = ContexteMetier.GetNewConnexion())
                {                    
                    //acces base sql
                    ContexteMetier.SQLReader(string.Format(@"SELECT f.no_facture, f.codefsoc, f.annee, f.codefacture, COALESCE(NULLIF(f.ac_raisonsociale , ''), f.ac_nom), CASE WHEN NULLIF(f.ac_raisonsociale , '') is not null THEN f.ac_nom ELSE '' END, f.ac_adresse1, f.ac_adresse2, f.ac_adresse3,f.ac_code_poste, f.ac_ville, f.ac_pays, CASE WHEN NULLIF(f.ac_raisonsociale , '') is not null THEN f.ac_siret ELSE '' END,  CASE WHEN NULLIF(f.ac_raisonsociale , '') is not null THEN f.ac_code_naf ELSE '' END ,CASE WHEN NULLIF(f.ac_raisonsociale , '') is not null THEN f.ac_tva_intra ELSE '' END, (SELECT ARRAY_ACCUM(no_ligvte) FROM ligvtefacture as lf WHERE lf.no_facture = f.no_facture), f.t_annulation, of.codefsoc, of.annee, of.codefacture, f.signature
                        FROM facture as f
                        LEFT JOIN rev_entite AS re USING(no_rev_entite) 
                        LEFT JOIN facture AS of ON(of.no_last_facture = f.no_facture)
                        WHERE f.datecreation >= '{0}' and f.datecreation <= '{1}' and f.no_facture & 16383 = {2}
                        ORDER BY f.codefsoc, f.annee, f.codefacture ", RepCommon.StringSQL.FormatSQLDate(DateB), RepCommon.StringSQL.FormatSQLDate(DateF), ContexteMetier.NUR), data =>
                        {
                            //ecriture données   
                            long nolign = data.DataReader.GetInt64(0);

                            // Column 0 is the invoice id and the WHERE clause filters on its low
                            // 14 bits, so one call writes at most one 713 entry. The rows come out
                            // ordered by code, year and number.
                            if (csv == null || nur != (nolign & 16383))
                            {
                                nur = nolign & 16383;
                                if (csv != null) csv.Close();
                                nomfichier = NameFile("713", typeGeneneration, DateTraitement, ContexteMetier.NUR, DateValeur);
                                //création du fichier
                                zip.PutNextEntry(new ZipEntry(nomfichier));

                                csv = new StreamWriter(new NonClosingStream(sha256stream), Encoding.UTF8, 512);
                            }

                            int i = 0;

                            StringBuilder ligne = new StringBuilder();
                            ligne.Append(Signature.FormatNF525DocumentNoInterne(nolign));
                            ligne.Append("\t");
                            string no_codefsoc = data.DataReader.GetString(++i);
                            string no_codefacture = data.DataReader.GetString(++i);
                            // The invoice reference is the code and year strings followed by the
                            // formatted number. The same pattern is used below for the origin
                            // invoice.
                            string ticket = no_codefsoc + no_codefacture + Signature.FormatNF525DocumentNoInterne2(data.DataReader.GetInt64(++i));
                            ligne.Append(ticket);
                            ligne.Append("\t");
                            ligne.Append(data.DataReader.GetString(++i));
                            ligne.Append("\t");
                            ligne.Append(data.DataReader.GetString(++i));
                            ligne.Append("\t");
                            ligne.Append(data.DataReader.GetString(++i));
                            ligne.Append("\t");
                            ligne.Append(data.DataReader.GetString(++i));
                            ligne.Append("\t");
                            ligne.Append(data.DataReader.GetString(++i));
                            ligne.Append("\t");
                            ligne.Append(data.DataReader.GetString(++i));
                            ligne.Append("\t");
                            ligne.Append(data.DataReader.GetString(++i));
                            ligne.Append("\t");
                            ligne.Append(data.DataReader.GetString(++i));
                            ligne.Append("\t");
                            ligne.Append(data.DataReader.GetString(++i));
                            ligne.Append("\t");
                            ligne.Append(data.DataReader.GetString(++i));
                            ligne.Append("\t");
                            ligne.Append(data.DataReader.GetString(++i));
                            ligne.Append("\t");
                            // The linked sale lines come back as an array. Each is formatted and
                            // joined with "|"; an empty array gives an empty field.
                            long[] ticketlig = (long[])data.DataReader.GetValue(++i);
                            string ticketlignein = "";
                            foreach (long no_ligvte in ticketlig)
                            {
                                ticketlignein += Signature.FormatNF525DocumentNoInterne(Convert.ToInt64(no_ligvte)) + "|";
                            }
                            // Removes only the trailing "|". For example two lines give "A|B|",
                            // which becomes "A|B".
                            if (ticketlignein != "") ticketlignein = ticketlignein.Substring(0, ticketlignein.Length - 1);
                            ligne.Append(ticketlignein);
                            ligne.Append("\t");
                            ligne.Append(data.DataReader.GetBoolean(++i) ? "Annuler" : "Normal");
                            ligne.Append("\t");
                            // Columns 17 to 19 hold the invoice that this one replaced, through
                            // no_last_facture. If the first is null, the field is left empty.
                            if (!data.DataReader.IsDBNull(++i))
                            {
                                string ticket_origine_codefsoc = data.DataReader.GetString(i);
                                string ticket_origine_codefacture = data.DataReader.GetString(++i);
                                ticket = ticket_origine_codefsoc + ticket_origine_codefacture + Signature.FormatNF525DocumentNoInterne2(data.DataReader.GetInt64(++i));
                            }
                            else
                            {
                                ticket = "";
                                // Keeps i in step with the other branch. Both end at 19, so the
                                // next "++i" reads the signature in column 20.
                                i += 2;
                            }
                            ligne.Append(ticket);
                            ligne.Append("\t");
                            // Commas are replaced before the signature is added so that commas
                            // inside it survive.
                            ligne.Replace(',', ';');
                            string chaine = data.DataReader.GetString(++i);
                            ligne.Append(chaine);
                            ligne.Replace('\t', ',');
                            csv.WriteLine(ligne.ToString());

                            // The error message uses ticket, which by now holds the origin invoice
                            // reference, or is empty, rather than this invoice's own.
                            if (!Crypte.Verifier(Signature.GetChaineFactureASigner(contextread, nolign), chaine.Split(new char[] { '\t' })[2]))
                            {
                                string erreurstr = string.Format("Fichier {0} Vente {1} : erreur de signature", nomfichier, ticket);
                                Signes.Add(erreurstr);
                            }
                        });
                }
            }
            finally
            {
                if (csv != null) csv.Close();
            }
        }

        /// <summary>
        /// Archive pour 711 à 7117
        /// </summary>
        /// <param name="ContexteMetier"></param>
        /// <param name="DateTraitement"></param>
        /// <param name="Signes"></param>
        /// <param name="zip"></param>
        /// <param name="sha256stream"></param>
        /// <param name="typeGeneneration"></param>
        /// <param name="DateValeur"></param>
        private void AR7141(ContexteReplicateur ContexteMetier, DateTime DateTraitement, List<string> Signes, ZipOutputStream zip, CryptoStream sha256stream, TypeGeneneration typeGeneneration, bool DateValeur)
        {
            // The 7141 grand-ticket file is written on the first pass only.
            if (DateValeur) return;

            long nur = 0;
            StreamWriter csv = null;
            string typedate;
            DateTime DateB;
            DateTime DateF;
            CalculDate(typeGeneneration, DateTraitement, DateValeur, out typedate, out DateB, out DateF);
            try
            {
                string nomfichier = "";

                using (var contextread = ContexteMetier.GetNewConnexion())
                {
                    //acces base sql
                    ContexteMetier.SQLReader(string.Format(@"SELECT e.no_grandticket, e.montantpartaux, e.heurecloture, e.gt, e.gtr, e.gtp, e.no_ligvte, l.modeecole, e.signature, e.no_ligvte
                        FROM grandticket AS e
                        LEFT JOIN ligvte as l USING(no_ligvte)
                        LEFT JOIN entvte AS ee USING(no_entvte)
                         WHERE ee.{3} >= '{0}' and ee.{3} <= '{1}' and l.no_ligvte & 16383 = {2}
                        ORDER BY l.no_ligvte & 16383, l.no_ligvte >> 14 ", StringSQL.FormatSQLDate(DateB), StringSQL.FormatSQLDate(DateF), ContexteMetier.NUR, typedate), data =>
                    {
                        //ecriture données
                        if (csv == null)
                        {
                            // The entry is opened on the first row, before the check below, so a
                            // span whose rows are all unsaved still gets an empty 7141 entry.
                            nur = ContexteMetier.NUR;
                            if (csv != null) csv.Close();
                            nomfichier = NameFile("7141", typeGeneneration, DateTraitement, ContexteMetier.NUR, DateValeur);
                            //création du fichier
                            zip.PutNextEntry(new ZipEntry(nomfichier));

                            csv = new StreamWriter(new NonClosingStream(sha256stream), Encoding.UTF8, 512);
                        }

                        // Starting at -1 lets the first "++i" read column 0.
                        int i = -1;
                        StringBuilder ligne = new StringBuilder();
                        string tickett = Signature.FormatNF525DocumentNoInterne(data.DataReader.GetInt64(++i));
                        // A null closing time in column 2 means the grand ticket is not saved yet.
                        // The row is recorded as a signature error and left out of the CSV.
                        if (data.DataReader.IsDBNull(2))//pas encore sauvegardé
                        {
                            string erreurstr = string.Format("Fichier {0} grandticket {1} : erreur de signature", nomfichier, tickett);
                            Signes.Add(erreurstr);
                            // This return leaves only the lambda for this row; the reader goes on
                            // with the next row.
                            return;
                        }
                        ligne.Append(tickett);
                        ligne.Append("\t");
                        if (!data.DataReader.IsDBNull(++i))
                            ligne.Append(data.DataReader.GetString(i));
                        else
                            ligne.Append("null");
                        ligne.Append("\t");
                        if (!data.DataReader.IsDBNull(++i))
                            ligne.Append(Signature.FormatNF525DocumentGDH(data.DataReader.GetDateTime(i)));
                        else
                            ligne.Append("null");
                        ligne.Append("\t");
                        ligne.Append(Signature.FormatNF525DocumentDecimal(data.DataReader.GetDecimal(++i)));
                        ligne.Append("\t");
                        ligne.Append(Signature.FormatNF525DocumentDecimal(data.DataReader.GetDecimal(++i)));
                        ligne.Append("\t");
                        ligne.Append(Signature.FormatNF525DocumentDecimal(data.DataReader.GetDecimal(++i)));
                        ligne.Append("\t");
                        ligne.Append(Signature.FormatNF525DocumentNoInterne(data.DataReader.GetInt64(++i)));
                        ligne.Append("\t");
                        ligne.Append(data.DataReader.GetBoolean(++i) ? "MODE ECOLE" : "Normal");
                        ligne.Append("\t");
                        ligne.Replace(',', ';');
                        string chaine = data.DataReader.GetString(++i);
                        ligne.Append(chaine);
                        ligne.Replace('\t', ',');
                        csv.WriteLine(ligne.ToString());

                        // Column 9, the second copy of no_ligvte, is the key used to rebuild the
                        // string to check.
                        if (!Crypte.Verifier(Signature.GetChaineGrandTicketASigner(contextread, data.DataReader.GetInt64(++i)), chaine.Split(new char[] { '\t' })[2]))
                        {
                            string erreurstr = string.Format("Fichier {0} grandticket {1} : erreur de signature", nomfichier, tickett);
                            Signes.Add(erreurstr);
                        }
                    });
                }
            }
            finally
            {
                if (csv != null) csv.Close();
            }
        }

        /// <summary>
        /// Archive pour 711 à 7117
        /// </summary>
        /// <param name="ContexteMetier"></param>
        /// <param name="DateTraitement"></param>
        /// <param name="Signes"></param>
        /// <param name="zip"></param>
        /// <param name="sha256stream"></param>
        /// <param name="typeGeneneration"></param>
        /// <param name="DateValeur"></param>
        private void AR7142(ContexteReplicateur ContexteMetier, DateTime DateTraitement, List<string> Signes, ZipOutputStream zip, CryptoStream sha256stream, TypeGeneneration typeGeneneration, bool DateValeur)
        {
            // Daily grand totals go in the first pass only.
            if (DateValeur) return;

            long nur = 0;
            StreamWriter csv = null;
            string typedate;
            DateTime DateB;
            DateTime DateF;
            CalculDate(typeGeneneration, DateTraitement, DateValeur, out typedate, out DateB, out DateF);

            try
            {
                string nomfichier = "";

                // This query filters on the code and not on a date column. The bounds are the
                // formatted day of DateB, and the formatted day of DateF followed by "9999", so
                // codes with extra digits after the last day still fall inside.
                using (var contextread = ContexteMetier.GetNewConnexion())
                {
                    //acces base sql
                    ContexteMetier.SQLReader(string.Format(@"SELECT e.code_grandtotal, e.montantpartaux, e.heurecloture, e.gt, e.gtr, e.gtp, e.signature
                        FROM grandtotal AS e
                        WHERE upper(e.code_grandtotal) >= '{0:yyyyMMdd}' and upper(e.code_grandtotal) <= '{1:yyyyMMdd}9999' and e.no_grandtotal & 16383 = {2}
                        ORDER BY e.no_grandtotal & 16383, e.no_grandtotal >> 14 ", DateB, DateF, ContexteMetier.NUR), data =>
                        {
                            //ecriture données
                            long nolign = data.DataReader.GetInt64(0);

                            // The entry is opened on the first row whatever its NUR, and stays
                            // open for every row of the call.
                            if (csv == null)
                            {
                                nur = ContexteMetier.NUR;
                                
                                if (csv != null) csv.Close();
                                nomfichier = NameFile("7142", typeGeneneration, DateTraitement, ContexteMetier.NUR, DateValeur);
                                //création du fichier
                                zip.PutNextEntry(new ZipEntry(nomfichier));

                                csv = new StreamWriter(new NonClosingStream(sha256stream), Encoding.UTF8, 512);
                            }

                            int i = 0;

                            StringBuilder ligne = new StringBuilder();
                            string tickett = Signature.FormatNF525DocumentGrandTotalTicket(data.DataReader.GetInt64(i));
                            // A null closing time in column 2 counts as unsaved: the row gets a
                            // signature error and is left out.
                            if (data.DataReader.IsDBNull(2))//pas encore sauvegardé
                            {
                                string erreurstr = string.Format("Fichier {0} Vente {1} : erreur de signature", nomfichier, tickett);
                                Signes.Add(erreurstr);
                                return;
                            }
                            ligne.Append(tickett);
                            ligne.Append("\t");
                            if (!data.DataReader.IsDBNull(++i))
                                ligne.Append(data.DataReader.GetString(i));
                            else
                                ligne.Append("null");
                            ligne.Append("\t");
                            ligne.Append(Signature.FormatNF525DocumentGDH(data.DataReader.GetDateTime(++i)));
                            ligne.Append("\t");
                            ligne.Append(Signature.FormatNF525DocumentDecimal(data.DataReader.GetDecimal(++i)));
                            ligne.Append("\t");
                            ligne.Append(Signature.FormatNF525DocumentDecimal(data.DataReader.GetDecimal(++i)));
                            ligne.Append("\t");
                            ligne.Append(Signature.FormatNF525DocumentDecimal(data.DataReader.GetDecimal(++i)));
                            ligne.Append("\t");
                            ligne.Replace(',', ';');
                            string chaine = data.DataReader.GetString(++i);
                            ligne.Append(chaine);
                            ligne.Replace('\t', ',');
                            csv.WriteLine(ligne.ToString());

                            var datetmp = data.DataReader.GetInt64(0).ToString();
                            // The first eight digits of the code are read as year, month and day.
                            // A code shorter than eight digits makes Substring throw and stops the
                            // archive.
                            var datecode = new DateTime(Convert.ToInt32(datetmp.Substring(0, 4)), Convert.ToInt32(datetmp.Substring(4, 2)), Convert.ToInt32(datetmp.Substring(6, 2)));
                            // The string to check is rebuilt for that day and for the NUR of the
                            // second connection, not ContexteMetier.NUR.
                            if (!Crypte.Verifier(Signature.GetChaineGrandTotalJournalierASigner(contextread, datecode, contextread.NUR, null), chaine.Split(new char[] { '\t' })[2]))
                            {
                                string erreurstr = string.Format("Fichier {0} Vente {1} : erreur de signature", nomfichier, tickett);
                                Signes.Add(erreurstr);
                            }
                        });
                }
            }
            finally
            {
                if (csv != null) csv.Close();
            }
        }

        /// <summary>
        /// /Archive pour 711 à 7117
        /// </summary>
        /// <param name="ContexteMetier"></param>
        /// <param name="DateTraitement"></param>
        /// <param name="Signes"></param>
        /// <param name="zip"></param>
        /// <param name="sha256stream"></param>
        /// <param name="typeGeneneration"></param>
        /// <param name="DateValeur"></param>
        private void AR7143(ContexteReplicateur ContexteMetier, DateTime DateTraitement, List<string> Signes, ZipOutputStream zip, CryptoStream sha256stream, TypeGeneneration typeGeneneration, bool DateValeur)
        {
            StreamWriter csv = null;
            string typedate;
            DateTime DateB;
            DateTime DateF;
            // Unlike the other grand-total writers this one runs in both passes. The bounds come
            // from the range, formatted as yyyyMM.
            CalculDate(typeGeneneration, DateTraitement, DateValeur, out typedate, out DateB, out DateF);

            try
            {
                string nomfichier = "";

                // With DateValeur the "_dv" suffix selects the alternate amount and signature
                // columns, so the second pass archives the same rows with those values.
                using (var contextread = ContexteMetier.GetNewConnexion())
                {
                    //acces base sql
                    ContexteMetier.SQLReader(string.Format(@"SELECT e.code_grandtotalperiode, e.montantpartaux{3}, e.heurecloture, e.gt{3}, e.gtr{3}, e.gtp{3}, e.signature{3}
                        FROM  grandtotalperiode AS e
                        WHERE upper(e.code_grandtotalperiode) >= '{0:yyyyMM}' and upper(e.code_grandtotalperiode) <= '{1:yyyyMM}9999'  and e.no_grandtotalperiode & 16383 = {2} ORDER BY e.code_grandtotalperiode & 16383, e.code_grandtotalperiode >> 14", DateB, DateF, ContexteMetier.NUR,DateValeur ? "_dv" : ""), data =>
                        {
                            //ecriture données
                            long nolign = data.DataReader.GetInt64(0);
                            // The entry is opened on the first row only, and no rows means no 7143
                            // entry.
                            if (csv == null)
                            {
                                if (csv != null)
                                    csv.Close();
                                nomfichier = NameFile("7143", typeGeneneration, DateTraitement, ContexteMetier.NUR, DateValeur);
                                //création du fichier
                                zip.PutNextEntry(new ZipEntry(nomfichier));

                                csv = new StreamWriter(new NonClosingStream(sha256stream), Encoding.UTF8, 512);
                            }

                            int i = 0;

                            StringBuilder ligne = new StringBuilder();
                            // The code is read as an int and its first six digits give year and
                            // month.
                            string tickett = data.DataReader.GetInt32(i).ToString(); ;
                            ligne.Append(tickett);
                            ligne.Append("\t");
                            if (!data.DataReader.IsDBNull(++i))
                                ligne.Append(data.DataReader.GetString(i));
                            else
                                ligne.Append("null");
                            ligne.Append("\t");
                            ligne.Append(Signature.FormatNF525DocumentGDH(data.DataReader.GetDateTime(++i)));
                            ligne.Append("\t");
                            ligne.Append(Signature.FormatNF525DocumentDecimal(data.DataReader.GetDecimal(++i)));
                            ligne.Append("\t");
                            ligne.Append(Signature.FormatNF525DocumentDecimal(data.DataReader.GetDecimal(++i)));
                            ligne.Append("\t");
                            ligne.Append(Signature.FormatNF525DocumentDecimal(data.DataReader.GetDecimal(++i)));
                            ligne.Append("\t");
                            ligne.Replace(',', ';');
                            string chaine = data.DataReader.GetString(++i);
                            ligne.Append(chaine);
                            ligne.Replace('\t', ',');
                            csv.WriteLine(ligne.ToString());

                            // The day is forced to 1, so the rebuilt string is always for the
                            // first day of the code's month.
                            var datecode = new DateTime(Convert.ToInt32(tickett.Substring(0, 4)), Convert.ToInt32(tickett.Substring(4, 2)), 1);
                            // DateValeur is passed on so the check uses the same set of columns
                            // the query read.
                            if (!Crypte.Verifier(Signature.GetChaineGrandTotalPeriodeASigner(contextread, datecode, contextread.NUR, DateValeur), chaine.Split(new char[] { '\t' })[2]))
                            {
                                string erreurstr = string.Format("Fichier {0} Vente {1} : erreur de signature", nomfichier, tickett);
                                Signes.Add(erreurstr);
                            }
                        });
                }
            }
            finally
            {
                if (csv != null) csv.Close();
            }
        }

        /// <summary>
        /// /Archive pour 711 à 7117
        /// </summary>
        /// <param name="ContexteMetier"></param>
        /// <param name="DateTraitement"></param>
        /// <param name="Signes"></param>
        /// <param name="zip"></param>
        /// <param name="sha256stream"></param>
        /// <param name="typeGeneneration"></param>
        /// <param name="DateValeur"></param>
        private void AR7144(ContexteReplicateur ContexteMetier, DateTime DateTraitement, List<string> Signes, ZipOutputStream zip, CryptoStream sha256stream, TypeGeneneration typeGeneneration, bool DateValeur)
        {
            // Only yearly archives produce 7144; the other two spans return at once. Any value
            // outside the enum falls to the default case and runs the query.
            switch (typeGeneneration)
            {
                case TypeGeneneration.JourDate:
                case TypeGeneneration.MoisDate:
                    return;
                case TypeGeneneration.AnneDate:
                default:
                    break;
            }
            StreamWriter csv = null;
            try
            {
                string nomfichier = "";

                // The key is the six digits of yyyyMM followed by the NUR digits, read as one int.
                // For NUR 1 that is a seven-digit number. The "_dv" suffix works as in AR7143.
                using (var contextread = ContexteMetier.GetNewConnexion())
                {
                    //acces base sql
                    ContexteMetier.SQLReader(string.Format(@"SELECT e.code_grandtotalperiodeExercice, e.montantpartaux{1}, e.heurecloture, e.gt{1}, e.gtr{1}, e.gtp{1}, e.signature{1}
                        FROM  grandtotalperiodeExercice AS e
                        WHERE e.code_grandtotalperiodeExercice = {0} ", Convert.ToInt32(string.Format("{0:yyyyMM}{1}", DateTraitement, ContexteMetier.NUR)), DateValeur ? "_dv" : ""), data =>
                        {
                            //ecriture données
                            long nolign = data.DataReader.GetInt64(0);
                            // At most one row matches the key, so at most one entry is written.
                            if (csv == null)
                            {
                                if (csv != null)
                                    csv.Close();
                                nomfichier = NameFile("7144", typeGeneneration, DateTraitement, ContexteMetier.NUR, DateValeur);
                                //création du fichier
                                zip.PutNextEntry(new ZipEntry(nomfichier));
                                csv = new StreamWriter(new NonClosingStream(sha256stream), Encoding.UTF8, 512);
                            }

                            int i = 0;

                            StringBuilder ligne = new StringBuilder();
                            string tickett = data.DataReader.GetInt32(i).ToString(); ;
                            ligne.Append(tickett);
                            ligne.Append("\t");
                            if (!data.DataReader.IsDBNull(++i))
                                ligne.Append(data.DataReader.GetString(i));
                            else
                                ligne.Append("null");
                            ligne.Append("\t");
                            ligne.Append(Signature.FormatNF525DocumentGDH(data.DataReader.GetDateTime(++i)));
                            ligne.Append("\t");
                            ligne.Append(Signature.FormatNF525DocumentDecimal(data.DataReader.GetDecimal(++i)));
                            ligne.Append("\t");
                            ligne.Append(Signature.FormatNF525DocumentDecimal(data.DataReader.GetDecimal(++i)));
                            ligne.Append("\t");
                            ligne.Append(Signature.FormatNF525DocumentDecimal(data.DataReader.GetDecimal(++i)));
                            ligne.Append("\t");
                            ligne.Replace(',', ';');
                            string chaine = data.DataReader.GetString(++i);
                            ligne.Append(chaine);
                            ligne.Replace('\t', ',');
                            csv.WriteLine(ligne.ToString());

                            // The check is built from DateTraitement and the connection's NUR, not
                            // from the code read from the row.
                            if (!Crypte.Verifier(Signature.GetChaineGrandTotalPeriodeExerciceASigner(contextread, DateTraitement, contextread.NUR, DateValeur), chaine.Split(new char[] { '\t' })[2]))
                            {
                                string erreurstr = string.Format("Fichier {0} Vente {1} : erreur de signature", nomfichier, tickett);
                                Signes.Add(erreurstr);
                            }
                        });
                }
            }
            finally
            {
                if (csv != null) csv.Close();
            }
        }
        
        /// <summary>
        /// Nom du fichier journalier en fonction du type de génération
        /// </summary>
        /// <param name="nom"></param>
        /// <param name="typeGeneneration"></param>
        /// <param name="DateTraitement"></param>
        /// <param name="nur"></param>
        /// <param name="DateValeur"></param>
        /// <returns></returns>
        private string NameFile(string nom, TypeGeneneration typeGeneneration, DateTime DateTraitement, int nur, bool DateValeur)
        {
            // Any value outside the enum gives an empty name, which the callers pass to ZipEntry
            // unchanged.
            string nomfichier = "";
            switch (typeGeneneration)
            {                
                case TypeGeneneration.JourDate:
                    // Daily names always carry "-DS". This matches GenerationDeArchive, which
                    // never runs a second pass for JourDate.
                    nomfichier = string.Format("AR-{2}-J-DS-{0:yyyyMMdd}-NUR{1}.csv", DateTraitement, nur, nom);                    
                    break;                
                case TypeGeneneration.MoisDate:
                    // For example code "7112", NUR 3 and DateValeur false give "AR-7112-M-DS-",
                    // then yyyyMM, then "-NUR3.csv".
                    nomfichier = string.Format("AR-{2}-M{3}-{0:yyyyMM}-NUR{1}.csv", DateTraitement, nur, nom,
                        DateValeur ? "-DV" : "-DS");
                    break;
                case TypeGeneneration.AnneDate:
                    
                    string DATEmirroir;
                    DateTime DateB;
                    DateTime DateF;

                    // The yearly name needs both ends of the span, so the range is computed again
                    // with the same arguments the writer used.
                    CalculDate(typeGeneneration, DateTraitement, DateValeur, out DATEmirroir, out DateB, out DateF);

                    nomfichier = string.Format("AR-{2}-E{3}-{0:yyyyMM}-{4:yyyyMM}-NUR{1}.csv", DateB, nur, nom, 
                        DateValeur ? "-DV" : "-DS", DateF);
                    break;
                default:            
                    break;
            }

            return nomfichier;
        }

        /// <summary>
        /// Calcul de la plage de date courante
        /// </summary>
        /// <param name="typeGeneneration"></param>
        /// <param name="DateTraitement"></param>
        /// <param name="DateValeur"></param>
        /// <param name="typedate"></param>
        /// <param name="dateb"></param>
        /// <param name="datef"></param>
        private void CalculDate(TypeGeneneration typeGeneneration, DateTime DateTraitement, bool DateValeur, out string typedate, out DateTime dateb, out DateTime datef)
        {
            // typedate names the header date column the writers insert into their WHERE clauses,
            // so it must be a real column name and only these two values are produced.
            switch (typeGeneneration)
            {
                
                case TypeGeneneration.MoisDate:
                    // The first pass filters on datecreate and the second on date_vte.
                    typedate = DateValeur ? "date_vte" : "datecreate";
                    // Moves back to the first day of the month: on the 17th, AddDays(1 - 17) goes
                    // back 16 days to the 1st. Adding one month and subtracting one day then gives
                    // the month's last day, for example the 30th of a 30-day month.
                    dateb = DateTraitement.AddDays(1 - DateTraitement.Day);
                    datef = dateb.AddMonths(1).AddDays(-1);
                    break;
                
                case TypeGeneneration.AnneDate:
                    typedate = DateValeur ? "date_vte" : "datecreate";
                    dateb = DateTraitement.AddDays(1 - DateTraitement.Day);
                    datef = dateb.AddMonths(1).AddDays(-1);
                    // Only the start moves back eleven months. For a date in month M the range
                    // runs from the 1st of M-11 to the last day of M, twelve months in all.
                    dateb = dateb.AddMonths(-11);
                    break;

                // Daily and unknown spans use a single day on datecreate, even when DateValeur is
                // true.
                default :
                    typedate = "datecreate";
                    dateb = DateTraitement;
                    datef = DateTraitement;
                    break;                
            }
        }

        /// <summary>
        /// Verification du fichier grandtotal mensuel
        /// </summary>
        /// <param name="nameFile"></param>
        /// <returns></returns>
        public static bool VerificationGrandTotalPeriode(string nameFile)
        {
            // Rebuilds the hash the writer made. Every entry except Signature.txt is streamed in
            // ZIP order into a hashing stream that discards its output, then the stored line is
            // checked against the digest.
            string signature = null;
            HashAlgorithm sha256 = new SHA256Managed();
            // The CryptoStream must be disposed before sha256.Hash is read. That happens when this
            // using block ends, before the return below.
            using (CryptoStream sha256stream = new CryptoStream(Stream.Null, sha256, CryptoStreamMode.Write))
            {
                using (FileStream fichier = new FileStream(nameFile, FileMode.Open, FileAccess.ReadWrite, FileShare.ReadWrite))
                {
                    using (ZipInputStream zip = new ZipInputStream(fichier))
                    {
                        ZipEntry entry = null;
                        while ((entry = zip.GetNextEntry()) != null)
                        {
                            // Only an exact match on the entry name counts. If several lines are
                            // present, the last one read is kept.
                            if (entry.Name == NomSignature)
                            {
                                using (StreamReader sr = new StreamReader(new NonClosingStream(zip), Encoding.UTF8))
                                {
                                    while (!sr.EndOfStream)
                                    {                            
                                        signature = sr.ReadLine();
                                    }
                                }
                            }
                            else
                            {
                                // Entries are hashed as decompressed bytes in archive order,
                                // matching the order they were written through the shared hashing
                                // stream.
                                zip.CopyTo(sha256stream);
                            }
                        }
                    }
                }
            }

            // An archive with no signature entry throws instead of returning false, so callers
            // must handle both outcomes.
            if (signature == null)
            {
                throw new Exception("Aucune signature détectée dans l'archive");
            }

            return Crypte.VerifierHash(sha256.Hash, signature);
        }

        /// <summary>
        /// Verification de grandtotalperiodeexercice d'un fichier
        /// </summary>
        /// <param name="nameFile"></param>
        /// <returns></returns>
        public static bool VerificationGrandTotalPeriodeExercice(string nameFile)
        {
            // Same steps as VerificationGrandTotalPeriode: every non-signature entry feeds the
            // hash, the last line of Signature.txt is the signature, and a missing signature
            // throws.
            string signature = null;
            HashAlgorithm sha256 = new SHA256Managed();
            using (CryptoStream sha256stream = new CryptoStream(Stream.Null, sha256, CryptoStreamMode.Write))
            {
                using (FileStream fichier = new FileStream(nameFile, FileMode.Open, FileAccess.ReadWrite, FileShare.ReadWrite))
                {
                    using (ZipInputStream zip = new ZipInputStream(fichier))
                    {
                        ZipEntry entry = null;
                        while ((entry = zip.GetNextEntry()) != null)
                        {
                            if (entry.Name == NomSignature)
                            {
                                using (StreamReader sr = new StreamReader(new NonClosingStream(zip), Encoding.UTF8))
                                {
                                    while (!sr.EndOfStream)
                                    {
                                        signature = sr.ReadLine();
                                    }
                                }
                            }
                            else
                            {
                                zip.CopyTo(sha256stream);
                            }
                        }
                    }
                }
            }

            if (signature == null)
            {
                throw new Exception("Aucune signature détectée dans l'archive");
            }

            // The digest is final here because the hashing stream was disposed when its using
            // block ended.
            return Crypte.VerifierHash(sha256.Hash, signature);
        }

        /// <summary>
        /// Retourne le GTP Max dans la limite des noircit_soit 
        /// </summary>
        /// <param name="gtp"></param>
        /// <returns></returns>
        public static decimal MaxGTP(decimal gtp)
        {
            // Subtracts the limit until the value no longer exceeds it. For example 1500000000000
            // minus 999999999999.9999 gives 500000000000.0001. Values at or below the limit, zero
            // and negatives included, come back unchanged.
            while (gtp > 999999999999.9999M)
            {
                gtp = gtp - 999999999999.9999M;
            }
            return gtp;
        }
    }
}
