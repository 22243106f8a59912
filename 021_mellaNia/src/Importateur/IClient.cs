/*
 * Reads a customer file line by line, turns each line into an in-memory customer record, and later
 * writes those records to the database as members with loyalty cards. Init must run first: it sets
 * up progress and loads the country and card-type lookup tables, then resets the pending-customer
 * dictionary. Import is called once per line; it reads each configured column through small typed
 * helpers (text, phone, date, day, month, year, number) that fall back to defaults when a column
 * is inactive or unparsable. The parsed customers are stored in _Clients, keyed by card code or by
 * a running counter. Fin then either stops the run when errors were counted or calls
 * Enregistrement, which matches each record to an existing member by code or mail, or creates one,
 * and saves it.
 */
using torbeZo;
using mellaNia.Common;
using mellaNia.Utilitaire;
using RepCommon;
using RepGestionBase;
using RepGestionBase.Replication;
using RepGestionSQL;
using RepMetier;
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Text;
using TemplateObjet;
using LoadResources;

namespace mellaNia.Importateur
{
    public class IClient : Extracteur
    {
        /// <summary>
        /// Country name to country number, filled by Init from the pays table; _Pays looks up the
        /// trimmed, lowercased column value here.
        /// </summary>
        Dictionary<string, string> _DicPays;
        /// <summary>
        /// Card-type label to card-type number, filled by Init from the typecarte table; _TypeCarte
        /// looks up the trimmed, lowercased column value here.
        /// </summary>
        Dictionary<string, string> _DicCarte;
        /// <summary>
        /// Culture used by _Jour, _Mois and _Annee when converting a column to an integer; Import
        /// sets it before those helpers run.
        /// </summary>
        IFormatProvider _Format;
        /// <summary>
        /// Customers waiting to be written, keyed by card code or by the _Cpt counter; Init creates
        /// it and Enregistrement walks its values.
        /// </summary>
        Dictionary<string, Client> _Clients;

        /// <summary>
        /// Store number used when the store column is inactive; the constructor replaces this
        /// initial value with its argument.
        /// </summary>
        private string _No_Magasin = "16384";
        /// <summary>
        /// Running counter that supplies keys for customers without a card code, so each such line
        /// gets its own entry.
        /// </summary>
        private int _Cpt;

        public IClient(IExtracteur IExtracteur, TemplateObjet.ParamsControl.IParamsValues UserParams, OptionImp OptionImp, string No_Param_Referencier, string No_Magasin)
            : base(IExtracteur, UserParams, OptionImp, No_Param_Referencier, "", false, "")
        {
            _No_Magasin = No_Magasin;
            _Cpt = 0;
        }

        public override TImp TypeImport { get { return TImp.Client; } }

        #region import
        /// <summary>
        /// Lecture d'une ligne du fichier client et ajout du client à la liste à enregistrer.
        /// </summary>
        /// <param name="Source"> Progressor </param>
        /// <param name="Cpt"> Numéro de la ligne </param>
        /// <param name="Ligne"> Ligne lue </param>
        protected override void Import(ProgressTraitment Source, int Cpt, string Ligne)
        {
            // The card code is read once from the raw line and assigned to the customer at the
            // end, where it also picks the dictionary key.
            var Gencod2 = Gencod(Ligne, false);

            // Field descriptions are fetched so every text value can be cut to the column size of
            // its database field by _ALaBonneTaille.
            var magasinDesc = _IExtracteur.InfoTables.ReturnObject("ref_magasin").Champs.ReturnObject("code_magasin");

            var membre = _IExtracteur.InfoTables.ReturnObject("membre");
            var adresses = _IExtracteur.InfoTables.ReturnObject("adresses");
            var code = _IExtracteur.InfoTables.ReturnObject("code");

            var Nom = membre.Champs.ReturnObject("nom");
            var Prenom = membre.Champs.ReturnObject("prenom");
            var Ident = membre.Champs.ReturnObject("ident");
            var Tel1 = membre.Champs.ReturnObject("tel1");
            var Tel2 = membre.Champs.ReturnObject("tel2");
            var Adresse1 = adresses.Champs.ReturnObject("adresse1");
            var Adresse2 = adresses.Champs.ReturnObject("adresse2");
            var Adresse3 = adresses.Champs.ReturnObject("adresse3");
            var CP = adresses.Champs.ReturnObject("code_postal");
            var MDP = membre.Champs.ReturnObject("motdepasse");
            var Ville = adresses.Champs.ReturnObject("ville");
            // Tel3 is the phone field of the adresses table, not the second phone field of membre.
            var Tel3 = adresses.Champs.ReturnObject("tel1");
            var Fax = adresses.Champs.ReturnObject("fax");
            var CodeCarte = code.Champs.ReturnObject("code");
            var mail = membre.Champs.ReturnObject("mail");
            var raisonsociale = membre.Champs.ReturnObject("raisonsociale");
            var tva_intra = membre.Champs.ReturnObject("tva_intra");
            var code_naf = membre.Champs.ReturnObject("code_naf");
            var siret = membre.Champs.ReturnObject("siret");

            _Format = new CultureInfo("en-GB", true);

            Client _Client = new Client();

            // Ident falls back on the user's IdentDefaut parameter when its column is inactive and
            // is lowercased, which lets _Sex compare it with lowercase titles.
            _Client.Ident = _Champ(ChampDImportation.Ident, Ident, _UserParams.GetString("IdentDefaut")).ToLower();
            _Client.Nom = _Champ(ChampDImportation.NomClient, Nom).ToLower();
            _Client.Prenom = _Champ(ChampDImportation.PrenomClient, Prenom).ToLower();
            // A line with neither a name nor a first name is skipped without adding a customer.
            if (_Client.Nom == "" && _Client.Prenom == "")
                return;
            InfoChamp option = _InfoImportation[ChampDImportation.MotDePasse];
            // The password is stored as a hexadecimal MD5 hash of its trimmed UTF-8 bytes.
            if (option.Actif)
                _Client.MotDePasse = IOLicence.Md5Hash.HexaHash(Encoding.UTF8.GetBytes(option.Champ.Trim()));
            _Client.Tel1 = _Tel(ChampDImportation.Tel1, Tel1);
            _Client.Tel2 = _Tel(ChampDImportation.Tel2, Tel2);
            _Client.Mail = _Champ(ChampDImportation.email, mail);
            _Client.raisonsociale = _Champ(ChampDImportation.raisonsociale, raisonsociale);
            _Client.tva_intra = _Champ(ChampDImportation.tva_intra, tva_intra);
            _Client.code_naf = _Champ(ChampDImportation.code_naf, code_naf);
            _Client.siret = _Champ(ChampDImportation.siret, siret);
            _Client.Tel3 = _Tel(ChampDImportation.Tel3, Tel3);
            _Client.Fax = _Tel(ChampDImportation.Fax, Fax);
            _Client.Adresse1 = _Champ(ChampDImportation.Adresse1, Adresse1);
            _Client.Adresse2 = _Champ(ChampDImportation.Adresse2, Adresse2);
            _Client.Adresse3 = _Champ(ChampDImportation.Adresse3, Adresse3);
            _Client.Code_Postal = _Champ(ChampDImportation.CodePostal, CP);
            _Client.Ville = _Champ(ChampDImportation.Ville, Ville);
            _Client.No_Pays = _Pays(ChampDImportation.Pays);
            // Sex needs the already lowercased Ident, because _Sex falls back on the title when
            // the sex column gives no answer.
            _Client.Sexe = _Sex(_Client.Ident, (Sexe)_UserParams.GetValue("SexeDefaut"));
            _Client.JJ1 = _Jour(ChampDImportation.Jour1);
            _Client.MM1 = _Mois(ChampDImportation.Mois1);
            _Client.AA1 = _Annee(ChampDImportation.Annee1);
            _Client.JJ2 = _Jour(ChampDImportation.Jour2);
            _Client.MM2 = _Mois(ChampDImportation.Mois2);
            _Client.AA2 = _Annee(ChampDImportation.Annee2);
            _Client.JJ3 = _Jour(ChampDImportation.Jour3);
            _Client.MM3 = _Mois(ChampDImportation.Mois3);
            _Client.AA3 = _Annee(ChampDImportation.Annee3);

            _Client.Crit1 = _Int(ChampDImportation.Critere1);
            _Client.Crit2 = _Int(ChampDImportation.Critere2);
            _Client.Crit3 = _Int(ChampDImportation.Critere3);
            _Client.Memo = _Text(ChampDImportation.Memo);

            // Receives the store code from _CalculNo and is then reused as the dictionary key for
            // this customer.
            string _Livre = "";
            option = _InfoImportation[ChampDImportation.Magasin];
            if (option.Actif)
            {
                // When the MagasinRensaren option is False, the truncated store code is resolved
                // through _CalculNo; otherwise NoMagasin is used.
                if (_InfoImportation[OptionImportion.MagasinRensaren].TBool == TBool.False)
                {
                    _Client.No_Magasin = _CalculNo(Source, _ALaBonneTaille(option.Champ, magasinDesc), _ErrMagasin, _RMagasin, ref _OpenMagasin, ref _Client.Magasin, "ref_magasin", "code_magasin",
                    LoadResources.LoadPack.Translate("Le code magasin ({0}) n'est pas défini"), ref _Livre, null);

                    // An unresolved store skips the line, but first any instructions already
                    // queued are sent to the replicator and the queue is cleared.
                    if (_Client.No_Magasin == "")
                    {
                        _IExtracteur.SendToReplicateur(Source, _Instructions);
                        _Instructions.Clear();
                        return;
                    }
                }
                else
                {
                    _Client.No_Magasin = NoMagasin(Source, _ALaBonneTaille(option.Champ, magasinDesc));
                    if (_Client.No_Magasin == "")
                        return;
                }
            }
            else
            {
                // With no store column, every customer gets the store number given to the
                // constructor.
                _Client.No_Magasin = _No_Magasin;
            }


            // Creation and emission dates fall back on the current date and time when missing or
            // unparsable; the validity date falls back on null.
            _Client.Date_Create = _Date(ChampDImportation.DateCreation_Client);
            _Client.No_TypeCarte = _TypeCarte(ChampDImportation.TypeCarte);
            _Client.Date_Emit = _Date(ChampDImportation.DateCreation_Carte);

            _Client.N_Article = _Int(ChampDImportation.NArticle);
            _Client.N_Passage = _Int(ChampDImportation.NPassage);
            _Client.N_Point = _Int(ChampDImportation.NPoint);
            _Client.Vente = _Decimal(ChampDImportation.Vente);
            _Client.CompteDeb = _Decimal(ChampDImportation.CompteDeb);
            _Client.Montant_Cadeaux = _Decimal(ChampDImportation.MontantCadeaux);
            _Client.Total_Article = _Int(ChampDImportation.TArticle);
            _Client.Total_Passage = _Int(ChampDImportation.TPassage);
            _Client.Total_Vente = _Decimal(ChampDImportation.TVente);
            _Client.Date_Validite = _DateNull(ChampDImportation.DateValidite_Carte);
            _Client.P_Rem = _Decimal(ChampDImportation.PRem);

            _Client.Code = Gencod2;

            // Key choice example: a line with code "123" is stored under "123"; two lines without
            // a code get "0" and then "1", since the counter increments after use.
            if (_Client.Code != "")
                _Livre = _Client.Code;
            else
                _Livre = _Cpt++.ToString();
            // When two lines share a key, the first one stays and later ones are dropped.
            if (!_Clients.ContainsKey(_Livre))
                _Clients.Add(_Livre, _Client);
        }

        /// <summary>
        /// Retourne le numéro du type de carte, si renseigné, sinon par défaut.
        /// </summary>
        /// <param name="Position"> ChampDImportation </param>
        /// <returns> No_TypeCarte </returns>
        private string _TypeCarte(ChampDImportation Position)
        {
            // Inactive columns and labels that are not in _DicCarte both give
            // OptionClient.CarteDefaut.
            InfoChamp option = _InfoImportation[Position];
            if (!option.Actif)
                return OptionClient.CarteDefaut;
            string Val = option.Champ.Trim().ToLower();
            if (_DicCarte.ContainsKey(Val))
                return _DicCarte[Val];
            return OptionClient.CarteDefaut;
        }

        /// <summary>
        /// Retourne le nombre nombre décimal en fonction d’une position ciblée si elle existe sinon 0 .
        /// </summary>
        /// <param name="Position"> ChampDImportation </param>
        /// <returns> valeur décimal ou 0 </returns>
        private decimal _Decimal(ChampDImportation Position)
        {
            // Any exception raised while reading the numeric value is swallowed, so a malformed
            // amount becomes 0.
            InfoChamp option = _InfoImportation[Position];
            if (!option.Actif)
                return 0;
            try
            {
                return option.ChampNumeric;
            }
            catch
            {
                return 0;
            }
        }

        /// <summary>
        /// Retourne la date formattée en fonction d’une position ciblée si elle existe sinon la date d'aujourd'hui.
        /// </summary>
        /// <param name="Position"> ChampDImportation </param>
        /// <returns> Date ou Aujourdhui</returns>
        private DateTime _Date(ChampDImportation Position)
        {
            // A parsed date keeps only its date part, while the fallback DateTime.Now keeps the
            // current time of day.
            InfoChamp option = _InfoImportation[Position];
            if (!option.Actif)
                return DateTime.Now;
            try
            {
                DateTime Date = DeFormatDate(option.Champ, OptionImportion.TypeDate);
                return Date.Date;
            }
            catch
            {
                return DateTime.Now;
            }
        }

        /// <summary>
        /// Retourne la date formattée en fonction d’une position ciblée si elle existe sinon null .
        /// </summary>
        /// <param name="Position"> ChampDImportation </param>
        /// <returns> Date ou null </returns>
        private DateTime? _DateNull(ChampDImportation Position)
        {
            // Same parsing as _Date, but a missing or unparsable value gives null, which lets the
            // card keep no validity date.
            InfoChamp option = _InfoImportation[Position];
            if (!option.Actif)
                return null;
            try
            {
                DateTime Date = DeFormatDate(option.Champ, OptionImportion.TypeDate);
                return Date.Date;
            }
            catch
            {
                return null;
            }
        }

        /// <summary>
        /// Redimentionnement de la donnée à importer en fonction de la taille du champ en base de donnée.
        /// </summary>
        /// <param name="Donnne"> Donnée </param>
        /// <param name="DChamp"> DescriptionChamp </param>
        /// <returns> Donnée avec la limite du champs</returns>
        private string _ALaBonneTaille(string Donnne, DescriptionChamp DChamp)
        {
            // Truncates the value to the field size. Example: "ABCDEFG" with a size of 5 gives
            // "ABCDE"; a shorter value is returned unchanged.
            return Donnne.Substring(0, Math.Min(Convert.ToInt32(DChamp.Taille), Donnne.Length));
        }

        /// <summary>
        /// Retourne la donnée délimitée si elle existe sinon la valeur par défaut .
        /// </summary>
        /// <param name="Position"> ChampDImportation </param>
        /// <param name="DChamp"> DescriptionChamp </param>
        /// <returns> Donnée ou défaut </returns>
        private string _Champ(ChampDImportation Position, DescriptionChamp DChamp, string defaut = "")
        {
            // Only the default is lowercased here; an active value is trimmed and truncated but
            // keeps its case, and callers such as Ident lowercase it themselves.
            InfoChamp option = _InfoImportation[Position];
            if (!option.Actif)
                return defaut.ToLower();
            return _ALaBonneTaille(option.Champ.Trim(), DChamp);
        }
        /// <summary>
        /// filtre d’un numéro de téléphone .
        /// </summary>
        /// <param name="Tel"> Numéro </param>
        /// <returns> Chiffres et signe + du numéro </returns>
        public string FiltreTel(string Tel)
        {
            // Keeps only digits and plus signs. Example: "+33 (0)1 23-45" becomes "+33012345".
            string ResultTel = "";

            foreach (char Caractere in Tel)
                if ((Caractere >= '0' && Caractere <= '9') || Caractere == '+')
                    ResultTel += Caractere;
            return ResultTel;
        }
        /// <summary>
        /// Retourne le pays défini par la zone sinon celui par défaut.
        /// </summary>
        /// <param name="Position"> ChampDImportation </param>
        /// <returns> No_Pays </returns>
        private string _Pays(ChampDImportation Position)
        {
            // Inactive columns and unknown country names both fall back on the current user's
            // PaysDefaut.
            InfoChamp option = _InfoImportation[Position];
            if (!option.Actif)
                return Parametre.CurrentUser.Params.LocalComportement.PaysDefaut;
            string Val = option.Champ.Trim().ToLower();
            if (_DicPays.ContainsKey(Val))
                return _DicPays[Val];
            return Parametre.CurrentUser.Params.LocalComportement.PaysDefaut;
        }

        /// <summary>
        /// Retourne la donnée dite textuelle si elle existe sinon une chaine de caractère vide .
        /// </summary>
        /// <param name="Position"> ChampDImportation </param>
        /// <returns> chaine de caractère ou vide </returns>
        private string _Text(ChampDImportation Position)
        {
            // Unlike _Champ, the memo text is trimmed but not truncated to a field size.
            InfoChamp option = _InfoImportation[Position];
            if (!option.Actif)
                return "";
            return option.Champ.Trim();
        }

        /// <summary>
        /// Retourne le nombre entier en fonction d’une position ciblée si elle existe sinon 0 .
        /// </summary>
        /// <param name="Position"> ChampDImportation </param>
        /// <returns> entier ou 0 </returns>
        private int _Int(ChampDImportation Position)
        {
            // Any exception raised while reading the integer value is swallowed, so a malformed
            // count becomes 0.
            InfoChamp option = _InfoImportation[Position];
            if (!option.Actif)
                return 0;
            try
            {
                return option.ChampInt;
            }
            catch
            {
                return 0;
            }
        }

        /// <summary>
        /// Retourne le numéro filtré si il existe sinon une chaine de caractère vide .
        /// </summary>
        /// <param name="Position"> ChampDImportation </param>
        /// <param name="DChamp"> DescriptionChamp </param>
        /// <returns> Donnée ou vide </returns>
        private string _Tel(ChampDImportation Position, DescriptionChamp DChamp)
        {
            // Filtering happens before truncation, so the size limit applies to the digits and
            // plus signs that remain.
            InfoChamp option = _InfoImportation[Position];
            if (!option.Actif)
                return "";
            return _ALaBonneTaille(FiltreTel(option.Champ.Trim()), DChamp);
        }

        /// <summary>
        /// Retourne le sexe si il existe sinon celui par défaut.
        /// </summary>
        /// <param name="Ident"> Identité du client </param>
        /// <param name="defaut"> Sexe par défaut </param>
        /// <returns> Sexe </returns>
        private Sexe _Sex(string Ident, Sexe defaut = Sexe.Aucun)
        {
            // The sex column is tried first against a fixed list of French words and initials; an
            // inactive column or an unrecognized value clears Champ so the title fallback below
            // runs.
            InfoChamp option = _InfoImportation[ChampDImportation.Sexe];
            if (option.Actif)
                switch (option.Champ.Trim().ToLower())
                {
                    case "femme":
                    case "femmes":
                    case "filles":
                    case "fille":
                    case "f":
                        return Sexe.Femme;
                    case "garçon":
                    case "garcon":
                    case "garçons":
                    case "garcons":
                    case "homme":
                    case "hommes":
                    case "g":
                    case "h":
                        return Sexe.Homme;
                    default:
                        option.Champ = "";
                        break;
                }
            else
                option.Champ = "";
            // Fallback on the lowercased title: "mme" and "mell" give Femme, "mr" and "m." give
            // Homme, and anything else gives the caller's default.
            if (option.Champ == "")
                switch (Ident)
                {
                    case "mme":
                    case "mell":
                        return Sexe.Femme;
                    case "mr":
                    case "m.":
                        return Sexe.Homme;
                    default:
                        return defaut;
                }
            return defaut;
        }

        /// <summary>
        /// Retourne le jour si il existe sinon 0
        /// </summary>
        /// <param name="Position"> ChampDImportation </param>
        /// <returns> Jour </returns>
        private int _Jour(ChampDImportation Position)
        {
            // An integer from 1 to 31 is returned as is; an integer outside that range gives 0. A
            // value that is not an integer is read as a date through FormatDate.GetDate and its
            // day is used; if that fails too, the result is 0.
            InfoChamp option = _InfoImportation[Position];
            if (!option.Actif)
                return 0;
            // Commas become dots before parsing, so "12,5" fails the integer conversion and goes
            // to the date fallback.
            string Donnee = option.Champ.Trim().Replace(',', '.');
            try
            {
                Int32 Ret = Convert.ToInt32(Donnee, _Format);
                if (Ret >= 1 && Ret <= 31)
                    return Ret;
            }
            catch
            {
                try
                {
                    return TemplateObjet.API.FormatDate.GetDate(Donnee).Day;
                }
                catch
                {
                    return 0;
                }
            }
            return 0;
        }

        /// <summary>
        /// Retourne le mois si il existe sinon 0
        /// </summary>
        /// <param name="Position"> ChampDImportation </param>
        /// <returns> Mois </returns>
        private int _Mois(ChampDImportation Position)
        {
            // Same scheme as _Jour with the range 1 to 12. Example: "7" gives 7, "13" gives 0, and
            // a value that is not an integer is read as a date and its month is used.
            InfoChamp option = _InfoImportation[Position];
            if (!option.Actif)
                return 0;
            string Donnee = option.Champ.Trim().Replace(',', '.');
            try
            {
                Int32 Ret = Convert.ToInt32(Donnee, _Format);
                if (Ret >= 1 && Ret <= 12)
                    return Ret;
            }
            catch
            {
                try
                {
                    return TemplateObjet.API.FormatDate.GetDate(Donnee).Month;
                }
                catch
                {
                    return 0;
                }
            }
            return 0;
        }

        /// <summary>
        /// Retourne l’année si elle existe sinon 0
        /// </summary>
        /// <param name="Position"> ChampDImportation </param>
        /// <returns> Année </returns>
        private int _Annee(ChampDImportation Position)
        {
            // Year rules: 0 stays 0, a value of 1900 or more is kept, a value below 100 gets 1900
            // added (85 gives 1985), and 100 to 1899 gives 0. A value that is not an integer is
            // read as a date and its year is used.
            InfoChamp option = _InfoImportation[Position];
            if (!option.Actif)
                return 0;
            string Donnee = option.Champ.Trim().Replace(',', '.');
            try
            {
                Int32 Ret = Convert.ToInt32(Donnee, _Format);
                if (Ret == 0)
                    return 0;
                if (Ret >= 1900)
                    return Ret;
                if (Ret < 100)
                    return Ret + 1900;
            }
            catch
            {
                try
                {
                    return TemplateObjet.API.FormatDate.GetDate(Donnee).Year;
                }
                catch
                {
                    return 0;
                }
            }
            return 0;
        }

        /// <summary>
        /// Initialisation de la progression et des tables de correspondance pays et types de carte .
        /// </summary>
        /// <param name="Source"> Progressor </param>
        protected override void Init(ProgressTraitment Source)
        {
            // A single progress step is set for the file-reading phase; Enregistrement later
            // replaces it with its own step.
            Source.Stats.ClearSteps();
            Source.Stats.AddStep(
                    new ProgressStep(
                        LoadResources.LoadPack.Translate("Importation des clients"),
                        LoadResources.LoadPack.Translate("Traitement du fichier"),
                        false)
                    );
            Source.Stats.Invalidate();

            IExtracteur.Message(LoadResources.LoadPack.Translate("Traitement des clients"));

            _DicPays = new Dictionary<string, string>();
            ContexteMetier ContextMetier = _IExtracteur.CreateContexteMetier(Source);

            // When several rows share a country name, the first one read is kept.
            ContextMetier.SQLReader("SELECT DISTINCT pays, no_pays FROM pays", (SQLReaderResult data) =>
            {
                if (!_DicPays.ContainsKey(data.DataReader.GetString(0)))
                    _DicPays.Add(data.DataReader.GetString(0), data.DataReader.GetString(1));
            }
            );

            _DicCarte = new Dictionary<string, string>();

            // When several rows share a card label, the first one read is kept.
            ContextMetier.SQLReader("SELECT DISTINCT libelle, no_typecarte  FROM typecarte", (SQLReaderResult data) =>
            {
                if (!_DicCarte.ContainsKey(data.DataReader.GetString(0)))
                    _DicCarte.Add(data.DataReader.GetString(0), data.DataReader.GetString(1));
            }
            );

            // Recreated here, so each run starts with no pending customers.
            _Clients = new Dictionary<string, Client>();
        }

        /// <summary>
        /// Fin définie la lecture du fichier .
        /// </summary>
        /// <param name="Source"> Progressor </param>
        protected override void Fin(ProgressTraitment Source)
        {
            // If any line raised an error, nothing is written and _ToBeContinue is set to false.
            if (CptError != 0)
            {
                _ToBeContinue = false;
                return;
            }

            // Records are written here only when the extractor runs in graphical mode.
            if (_IExtracteur.Graphique)
            {
                Enregistrement(Source);
            }
        }

        /// <summary>
        /// Plain holder for one parsed line, filled by Import and read by Enregistrement; it is
        /// serialized to JSON only to log a record whose save failed.
        /// </summary>
        private class Client : SerializableJSON<Client>
        {
            public string Ident = "";
            public string Nom = "";
            public string Prenom = "";
            public int JJ1 = 0;
            public int MM1 = 0;
            public int AA1 = 0;
            public int JJ2 = 0;
            public int MM2 = 0;
            public int AA2 = 0;
            public int JJ3 = 0;
            public int MM3 = 0;
            public int AA3 = 0;
            public int Crit1 = 0;
            public int Crit2 = 0;
            public int Crit3 = 0;
            public string MotDePasse = "";
            public string Tel1 = "";
            public string Tel2 = "";
            public string Tel3 = "";
            public string Fax = "";
            public string Adresse1 = "";
            public string Adresse2 = "";
            public string Adresse3 = "";
            public string Code_Postal = "";
            public string Ville = "";
            /// <summary>
            /// The three "16384" defaults are always overwritten by Import before the record is
            /// stored.
            /// </summary>
            public string No_Pays = "16384";
            public string Memo = "";
            public string No_Magasin = "16384";
            public string Mail = "";
            public string No_TypeCarte = "16384";
            public DateTime Date_Create;
            public Sexe Sexe;
            public DateTime Date_Emit;
            public int N_Article = 0;
            public int N_Passage = 0;
            public int N_Point = 0;
            public decimal Vente = 0;
            public decimal Montant_Cadeaux = 0;
            public int Total_Article = 0;
            public int Total_Passage = 0;
            public decimal Total_Vente = 0;
            public DateTime? Date_Validite = null;
            public decimal P_Rem = 0;
            public string Magasin = "";
            public string Code = "";
            public decimal CompteDeb = 0;
            public string raisonsociale = "";
            public string tva_intra = "";
            public string code_naf = "";
            public string siret = "";

            public Client()
            { }
        }

        /// <summary>
        /// Ecriture dans la base .
        /// </summary>
        /// <param name="Source"> Progressor </param>
        public override void Enregistrement(ProgressTraitment Source)
        {
            // The matching and saving below use this context created without the progress source.
            ContexteMetier ContextMetier = IExtracteur.CreateContexteMetier();

            Source.Stats.ClearSteps();
            Source.Stats.AddStep(
                    new ProgressStep(LoadResources.LoadPack.Translate("Importation des clients"),
                                    LoadResources.LoadPack.Translate("Ecriture dans la base"), true
                                    ));

            // The progress step counts one unit per pending customer, and each loop pass adds one.
            Source.Stats.ChangeToStep(0, _Clients.Count);
            Source.Stats.Invalidate();

            ContexteMetier ContextMetierGraph = IExtracteur.CreateContexteMetier(Source);

            foreach (Client _Client in _Clients.Values)
            {
                Source.Stats.CurrentNbMade++;

                MetierClient Membre = null;
                // Matching order: first by card code, then by mail, then a new client is created;
                // a lookup that finds no member number counts as not found.
                if (_Client.Code != "" && Membre == null)
                {
                    Membre = MetierClient.LoadCode(ContextMetier, _Client.Code, null);
                    if (Membre.GetMembreNoMembre() == null)
                        Membre = null;
                }

                if (_Client.Mail != "" && Membre == null)
                {
                    Membre = MetierClient.LoadMail(ContextMetier, _Client.Mail, null);
                    if (Membre.GetMembreNoMembre() == null)
                        Membre = null;
                }


                if (Membre == null)
                    Membre = MetierClient.CreateClient(ContextMetier);

                Membre.SetMembreNom(_Client.Nom);
                Membre.SetMembrePrenom(_Client.Prenom);
                Membre.SetMembreIdent(_Client.Ident);
                Membre.SetMembreSexe(_Client.Sexe);
                Membre.SetMembreMemo(_Client.Memo);
                // Each integer is narrowed with Convert.ToInt16, which throws for values outside
                // the Int16 range.
                Membre.SetMembreJJ1(Convert.ToInt16(_Client.JJ1));
                Membre.SetMembreMM1(Convert.ToInt16(_Client.MM1));
                Membre.SetMembreAA1(Convert.ToInt16(_Client.AA1));
                Membre.SetMembreJJ2(Convert.ToInt16(_Client.JJ2));
                Membre.SetMembreMM2(Convert.ToInt16(_Client.MM2));
                Membre.SetMembreAA2(Convert.ToInt16(_Client.AA2));
                Membre.SetMembreJJ3(Convert.ToInt16(_Client.JJ3));
                Membre.SetMembreMM3(Convert.ToInt16(_Client.MM3));
                Membre.SetMembreAA3(Convert.ToInt16(_Client.AA3));
                Membre.SetMembreCrit1(Convert.ToInt16(_Client.Crit1));
                Membre.SetMembreCrit2(Convert.ToInt16(_Client.Crit2));
                Membre.SetMembreCrit3(Convert.ToInt16(_Client.Crit3));
                Membre.SetMembreTel1(_Client.Tel1);
                Membre.SetMembreTel2(_Client.Tel2);
                Membre.SetAdressesTel1(_Client.Tel3);
                Membre.SetAdressesFax(_Client.Fax);
                // When NoModifEmail is True, mail is only set on members not yet saved, so
                // existing members keep their address; otherwise any non-empty mail overwrites it.
                if (_InfoImportation[OptionImportion.NoModifEmail].Donnee as TBool? == TBool.True)
                {
                    if (Membre.GetMembreNoMembre() == null && _Client.Mail != "")
                        Membre.SetMembreMail(_Client.Mail);
                }
                else
                {
                    if (_Client.Mail != "")
                        Membre.SetMembreMail(_Client.Mail);
                }

                Membre.SetMembreRaisonSocial(_Client.raisonsociale);
                Membre.SetMembreTVAIntra(_Client.tva_intra);
                Membre.SetMembreNAF(_Client.code_naf);
                Membre.SetMembreSIRET(_Client.siret);
                Membre.SetAdressesAdresse1(_Client.Adresse1);
                Membre.SetAdressesAdresse2(_Client.Adresse2);
                Membre.SetAdressesAdresse3(_Client.Adresse3);
                Membre.SetAdressesCodePostal(_Client.Code_Postal);
                Membre.SetAdressesVille(_Client.Ville);
                Membre.SetCompteDepart(_Client.CompteDeb);
                Membre.SetAdressesNoPays(Convert.ToInt64(_Client.No_Pays));

                Membre.SetFamilleClientDateCreate(_Client.Date_Create);

                // A null member number marks a member not yet saved; only these get a store, a
                // password and a new card filled with every counter from the file.
                if (Membre.GetMembreNoMembre() == null)
                {
                    Membre.SetFamilleClientNoMagasin(Convert.ToInt64(_Client.No_Magasin));
                    if (_Client.MotDePasse != "")
                        Membre.SetMembreMotDePasse(IOLicence.Md5Hash.HexaHash(Encoding.UTF8.GetBytes(_Client.MotDePasse)));
                    MetierCarteClient _Carte = new MetierCarteClient();
                    _Carte.SetCarteClientNoTypeCarte(ContextMetier, Convert.ToInt64(_Client.No_TypeCarte));
                    DateTime Dat = _Client.Date_Emit;
                    _Carte.SetCarteClientDateEmit(_Client.Date_Emit);
                    _Carte.SetCarteClientDateValidite(_Client.Date_Validite);
                    if (_Client.Code != "")
                        _Carte.SetCode(_Client.Code);
                    _Carte.SetCarteClientNPoint(_Client.N_Point);
                    _Carte.SetCarteClientNArticle(_Client.N_Article);
                    _Carte.SetCarteClientVente(_Client.Vente);
                    _Carte.SetCarteClientMontantCadeaux(_Client.Montant_Cadeaux);
                    _Carte.SetCarteClientNPassage(_Client.N_Passage);
                    _Carte.SetCarteClientTotalArticle(_Client.Total_Article);
                    _Carte.SetCarteClientTotalPassage(_Client.Total_Passage);
                    _Carte.SetCarteClientTotalVente(_Client.Total_Vente);
                    _Carte.SetCarteClientPRemise(_Client.P_Rem);
                    Membre.ADDCarte(_Carte);
                }
                else
                {
                    // An existing member reuses its card of the same type, or gets a new empty
                    // card when it has none of that type.
                    MetierCarteClient Carte = RechercheCarte(Membre, Convert.ToInt64(_Client.No_TypeCarte));
                    if (Carte == null)
                    {
                        Carte = new MetierCarteClient();
                        Membre.ADDCarte(Carte);
                    }
                    // The validity date is cleared on every update of an existing member.
                    Carte.SetCarteClientDateValidite(null);
                    // A card with no number is unsaved, so it gets the member's creation date as
                    // emission date plus the card type; a saved card only has its code replaced.
                    if (Carte.GetCarteClientNoCarte() == null)
                    {
                        Carte.SetCarteClientDateEmit(Membre.GetFamilleClientDateCreate());
                        Carte.SetCarteClientNoTypeCarte(ContextMetier, Convert.ToInt64(_Client.No_TypeCarte));
                        if (_Client.Code != "")
                            Carte.SetCode(_Client.Code);
                    }
                    else
                        if (_Client.Code != "")
                        Carte.SetCode(_Client.Code);
                    // For an existing card only the point count is updated; the other counters
                    // stay as they are.
                    Carte.SetCarteClientNPoint(_Client.N_Point);
                }

                // A failed save is logged as a warning with the record's JSON and the loop goes on
                // to the next customer.
                try
                {
                    Membre.Sauvegarde(ContextMetier, false);
                }
                catch (Exception e)
                {
                    ContextMetier.Logs.Warning(e, "Erreur sur : {0}", _Client.ToJSON());
                }
            }
            // After all customers are processed, the control file is sent to the replicator.
            _IExtracteur.SendToReplicateur(Source, AddControlFile());

        }

        /// <summary>
        /// Returns the member's first card whose type number matches, or null when none does.
        /// </summary>
        private MetierCarteClient RechercheCarte(MetierClient tMembre, long no_type_carte)
        {
            foreach (MetierCarteClient Carte in tMembre.GetCartes())
                if (Carte.GetCarteClientNoTypeCarte() == no_type_carte)
                    return Carte;
            return null;
        }

        #endregion import
    }
}
