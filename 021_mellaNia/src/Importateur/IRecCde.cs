/*
 * Imports a file of receptions against purchase orders, one file line per call to Import, and
 * writes them to the database as reception documents. Import resolves each line's store,
 * collection, model/size and delivery date, then groups sizes into LigneRec entries keyed by those
 * values and the order and movement tags, with prices taken from the file or from the stored
 * article. Init must run first to create the shared _DicLignes dictionary and read the supplier
 * number. Fin then calls Enregistrement only when no error was counted and the extractor is
 * graphical. Enregistrement merges the groups into MetierRecCde documents, saves them in one
 * transaction and commits or rolls back as a whole.
 */
using System;
using System.Collections.Generic;
using System.Text;
using mellaNia.Common;
using System.Data;
using System.Data.Common;

using RepCommon;
using mellaNia.Utilitaire;
using TemplateObjet;
using TemplateObjet.ParamsControl;
using LoadResources;
using RepGestionBase;
using System.IO;
using Utilitaire;
using TemplateObjet.API;

using norteRo.Metier.BaseSetup;
using norteRo.Metier.Mouvement;
using System.Drawing;
using RepGestionSQL;

namespace mellaNia.Importateur
{
    /// <summary>
    /// Reception-on-order importer: the fields below hold the values fixed for the whole run
    /// (store, delivery date, purchase-price coefficient, fees, brand), used when the matching file
    /// column is inactive.
    /// </summary>
    public class IRecCde : Extracteur
    {
        /// <summary>
        /// Groups collected by Import, keyed by the quoted store-collection-critmod-date-tags
        /// string built in Import; created in Init and read in Enregistrement.
        /// </summary>
        Dictionary<string, LigneRec> _DicLignes;
        /// <summary>
        /// Filled in Init from param_referencier and converted to long for every document in
        /// Enregistrement, so it must hold a numeric string by then.
        /// </summary>
        private string _No_Fournisseur = "";
        private string _No_Magasin = "";
        private DateTime _DateBon = DateTime.MinValue;
        /// <summary>
        /// Multiplier applied to the catalogue price (PCF) to get the real purchase price when the
        /// PA_Reel column is inactive; 1 leaves PCF unchanged.
        /// </summary>
        private decimal _Coef_Pa = 1;
        private decimal _Frais;
        /// <summary>
        /// Builds the WHERE clause for the model-based article search; created with the brand
        /// passed to the constructor.
        /// </summary>
        private RModele _RModele;

        private string _No_Marque = "";

        /// <summary>
        /// The first seven arguments go to the base extractor; the rest are the run-wide defaults
        /// stored below.
        /// </summary>
        public IRecCde(IExtracteur IExtracteur,
                        IParamsValues UserParams,
                        OptionImp OptionImp,
                        string No_Param_Referencier,
                        string No_Collection,
                        string No_Marque,
                        string No_Magasin,
                        DateTime DateBon,
                        decimal Coef_Pa,
                        decimal Frais,
                        bool ForcerMonnaies,
                        string No_Monnaies)
            : base(IExtracteur, UserParams, OptionImp, No_Param_Referencier, No_Collection, ForcerMonnaies, No_Monnaies)
        {
            _No_Magasin = No_Magasin;
            _DateBon = DateBon;
            _Coef_Pa = Coef_Pa;
            _Frais = Frais;
            _No_Marque = No_Marque;
            _RModele = new RModele(this, No_Marque);
        }
        /// <summary>
        /// Identifies this importer as the reception-on-order kind.
        /// </summary>
        public override TImp TypeImport { get { return TImp.RecCde; } }
        /// <summary>
        /// One group of sizes sharing store, collection, critmod, delivery date, order tag and
        /// movement tag; Magasin and Collection keep the raw codes read from the file so
        /// Enregistrement can look them up again.
        /// </summary>
        private class LigneRec
        {
            public DateTime DateLiv = DateTime.MinValue;
            public bool Pm;

            public string No_EntCde = "";
            public string No_CritMod = "";
            public string No_Magasin = "";
            public string No_Collection = "";
            public string No_Groupe_Taxe = "";

            /// <summary>
            /// Sizes keyed by the gencod read from the line, so a second line with the same gencod
            /// in one group adds to its quantity instead of creating a new entry.
            /// </summary>
            public Dictionary<string, structureTaille> Tailles = new Dictionary<string, structureTaille>();
            public string Magasin = "";
            public string Collection = "";
            public string TagCde = "";
            public string TagMvt = "";
        }

        /// <summary>
        /// Prices and quantity for one size; the fields ending in "file" keep the file values after
        /// the /100 step but before any currency conversion, and are written with AddPaMonnaies.
        /// </summary>
        private class structureTaille
        {
            public decimal PCF;
            public decimal PA_Reel;
            public decimal Pv;
            public decimal PvHT;
            public decimal PARevient;
            public int Qte;

            public decimal PCFfile;
            public decimal Pvfile;
            public decimal PvHTfile;
            public decimal PA_Reelfile;

            public string No_Article = "";
            public string No_LibTaille = "";
            public string Gencod = "";
        }

        private class CdeArt
        {
            public string No_DetCde = "";
            public int Qte;
            public decimal PA_HC;
            public decimal PA;
            public decimal PV;
            public string No_LibTaille = "";
        }

        /// <summary>
        /// Handles one file line: each early return leaves _DicLignes untouched, so the line
        /// contributes nothing to Enregistrement.
        /// </summary>
        protected override void Import(ProgressTraitment Source, int Cpt, string Ligne)
        {
            // Business context used only to read the store's currency when currencies are forced.
            ContexteMetier contexteMetier = _IExtracteur.CreateContexteMetier(Source);
            // Rounding rule applied to converted sale prices further down.
            TemplateObjet.ParamsControl.TypeParametre.Arrondi pc = (TemplateObjet.ParamsControl.TypeParametre.Arrondi)_InfoImportation[OptionImportion.TypeArrondi].Donnee;
            LigneRec _newTrait = new LigneRec();
            string _Cle = "";
            string _NoCollection = null;
            string _Gencod;

            #region Recuperation des enregistrements
            // Gencod may be replaced later by the model search, which receives it by ref.
            _Gencod = Gencod(Ligne, true);
            // Column descriptions used by ALaBonneTaille to cut codes to the database column size.
            DescriptionChamp drm = _IExtracteur.InfoTables.ReturnObject("ref_magasin").Champs.ReturnObject("code_magasin");
            DescriptionChamp drc = _IExtracteur.InfoTables.ReturnObject("ref_collection").Champs.ReturnObject("code_collection");

                #region Controle magasin
                InfoChamp _IChampMagasin = _InfoImportation[ChampDImportation.Magasin];
                if (_IChampMagasin.Actif)
                {
                    // With this option false, the code is resolved through _CalculNo, which also
                    // fills the raw store code into the group by ref.
                    if (_InfoImportation[OptionImportion.MagasinRensaren].TBool == TBool.False)
                    {
                        _newTrait.No_Magasin = _CalculNo(Source, ALaBonneTaille(_IChampMagasin.Champ, drm),
                        _ErrMagasin, _RMagasin, ref _OpenMagasin, ref _newTrait.Magasin, "ref_magasin", "code_magasin",
                        LoadPack.Translate("Le code magasin ({0}) n'est pas défini"),
                        ref _Cle, null);
                        // An empty number means the store is unknown: any pending instructions are
                        // sent to the replicator and cleared before the line is dropped.
                        if (_newTrait.No_Magasin == "")
                        {
                            _IExtracteur.SendToReplicateur(Source, _Instructions);
                            _Instructions.Clear();
                            return;
                        }
                    }
                    else
                    {
                        // Alternative lookup by store code; quotes are doubled because the code
                        // ends up inside a SQL literal.
                        _newTrait.No_Magasin = NoMagasin(Source, ALaBonneTaille(_IChampMagasin.Champ, drm).Replace("'", "''"));
                        if (_newTrait.No_Magasin == "")
                        {
                            return;
                        }
                    }
                }
                else
                {
                    _newTrait.No_Magasin = _No_Magasin;
                }

                #endregion

                #region Entête d'achat
                {
                    InfoChamp CddAchat = _InfoImportation[ChampDImportation.EnteteCde];
                    if (CddAchat.Actif)
                    {
                        DescriptionChamp tag = _IExtracteur.InfoTables.ReturnObject("entcde").Champs.ReturnObject("tag");

                        // The tag is lowered and cut to the entcde.tag size; with TagCle set it is
                        // then passed through Ean13.CalculEan, and the same applies to the
                        // movement tag below.
                        _newTrait.TagCde = ALaBonneTaille(CddAchat.Champ.ToLower(), tag);
                        if (_InfoImportation[OptionImportion.TagCle].TBool == TBool.True)
                        {
                            _newTrait.TagCde = Ean13.CalculEan(_newTrait.TagCde);
                        }
                    }
                    InfoChamp Mvt = _InfoImportation[ChampDImportation.EnteteMvt];
                    if (Mvt.Actif)
                    {
                        DescriptionChamp tag = _IExtracteur.InfoTables.ReturnObject("entmvt").Champs.ReturnObject("tag");

                        _newTrait.TagMvt = ALaBonneTaille(Mvt.Champ.ToLower(), tag);
                        if (_InfoImportation[OptionImportion.TagCle].TBool == TBool.True)
                        {
                            _newTrait.TagMvt = Ean13.CalculEan(_newTrait.TagMvt);
                        }
                    }

                }
                #endregion

                #region Calcul du CritMod et du taux de conversion

                string strx = "";
                // Two lookups return the same eight columns in the same order, which
                // readGencode_DatasTraitment depends on: by model through the _RModele WHERE
                // clause, or by the barcode in the code table.
                if (_InfoImportation[OptionImportion.RechercheModele].TBool == TBool.True)
                {
                    strx = string.Format(
@"SELECT a.no_critmod, a.no_libtaille, a.no_article, m.no_groupe_taxe, a.pa_hc, a.pva, cm.pm, a.pvaht " +
@"FROM article AS a LEFT JOIN critmod AS cm ON(cm.no_critmod = a.no_critmod) " +
@"LEFT JOIN modele AS m ON(m.no_modele = cm.no_modele) " +
@"LEFT JOIN libtaille AS lt ON(lt.no_libtaille = a.no_libtaille) " +
@"LEFT JOIN niveau1 AS n1 ON(cm.no_niveau1 = n1.no_niveau1) " +
@"LEFT JOIN niveau2 AS n2 ON(cm.no_niveau2 = n2.no_niveau2) " +
@"LEFT JOIN niveau3 AS n3 ON(cm.no_niveau3 = n3.no_niveau3) " +
@"LEFT JOIN niveau4 AS n4 ON(cm.no_niveau4 = n4.no_niveau4) " +
@"WHERE a.no_magasin = '{0}' AND {1}",
        _newTrait.No_Magasin,
        _RModele.RetourWhere(Source, Cpt, Ligne, ref _Gencod, false));
                }
                else
                {
                    // The LEFT JOIN on article keeps the code row even when the store has no
                    // article for it, so no_article and the prices can come back null.
                    strx = string.Format(
@"SELECT cc.no_critmod, cc.no_libtaille, a.no_article, m.no_groupe_taxe, a.pa_hc, a.pva, cm.pm, a.pvaht " +
@"FROM code AS c LEFT JOIN critcode AS cc ON(cc.no_code = c.no_code) " +
@"LEFT JOIN article AS a ON(a.no_critmod = cc.no_critmod AND a.no_libtaille = cc.no_libtaille AND a.no_magasin = '{0}') " +
@"LEFT JOIN critmod AS cm ON(cm.no_critmod = cc.no_critmod) " +
@"LEFT JOIN modele AS m ON(m.no_modele = cm.no_modele) " +
@"WHERE c.code = '{1}' AND {2}", _newTrait.No_Magasin, _Gencod.Replace("'", "''"), ConditionCode.RetourWhereArticle("c"));
                }

                // The handler stores the last row read in the reader's context; a null context
                // means no row matched.
                SQLDirectReader readGencode = new SQLDirectReader(_IExtracteur.SqlConnection, strx);
                readGencode.DatasTraitment += new SQLDirectReader.DataTraitmentEventHandler(readGencode_DatasTraitment);
                readGencode.Execute(Source);
                if (readGencode.ContextReturnData == null)
                {
                    // Only the part of the gencod before the first dash is shown, e.g. "ABC-42" is
                    // reported as "ABC".
                    MessageErr(LoadPack.StringFormat("Le code ou le modèle ({0}) n'existe pas dans la base", _Gencod.Split('-')[0]));
                    return;
                }

                // Indexes follow the array built in readGencode_DatasTraitment: 0 critmod, 3 tax
                // group, 6 pm flag.
                _newTrait.No_CritMod = (string)((object[])readGencode.ContextReturnDatas)[0];
                _newTrait.No_Groupe_Taxe = (string)((object[])readGencode.ContextReturnDatas)[3];
                _newTrait.Pm = (bool)((object[])readGencode.ContextReturnDatas)[6];

                #endregion

                #region Determination du no_collection et de la date de livraison

                InfoChamp icol = _InfoImportation[ChampDImportation.Collection];
                // When the collection column is active, _CalculNo resolves it and keeps the raw
                // code in the group; otherwise the run-wide collection is used.
                if (icol.Actif)
                {
                    _newTrait.No_Collection = _CalculNo(Source, ALaBonneTaille(icol.Champ, drc),
                        _ErrCollection, _RCollection, ref _OpenCollection, ref _newTrait.Collection,
                        "ref_collection", "code_collection",
                        LoadPack.Translate("Le code collection ({0}) n'est pas défini"),
                        ref _NoCollection, null);
                }
                else
                {
                    _newTrait.No_Collection = _No_Collection;
                }
                InfoChamp idate = _InfoImportation[ChampDImportation.DateLiv];
                if (idate.Actif)
                {
                    // A date that fails to parse is reported and DateLiv stays DateTime.MinValue,
                    // so the line still joins a group under that date.
                    try
                    {
                        _newTrait.DateLiv = DeFormatDate(idate.Champ, OptionImportion.TypeDate);
                    }
                    catch
                    {
                        MessageErr(LoadPack.StringFormat("Erreur de format de date ({0})", idate.Champ));
                    }
                }
                else
                {
                    _newTrait.DateLiv = _DateBon;
                }

                #endregion
            // Grouping key, e.g. store 3, collection 7, critmod 120 gives "'3-7-120-<short
            // date>-<tag cde>-<tag mvt>"; {3:d} uses the current culture's short date, so times of
            // day are ignored.
            _Cle = string.Format("'{0}-{1}-{2}-{3:d}-{4}-{5}",
                _newTrait.No_Magasin, _newTrait.No_Collection, _newTrait.No_CritMod, _newTrait.DateLiv, _newTrait.TagCde, _newTrait.TagMvt);

            // Lines sharing the key reuse the first group, whose stored raw codes and tax group
            // are kept.
            if (!_DicLignes.ContainsKey(_Cle))
            {
                _DicLignes.Add(_Cle, _newTrait);
            }
            else
            {
                _newTrait = _DicLignes[_Cle];
            }
            #endregion

            #region Détermination de la taille
            // A new gencod in this group creates a size; a repeated one only adds quantity.
            if (!_newTrait.Tailles.ContainsKey(_Gencod))
            {
                structureTaille _newTaille = new structureTaille();
                _newTaille.No_Article = (string)((object[])readGencode.ContextReturnDatas)[2];
                _newTaille.No_LibTaille = (string)((object[])readGencode.ContextReturnDatas)[1];

                // With the PA column active, the file value becomes both catalogue and real price;
                // otherwise both come from the article's pa_hc when it is non-zero.
                InfoChamp pcf = _InfoImportation[ChampDImportation.PA];
                if (pcf.Actif)
                {
                    _newTaille.PCF = pcf.ChampNumeric;
                    _newTaille.PCFfile = pcf.ChampNumeric;

                    _newTaille.PA_Reel = pcf.ChampNumeric;
                    _newTaille.PA_Reelfile = pcf.ChampNumeric;
                }
                else
                {
                    // An empty article number means the article does not exist in this store, so
                    // there is no catalogue price to fall back on.
                    if (_newTaille.No_Article != "")
                    {
                        if ((decimal)((object[])readGencode.ContextReturnDatas)[4] != 0)
                        {
                            _newTaille.PCF = (decimal)((object[])readGencode.ContextReturnDatas)[4];
                            _newTaille.PA_Reel = (decimal)((object[])readGencode.ContextReturnDatas)[4];
                        }
                    }
                    else
                    {
                        MessageErr(LoadPack.StringFormat("Il n'y a pas de prix d'achat catalogue dans le magasin #{1} pour le gencod({0})", _Gencod, _newTrait.No_Magasin));
                    }
                }

                InfoChamp parevient = _InfoImportation[ChampDImportation.PA_Reel];
                // The PA_Reel column, when active, overrides the real price set above; without it
                // the real price stays the file PA or the article's pa_hc.
                if (parevient.Actif)
                {
                    _newTaille.PA_Reel = parevient.ChampNumeric;
                    _newTaille.PA_Reelfile = parevient.ChampNumeric;
                }
                else
                {
                    if (_newTaille.No_Article != "")
                    {
                        if ((decimal)((object[])readGencode.ContextReturnDatas)[4] != 0)
                        {
                            _newTaille.PA_Reel = (decimal)((object[])readGencode.ContextReturnDatas)[4];
                        }
                    }
                    else
                    {
                        MessageErr(LoadPack.StringFormat("Il a pas de prix d'achat réel dans le magasin {1} pour le gencod({0})", _Gencod, _newTrait.No_Magasin));
                    }
                }

                InfoChamp ppv = _InfoImportation[ChampDImportation.PV];
                InfoChamp ppht = _InfoImportation[ChampDImportation.PVHT];
                #region Calcul du PV
                // Sale price from the file or from the article's pva; a missing article is
                // reported only when the excluding-tax column does not supply a price either.
                if (ppv.Actif)
                {
                    _newTaille.Pv = ppv.ChampNumeric;
                    _newTaille.Pvfile = ppv.ChampNumeric;
                }
                else
                {
                    if (_newTaille.No_Article != "")
                    {
                        if ((decimal)((object[])readGencode.ContextReturnDatas)[5] != 0)
                        {
                            _newTaille.Pv = (decimal)((object[])readGencode.ContextReturnDatas)[5];
                        }
                    }
                    else
                    {
                        // Missing sale price is reported only if the PVHT column cannot supply
                        // one.
                        if (!ppht.Actif)
                        {
                            MessageErr(LoadPack.StringFormat("Il n'a pas de prix de vente dans le magasin {1} pour le gencod({0})", _Gencod, _newTrait.No_Magasin));
                        }
                    }
                }
                #endregion
                #region Calcul du PVHT
                if (ppht.Actif)
                {
                    _newTaille.PvHT = ppht.ChampNumeric;
                    _newTaille.PvHTfile = ppht.ChampNumeric;
                }
                else
                {
                    if (_newTaille.No_Article != "")
                    {
                        if ((decimal)((object[])readGencode.ContextReturnDatas)[7] != 0)
                        {
                            _newTaille.PvHT = (decimal)((object[])readGencode.ContextReturnDatas)[7];
                        }
                    }
                    else
                    {
                        // Mirror of the check above: report only when neither sale price column is
                        // active.
                        if (!ppv.Actif)
                        {
                            MessageErr(LoadPack.StringFormat("Il n'a pas de prix de vente dans le magasin {1} pour le gencod({0})", _Gencod, _newTrait.No_Magasin));
                        }
                    }
                }

                #endregion
                // With TypeDePrix true, file prices are read as hundredths, e.g. 1250 becomes
                // 12.50; database prices are left as is, and when PA is active the real price is
                // divided there only, so it is divided once.
                if ((TBool)_InfoImportation[OptionImportion.TypeDePrix].Donnee == TBool.True)
                {
                    if (pcf.Actif)
                    {
                        _newTaille.PCF = _newTaille.PCF / 100;
                        _newTaille.PCFfile = _newTaille.PCFfile / 100;

                        _newTaille.PA_Reel = _newTaille.PA_Reel / 100;
                        _newTaille.PA_Reelfile = _newTaille.PA_Reelfile / 100;
                    }
                    else if (parevient.Actif)
                    {
                        _newTaille.PA_Reel = _newTaille.PA_Reel / 100;
                        _newTaille.PA_Reelfile = _newTaille.PA_Reelfile / 100;
                    }

                    if (ppv.Actif)
                    {
                        _newTaille.Pv = _newTaille.Pv / 100;
                        _newTaille.Pvfile = _newTaille.Pvfile / 100;
                    }
                    if (ppht.Actif)
                    {
                        _newTaille.PvHT = _newTaille.PvHT / 100;
                        _newTaille.PvHTfile = _newTaille.PvHTfile / 100;
                    }

                }

                #region Controle des Monnaies
                // Converts only prices that came from the file, between the store's currency and
                // the forced currency; Inversermonnaies swaps which one is the source.
                if (this._ForcerMonnaies)
                {
                    MetierMonnaiesParites From = null;
                    MetierMonnaiesParites To = null;
                    if ((TBool)_InfoImportation[OptionImportion.Inversermonnaies].Donnee == TBool.False)
                    {
                        From = RetourMonnaiesMagasin(contexteMetier, _newTrait.No_Magasin);
                        To = _MetierMonnaiesParites;
                    }
                    else
                    {
                        To = RetourMonnaiesMagasin(contexteMetier, _newTrait.No_Magasin);
                        From = _MetierMonnaiesParites;

                    }

                    // Purchase prices are converted to TailleDecimal places without the rounding
                    // rule.
                    if (pcf.Actif)
                    {
                        _newTaille.PCF = From.ToConvert(_newTaille.PCF, To, this._UserParams.LocalComportement.TailleDecimal);
                        _newTaille.PA_Reel = From.ToConvert(_newTaille.PA_Reel, To, this._UserParams.LocalComportement.TailleDecimal);
                    }
                    else if (parevient.Actif)
                    {
                        _newTaille.PA_Reel = From.ToConvert(_newTaille.PA_Reel, To, this._UserParams.LocalComportement.TailleDecimal);
                    }
                    // Sale prices are converted and then rounded with the import rounding rule
                    // only when ChangementMonnaisPA is false.
                    if ((TBool)_InfoImportation[OptionImportion.ChangementMonnaisPA].Donnee == TBool.False)
                    {
                        if (ppv.Actif)
                        {
                            _newTaille.Pv = pc.Round(From.ToConvert(_newTaille.Pv, To, _UserParams.LocalComportement.TailleDecimal), _UserParams.LocalComportement.TailleDecimal);
                        }
                        if (ppht.Actif)
                        {
                            _newTaille.PvHT = pc.Round(From.ToConvert(_newTaille.PvHT, To, _UserParams.LocalComportement.TailleDecimal), _UserParams.LocalComportement.TailleDecimal);
                        }
                    }
                }
                #endregion

                InfoChamp iqte = _InfoImportation[ChampDImportation.Qte];
                if (iqte.Actif)
                {
                    _newTaille.Qte = iqte.ChampInt;
                }

                // Without an active quantity column Qte stays 0, so the size is reported and not
                // added; zero or negative quantities are skipped the same way.
                if (_newTaille.Qte > 0)
                {
                    _newTrait.Tailles.Add(_Gencod, _newTaille);
                }
                else
                {
                    _IExtracteur.Message(LoadPack.StringFormat("Il n'a pas de quantité pour le gencod ({0})", _Gencod));
                }
            }
            else
            {
                // A repeated gencod adds its quantity to the existing size but keeps the first
                // line's prices, and is also logged as an error.
                InfoChamp iqte = _InfoImportation[ChampDImportation.Qte];
                if (iqte.Actif)
                {
                    _newTrait.Tailles[_Gencod].Qte += iqte.ChampInt;
                }

                MessageErr(LoadPack.StringFormat("Seconde entrée pour le gencod ({0})", _Gencod));
            }
            #endregion
        }

        /// <summary>
        /// Reads every returned row and keeps only the last one as an eight-element array; the
        /// context is reset to null first so an empty result is detectable in Import.
        /// </summary>
        private void readGencode_DatasTraitment(SQLDirectReader Reader, SQLReaderResult SqlDataResult)
        {

            #region Calcul du gencod

            Reader.ContextReturnData = null;
            while (SqlDataResult.DataReader.Read())
            {
                // Lets the user cancel a long read between rows.
                Reader.CancelCheck();


                string _No_CritMod = SqlDataResult.DataReader.GetString(0);
                string _No_LibTaille = SqlDataResult.DataReader.GetString(1);
                string _No_Groupe_Taxe = SqlDataResult.DataReader.GetString(3);

                string _No_Article = "";
                decimal _Pv = 0;
                decimal _PA_HC = 0;
                bool _PM = false;

                decimal _PvHT = 0;
                // A null no_article means the LEFT JOIN found no article in the store: article
                // number stays empty and prices stay 0, which Import treats as "no database
                // price".
                if (!SqlDataResult.DataReader.IsDBNull(2))
                {
                    _No_Article = SqlDataResult.DataReader.GetString(2);
                    _PA_HC = SqlDataResult.DataReader.GetDecimal(4);
                    _PM = SqlDataResult.DataReader.GetBoolean(6);
                    if (!SqlDataResult.DataReader.IsDBNull(5))
                    {
                        _Pv = SqlDataResult.DataReader.GetDecimal(5);
                    }
                    if (!SqlDataResult.DataReader.IsDBNull(7))
                    {
                        _PvHT = SqlDataResult.DataReader.GetDecimal(7);
                    }
                }

                // Order of this array is the contract with the indexes used in Import.
                Reader.ContextReturnData =
                    new object[] { _No_CritMod, _No_LibTaille, _No_Article, _No_Groupe_Taxe, _PA_HC, _Pv, _PM, _PvHT };
            }
            #endregion
        }


        /// <summary>
        /// Must run before any Import call: it creates the grouping dictionary and reads the
        /// supplier of the referencing parameter.
        /// </summary>
        protected override void Init(ProgressTraitment Source)
        {
            Source.Stats.ClearSteps();
            Source.Stats.AddStep(new ProgressStep(LoadPack.Translate("Importation des réceptions sur commandes"), LoadPack.Translate("Traitement du fichier"), false));
            Source.Stats.Invalidate();

            _IExtracteur.Message(LoadPack.Translate("Traitement des réceptions sur commandes"));
            _DicLignes = new Dictionary<string, LigneRec>();

            // The supplier number is read once here and set on every document in Enregistrement.
            _No_Fournisseur = _IExtracteur.DonneeMoiLeNoDe(Source, string.Format("SELECT no_fournisseur FROM param_referencier WHERE no_param_referencier = '{0}'", _No_Param_Referencier));
        }
        protected override void Fin(ProgressTraitment Source)
        {
            // Any counted error stops the run and nothing is written.
            if (this.CptError != 0)
            {
                this._ToBeContinue = false;
                return;
            }
            if (_IExtracteur.Graphique)
            {
                Enregistrement(Source);
            }
        }
        /// <summary>
        /// Writes all groups in one transaction: groups are turned into MetierRecCde documents
        /// keyed without critmod, so several models with the same store, collection, date and tags
        /// share one document.
        /// </summary>
        public override void Enregistrement(ProgressTraitment Source)
        {
            // Documents by store-collection-date-tags key; also read by the EvCloture handler
            // below.
            Dictionary<string, MetierRecCde> dicEnt = new Dictionary<string, MetierRecCde>();

            ContexteMetier contexteMetier = _IExtracteur.CreateContexteMetier(Source);
            // Handler on the transaction's EvCloture event: closes each document unless NoCloture
            // is set, then reports every movement header sharing an entmulti with the saved ones.
            contexteMetier.Transaction(true, true).EvCloture += delegate(object sender, ContexteMetier.ContextEventCommitArgs e)
            {
                if(_InfoImportation[OptionImportion.NoCloture].TBool == TBool.False)
                { 
                foreach (MetierRecCde TraitRec in dicEnt.Values)
                {
                    TraitRec.Cloture(contexteMetier);
                }
                }
                // Header numbers from every document, turned into an IN list for the report query.
                List<long> noMvts = new List<long>();
                foreach (MetierRecCde TraitRec in dicEnt.Values)
                {
                    noMvts.AddRange(TraitRec.GetNoEntetes());
                }

                contexteMetier.SQLReader(
                    string.Format(
@"SELECT DISTINCT e.code_ent, co.libelle FROM entmvt AS e LEFT JOIN collection AS co USING(no_collection) WHERE e.entmulti IN(SELECT entmulti FROM entmvt WHERE no_entmvt IN({0}))",
                     StringSQL.GenerationIN(noMvts)),
                            (SQLReaderResult data) =>
                            {
                                _IExtracteur.Message(
                                    LoadPack.StringFormat("Création ou modification du bon de réception sur commande N° {0} de la collection {1}",
                                    ProcedureFormatage.PCode(_UserParams, null, data.DataReader.GetInt64(0)),
                                    data.DataReader.GetString(1)));
                            });

            };

            // Any exception rolls the whole transaction back and is rethrown wrapped.
            try
            {
                int _Cpt = 0;
                InfoChamp imag = _InfoImportation[ChampDImportation.Magasin];
                InfoChamp icol = _InfoImportation[ChampDImportation.Collection];
                DescriptionChamp lb = _IExtracteur.InfoTables.ReturnObject("entmvt").Champs.ReturnObject("libelle");
                DescriptionChamp EntCde = _IExtracteur.InfoTables.ReturnObject("entcde").Champs.ReturnObject("tag");

                InfoChamp iCoefPa = _InfoImportation[ChampDImportation.PA_Reel];
                InfoChamp iPa = _InfoImportation[ChampDImportation.PA];
                InfoChamp iPv = _InfoImportation[ChampDImportation.PV];

                List<LigneRec> l = new List<LigneRec>();
                l.AddRange(_DicLignes.Values);



                // Sort by critmod, then delivery date, collection, order tag and movement tag, so
                // sizes are added to documents in a stable order; the store is not part of the
                // sort.
                l.Sort(new Comparison<LigneRec>(delegate(LigneRec x, LigneRec y)
                {
                    int i = x.No_CritMod.CompareTo(y.No_CritMod);
                    if (i != 0) { return i; }
                    i = x.DateLiv.CompareTo(y.DateLiv);
                    if (i != 0) { return i; }
                    i = x.No_Collection.CompareTo(y.No_Collection);
                    if (i != 0) { return i; }

                    string tama = x.TagCde;
                    string tamb = y.TagCde;
                    i = tama.CompareTo(tamb);
                    if (i != 0) { return i; }

                    tama = x.TagMvt;
                    tamb = y.TagMvt;
                    i = tama.CompareTo(tamb);
                    if (i != 0) { return i; }
                    return i;
                }));

                foreach (LigneRec TraitRec in l)
                {
                    // Groups whose sizes were all skipped for lack of quantity produce no
                    // document.
                    if (TraitRec.Tailles.Count != 0)
                    {

                        // When the stored number fails _AModifier and the store column is active,
                        // it is looked up again from the raw code; a second failure rolls back and
                        // abandons the whole file.
                        if (!_AModifier(TraitRec.No_Magasin) && imag.Actif)
                        {
                            TraitRec.No_Magasin = NoMagasin(Source, TraitRec.Magasin.Replace("'", "''"));
                            if (!_AModifier(TraitRec.No_Magasin))
                            {
                                MessageErr(LoadPack.StringFormat("Le code magasin ({0}) n'est pas défini, le fichier est ignoré", TraitRec.Magasin.ToUpper()));
                                contexteMetier.RollBack();
                                return;
                            }
                        }
                        // Same re-check for the collection, using the _RCollection query with the
                        // raw code and the referencing parameter.
                        if (!_AModifier(TraitRec.No_Collection) && icol.Actif)
                        {
                            TraitRec.No_Collection = _IExtracteur.DonneeMoiLeNoDe(Source, string.Format(_RCollection,
                            TraitRec.Collection.Replace("'", "''"), _No_Param_Referencier));

                            if (!_AModifier(TraitRec.No_Collection))
                            {
                                MessageErr(LoadPack.StringFormat("Le code collection ({0}) n'est pas défini, le fichier est ignoré", TraitRec.Collection.ToUpper()));
                                contexteMetier.RollBack();
                                return;
                            }
                        }

                        // Document key, e.g. "3-7-<short date>-<tag cde>-<tag mvt>"; unlike the
                        // grouping key it omits critmod.
                        string strKey = "";
                        strKey = string.Format("{0}-{1}-{2:d}-{3}-{4}",
                        TraitRec.No_Magasin,
                        TraitRec.No_Collection,
                        TraitRec.DateLiv,
                        TraitRec.TagCde, TraitRec.TagMvt);

                        MetierRecCde ent = null;
                        // First group for a key creates and configures the document; later groups
                        // with the same key only add lines to it.
                        if (!dicEnt.ContainsKey(strKey))
                        {
                            ent = new MetierRecCde();
                            ent.AddEntCde(contexteMetier, TraitRec.TagCde);

                            ent.SetFourniseurDefaut(Convert.ToInt64(_No_Fournisseur));
                            ent.SetMagasinReception(Convert.ToInt64(TraitRec.No_Magasin));
                            // With the PA_Reel column active the real price is already final, so
                            // the coefficient is set to 1; otherwise the run-wide coefficient is
                            // applied.
                            if (!iCoefPa.Actif)
                            {
                                ent.SetAllCoefPa(_Coef_Pa);
                            }
                            else
                            {
                                ent.SetAllCoefPa(1);
                            }
                            ent.SetAllDateEnt(TraitRec.DateLiv);
                            ent.SetAllFlagType(TypeMvt.Reception);
                            ent.SetAllNoCollection(Convert.ToInt64(TraitRec.No_Collection));
                            ent.SetAllFrais(this._Frais);
                            ent.SetAllLibelle(ALaBonneTaille(LoadPack.StringFormat("Importation du fichier {0}", new System.IO.FileInfo(this._FileName).Name), lb));
                            ent.SetAllTag(TraitRec.TagMvt);
                            if (this._ForcerMonnaies)
                            {
                                ent.SetDoubleMonnaie(_MetierMonnaiesParites);
                            }

                            dicEnt.Add(strKey, ent);
                        }
                        else
                        {
                            ent = dicEnt[strKey];
                        }

                        _Cpt++;

                        foreach (structureTaille Taille in TraitRec.Tailles.Values)
                        {

                            // Real purchase price passed is the file/database PA_Reel when that
                            // column is active, else PCF times the coefficient, e.g. PCF 10 with
                            // coefficient 1.2 gives 12.
                            ent.Add(Convert.ToInt64(TraitRec.No_CritMod), Convert.ToInt64(Taille.No_LibTaille), Taille.Qte,
                                null, Taille.PCF, (iCoefPa.Actif ? Taille.PA_Reel : (Taille.PCF * _Coef_Pa)), Taille.Pv, Taille.PvHT);
                            if (this._ForcerMonnaies)
                            {
                                // The same line is also recorded with the unconverted file prices
                                // in the forced currency, against the reception store.
                                ent.AddPaMonnaies(Convert.ToInt64(TraitRec.No_CritMod), Convert.ToInt64(Taille.No_LibTaille), 
                                    this._MetierMonnaiesParites.GetPariteNoMonnaies(),
                                    Convert.ToInt64(TraitRec.No_Magasin),
                                    Taille.PCFfile, (iCoefPa.Actif ? Taille.PA_Reelfile : (Taille.PCFfile * _Coef_Pa)),
                                    Taille.Pvfile, Taille.PvHTfile);

                            }

                        }

                    }
                }
                // One composition dictionary is shared by all Sauvegarde calls.
                Dictionary<long, int> dicCompo = new Dictionary<long, int>();
                foreach (MetierRecCde TraitRec in dicEnt.Values)
                {
                    TraitRec.Sauvegarde(contexteMetier, dicCompo);
                }

                // Progress is reset to the writing step with _Cpt, the number of groups that had
                // sizes.
                Source.Stats.ClearSteps();
                Source.Stats.AddStep(new ProgressStep(LoadPack.Translate("Importation des réceptions"), LoadPack.Translate("Ecriture dans la base"), true));
                Source.Stats.ChangeToStep(0, _Cpt);
                Source.Stats.Invalidate();

                // The control file instructions are sent to the replicator before the commit.
                contexteMetier.SendToReplicateur(this.AddControlFile());
                contexteMetier.Commit();
            }
            catch (Exception E)
            {
                contexteMetier.RollBack();
                throw new Exception("RollBack", E);
            }
        }
    }
}
