/*
 * Imports a reception file line by line into in-memory reception lines, then writes them as
 * reception movement headers, lines and size details inside a database transaction. Init resets
 * the progress display, creates the _DicLignes dictionary and reads the supplier number, so Import
 * must come after it because it adds to that dictionary. Each Import call resolves the store, the
 * tag, and the model and size through an SQL query whose rows readGencode_DatasTraitment captures.
 * It then reads the collection, the delivery date, the prices and the quantity, merging lines that
 * share store, collection, model, date and tag. Fin skips saving when errors were counted and
 * otherwise calls Enregistrement only in graphical mode. Enregistrement sorts the accumulated
 * lines, creates one header per store, collection, date and tag, and commits, optionally after
 * each header when AutoTransaction is set.
 */
using System;
using System.Data;
using System.Data.SqlClient;
using System.Collections.Generic;
using norteRo.Metier.Client;
using norteRo.Metier.Mouvement;
using norteRo.Metier.Article;
using norteRo.Metier;
using norteRo.Metier.BaseSetup;
using System.IO;
using mellaNia.Common;
using RepGestionSQL;
using RepGestionBase;
using mellaNia.Utilitaire;
using RepGestionBase.Replication;
using RepCommon;
using RepCommon.Cloture;
using RepCommon.Constantes;
using RepCommon.Modeles;
using TemplateObjet;
using GestionBase;
using LoadResources;
using ralrifen_iCatalog.Catalog;
using torbeZo;

namespace mellaNia.Importateur
{
    /// <summary>
    /// Importation des réceptions.
    /// </summary>
    public class IReception : mellaNia.Utilitaire.Extracteur
    {
        /// <summary>
        /// Accumulated reception lines keyed by store, collection, model number, delivery date and
        /// tag (see the key built in Import); created in Init and read back by Enregistrement.
        /// </summary>
        private Dictionary<string, LigneRec> _DicLignes;

        /// <summary>
        /// Fees passed to every header created in Enregistrement through SetAllFrais.
        /// </summary>
        private decimal _Frais;

        /// <summary>
        /// Builds the WHERE clause of the model search query in Import when the RechercheModele
        /// option is on; constructed with this importer and the brand number.
        /// </summary>
        private RModele _RModele;
        /// <summary>
        /// Supplier number read in Init from param_referencier; converted to a long for each
        /// header, and cleared again on AE and SF headers.
        /// </summary>
        private string _No_Fournisseur = "";
        /// <summary>
        /// Store number used for every line when the store column of the file is not active.
        /// </summary>
        private string _No_Magasin = "";
        /// <summary>
        /// Delivery date used when the file has no active delivery date column.
        /// </summary>
        private DateTime _DateBon = DateTime.MinValue;
        /// <summary>
        /// Purchase price coefficient: when the real purchase price column is inactive, the real
        /// price is derived as PCF times this value, e.g. PCF 10 with coefficient 1.2 gives 12.
        /// </summary>
        private decimal _Coef_Pa = 1;
        private string _No_Marque = "";
        #region Contructeur
        /// <summary>
        /// Passes the shared import settings to the Extracteur base and keeps the reception
        /// defaults (store, delivery date, coefficient, fees, brand) for when the file does not
        /// supply them.
        /// </summary>
        public IReception(IExtracteur IExtracteur, TemplateObjet.ParamsControl.IParamsValues UserParams, OptionImp OptionImp
            , string No_Param_Referencier
            , string No_Collection
            , string No_Marque
            , string No_Magasin
            , DateTime DateBon
            , decimal Coef_Pa
            , decimal Frais
            , bool ForcerMonnaies
            , string No_Monnaies)
            : base(IExtracteur, UserParams, OptionImp, No_Param_Referencier, No_Collection, ForcerMonnaies, No_Monnaies)
        {
            _No_Magasin = No_Magasin;
            _DateBon = DateBon;
            _Coef_Pa = Coef_Pa;
            _Frais = Frais;
            _No_Marque = No_Marque;
            _RModele = new RModele(this, No_Marque);
        }
        #endregion
        /// <summary>
        /// Renvoie le type d'importation.
        /// </summary>
        public override TImp TypeImport
        {
            get
            {
                return TImp.Reception;
            }
        }
        /// <summary>
        /// Importation d'une ligne du fichier de réception.
        /// </summary>
        protected override void Import(ProgressTraitment Source, int Cpt, string Ligne)
        {
            // Processes one file line. The business context here only serves to read the store
            // currency when prices are converted, and the rounding rule read from the options is
            // applied to converted sales prices. Requires Init to have created _DicLignes.
            ContexteMetier contextemetier = IExtracteur.CreateContexteMetier(Source);
            TemplateObjet.ParamsControl.TypeParametre.Arrondi Arrondi = (TemplateObjet.ParamsControl.TypeParametre.Arrondi)_InfoImportation[OptionImportion.TypeArrondi].Donnee;
            LigneRec Ligne_Rec = new LigneRec();
            string err = "";
            string codePrice = null;
            // Barcode extracted from the line; RModele.RetourWhere receives it by reference and
            // can rewrite it, and it is the key of the size dictionary below.
            string Gencod = this.Gencod(Ligne, true);
            InfoTable MagInfoTable = this._IExtracteur.InfoTables.ReturnObject("ref_magasin");
            InfoTable CollInfoTable = this._IExtracteur.InfoTables.ReturnObject("ref_collection");
            DescriptionChamp LC_Mag = MagInfoTable.Champs.ReturnObject("code_magasin");
            DescriptionChamp LC_Col = CollInfoTable.Champs.ReturnObject("code_collection");
            InfoChamp Magasin = _InfoImportation[ChampDImportation.Magasin];
            SQLDirectReader Reader;
            InfoChamp Collection;
            InfoChamp DateLiv;

            // Resolves the store number from the file column when it is active, otherwise from the
            // default given to the constructor.
            if (Magasin.Actif)
            {
                // With MagasinRensaren off, _CalculNo resolves the code and also fills
                // Ligne_Rec.Magasin with the raw code, which Enregistrement uses to retry the
                // lookup; an empty result ends the line.
                if (_InfoImportation[OptionImportion.MagasinRensaren].TBool == TBool.False)
                {
                    Ligne_Rec.No_Magasin = _CalculNo(Source, this.ALaBonneTaille(Magasin.Champ, LC_Mag), _ErrMagasin, _RMagasin, ref _OpenMagasin, ref Ligne_Rec.Magasin, "ref_magasin", "code_magasin", LoadPack.Translate("Le code magasin ({0}) n'est pas défini"), ref err);
                    if (Ligne_Rec.No_Magasin == "")
                    {
                        // Before the line is abandoned, pending _Instructions are handed to the
                        // replicator and cleared, so they are not carried into the next line.
                        _IExtracteur.SendToReplicateur(Source, _Instructions);
                        _Instructions.Clear();
                        return;
                    }
                }
                else
                {
                    // In this branch Ligne_Rec.Magasin stays empty, and an unknown store drops the
                    // line without touching _Instructions.
                    Ligne_Rec.No_Magasin = NoMagasin(Source, this.ALaBonneTaille(Magasin.Champ, LC_Mag));
                    if (Ligne_Rec.No_Magasin == "") return;
                }
            }
            else Ligne_Rec.No_Magasin = _No_Magasin;

            #region TagMvt
            InfoChamp EnteteMvt = _InfoImportation[ChampDImportation.EnteteMvt];
            if (EnteteMvt.Actif)
            {
                // The tag is lower-cased and cut to the size of the entmvt.tag column; with TagCle
                // it is replaced by the value CalculEan returns for it.
                DescriptionChamp LC_LibrEntMvt = this._IExtracteur.InfoTables.ReturnObject("entmvt").Champs.ReturnObject("tag");
                Ligne_Rec.TagMvt = this.ALaBonneTaille(EnteteMvt.Champ.ToLower(), LC_LibrEntMvt);
                if (_InfoImportation[OptionImportion.TagCle].TBool == TBool.True) Ligne_Rec.TagMvt = TemplateObjet.API.Ean13.CalculEan(Ligne_Rec.TagMvt);
            }
            #endregion


            #region _RModele.SQLWhereModele
            // Builds the query whose result row readGencode_DatasTraitment keeps. Both variants
            // return the same eight columns in the same order (model, size, article, tax group,
            // purchase price, sales price, pm flag, sales price excluding tax), and the index
            // casts below rely on that order.
            string SQLWhereModele = "";
            // Model search: articles of the store that match the WHERE clause produced by RModele.
            if (_InfoImportation[OptionImportion.RechercheModele].TBool == TBool.True)
            {
                #region Sql
                SQLWhereModele = string.Format(
                    "SELECT a.no_critmod"
                    + ", a.no_libtaille"
                    + ", a.no_article"
                    + ", m.no_groupe_taxe"
                    + ", a.pa_hc"
                    + ", a.pva"
                    + ", cm.pm"
                    + ", a.pvaht"
                    + " FROM article AS a"
                    + " LEFT JOIN critmod AS cm ON(cm.no_critmod = a.no_critmod)"
                    + " LEFT JOIN modele AS m ON(m.no_modele = cm.no_modele)"
                    + " LEFT JOIN libtaille AS lt ON(lt.no_libtaille = a.no_libtaille)"
                    + " LEFT JOIN niveau1 AS n1 ON(cm.no_niveau1 = n1.no_niveau1)"
                    + " LEFT JOIN niveau2 AS n2 ON(cm.no_niveau2 = n2.no_niveau2)"
                    + " LEFT JOIN niveau3 AS n3 ON(cm.no_niveau3 = n3.no_niveau3)"
                    + " LEFT JOIN niveau4 AS n4 ON(cm.no_niveau4 = n4.no_niveau4)"
                    + " WHERE a.no_magasin = '{0}' AND {1}", Ligne_Rec.No_Magasin
                    , _RModele.RetourWhere(Source, Cpt, Ligne, ref Gencod, false));
                #endregion
            }
            else
            {
                #region Sql
                // Barcode search: the code table gives the model and size and the store's article
                // is left-joined, so a known barcode with no article in this store still returns a
                // row, with a null article number. Quotes in the barcode are doubled for the SQL
                // literal.
                SQLWhereModele = string.Format(
                    "SELECT cc.no_critmod"
                    + ", cc.no_libtaille"
                    + ", a.no_article"
                    + ", m.no_groupe_taxe"
                    + ", a.pa_hc"
                    + ", a.pva"
                    + ", cm.pm"
                    + ", a.pvaht"
                    + " FROM code AS c"
                    + " LEFT JOIN critcode AS cc ON(cc.no_code = c.no_code)"
                    + " LEFT JOIN article AS a ON(a.no_critmod = cc.no_critmod AND a.no_libtaille = cc.no_libtaille AND a.no_magasin = '{0}')"
                    + " LEFT JOIN critmod AS cm ON(cm.no_critmod = cc.no_critmod)"
                    + " LEFT JOIN modele AS m ON(m.no_modele = cm.no_modele)"
                    + " WHERE c.code = '{1}' AND {2}", Ligne_Rec.No_Magasin, Gencod == null ? null : Gencod.Replace("'", "''"), RepCommon.ConditionCode.RetourWhereArticle("c"));
                #endregion
            }
            #endregion

            #region Reader
            // readGencode_DatasTraitment handles the result rows during Execute and leaves the row
            // it kept in the reader's context.
            Reader = new SQLDirectReader(_IExtracteur.SqlConnection, SQLWhereModele);
            Reader.DatasTraitment += new SQLDirectReader.DataTraitmentEventHandler(readGencode_DatasTraitment);

            Reader.Execute(Source);

            //Read Gencode.
            if (Reader.ContextReturnData == null)
            {
                MessageErr(LoadPack.StringFormat("Le code ou le modèle ({0}) n'existe pas dans la base", Gencod.Split('-')[0]));
                return;
            }
            // Indexes 0, 3 and 6 of the kept row: model number, tax group and pm flag.
            Ligne_Rec.No_CritMod = (string)((object[])Reader.ContextReturnDatas)[0];
            Ligne_Rec.No_Groupe_Taxe = (string)((object[])Reader.ContextReturnDatas)[3];
            Ligne_Rec.Pm = (bool)((object[])Reader.ContextReturnDatas)[6];
            #endregion

            #region Collections
            Collection = _InfoImportation[ChampDImportation.Collection];
            if (Collection.Actif)
            {
                // Collection resolution mirrors the store one and fills Ligne_Rec.Collection with
                // the raw code; unlike the store, an empty result does not end the line.
                Ligne_Rec.No_Collection = _CalculNo(Source, this.ALaBonneTaille(Collection.Champ, LC_Col), _ErrCollection, _RCollection, ref _OpenCollection, ref Ligne_Rec.Collection, "ref_collection", "code_collection", LoadPack.Translate("Le code collection ({0}) n'est pas défini"), ref codePrice);
            }
            else Ligne_Rec.No_Collection = _No_Collection;
            #endregion

            #region DateLiv
            DateLiv = _InfoImportation[ChampDImportation.DateLiv];
            if (DateLiv.Actif)
            {
                // When the date cannot be parsed an error message is issued, but the line goes on
                // with the LigneRec default date, DateTime.MinValue.
                try
                {
                    Ligne_Rec.DateLiv = DeFormatDate(DateLiv.Champ, OptionImportion.TypeDate);
                }
                catch
                {
                    MessageErr(LoadPack.StringFormat("Erreur de format de date ({0})", DateLiv.Champ));
                }
            }
            else Ligne_Rec.DateLiv = _DateBon;
            #endregion

            #region Lecture Ligne
            // Merge key of the line, held in err. For example, store 12, collection 3, model 4501,
            // a short-formatted date and tag abc give '12-3-4501-<date>-abc, leading apostrophe
            // included.
            err = string.Format("'{0}-{1}-{2}-{3:d}-{4}", Ligne_Rec.No_Magasin, Ligne_Rec.No_Collection, Ligne_Rec.No_CritMod, Ligne_Rec.DateLiv, Ligne_Rec.TagMvt);

            // Lines with the same key share one LigneRec. The first object is kept and the one
            // built in this call is dropped, so the store and collection codes of later lines do
            // not replace those of the first.
            if (!_DicLignes.ContainsKey(err)) _DicLignes.Add(err, Ligne_Rec);
            else Ligne_Rec = _DicLignes[err];

            structureTaille Taille;

            //Pour chaque code à barres on regarde si il est déjà chargé dnas le tableau des gencodes
            // s'il ne l'est pas on ajoute une sttructure taille
            if (!Ligne_Rec.Tailles.ContainsKey(Gencod))
            {
                Taille = new structureTaille();
                // Index 2 is the article number, empty when the store has no article for that
                // size; index 1 is the size number.
                Taille.No_Article = (string)((object[])Reader.ContextReturnDatas)[2];
                Taille.No_LibTaille = (string)((object[])Reader.ContextReturnDatas)[1];

                #region Lecture Prix

                InfoChamp PA = _InfoImportation[ChampDImportation.PA];
                InfoChamp PA_Reel = _InfoImportation[ChampDImportation.PA_Reel];
                InfoChamp PV = _InfoImportation[ChampDImportation.PV];
                InfoChamp PVHT = _InfoImportation[ChampDImportation.PVHT];

                #region PCF

                // A file purchase price sets both PCF and the real purchase price; the *file
                // copies keep the file value before any currency conversion.
                if (PA.Actif)
                {
                    Taille.PCF = PA.ChampNumeric;
                    Taille.PCFfile = PA.ChampNumeric;
                    // Si pas de prix d'achat réel on met le pac.

                    Taille.PA_Reel = PA.ChampNumeric;
                    Taille.PA_Reelfile = PA.ChampNumeric;
                }
                else
                {
                    // Without a file price, the store article's pa_hc (index 4) is used only when
                    // it is not zero. With no article an error message is issued and the prices
                    // stay 0.
                    if (Taille.No_Article != "")
                    {
                        if ((decimal)((object[])Reader.ContextReturnDatas)[4] != decimal.Zero)
                        {
                            Taille.PCF = (decimal)((object[])Reader.ContextReturnDatas)[4];
                            Taille.PA_Reel = (decimal)((object[])Reader.ContextReturnDatas)[4];
                        }
                    }
                    else MessageErr(LoadPack.StringFormat("Il n'y a pas de prix d'achat catalogue dans le magasin #{1} pour le gencod({0})", Gencod, Ligne_Rec.No_Magasin));
                }
                #endregion

                #region PA_Reel
                // A file real purchase price overrides the one set from PA above.
                if (PA_Reel.Actif)
                {
                    Taille.PA_Reel = PA_Reel.ChampNumeric;
                    Taille.PA_Reelfile = PA_Reel.ChampNumeric;
                }
                else
                {
                    if (Taille.No_Article != "")
                    {
                        if ((decimal)((object[])Reader.ContextReturnDatas)[4] != decimal.Zero)
                        {
                            Taille.PA_Reel = (decimal)((object[])Reader.ContextReturnDatas)[4];
                        }
                    }
                    else MessageErr(LoadPack.StringFormat("Il n'a pas de prix d'achat réel dans le magasin {0} pour le gencod({0})", Gencod, Ligne_Rec.No_Magasin));
                }
                #endregion

                #region PV
                // Sales price comes from the file, otherwise from the article's pva (index 5) when
                // it is not zero; the missing-price message is issued only when the price
                // excluding tax is not in the file either.
                if (PV.Actif)
                {
                    Taille.Pv = PV.ChampNumeric;
                    Taille.Pvfile = PV.ChampNumeric;
                }
                else
                {
                    if (Taille.No_Article != "")
                    {
                        if ((decimal)((object[])Reader.ContextReturnDatas)[5] != decimal.Zero)
                        {
                            Taille.Pv = (decimal)((object[])Reader.ContextReturnDatas)[5];
                        }
                    }
                    else if (!PVHT.Actif) MessageErr(LoadPack.StringFormat("Il n'a pas de prix de vente dans le magasin {0} pour le gencod({0})", Gencod, Ligne_Rec.No_Magasin));
                }
                #endregion
                #region PVHT
                // Same rule for the price excluding tax, index 7, with the message depending on
                // the sales price column.
                if (PVHT.Actif)
                {
                    Taille.PvHT = PVHT.ChampNumeric;
                    Taille.PvHTfile = PVHT.ChampNumeric;
                }
                else
                {
                    if (Taille.No_Article != "")
                    {
                        if ((decimal)((object[])Reader.ContextReturnDatas)[7] != decimal.Zero)
                        {
                            Taille.PvHT = (decimal)((object[])Reader.ContextReturnDatas)[7];
                        }
                    }
                    else if (!PV.Actif) MessageErr(LoadPack.StringFormat("Il n'a pas de prix de vente dans le magasin {0} pour le gencod({0})", Gencod, Ligne_Rec.No_Magasin));
                }
                #endregion

                #region Si TBool
                // With TypeDePrix on, file prices are in hundredths, e.g. 1250 becomes 12.50. Only
                // values read from active file columns are divided, so prices taken from the
                // database stay as read.
                if ((TBool)_InfoImportation[OptionImportion.TypeDePrix].Donnee == TBool.True)
                {
                    if (PA.Actif)
                    {
                        Taille.PCF = Taille.PCF / 100;
                        Taille.PCFfile = Taille.PCFfile / 100;
                        Taille.PA_Reel = Taille.PA_Reel / 100;
                        Taille.PA_Reelfile = Taille.PA_Reelfile / 100;

                    }
                    else if (PA_Reel.Actif)
                    {
                        Taille.PA_Reel = Taille.PA_Reel / 100;
                        Taille.PA_Reelfile = Taille.PA_Reelfile / 100;
                    }
                    if (PV.Actif)
                    {
                        Taille.Pv = Taille.Pv / 100;
                        Taille.Pvfile = Taille.Pvfile / 100;
                    }
                    if (PVHT.Actif)
                    {
                        Taille.PvHT = Taille.PvHT / 100;
                        Taille.PvHTfile = Taille.PvHTfile / 100;
                    }
                }
                #endregion

                // Forced currencies: prices are converted between the store currency and
                // _MetierMonnaiesParites, in the direction set by Inversermonnaies. Only the
                // working prices change; the *file copies keep the unconverted file values.
                if (_ForcerMonnaies)
                {
                    MetierMonnaiesParites MetierMonnaiesParites1 = null;
                    MetierMonnaiesParites MetierMonnaiesParites2 = null;

                    if ((TBool)_InfoImportation[OptionImportion.Inversermonnaies].Donnee == TBool.False)
                    { MetierMonnaiesParites1 = RetourMonnaiesMagasin(contextemetier, Ligne_Rec.No_Magasin); MetierMonnaiesParites2 = _MetierMonnaiesParites; }
                    else { MetierMonnaiesParites2 = RetourMonnaiesMagasin(contextemetier, Ligne_Rec.No_Magasin); MetierMonnaiesParites1 = _MetierMonnaiesParites; }

                    // When PA is inactive but PA_Reel is active, only the real price is converted,
                    // and PCF from the database is left as read.
                    if (PA.Actif)
                    {
                        Taille.PCF = MetierMonnaiesParites1.ToConvert(Taille.PCF, MetierMonnaiesParites2, _UserParams.LocalComportement.TailleDecimal);
                        Taille.PA_Reel = MetierMonnaiesParites1.ToConvert(Taille.PA_Reel, MetierMonnaiesParites2, _UserParams.LocalComportement.TailleDecimal);
                    }
                    else if (PA_Reel.Actif)
                    {
                        Taille.PA_Reel = MetierMonnaiesParites1.ToConvert(Taille.PA_Reel, MetierMonnaiesParites2, _UserParams.LocalComportement.TailleDecimal);
                    }
                    // Sales prices are converted, and rounded with the Arrondi option, only when
                    // ChangementMonnaisPA is off.
                    if ((TBool)_InfoImportation[OptionImportion.ChangementMonnaisPA].Donnee == TBool.False)
                    {
                        if (PV.Actif) Taille.Pv = Arrondi.Round(MetierMonnaiesParites1.ToConvert(Taille.Pv, MetierMonnaiesParites2, _UserParams.LocalComportement.TailleDecimal), _UserParams.LocalComportement.TailleDecimal);
                        if (PVHT.Actif) Taille.PvHT = Arrondi.Round(MetierMonnaiesParites1.ToConvert(Taille.PvHT, MetierMonnaiesParites2, _UserParams.LocalComportement.TailleDecimal), _UserParams.LocalComportement.TailleDecimal);
                    }
                }
                #endregion

                #region Lectures de la quantité
                InfoChamp Qte = _InfoImportation[ChampDImportation.Qte];
                // An inactive quantity column leaves Qte at 0, which the checks below reject for
                // LD, RP, RF and AE.
                if (Qte.Actif) Taille.Qte = Qte.ChampInt;
                #endregion

                #region LectureBonMvt
                // Whether the size is kept depends on the movement type: LD and RP need a positive
                // quantity, RF and AE a non-zero one, SF keeps every size including zero, and any
                // other value drops it without a message. A dropped barcode is not in Tailles, so
                // a later line with it is treated as new.
                TBonMvt mvtbon = (TBonMvt)_InfoImportation[OptionImportion.MvtRpBon].Donnee;
                switch (mvtbon)
                {
                    case TBonMvt.LD:
                    case TBonMvt.RP:
                        if (Taille.Qte > 0) Ligne_Rec.Tailles.Add(Gencod, Taille);
                        else IExtracteur.Message(LoadPack.StringFormat("Il n'a pas de quantité pour le gencod ({0})", Gencod));
                        break;
                    case TBonMvt.RF:
                        if (Taille.Qte != 0)
                        {
                            // RF stores the quantity as negative whatever its sign in the file,
                            // e.g. 5 and -5 both give -5. Because structureTaille is a class,
                            // negating after Add still changes the stored entry.
                            Ligne_Rec.Tailles.Add(Gencod, Taille); Taille.Qte = -Math.Abs(Taille.Qte);
                        }
                        else IExtracteur.Message(LoadPack.StringFormat("Il n'a pas de quantité pour le gencod ({0})", Gencod));
                        break;
                    case TBonMvt.SF:
                        Ligne_Rec.Tailles.Add(Gencod, Taille);
                        break;
                    case TBonMvt.AE:
                        if (Taille.Qte != 0)
                        {
                            Ligne_Rec.Tailles.Add(Gencod, Taille);
                        }
                        else IExtracteur.Message(LoadPack.StringFormat("Il n'a pas de quantité pour le gencod ({0})", Gencod));
                        break;
                    default: break;
                }
                #endregion
            }
            else
            {
                #region if Gencode already present in the list
                // On ajoute la quantité
                InfoChamp Qte = _InfoImportation[ChampDImportation.Qte];
                TBonMvt mvtbon;
                // For a repeated barcode the quantity is added, or subtracted for RF to match the
                // negative quantities stored above: a stored -5 and a new line of 3 give -8.
                // Prices on the repeated line are ignored.
                if (Qte.Actif)
                {
                    mvtbon = (TBonMvt)_InfoImportation[OptionImportion.MvtRpBon].Donnee;
                    if (mvtbon == TBonMvt.RF)
                    {
                        Ligne_Rec.Tailles[Gencod].Qte -= Qte.ChampInt;
                    }
                    else Ligne_Rec.Tailles[Gencod].Qte += Qte.ChampInt;
                }
                // The repeat is reported through MessageErr even when the quantity was merged.
                MessageErr(LoadPack.StringFormat("Seconde entrée pour le gencod ({0})", Gencod));
                #endregion
            }
            #endregion
        }
        /// <summary>
        /// Handler for the rows of the query built in Import. It clears the context, then stores
        /// each row as an eight-item object array, so when several rows come back Import sees the
        /// last one read. Model, size and tax group are read with GetString, which throws on a
        /// database null. Article data and prices are read only when the article number is not
        /// null; otherwise the article stays empty and the prices 0.
        /// </summary>
        void readGencode_DatasTraitment(SQLDirectReader Reader, SQLReaderResult SqlDataResult)
        {
            Reader.ContextReturnData = null;
            while (SqlDataResult.DataReader.Read())
            {
                string noCritMod = SqlDataResult.DataReader.GetString(0);
                string noLibTaille = SqlDataResult.DataReader.GetString(1);
                string noGroupeTaxe = SqlDataResult.DataReader.GetString(3);
                decimal paHc = 0;
                decimal pva = 0;
                decimal pvaHt = 0;
                bool pm = false;
                string noArticle = "";
                if (!SqlDataResult.DataReader.IsDBNull(2))
                {
                    Reader.CancelCheck();
                    noArticle = SqlDataResult.DataReader.GetString(2);
                    // pa_hc and pm are read without a null check, unlike pva and pvaht, which stay
                    // 0 when null.
                    paHc = SqlDataResult.DataReader.GetDecimal(4);
                    pm = SqlDataResult.DataReader.GetBoolean(6);
                    if (!SqlDataResult.DataReader.IsDBNull(5)) pva = SqlDataResult.DataReader.GetDecimal(5);
                    if (!SqlDataResult.DataReader.IsDBNull(7)) pvaHt = SqlDataResult.DataReader.GetDecimal(7);
                }
                Reader.ContextReturnData = new object[] { noCritMod, noLibTaille, noArticle, noGroupeTaxe, paHc, pva, pm, pvaHt };
            }
        }

        /// <summary>
        /// Initialisation avant l'import.
        /// </summary>
        protected override void Init(ProgressTraitment Source)
        {
            // Resets the progress display to a single file-processing step. Then it creates the
            // empty line dictionary that Import fills and reads the supplier linked to the
            // referencing parameter given to the constructor.
            Source.Stats.ClearSteps();
            Source.Stats.AddStep(new ProgressStep(LoadPack.Translate("Importation des réceptions"), LoadPack.Translate("Traitement du fichier"), false));
            Source.Stats.Invalidate();
            IExtracteur.Message(LoadPack.Translate("Traitement des réceptions"));

            _DicLignes = new Dictionary<string, LigneRec>();
            _No_Fournisseur = IExtracteur.DonneeMoiLeNoDe(Source, string.Format("SELECT no_fournisseur FROM param_referencier WHERE no_param_referencier = '{0}'", _No_Param_Referencier));
        }
        /// <summary>
        /// Finalisation après l'import.
        /// </summary>
        protected override void Fin(ProgressTraitment Source)
        {
            // When CptError is not zero nothing is saved and _ToBeContinue is set to false;
            // otherwise saving runs here only in graphical mode.
            if (CptError != 0)
            {
                _ToBeContinue = false;
                return;
            }
            if (_IExtracteur.Graphique) Enregistrement(Source);
        }
        #region Transactionelle.
        /// <summary>
        /// Initialisation d'une nouvelle transction.
        /// </summary>
        private ContexteMetier.ContexteTransaction Transaction(ContexteMetier contextemetier, Dictionary<string, MetierEntrer> dicEnt)
        {
            // Opens a transaction on the context and attaches a closing handler bound to dicEnt;
            // each call attaches a new handler to the new transaction object.
            ContexteMetier.ContexteTransaction TranS = contextemetier.Transaction(true, true);

            TranS.EvCloture += (sender, e) =>
                {
                    // Unless NoCloture is set, each header is closed first. Then every entmvt
                    // sharing an entmulti with these headers is reported once, with its formatted
                    // code and collection label. Finally dicEnt is emptied, so headers started
                    // before the event are not reused by later lines.
                    if (_InfoImportation[OptionImportion.NoCloture].TBool == TBool.False)
                    {
                        foreach (MetierEntrer Ent in dicEnt.Values) Ent.Cloture(contextemetier);
                    }
                    List<long> Entetes = new List<long>();
                    foreach (MetierEntrer Ent in dicEnt.Values) Entetes.AddRange(Ent.GetNoEntetes());
                    contextemetier.SQLReader(string.Format("SELECT DISTINCT e.code_ent, co.libelle FROM entmvt AS e LEFT JOIN collection AS co USING(no_collection) WHERE e.entmulti IN(SELECT entmulti FROM entmvt WHERE no_entmvt IN({0}))", RepCommon.StringSQL.GenerationIN(Entetes)), (data) =>
                        IExtracteur.Message(LoadPack.StringFormat("Création ou modification du bon de réception N° {0} de la collection {1}",
                            ProcedureFormatage.PCode(_UserParams, null, data.DataReader.GetInt64(0)), data.DataReader.GetString(1))));
                    dicEnt.Clear();
                };
            return TranS;
        }
        #endregion
        /// <summary>
        /// Enregistrement des données.
        /// </summary>
        public override void Enregistrement(ProgressTraitment Source)
        {
            // Writes the accumulated lines in one transaction, or in one per header when
            // AutoTransaction is set. A failure at any step rolls back and is rethrown wrapped in
            // an exception whose message is RollBack, with the original as inner exception.
            Dictionary<string, MetierEntrer> dicEntMvts = new Dictionary<string, MetierEntrer>();
            ContexteMetier contextemetier = IExtracteur.CreateContexteMetier(Source);
            Transaction(contextemetier, dicEntMvts);
            try
            {
                int cptLigne = 0;
                InfoChamp Magasin = _InfoImportation[ChampDImportation.Magasin];
                InfoChamp Collection = _InfoImportation[ChampDImportation.Collection];


                // Groups the reception lines created for each header.
                Dictionary<MetierEntrer, List<MetierEntrer.Ligne>> dicEntMvtsDetail = new Dictionary<MetierEntrer, List<MetierEntrer.Ligne>>();

                // Size of entmvt.libelle, used to cut the header label.
                DescriptionChamp champ2 = this._IExtracteur.InfoTables.ReturnObject("entmvt").Champs.ReturnObject("libelle");
                InfoChamp PA_Reel = _InfoImportation[ChampDImportation.PA_Reel];

                List<LigneRec> ldLigne = new List<LigneRec>();
                ldLigne.AddRange(_DicLignes.Values);
                // Sorts by store, collection, date, tag and then model. The first four are the
                // header key fields, so all lines of one header are consecutive, which
                // AutoTransaction depends on because it commits whenever a new header key appears.
                // Numbers are compared as strings, so store 10 sorts before store 9.
                ldLigne.Sort(delegate(LigneRec x, LigneRec y)
                {
                    // Tri sur le magasin.
                    int Sort = x.No_Magasin.CompareTo(y.No_Magasin);
                    if (Sort != 0) return Sort;
                    // Tri sur le No_Collection.
                    Sort = x.No_Collection.CompareTo(y.No_Collection);
                    if (Sort != 0) return Sort;
                    // Tri sur la date.
                    Sort = x.DateLiv.CompareTo(y.DateLiv);
                    if (Sort != 0) return Sort;

                    // Tri sur le TagMvt.
                    string MaRef;
                    string MaRef2;
                    MaRef = x.TagMvt;
                    MaRef2 = y.TagMvt;
                    Sort = MaRef.CompareTo(MaRef2);
                    if (Sort != 0) return Sort;


                    // Tri sur le No_CritMod.
                    Sort = x.No_CritMod.CompareTo(y.No_CritMod);
                    return Sort;
                });
                foreach (LigneRec Ligne in ldLigne)
                {
                    // Lines whose sizes were all rejected in Import are skipped.
                    if (Ligne.Tailles.Count != 0)
                    {
                        #region Recherche magasin.
                        // If _AModifier rejects the stored store number while the store column is
                        // active, the lookup is retried from the raw code. If it still fails, the
                        // whole save is rolled back and abandoned without an exception.
                        if (!_AModifier(Ligne.No_Magasin) && Magasin.Actif)
                        {
                            Ligne.No_Magasin = NoMagasin(Source, Ligne.Magasin.Replace("'", "''"));
                            if (!_AModifier(Ligne.No_Magasin))
                            {
                                this.MessageErr(LoadPack.StringFormat("Le code magasin ({0}) n'est pas défini, le fichier est ignoré", Ligne.Magasin.ToUpper()));
                                contextemetier.RollBack();
                                return;
                            }
                        }
                        #endregion
                        #region Recherche collection.
                        // Same retry for the collection, using the _RCollection query formatted
                        // with the raw code and the referencing parameter.
                        if (!_AModifier(Ligne.No_Collection) && Collection.Actif)
                        {
                            Ligne.No_Collection = IExtracteur.DonneeMoiLeNoDe(Source, string.Format(_RCollection, Ligne.Collection.Replace("'", "''"), _No_Param_Referencier));
                            if (!_AModifier(Ligne.No_Collection))
                            {
                                this.MessageErr(LoadPack.StringFormat("Le code collection ({0}) n'est pas défini, le fichier est ignoré", Ligne.Collection.ToUpper()));
                                contextemetier.RollBack();
                                return;
                            }
                        }
                        #endregion
                        #region Un nouvel entete
                        // Header key: the merge key of Import without the model, e.g.
                        // 12-3-<date>-abc, so all models with the same store, collection, date and
                        // tag share one header.
                        string ChaineTri = string.Format("{0}-{1}-{2:d}-{3}", Ligne.No_Magasin, Ligne.No_Collection, Ligne.DateLiv, Ligne.TagMvt);
                        MetierEntrer metierEnt = null;

                        if (!dicEntMvts.ContainsKey(ChaineTri))
                        {
                            // With AutoTransaction, each new header after the first commits the
                            // work done so far and opens a fresh transaction.
                            if (_InfoImportation[OptionImportion.AutoTransaction].TBool == TBool.True && dicEntMvts.Count > 0)
                            {
                                contextemetier.Commit();
                                Transaction(contextemetier, dicEntMvts);
                            }
                            // A new reception header is created for the store of the line, with
                            // the delivery date as entry date.
                            metierEnt = MetierEntrer.CreateReception(contextemetier);
                            // Store, supplier and collection numbers go through Convert.ToInt64,
                            // so a non-numeric value throws and ends in the rollback below.
                            metierEnt.AddEntete(Convert.ToInt64(Ligne.No_Magasin), null);
                            // When the real purchase price comes from the file the coefficient is
                            // 1, since that price is used as given; otherwise _Coef_Pa applies.
                            if (PA_Reel.Actif == false) metierEnt.SetAllCoefPa(_Coef_Pa);
                            else metierEnt.SetAllCoefPa(1);
                            metierEnt.SetAllDateEnt(Ligne.DateLiv);
                            metierEnt.SetAllNoFournisseur(Convert.ToInt64(_No_Fournisseur));

                            // Movement type mapping: LD gives LD, or RP_LD when MvtRp is set; RF
                            // gives RF_AV; RP gives RP_LD; AE and SF keep their own type and also
                            // clear the supplier. Any other value sets no type here.
                            switch ((TBonMvt)_InfoImportation[OptionImportion.MvtRpBon].Donnee)
                            {
                                case TBonMvt.LD:
                                    if (_InfoImportation[OptionImportion.MvtRp].TBool == TBool.False) metierEnt.SetAllFlagType(TypeMvt.LD);
                                    else metierEnt.SetAllFlagType(TypeMvt.RP_LD);
                                    break;
                                case TBonMvt.RF: metierEnt.SetAllFlagType(TypeMvt.RF_AV); break;
                                case TBonMvt.RP: metierEnt.SetAllFlagType(TypeMvt.RP_LD); break;
                                case TBonMvt.AE:
                                    metierEnt.SetAllFlagType(TypeMvt.AE);
                                    metierEnt.SetAllNoFournisseur(null);
                                    break;
                                case TBonMvt.SF:
                                    metierEnt.SetAllFlagType(TypeMvt.SF);
                                    metierEnt.SetAllNoFournisseur(null);
                                    break;
                            }
                            metierEnt.SetAllNoCollection(Convert.ToInt64(Ligne.No_Collection));
                            metierEnt.SetAllFrais(_Frais);
                            // The label is the imported file name, cut to the size of
                            // entmvt.libelle.
                            metierEnt.SetAllLibelle(this.ALaBonneTaille(LoadPack.StringFormat("Importation du fichier {0}", new FileInfo(_FileName).Name), champ2));


                            metierEnt.SetAllTag(Ligne.TagMvt);
                            if (_ForcerMonnaies) metierEnt.SetDoubleMonnaie(contextemetier, _MetierMonnaiesParites);
                            dicEntMvts.Add(ChaineTri, metierEnt);
                        }
                        else metierEnt = dicEntMvts[ChaineTri];
                        #endregion
                        cptLigne++;

                        // Adds the model to the header; the model is processed only when exactly
                        // one line comes back and skipped for any other count.
                        List<MetierEntrer.Ligne> metierLignEnt = metierEnt.AddLigne(contextemetier, null, Convert.ToInt64(Ligne.No_CritMod), null);
                        if (metierLignEnt.Count == 1)
                        {
                            MetierEntrer.Ligne metierLigne = metierLignEnt[0];
                            #region Traitment List<MetierEntrer.Ligne>
                            if (!dicEntMvtsDetail.ContainsKey(metierEnt))
                            {
                                dicEntMvtsDetail.Add(metierEnt, new List<MetierEntrer.Ligne>());
                            }
                            dicEntMvtsDetail[metierEnt].Add(metierLigne);
                            #endregion
                            // Sum of the absolute quantities of the size details created for this
                            // model; the header is saved only when it is not zero.
                            int Qte = 0;
                            foreach (structureTaille valTaille in Ligne.Tailles.Values)
                            {
                                #region Récupération qte
                                // Looks up the size already on the line by its size number.
                                MetierEntrer.Detail metierLigneDetail = metierLigne.GetDetail(Convert.ToInt64(valTaille.No_LibTaille));
                                decimal Pa_Reel;
                                if (metierLigneDetail != null)
                                {
                                    TBonMvt mvtbon = (TBonMvt)_InfoImportation[OptionImportion.MvtRpBon].Donnee;
                                    // SF sets stock to the file quantity. The detail quantity is
                                    // the difference from the current stock, clamped so stock does
                                    // not go below zero: file 3 with stock 10 gives -7, and file
                                    // -2 with stock 1 gives -3, clamped to -1.
                                    if (mvtbon == TBonMvt.SF)
                                    {
                                        int taillestock = valTaille.Qte - metierLigneDetail.AStock;
                                        if (metierLigneDetail.AStock + taillestock < 0) taillestock = -metierLigneDetail.AStock;
                                        metierLigneDetail.Qte = taillestock;
                                    }
                                    else metierLigneDetail.Qte += valTaille.Qte;
                                }
                                else
                                {
                                    // A size with a store article is added by article number.
                                    // Otherwise it is added by size number, with PCF, a real price
                                    // of PA_Reel or PCF times _Coef_Pa, and the sales prices.
                                    if (valTaille.No_Article != "")
                                    {
                                        metierLigneDetail = metierLigne.AddDetail(contextemetier, Convert.ToInt64(valTaille.No_Article), null, null, null, null, null);
                                    }
                                    else
                                    {
                                        metierLigneDetail = metierLigne.AddDetail(contextemetier, null, Convert.ToInt64(valTaille.No_LibTaille), null, valTaille.PCF, PA_Reel.Actif ? valTaille.PA_Reel : valTaille.PCF * _Coef_Pa, null);
                                        metierLigneDetail.SetPV(valTaille.Pv, valTaille.PvHT);
                                    }
                                    TBonMvt mvtbon = (TBonMvt)_InfoImportation[OptionImportion.MvtRpBon].Donnee;
                                    if (mvtbon == TBonMvt.SF)
                                    {
                                        int taillestock = valTaille.Qte - metierLigneDetail.AStock;
                                        if (metierLigneDetail.AStock + taillestock < 0) taillestock = -metierLigneDetail.AStock;
                                        metierLigneDetail.Qte = taillestock;
                                    }
                                    else metierLigneDetail.Qte = valTaille.Qte;
                                    // Only details created here count toward the save check;
                                    // quantities added to existing details do not.
                                    Qte += Math.Abs(metierLigneDetail.Qte);
                                    // Prices override the detail only when positive, so zero or
                                    // missing prices keep the detail's own. For example, PCF 10
                                    // with coefficient 1.2 and no real price column gives PA 12.
                                    if (valTaille.PCF > 0) metierLigneDetail.PCF = valTaille.PCF;
                                    Pa_Reel = PA_Reel.Actif ? valTaille.PA_Reel : valTaille.PCF * _Coef_Pa;
                                    if (Pa_Reel > 0) metierLigneDetail.PA = Pa_Reel;
                                    if (valTaille.Pv > 0 || valTaille.PvHT > 0)
                                    {
                                        metierLigneDetail.SetPV(valTaille.Pv, valTaille.PvHT);
                                    }
                                    if (_ForcerMonnaies)
                                    {
                                        // With forced currencies, the unconverted file prices are
                                        // also recorded against the import currency parity; the
                                        // real price is PA_Reelfile, or PCFfile times _Coef_Pa.
                                        metierLigneDetail.AddPaMonnaies(_MetierMonnaiesParites.GetPariteNoMonnaies(), valTaille.PCFfile, PA_Reel.Actif ? valTaille.PA_Reelfile : valTaille.PCFfile * _Coef_Pa);
                                        metierLigneDetail.SetPV2(valTaille.Pvfile, valTaille.PvHTfile);
                                    }
                                }
                                #endregion
                            }
                            if (Qte != 0) metierEnt.Sauvegarde(contextemetier, true);
                        }
                    }
                }
                // Switches the progress display to the writing step, sized by the number of lines
                // handled.
                Source.Stats.ClearSteps();
                Source.Stats.AddStep(new ProgressStep(LoadPack.Translate("Importation des réceptions"), LoadPack.Translate("Ecriture dans la base"), true));
                Source.Stats.ChangeToStep(0, cptLigne);
                Source.Stats.Invalidate();

                // The control file is queued to the replicator at high priority before the final
                // commit.
                contextemetier.SendToReplicateur(AddControlFile(), RepPriorities.High, JobTypes.Categorie);
                contextemetier.Commit();
            }
            catch (Exception e)
            {
                #region RollBack
                contextemetier.RollBack();

                throw new Exception("RollBack", e);
                #endregion
            }
        }
        /// <summary>
        /// One merged reception line: a model in a store and collection for a delivery date and
        /// tag, with its sizes keyed by barcode. Magasin and Collection hold the raw file codes
        /// used to retry number lookups in Enregistrement.
        /// </summary>
        private class LigneRec
        {
            public bool Pm = false;
            public DateTime DateLiv = DateTime.MinValue;
            public string No_CritMod = "";
            public string No_Magasin = "";
            public string No_Collection = "";
            public string No_Groupe_Taxe = "";
            public Dictionary<string, structureTaille> Tailles = new Dictionary<string, structureTaille>();
            public string Magasin = "";
            public string Collection = "";
            public string TagMvt = "";
        }

        /// <summary>
        /// One size of a reception line. The plain price fields are the working values, possibly
        /// taken from the database and converted. The *file fields keep the prices read from the
        /// file after any hundredths scaling and before currency conversion. No_Article is empty
        /// when the store has no article for the size.
        /// </summary>
        private class structureTaille
        {
            public decimal PCF = 0;
            public decimal PA_Reel = 0;
            public decimal Pv = 0;
            public decimal PvHT = 0;
            public decimal PARevient = 0;
            public int Qte = 0;
            public decimal PCFfile = 0;
            public decimal Pvfile = 0;
            public decimal PvHTfile = 0;
            public decimal PA_Reelfile = 0;

            public string No_Article = "";
            public string No_LibTaille = "";
            public string Gencod = "";
        }
    }
}
