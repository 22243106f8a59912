/*
 * Imports photos named by a file-name template. Files that match the NameFiles patterns are
 * fetched from an FTP host, or from a folder when the URL has no host, into a freshly created
 * temporary folder, which is then passed to Extracteur.DecompressionLocal. Each top-level file
 * whose lowercased name matches the template is grouped by the values taken from its named groups,
 * and each group is looked up in critmod through the model and level tables. For every critmod
 * found, _CalculPhoto resizes and hashes the group's files, compares them with the stored photo
 * sequence, and saves a new sequence when there is none, or when it differs and Modifier is set.
 * Ghost records the fetched source names and drives the optional deletion at the source, while the
 * _Liste fields collect names that InfoWrite turns into log lines.
 */
using System;
using System.Collections.Generic;
using System.Text;
using TemplateObjet;
using ralrifen_Systeme.Utilitaire;
using RepGestionBase;
using mellaNia.Utilitaire;
using System.IO;
using System.Text.RegularExpressions;
using System.Drawing;
using RepMetier;
using RepGestionBase.Replication;
using logger;
using RepGestionSQL;
using RepGestionBase.API;
using NetworkLayer.Utilitaires;
using System.Drawing.Imaging;
using mellaNia.Metier;
using IOLicence;
using System.Data;
using ralrifen_Systeme.Utilitaire.API;
using LoadResources;

namespace mellaNia.TacheCron
{
    public class TacheCronPhotoParDossier : CronTacheWithArgs<CronArgsPhotoParDossier>
    {
        /// <summary>
        /// Set at the start of Run; _CalculPhoto, the logging helpers and _SendToReplicateur read
        /// these fields, so they only work once Run has assigned them.
        /// </summary>
        IDbConnection _SqlConnection;
        RepEnvironment _RepEnvironment;
        ULog _Ulog;
        /// <summary>
        /// One entry per distinct combination of values taken from a file name; Files gathers every
        /// file that produced that same combination.
        /// </summary>
        private class _DonnnePhoto
        {
            public string Code_Modele = "";
            public string Niveau1 = "";
            public string Niveau2 = "";
            public string Niveau3 = "";
            public string Niveau4 = "";
            public string LibelleModele = "";
            public string codebarre = "";
            public List<filePhoto> Files = new List<filePhoto>();
            public string no_critmod = "";
        }
        /// <summary>
        /// PhotoBytes and Md5 are filled in _CalculPhoto, and PhotoBytes is set back to null when
        /// that call ends.
        /// </summary>
        private class filePhoto
        {
            public byte[] PhotoBytes;
            public string FileName = "";
            public string Md5 = "";
        }
        /// <summary>
        /// Orders shorter names first and compares equal-length names with CompareTo; for example
        /// "a-2.jpg" comes before "a-10.jpg" because length 7 is less than 8, so numeric suffixes
        /// without leading zeros sort by value.
        /// </summary>
        private class comp : System.Collections.Generic.IComparer<filePhoto>
        {
            public int Compare(filePhoto x, filePhoto y)
            {
                if (x.FileName.Length == y.FileName.Length)
                {
                    return x.FileName.CompareTo(y.FileName);
                }
                else if (x.FileName.Length > y.FileName.Length)
                {
                    return 1;
                }
                else
                    return -1;
            }
        }

        protected override void Run(ContexteReplicateur ctx, CronTache.CronTacheRunOutArgs OutArgs)
        {
            // Cut-off of three days before LastExecution: with NonReTelechargement set, FTP files
            // dated before it are listed as already downloaded and are not fetched.
            DateTime DateSuppr = LastExecution.AddDays(-(3));

            _SqlConnection = ctx.SqlConnection;
            _RepEnvironment = ctx.RepEnvironment;



            // Starts false and is set to true near the end if the log holds any error or warning.
            OutArgs.IsError = false;
            using (ctx.UseLog("Importation"))
            {
                _Ulog = ctx.Logs;
                _Ulog.Info(LoadPack.StringFormat("Importation automatique des photos"));
                try
                {
                    _Ulog.NF525.Audit140_ImportationDonnees(LoadPack.StringFormat("Importation des photos"));
                    #region Telechargement fichier
                    // Set of source file names fetched in this run (the values are unused empty
                    // strings); later it feeds the extraction and the deletion at the source. FTP
                    // names keep their case, while local names are stored lowercased.
                    Dictionary<string, string> Ghost = new Dictionary<string, string>();

                    // Temporary folder under TmpPath, named after the licence with apostrophes
                    // turned into underscores.
                    string DirectoryExtraction = ctx.Daemon.Config.TmpPath.TrimEnd(Path.DirectorySeparatorChar) + Path.DirectorySeparatorChar + "importphoto-" + ctx.Daemon.Licence.Name.Replace("'", "_");
                    DirectoryInfo DirectoryPath = null;
                    // The folder is emptied and recreated, because the parsing step walks
                    // everything in it; files left over from an earlier run would otherwise be
                    // imported again.
                    if (Directory.Exists(DirectoryExtraction))
                    {
                        DirectoryPath = new DirectoryInfo(DirectoryExtraction);
                        _Message(LoadPack.StringFormat("Suppression des fichiers temporaires dans le dossier {0}", DirectoryExtraction));
                        IOPlus.DeleteDossier(DirectoryExtraction);
                    }
                    DirectoryPath = Directory.CreateDirectory(DirectoryExtraction);

                    _Message(LoadPack.StringFormat("Création du dossier {0}", DirectoryExtraction));
                    // An empty Host means URL.Path is read as a directory path instead of an FTP
                    // location.
                    if (_Configuration.URL.Host != "")
                    {

                        FtpClient _FtpClient = new FtpClient(ctx.Daemon.Config.Proxy);

                        _FtpClient.URL = _Configuration.URL;
                        _FtpClient.Login(ctx.ProgressTraitment);
                        try
                        {
                            string[] FileList = _Configuration.NameFiles.Split(';');
                            FtpClient.InfoFileFTP[] ListeServer = _FtpClient.GetFileListAll(ctx.ProgressTraitment);
                            foreach (string file in FileList)
                            {
                                // Wildcards become regex groups: "*.jpg" turns into "^(.*).jpg$".
                                // Here neither the pattern nor the FTP name is lowercased, so the
                                // match depends on case.
                                Regex extension = new Regex(("^" + file + "$").Replace("?", "(.)").Replace("*", "(.*)"));
                                foreach (FtpClient.InfoFileFTP infoFTP in ListeServer)
                                {
                                    if (extension.IsMatch(infoFTP.Name))
                                    {
                                        // A name matched by several patterns is fetched only once.
                                        if (!Ghost.ContainsKey(infoFTP.Name))
                                        {
                                            if (infoFTP.Date >= DateSuppr || !_Configuration.NonReTelechargement)
                                            {
                                                Ghost.Add(infoFTP.Name, "");
                                                _ListeTele.Add(infoFTP.Name);
                                                try
                                                {
                                                    // A failed download is logged and the loop goes on
                                                    // with the next file. The name is taken out of Ghost,
                                                    // so it is not deleted from the server later.
                                                    _FtpClient.Download(ctx.ProgressTraitment, infoFTP.Name, DirectoryExtraction.TrimEnd(Path.DirectorySeparatorChar) + Path.DirectorySeparatorChar + infoFTP.Name);
                                                }
                                                catch (Exception ex)
                                                {
                                                    // Logs the lists collected so far before the
                                                    // exception, so the context of the failed download
                                                    // appears in the log.
                                                    InfoWrite();
                                                    _WriteException(ex);
                                                    Ghost.Remove(infoFTP.Name);
                                                }
                                            }
                                            else
                                            {
                                                _ListeNonTele.Add(infoFTP.Name);
                                            }
                                        }
                                    }
                                }
                            }
                        }
                        finally
                        {
                            // The connection is closed even if the listing or the loop throws.
                            _FtpClient.Close();
                        }
                    }
                    else
                    {
                        // This changes the configuration object itself: separators become the OS
                        // separator and any trailing one is removed before the folder is listed.
                        _Configuration.URL.Path = _Configuration.URL.Path.Replace('/', System.IO.Path.DirectorySeparatorChar).TrimEnd(Path.DirectorySeparatorChar);
                        string[] FileList = _Configuration.NameFiles.Split(';');

                        // GetFiles without a search option lists only the top level of the folder,
                        // not its subfolders.
                        FileInfo[] fileServer = new DirectoryInfo(_Configuration.URL.Path).GetFiles();

                        foreach (string file in FileList)
                        {
                            // Pattern and file name are both lowercased, so matching in a local
                            // folder ignores case.
                            Regex extension = new Regex(("^" + file.ToLower() + "$").Replace("?", "(.)").Replace("*", "(.*)"));
                            foreach (FileInfo _fileServer in fileServer)
                            {
                                if (extension.IsMatch(_fileServer.Name.ToLower()))
                                {
                                    if (!Ghost.ContainsKey(_fileServer.Name.ToLower()))
                                    {
                                        Ghost.Add(_fileServer.Name.ToLower(), "");

                                        _ListeCopy.Add(_fileServer.Name.ToLower());
                                        // The copy keeps the original case of the name and
                                        // overwrites any file with that name in the temporary
                                        // folder.
                                        _fileServer.CopyTo(DirectoryExtraction.TrimEnd(System.IO.Path.DirectorySeparatorChar) + Path.DirectorySeparatorChar + _fileServer.Name, true);
                                    }
                                }
                            }
                        }
                    }
                    #endregion


                    #region Extraction fichier
                    // Receives the temporary folder, Ghost and _ListeExtraction; InfoWrite later
                    // logs the contents of _ListeExtraction.
                    Extracteur.DecompressionLocal(DirectoryExtraction, Ghost, _ListeExtraction);
                    #endregion


                    #region Calcul Modele_Critmod
                    // The template is anchored at both ends, and its forward slashes become
                    // backslashes.
                    string FormeNom = "^" + _Configuration.FormeNom.Replace('/', '\\') + "$";

                    // If the template already contains "rensaren", it is taken as a raw regex and
                    // its ? and * are kept as regex operators.
                    if (!(Regex.IsMatch(FormeNom, "rensaren", RegexOptions.IgnoreCase)))
                    {
                        // Wildcards must be converted before the placeholders are inserted;
                        // otherwise the "?" in each "(?<" group opener added below would be
                        // rewritten as well.
                        FormeNom = FormeNom.Replace("?", "(.)");
                        FormeNom = FormeNom.Replace("*", "(.*)");
                    }

                    // Each placeholder becomes a named group whose name ends in "rensaren". With
                    // the default template, "ab12-rouge.jpg" gives modele "ab12" and niveau2
                    // "rouge", because \w does not match '-'. Model, label, barcode and critmod
                    // need at least one character, while the level groups may be empty.
                    FormeNom = Regex.Replace(FormeNom, "<modele>", "(?<modelerensaren>[\\w\\s]+)", RegexOptions.IgnoreCase);
                    FormeNom = Regex.Replace(FormeNom, "<modèle>", "(?<modelerensaren>[\\w\\s]+)", RegexOptions.IgnoreCase);
                    FormeNom = Regex.Replace(FormeNom, "<libellemodele>", "(?<libellemodelerensaren>[\\w\\s]+)", RegexOptions.IgnoreCase);
                    FormeNom = Regex.Replace(FormeNom, "<codebarre>", "(?<codebarrerensaren>[\\w\\s]+)", RegexOptions.IgnoreCase);
                    FormeNom = Regex.Replace(FormeNom, "<nocritmod>", "(?<nocritmodrensaren>[\\w\\s]+)", RegexOptions.IgnoreCase);
                    // Lowercases the extension in the template so it can match the lowercased file
                    // names. Because the leading dot of the pattern matches any character, the
                    // character just before the extension is also replaced with a dot.
                    FormeNom = Regex.Replace(FormeNom, ".jpg", ".jpg", RegexOptions.IgnoreCase);
                    FormeNom = Regex.Replace(FormeNom, ".gif", ".gif", RegexOptions.IgnoreCase);
                    FormeNom = Regex.Replace(FormeNom, ".bmp", ".bmp", RegexOptions.IgnoreCase);
                    FormeNom = Regex.Replace(FormeNom, ".png", ".png", RegexOptions.IgnoreCase);
                    FormeNom = Regex.Replace(FormeNom, "<niveau1>", "(?<niveau1rensaren>[\\w\\s]*)", RegexOptions.IgnoreCase);
                    FormeNom = Regex.Replace(FormeNom, "<niveau2>", "(?<niveau2rensaren>[\\w\\s]*)", RegexOptions.IgnoreCase);
                    FormeNom = Regex.Replace(FormeNom, "<niveau3>", "(?<niveau3rensaren>[\\w\\s]*)", RegexOptions.IgnoreCase);
                    FormeNom = Regex.Replace(FormeNom, "<niveau4>", "(?<niveau4rensaren>[\\w\\s]*)", RegexOptions.IgnoreCase);

                    // Each flag tells whether the template used that placeholder; either spelling
                    // of the model placeholder sets Existemodele. The flags decide which joins and
                    // WHERE clauses the critmod query gets.
                    bool Existemodele = Regex.IsMatch(FormeNom, "<modelerensaren>", RegexOptions.IgnoreCase);

                    bool Existeniveau1 = Regex.IsMatch(FormeNom, "<niveau1rensaren>", RegexOptions.IgnoreCase);
                    bool Existeniveau2 = Regex.IsMatch(FormeNom, "<niveau2rensaren>", RegexOptions.IgnoreCase);
                    bool Existeniveau3 = Regex.IsMatch(FormeNom, "<niveau3rensaren>", RegexOptions.IgnoreCase);
                    bool Existeniveau4 = Regex.IsMatch(FormeNom, "<niveau4rensaren>", RegexOptions.IgnoreCase);
                    bool Existelibellemodele = Regex.IsMatch(FormeNom, "<libellemodelerensaren>", RegexOptions.IgnoreCase);
                    bool Existecodebarre = Regex.IsMatch(FormeNom, "<codebarrerensaren>", RegexOptions.IgnoreCase);
                    bool Existenocritmod = Regex.IsMatch(FormeNom, "<nocritmodrensaren>", RegexOptions.IgnoreCase);




                    // Built without options, so matching depends on case; the file names are
                    // lowercased before they are tested.
                    Regex regex = new Regex(FormeNom);
                    Dictionary<string, _DonnnePhoto> ListModeleNiveauPhoto = new Dictionary<string, _DonnnePhoto>();


                    // Subfolders are skipped. Files that do not match the template go to
                    // _ListeFormat, which is logged as a warning.
                    foreach (FileSystemInfo sys in DirectoryPath.GetFileSystemInfos())
                    {
                        if ((sys.Attributes & FileAttributes.Directory) != FileAttributes.Directory)
                        {
                            if (regex.IsMatch(sys.Name.ToLower()))
                            {
                                // Because the pattern is anchored with ^ and $, this yields at
                                // most one match per name.
                                foreach (Match match in regex.Matches(sys.Name.ToLower()))
                                {
                                    GroupCollection Groups = match.Groups;

                                    // A group that is missing from the template gives an empty
                                    // Value, so its part of the key is empty.
                                    string modele = Groups["modelerensaren"].Value.Trim();
                                    string niveau1 = Groups["niveau1rensaren"].Value.Trim();
                                    string niveau2 = Groups["niveau2rensaren"].Value.Trim();
                                    string niveau3 = Groups["niveau3rensaren"].Value.Trim();
                                    string niveau4 = Groups["niveau4rensaren"].Value.Trim();
                                    string Libellemodele = Groups["libellemodelerensaren"].Value.Trim();
                                    string codebarre = Groups["codebarrerensaren"].Value.Trim();
                                    string nocritmod = Groups["nocritmodrensaren"].Value.Trim();

                                    // Key joining all eight values with '-': the "ab12-rouge.jpg"
                                    // example gives "ab12--rouge-----".
                                    string combinaison = string.Format("{0}-{1}-{2}-{3}-{4}-{5}-{6}-{7}", modele, niveau1, niveau2, niveau3, niveau4,Libellemodele, codebarre, nocritmod);

                                    if (!ListModeleNiveauPhoto.ContainsKey(combinaison))
                                    {
                                        _DonnnePhoto donnnePhoto = new _DonnnePhoto();
                                        donnnePhoto.Code_Modele = modele;
                                        donnnePhoto.Niveau1 = niveau1;
                                        donnnePhoto.Niveau2 = niveau2;
                                        donnnePhoto.Niveau3 = niveau3;
                                        donnnePhoto.Niveau4 = niveau4;
                                        donnnePhoto.LibelleModele = Libellemodele;
                                        donnnePhoto.codebarre = codebarre;
                                        donnnePhoto.no_critmod = nocritmod;
                                        ListModeleNiveauPhoto.Add(combinaison, donnnePhoto);
                                    }

                                    filePhoto photo = new filePhoto();
                                    photo.FileName = sys.FullName;

                                    ListModeleNiveauPhoto[combinaison].Files.Add(photo);
                                }
                            }
                            else
                            {
                                _ListeFormat.Add(sys.Name);
                            }
                        }

                    }


                    #endregion

                    #region Importation fichier

                    // One query per key. Every critmod it returns receives the same file list, so
                    // the files of one key can be attached to several critmods.
                    foreach (_DonnnePhoto combin in ListModeleNiveauPhoto.Values)
                    {
                        List<_Critmod> ls = new List<_Critmod>();
                        StringBuilder MetierSql = new StringBuilder();

                        MetierSql.Append("SELECT distinct c.no_critmod, c.no_sequencephoto ");
                        MetierSql.Append("FROM critmod AS c ");
                        MetierSql.Append("LEFT JOIN modele AS m ON(c.no_modele = m.no_modele) ");
                        MetierSql.Append("LEFT JOIN niveau1 AS n1 ON(n1.no_niveau1 = c.no_niveau1) ");
                        MetierSql.Append("LEFT JOIN niveau2 AS n2 ON(n2.no_niveau2 = c.no_niveau2) ");
                        MetierSql.Append("LEFT JOIN niveau3 AS n3 ON(n3.no_niveau3 = c.no_niveau3) ");
                        MetierSql.Append("LEFT JOIN niveau4 AS n4 ON(n4.no_niveau4 = c.no_niveau4) ");
                        // The barcode tables are joined only when the template has a barcode
                        // placeholder, because only then is co used in the WHERE clause.
                        if (Existecodebarre)
                        {

                            MetierSql.Append("LEFT JOIN critcode AS cc ON(cc.no_critmod = c.no_critmod) ");
                            MetierSql.Append("LEFT JOIN code AS co ON(co.no_code = cc.no_code) ");
                        }
                        // Rows whose model or critmod is in quarantine are excluded; because of
                        // this condition on m, rows without a model are excluded too.
                        MetierSql.AppendFormat("WHERE m.quarantaine = 0 AND  c.quarantaine = 0 ");
                        if (Existemodele)
                        {
                            // Values go into the SQL text with single quotes doubled; every clause
                            // below follows the same rule.
                            MetierSql.AppendFormat("AND m.code_modele = '{0}'", combin.Code_Modele.Replace("'", "''"));
                        }
                        if (Existelibellemodele)
                        {
                            MetierSql.AppendFormat("AND m.libelle = '{0}'", combin.LibelleModele.Replace("'", "''"));
                        }
                        if (Existeniveau1)
                        {
                            MetierSql.AppendFormat("AND n1.libelle = '{0}' ", combin.Niveau1.Replace("'", "''"));
                        }
                        if (Existeniveau2)
                        {
                            MetierSql.AppendFormat("AND n2.libelle = '{0}' ", combin.Niveau2.Replace("'", "''"));
                        }
                        if (Existeniveau3)
                        {
                            MetierSql.AppendFormat("AND n3.libelle = '{0}' ", combin.Niveau3.Replace("'", "''"));
                        }
                        if (Existeniveau4)
                        {
                            MetierSql.AppendFormat("AND n4.libelle = '{0}' ", combin.Niveau4.Replace("'", "''"));
                        }
                        if (Existecodebarre)
                        {
                            // FormeCode is lowercased, <codebarre> is replaced by the extracted
                            // barcode, and the wildcards become LIKE wildcards: "<codebarre>*"
                            // with barcode "123" gives LIKE '123%'. Only codes of type 0, 1 or 2
                            // are considered.
                            MetierSql.AppendFormat("AND co.code like '{0}' AND (co.type = 0 or co.type = 1 or co.type = 2) ", _Configuration.FormeCode.ToLower().Replace("<codebarre>", combin.codebarre).Replace("*", "%").Replace("?", "_").Replace("'", "''"));
                        }
                        if (Existenocritmod)
                        {
                            MetierSql.AppendFormat("AND c.no_critmod = '{0}' ", combin.no_critmod.Replace("'", "''"));
                        }
                        SQLDirectReader Sql = new SQLDirectReader(_SqlConnection, MetierSql.ToString());
                        // Collects the critmod number and its photo sequence number; when the
                        // sequence is NULL it stays as an empty string.
                        Sql.DatasTraitment += (Reader, SqlDataResult) =>
                            {
                                while (SqlDataResult.DataReader.Read())
                                {
                                    Reader.CancelCheck();
                                    _Critmod cm = new _Critmod();
                                    cm.No_Critmod = SqlDataResult.DataReader.GetString(0);
                                    if (!SqlDataResult.DataReader.IsDBNull(1))
                                    {
                                        cm.No_SequencePhoto = SqlDataResult.DataReader.GetString(1);
                                    }
                                    ls.Add(cm);
                                }
                            };



                        Sql.Execute(ctx.ProgressTraitment);
                        if (ls.Count > 0)
                        {
                            foreach (_Critmod donneCritMod in ls)
                            {
                                _CalculPhoto(ctx, combin.Files, donneCritMod.No_Critmod, donneCritMod.No_SequencePhoto);
                            }
                        }
                        else
                        {
                            // Files[0] always exists, because an entry is only created together
                            // with its first file.
                            _ListeErreur.Add(new FileInfo(combin.Files[0].FileName).Name);
                        }
                    }
                    #endregion

                    #region Suppression FIchier

                    // Deletion at the source is reached only if nothing above threw; Ghost no
                    // longer holds names whose download failed.
                    if (_Configuration.DeleteServeur)
                    {
                        if (_Configuration.URL.Host != "")
                        {
                            FtpClient _FtpClient = new FtpClient(ctx.Daemon.Config.Proxy);

                            _FtpClient.URL = _Configuration.URL;
                            _FtpClient.Login(ctx.ProgressTraitment);
                            try
                            {
                                foreach (string FileToDelete in Ghost.Keys)
                                {
                                    _FtpClient.DeleteRemoteFile(ctx.ProgressTraitment, FileToDelete);
                                }
                            }
                            finally
                            {
                                _FtpClient.Close();
                            }
                        }
                        else
                        {
                            // Ghost keys are the lowercased names, so the local deletion uses the
                            // lowercased form.
                            _Configuration.URL.Path = _Configuration.URL.Path.Replace('/', System.IO.Path.DirectorySeparatorChar).TrimEnd(Path.DirectorySeparatorChar);
                            foreach (string FileToDelete in Ghost.Keys)
                            {
                                File.Delete(_Configuration.URL.Path.TrimEnd(Path.DirectorySeparatorChar) + Path.DirectorySeparatorChar + FileToDelete);
                            }
                        }
                    }
                    #endregion


                    InfoWrite();

                }
                catch (Exception ex)
                {
                    // Logs the collected lists before the exception chain. These lists are never
                    // cleared, so entries already logged by an earlier InfoWrite call appear
                    // again.
                    InfoWrite();
                    _WriteException(ex);
                }

                // Warnings alone, such as names in the wrong format or with no model found, also
                // mark the run as an error.
                if (_Ulog.HasErrors || _Ulog.HasWarning)
                {
                    OutArgs.IsError = true;
                }
                _Ulog.Info(LoadPack.StringFormat("Fin du traitement"));
                OutArgs.Message += TemplateObjet.API.SUlogInfo.GetLien(ctx.Logs);
            }
        }

        /// <summary>
        /// Logs each non-empty list as one line: downloads, skipped files, copies and extractions
        /// as info, wrong formats and missing models as warnings, and imports as info.
        /// </summary>
        private void InfoWrite()
        {

            AddListe(_ListeTele, "Téléchargement de: ", RepGestionBase.Utilitaire.Typeligne.Info);
            AddListe(_ListeNonTele, "Déjà Téléchargement précédemment de: ", RepGestionBase.Utilitaire.Typeligne.Info);
            AddListe(_ListeCopy, "Copie de : ", RepGestionBase.Utilitaire.Typeligne.Info);
            AddListe(_ListeExtraction, "Extraction de : ", RepGestionBase.Utilitaire.Typeligne.Info);
            AddListe(_ListeFormat, "Le format n'est pas correct : ", RepGestionBase.Utilitaire.Typeligne.Warning);
            AddListe(_ListeErreur, "Aucun modèle trouvé pour les photos : ", RepGestionBase.Utilitaire.Typeligne.Warning);
            AddListe(_ListeImport, "Importation de : ", RepGestionBase.Utilitaire.Typeligne.Info);
        }

        List<string> _ListeCopy = new List<string>();
        List<string> _ListeErreur = new List<string>();
        List<string> _ListeImport = new List<string>();
        List<string> _ListeTele = new List<string>();
        List<string> _ListeNonTele = new List<string>();
        List<string> _ListeExtraction = new List<string>();
        List<string> _ListeFormat = new List<string>();

        /// <summary>
        /// Decodes each file, resizes it to DiaporamaInsertPhotoMaxSize, re-encodes it and hashes
        /// it, then compares the sorted files with the stored photos of the critmod's sequence in
        /// index order. Any failure is logged with the file names and not rethrown, so Run goes on
        /// with the next critmod.
        /// </summary>
        private void _CalculPhoto(ContexteReplicateur ctx, List<filePhoto> name_files, string No_CritMod, string No_SequencePhoto)
        {
            try
            {
                foreach (filePhoto file in name_files)
                {

                    _ListeImport.Add(new FileInfo(file.FileName).Name);
                    // The image file stays locked until the Image is disposed, which the using
                    // block does at once.
                    using (Image Img = Image.FromFile(file.FileName))
                    {
                        using (Image ImgRetail = LoadPack.RetailImg(Img, ctx.UserParams.LocalComportement.DiaporamaInsertPhotoMaxSize))
                        {
                            file.PhotoBytes = LoadPack.HiResSaveImg(ImgRetail);
                            // The hash is taken over the resized and re-encoded bytes, and those
                            // same bytes are passed to AddPhoto when the sequence is saved.
                            file.Md5 = Md5Hash.HexaHash(file.PhotoBytes);
                        }
                    }

                }

                // Sorting after hashing puts file number cpt against the stored photo at the same
                // index position.
                name_files.Sort(new comp());

                bool testmodification = false;
                int cpt = 0;

                StringBuilder Metiersql = new StringBuilder();

                Metiersql.Append("SELECT p.md5, p.size, lsp.index ");
                Metiersql.Append("FROM sequencephoto AS sp ");
                Metiersql.Append("LEFT JOIN listesequencephoto AS lsp ON(lsp.no_sequencephoto = sp.no_sequencephoto) ");
                Metiersql.Append("LEFT JOIN photo AS p ON(lsp.no_photo = p.no_photo) ");
                Metiersql.AppendFormat("WHERE sp.no_sequencephoto IN(SELECT no_sequencephoto FROM critmod WHERE no_critmod = '{0}') AND  sp.quarantaine = 0 AND p.quarantaine = 0 ", No_CritMod.Replace("'", "''"));
                Metiersql.Append("ORDER BY lsp.index");

                // This reads through ctx.Pool, while the critmod query in Run uses _SqlConnection.
                SQLDirectReader Sql = new SQLDirectReader(ctx.Pool, Metiersql.ToString());
                Sql.DatasTraitment += (Reader, SqlDataResult) =>
                    {
                        while (SqlDataResult.DataReader.Read())
                        {
                            Reader.CancelCheck();
                            String md5 = SqlDataResult.DataReader.GetString(0);
                            int size = SqlDataResult.DataReader.GetInt32(1);
                            int index = SqlDataResult.DataReader.GetInt32(2);

                            // More stored photos than files counts as a change. Fewer stored
                            // photos is checked once all rows are read.
                            if (cpt >= name_files.Count)
                            {
                                testmodification = true;
                                break;
                            }
                            else if (name_files[cpt].Md5 != md5 || name_files[cpt].PhotoBytes.Length != size)
                            {
                                testmodification = true;
                                break;
                            }
                            cpt++;
                        }
                    };
                Sql.Execute(ctx.ProgressTraitment);
                // cpt counts the stored photos that matched. With 3 files and 2 matching stored
                // photos, cpt is 2, which is less than 3, so the sequence counts as changed.
                if (cpt > 0 && cpt < name_files.Count)
                {
                    testmodification = true;
                }

                // cpt == 0 without a change covers a critmod without photos. A first photo that
                // differs counts as a change and is rewritten only when Modifier is set.
                if ((cpt == 0 && !testmodification) || (testmodification && _Configuration.Modifier))
                {
                    // A new sequence is built from every sorted file, takes the critmod's current
                    // sequence number, possibly empty, as the old one, and is linked to that
                    // critmod row before it is saved.
                    MetierSequencePhoto Photo = new MetierSequencePhoto(ctx.UserParams);
                    Photo.SetOldNoSequencePhoto(No_SequencePhoto);
                    foreach (filePhoto Ph in name_files)
                    {
                        Photo.AddPhoto(Ph.Md5, Ph.PhotoBytes);
                    }

                    try
                    {
                        Photo.SetLien("critmod", "no_critmod", No_CritMod);
                        Photo.Sauvegarde(ctx, true);
                    }
                    catch
                    {
                        // Passes the error to the outer catch, which logs the file names.
                        throw;
                    }
  
                }
            }
            catch (Exception ex)
            {
                // Logs each file name and then the exception chain; the exception goes no further.
                foreach (filePhoto file in name_files)
                {
                    _Ulog.Info(new FileInfo(file.FileName).Name);
                }
                _WriteException(ex);

            }
            finally
            {
                foreach (filePhoto file in name_files)
                {
                    // Drops the image bytes even after a failure. The bytes are rebuilt on every
                    // call, including calls for other critmods that share these files.
                    file.PhotoBytes = null;
                }
            }
        }

        /// <summary>
        /// Joins the items with ", " and puts "&lt;br&gt;" before items 1, 11, 21 and so on: with
        /// 12 items the message reads "Message&lt;br&gt;a, …, j, &lt;br&gt;k, l". A Typeligne value
        /// outside the four cases writes nothing.
        /// </summary>
        private void AddListe(List<string> Liste, string Message, RepGestionBase.Utilitaire.Typeligne Typeligne)
        {
            if (Liste.Count > 0)
            {
                StringBuilder MessageImportation = new StringBuilder();
                MessageImportation.Append(Message);
                int cpt = 0;
                foreach (string item in Liste)
                {
                    if (cpt != 0)
                    {
                        MessageImportation.Append(", ");
                    }
                    if (cpt % 10 == 0)
                    {
                        MessageImportation.Append("<br>");
                    }
                    cpt++;
                    MessageImportation.Append(item);
                }

                switch (Typeligne)
                {
                    case RepGestionBase.Utilitaire.Typeligne.Critique:

                        _Ulog.Critical(MessageImportation.ToString());
                        break;
                    case RepGestionBase.Utilitaire.Typeligne.Erreur:
                        _Ulog.Error(MessageImportation.ToString());
                        break;
                    case RepGestionBase.Utilitaire.Typeligne.Info:
                        _Ulog.Info(MessageImportation.ToString());
                        break;
                    case RepGestionBase.Utilitaire.Typeligne.Warning:
                        _Ulog.Warning(MessageImportation.ToString());
                        break;

                }
            }
        }

        /// <summary>
        /// Writes an info line; it depends on _Ulog, which Run sets.
        /// </summary>
        private void _Message(string Msg)
        {
            _Ulog.Info(Msg);
        }

        /// <summary>
        /// One row of the critmod query in Run.
        /// </summary>
        private class _Critmod
        {
            public string No_Critmod = "";
            public string No_SequencePhoto = "";
        }
        /// <summary>
        /// Wraps the instructions in an Operation at Synchro priority and processes it with the
        /// environment and connection that Run stored.
        /// </summary>
        private NoReturns _SendToReplicateur(ProgressTraitment Source, Instructions Instructions)
        {
            Operation _Operation = new Operation();
            _Operation.Instructions.Add(Instructions);
            _Operation.Priority = RepCommon.Constantes.RepPriorities.Synchro;
            return _Operation.TraitementOperation(Source, _RepEnvironment, _SqlConnection);
        }
        /// <summary>
        /// Same as the overload above, for a single instruction.
        /// </summary>
        private NoReturns _SendToReplicateur(ProgressTraitment Source, Instruction Instruction)
        {
            Operation _Operation = new Operation();
            _Operation.Instructions.Add(Instruction);
            _Operation.Priority = RepCommon.Constantes.RepPriorities.Synchro;
            return _Operation.TraitementOperation(Source, _RepEnvironment, _SqlConnection);
        }

        /// <summary>
        /// Logs the exception and then each inner exception as separate errors, with newlines
        /// turned into &lt;br/&gt;, and Source and StackTrace in italics; a null Source or
        /// StackTrace counts as empty.
        /// </summary>
        private void _WriteException(Exception e)
        {
            while (e != null)
            {
                _Ulog.Error(e.Message.Replace("\n", "<br/>") + "<br/><br/><i>" + (e.Source ?? "").Replace("\n", "<br/>") + (e.StackTrace ?? "").Replace("\n", "<br/>") + "</i>");
                e = e.InnerException;
            }
        }
    }
}
