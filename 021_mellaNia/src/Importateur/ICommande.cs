/*
 * Reads an order import file one line at a time and builds purchase orders from it. Each line's
 * store, product code, size and prices are resolved against the database and gathered in memory.
 * Init must run first: it creates the line dictionary and looks up the supplier. Import then
 * merges input lines that share a composite key. Fin saves only when no error was counted and the
 * run is graphical, by calling Enregistrement. Enregistrement groups the gathered lines into order
 * headers, optionally reloads existing orders to modify or cancel them, and commits or rolls back
 * a single business context whose closing handler, set up by Transaction, reports the orders it
 * touched.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.IO;
using System.Linq;
using System.Text;
using TemplateObjet;
using TemplateObjet.API;
using RepGestionBase;
using RepGestionSQL;
using RepCommon;
using RepCommon.Constantes;
using RepMetier;
using LoadResources;
using norteRo.Metier;
using norteRo.Metier.Mouvement;
using norteRo.Metier.BaseSetup;
using TemplateObjet.ParamsControl;
using TemplateObjet.ParamsControl.TypeParametre;
using mellaNia.Utilitaire;
using mellaNia.Common;
using System.Text.RegularExpressions;

namespace mellaNia.Importateur
{
	/// <summary>
	/// Importer for orders; the state in _DicLignes carries from Init through each Import call to
	/// Enregistrement.
	/// </summary>
	public class ICommande : Extracteur
	{
		/// <summary>
		/// One order line held in memory. It is identified by store, collection, model criterion,
		/// both dates and the tags, and its sizes are stored in Tailles.
		/// </summary>
		private class LigneCde
		{
			public Boolean Pm = false;
			public string No_CritMod = string.Empty;
			public bool AnnuleEnt = false;
			public bool AnnuleLig = false;
			public DateTime DateCde = DateTime.MinValue;
			public DateTime DatePrev = DateTime.MinValue;

			public string No_Magasin = string.Empty;
			public string No_Collection = string.Empty;
			public string No_Groupe_Taxe = string.Empty;
			/// <summary>
			/// Keyed by the code read from the input line; a repeated code adds to the quantity of
			/// the existing entry rather than creating a new one.
			/// </summary>
			public Dictionary<string, structureTaille> Tailles = new Dictionary<string, structureTaille>();
			/// <summary>
			/// Raw store and collection codes filled by _CalculNo through ref; Enregistrement uses
			/// them to retry the lookup when the number is rejected.
			/// </summary>
			public string Magasin = string.Empty;
			public string Collection = string.Empty;
			public string Tag = string.Empty;
			public string TagRensaren = string.Empty;
			public string TagLigCde = string.Empty;
		}
		/// <summary>
		/// Prices and quantity for one size. The fields ending in "file" keep the value as read
		/// from the file (after any division by 100) before currency conversion, so a
		/// second-currency price can be stored alongside the converted one.
		/// </summary>
		private class structureTaille
		{
			public decimal PCF = 0;
			public decimal Pa_Reel = 0;
			public decimal Pv = 0;
			public decimal PvHT = 0;
			public decimal PARevient = 0;
			public int Qte = 0;
			public decimal PCFfile = 0;
			public decimal Pvfile = 0;
			public decimal PvHTfile = 0;
			public decimal Pa_Reelfile = 0;
			public string No_Article = String.Empty;
			public string No_LibTaille = string.Empty;
			public string Gencod = string.Empty;
		}
		/// <summary>
		/// Null until Init creates it; Import fills it and Enregistrement reads it.
		/// </summary>
		private Dictionary<string, LigneCde> _DicLignes = null;
		/// <summary>
		/// Read from param_referencier in Init; compared with existing orders and written to every
		/// header.
		/// </summary>
		private string _No_Fournisseur = "";
		private RModele _RModele = null;
		private TypeCde _TypeCde = TypeCde.Magasin;
		private string _No_Magasin = "";
		private DateTime _DateBon = DateTime.MinValue;
		/// <summary>
		/// Multiplies the catalogue purchase price to give the real purchase price when the PA_Reel
		/// column is inactive; for example, a PCF of 20 with a coefficient of 1.5 gives a PA of 30.
		/// </summary>
		private decimal _Coef_Pa = 1;
		private DateTime _DateRec = DateTime.MinValue;
		private string _No_Marque = "";

		/// <summary>
		/// The store, order date and reception date passed here are the defaults used when the
		/// matching file columns are not active.
		/// </summary>
		public ICommande(IExtracteur IExtracteur, IParamsValues UserParams, OptionImp OptionImp, string No_Param_Referencier, string No_Collection, string No_Marque, string No_Magasin, DateTime DateBon, decimal Coef_Pa, DateTime DateRec, TypeCde TypeCde, bool ForcerMonnaies, string No_Monnaies)
			: base(IExtracteur, UserParams, OptionImp, No_Param_Referencier, No_Collection, ForcerMonnaies, No_Monnaies)
		{
			_No_Magasin = No_Magasin;
			_DateBon = DateBon;
			_Coef_Pa = Coef_Pa;
			_DateRec = DateRec;
			_No_Marque = No_Marque;
			_TypeCde = TypeCde;
			// Its RetourWhere supplies the WHERE clause when products are searched by model
			// instead of by code.
			_RModele = new RModele(this, No_Marque);
		}

		public override TImp TypeImport { get => TImp.Commande; }

		/// <summary>
		/// Handles one input line. It resolves the store, finds the product and size with a SQL
		/// lookup, reads the tags, collection and dates, then merges the line into _DicLignes under
		/// its composite key. On a new code it records the size's prices, taken from the file or
		/// the catalogue, scaled and converted; on a repeated code it only adds the quantity.
		/// </summary>
		protected override void Import(ProgressTraitment Source, int Cpt, string Ligne)
		{
			ContexteMetier ContexteMetier = _IExtracteur.CreateContexteMetier(Source);
			Arrondi TypeArrondi = (Arrondi)_InfoImportation[OptionImportion.TypeArrondi].Donnee;
			// Row handler for the lookup. ContextReturnData is overwritten for each row, so only
			// the last row returned is kept.
			void readGencode_DatasTraitment(SQLDirectReader Reader, SQLReaderResult SqlDataResult)
			{
				// Resetting to null lets the caller tell "no row" apart from a result.
				Reader.ContextReturnData = null;

				while (SqlDataResult.DataReader.Read())
				{
					Reader.CancelCheck();
					string no_critmod = SqlDataResult.DataReader.GetString(0);
					string no_libtaille = SqlDataResult.DataReader.GetString(1);
					string no_groupetaxe = SqlDataResult.DataReader.GetString(3);
					decimal pcf = 0;
					decimal pv = 0;
					decimal pvht = 0;
					bool pm = false;

					String no_article = "";
					// With no article for this store, the left join yields null. no_article then
					// stays "", the prices stay 0 and pm stays false, which sends the price logic
					// below to its error branches.
					if (!SqlDataResult.DataReader.IsDBNull(2)) // no_article
					{
						no_article = SqlDataResult.DataReader.GetString(2);
						// pa_hc
						pcf = SqlDataResult.DataReader.GetDecimal(4);
						pm = SqlDataResult.DataReader.GetBoolean(6);
						// pva
						if (!SqlDataResult.DataReader.IsDBNull(5))
						{
							pv = SqlDataResult.DataReader.GetDecimal(5);
						}
						if (!SqlDataResult.DataReader.IsDBNull(7))
						{
							pvht = SqlDataResult.DataReader.GetDecimal(7);
						}
					}

					// Index order read later: 0 critmod, 1 size label, 2 article, 3 tax group, 4
					// catalogue purchase price, 5 sale price, 6 pm, 7 sale price before tax.
					Reader.ContextReturnData = new object[8] { no_critmod, no_libtaille, no_article, no_groupetaxe, pcf, pv, pm, pvht };
				}
			}
			LigneCde LigneCde = new LigneCde();
			string NewTag = "";
			string NewCollection = null;
			// The code may be rewritten by RetourWhere through ref before it is used as the
			// Tailles key.
			string CodeGencod = Gencod(Ligne, true);
			RepCommon.InfoTable InfoTable = _IExtracteur.InfoTables.ReturnObject("ref_magasin");
			RepCommon.InfoTable InfoCollection = _IExtracteur.InfoTables.ReturnObject("ref_collection");

			RepCommon.DescriptionChamp DescChampMagasin = InfoTable.Champs.ReturnObject("code_magasin");
			RepCommon.DescriptionChamp DescChampCollection = InfoCollection.Champs.ReturnObject("code_collection");
			InfoChamp Code1 = _InfoImportation[ChampDImportation.Magasin];
			if (Code1.Actif)
			{
				// With MagasinRensaren false, the code is resolved by _CalculNo. If that fails,
				// the instructions queued so far are sent to the replicator and cleared before the
				// line is skipped.
				if (_InfoImportation[OptionImportion.MagasinRensaren].TBool == TBool.False)
				{
					if ((LigneCde.No_Magasin = _CalculNo(Source, ALaBonneTaille(Code1.Champ, DescChampMagasin), this._ErrMagasin, this._RMagasin, ref _OpenMagasin, ref LigneCde.Magasin, "ref_magasin", "code_magasin", LoadResources.LoadPack.Translate("Le code magasin ({0}) n'est pas défini"), ref NewTag, null)) == "")
					{
						_IExtracteur.SendToReplicateur(Source, _Instructions);
						_Instructions.Clear();
						return;
					}
				}
				else
				{
					// Otherwise the code is resolved by NoMagasin; an empty result skips the line
					// without flushing instructions.
					LigneCde.No_Magasin = NoMagasin(Source, ALaBonneTaille(Code1.Champ, DescChampMagasin));
					if (LigneCde.No_Magasin == "")
					{
						return;
					}
				}
			}
			else
			{
				// Inactive store column: every line goes to the store given to the constructor.
				LigneCde.No_Magasin = _No_Magasin;
			}


			RepCommon.DescriptionChamp DescChampTag = _IExtracteur.InfoTables.ReturnObject("entcde").Champs.ReturnObject("tag");
			InfoChamp IChamp = _InfoImportation[ChampDImportation.EnteteCde];
			if (IChamp.Actif)
			{
				// The tag is lowercased and cut to the size of entcde.tag; with TagCle it is then
				// passed through Ean13.CalculEan.
				LigneCde.Tag = ALaBonneTaille(IChamp.Champ.ToLower(), DescChampTag);
				if (_InfoImportation[OptionImportion.TagCle].TBool == TBool.True)
				{
					LigneCde.Tag = Ean13.CalculEan(LigneCde.Tag);
				}
			}
			InfoChamp IChampRensaren = _InfoImportation[ChampDImportation.EnteteCdeRensaren];
			if (IChampRensaren.Actif)
			{
				LigneCde.TagRensaren = IChampRensaren.Champ.ToLower();
			}

			InfoChamp IChampRensaren1 = _InfoImportation[ChampDImportation.LigCdeRensaren];
			if (IChampRensaren1.Actif)
			{
				LigneCde.TagLigCde = IChampRensaren1.Champ.ToLower();
			}

			InfoChamp IChampRensaren2 = _InfoImportation[ChampDImportation.AnnuleEntCde];
			if (IChampRensaren2.Actif)
			{
				// True only when the lowercased column value equals the value configured in the
				// option.
				LigneCde.AnnuleEnt = ((string)_InfoImportation[OptionImportion.AnnuleEntCde].Donnee == IChampRensaren2.Champ.ToLower());
			}

			InfoChamp IChampRensaren3 = _InfoImportation[ChampDImportation.AnnuleLigCde];
			if (IChampRensaren3.Actif)
			{
				LigneCde.AnnuleLig = ((string)_InfoImportation[OptionImportion.AnnuleLigCde].Donnee == IChampRensaren3.Champ.ToLower());
			}


			string ChaineRequete = "";
			// There are two lookups. The model search starts from article rows of this store. The
			// code search starts from the code table and joins article on the store, so a code can
			// still resolve to a critmod and size when the store has no article.
			if (_InfoImportation[OptionImportion.RechercheModele].TBool == TBool.True)
			{

				ChaineRequete = string.Format("SELECT a.no_critmod, a.no_libtaille, a.no_article, m.no_groupe_taxe, a.pa_hc, a.pva, cm.pm, a.pvaht FROM article"
					 + " AS a LEFT JOIN critmod AS cm ON(cm.no_critmod = a.no_critmod) LEFT JOIN modele AS m ON(m.no_modele = cm.no_modele)"
					 + " LEFT JOIN libtaille AS lt ON(lt.no_libtaille = a.no_libtaille) LEFT JOIN niveau1 AS n1 ON(cm.no_niveau1 = n1.no_niveau1)"
					 + " LEFT JOIN niveau2 AS n2 ON(cm.no_niveau2 = n2.no_niveau2) LEFT JOIN niveau3 AS n3 ON(cm.no_niveau3 = n3.no_niveau3) LEFT JOIN niveau4 AS n4 ON(cm.no_niveau4 = n4.no_niveau4) WHERE a.no_magasin = '{0}' AND {1}", LigneCde.No_Magasin, _RModele.RetourWhere(Source, Cpt, Ligne, ref CodeGencod, false));
			}
			else
			{
				ChaineRequete = string.Format("SELECT cc.no_critmod, cc.no_libtaille, a.no_article, m.no_groupe_taxe, a.pa_hc, a.pva, cm.pm, a.pvaht FROM code AS c"
					+ " LEFT JOIN critcode AS cc ON(cc.no_code = c.no_code) LEFT JOIN article AS a ON(a.no_critmod = cc.no_critmod AND a.no_libtaille = cc.no_libtaille AND a.no_magasin = '{0}')" +
					" LEFT JOIN critmod AS cm ON(cm.no_critmod = cc.no_critmod)"
					+ " LEFT JOIN modele AS m ON(m.no_modele = cm.no_modele) WHERE c.code = '{1}' AND {2}", LigneCde.No_Magasin, CodeGencod.Replace("'", "''"), ConditionCode.RetourWhereArticle("c"));
			}
			SQLDirectReader readGencode = new SQLDirectReader(_IExtracteur.SqlConnection, ChaineRequete);
			readGencode.DatasTraitment += new SQLDirectReader.DataTraitmentEventHandler(readGencode_DatasTraitment);

			readGencode.Execute(Source);
			// No row means an unknown code or model; the line is reported and skipped.
			if (readGencode.ContextReturnData == null)
			{
				MessageErr(LoadResources.LoadPack.StringFormat("Le code ou le modèle ({0}) n'existe pas dans la base", CodeGencod.Split('-')[0]));
				return;
			}

			// The critmod, tax group and pm come from the row kept by the handler.
			LigneCde.No_CritMod = (string)((object[])readGencode.ContextReturnDatas)[0];
			LigneCde.No_Groupe_Taxe = (string)((object[])readGencode.ContextReturnDatas)[3];
			LigneCde.Pm = (bool)((object[])readGencode.ContextReturnDatas)[6];


			InfoChamp ChampCollection = _InfoImportation[ChampDImportation.Collection];
			if (ChampCollection.Actif)
			{
				// The collection is resolved like the store; when the column is inactive, the
				// constructor's collection is used.
				LigneCde.No_Collection = _CalculNo(Source, ALaBonneTaille(ChampCollection.Champ, DescChampCollection), this._ErrCollection, this._RCollection, ref _OpenCollection, ref LigneCde.Collection, "ref_collection", "code_collection", LoadResources.LoadPack.Translate("Le code collection ({0}) n'est pas défini"), ref NewCollection, null);
			}
			else
			{
				LigneCde.No_Collection = _No_Collection;
			}
			InfoChamp DatePrev = _InfoImportation[ChampDImportation.DateLivPre];
			if (DatePrev.Actif)
			{
				// A bad date is reported but does not stop the line; DatePrev then keeps
				// DateTime.MinValue.
				try
				{
					LigneCde.DatePrev = DeFormatDate(DatePrev.Champ, OptionImportion.TypeDate);
				}
				catch
				{
					MessageErr(LoadResources.LoadPack.StringFormat("Erreur de format de date ({0})", DatePrev.Champ));
				}
			}
			else
			{
				// The default delivery date is the reception date with its time part dropped.
				LigneCde.DatePrev = _DateRec.Date;
			}

			InfoChamp DateCde = _InfoImportation[ChampDImportation.DateCde];
			if (DateCde.Actif)
			{
				try
				{
					LigneCde.DateCde = DeFormatDate(DateCde.Champ, OptionImportion.TypeDate);
				}
				catch
				{
					MessageErr(LoadResources.LoadPack.StringFormat("Erreur de format de date ({0})", DateCde.Champ));
				}
			}
			else
			{
				LigneCde.DateCde = _DateBon;
			}

			// The merge key combines store, collection, critmod, both dates in short format, the
			// header tag (the Rensaren tag when that column is active) and the line tag. Input
			// lines with equal keys share one LigneCde.
			NewTag = string.Format("'{0}-{1}-{2}-{3:d}-{4:d}-{5}-{6}", LigneCde.No_Magasin, LigneCde.No_Collection, LigneCde.No_CritMod, LigneCde.DatePrev, LigneCde.DateCde, IChampRensaren.Actif ? LigneCde.TagRensaren : LigneCde.Tag, LigneCde.TagLigCde);
			if (!this._DicLignes.ContainsKey(NewTag))
			{
				this._DicLignes.Add(NewTag, LigneCde);
			}
			else
			{
				// The LigneCde just built is discarded; the stored one keeps the dates and cancel
				// flags of the first line that created it.
				LigneCde = this._DicLignes[NewTag];
			}
			// The first occurrence of a code inside this order line builds its prices; later
			// occurrences only add quantity (see the else branch).
			if (!LigneCde.Tailles.ContainsKey(CodeGencod))
			{
				structureTaille Pri = new structureTaille();

				Pri.No_Article = (string)((object[])readGencode.ContextReturnDatas)[2];
				Pri.No_LibTaille = (string)((object[])readGencode.ContextReturnDatas)[1];

				InfoChamp Pa = _InfoImportation[ChampDImportation.PA];

				// Purchase price precedence: file column first, then the catalogue pa_hc when the
				// article exists and the price is non-zero, otherwise an error. The file value is
				// also copied to the "file" fields for second-currency storage.
				if (Pa.Actif)
				{
					Pri.PCF = Pa.ChampNumeric;
					Pri.PCFfile = Pa.ChampNumeric;
					Pri.Pa_Reel = Pa.ChampNumeric;
					Pri.Pa_Reelfile = Pa.ChampNumeric;
				}
				else if (Pri.No_Article != "")
				{
					if ((decimal)((object[])readGencode.ContextReturnDatas)[4] != 0)
					{
						Pri.PCF = (decimal)((object[])readGencode.ContextReturnDatas)[4];
						Pri.Pa_Reel = (decimal)((object[])readGencode.ContextReturnDatas)[4];
					}
				}
				else
				{
					MessageErr(LoadResources.LoadPack.StringFormat("Il n'y a pas de prix d'achat catalogue dans le magasin #{1} pour le gencod({0})", CodeGencod, LigneCde.No_Magasin));
				}

				// When the PA_Reel column is active it overrides the real price taken from PA;
				// otherwise a non-zero catalogue price is used.
				InfoChamp Pa_Reel = _InfoImportation[ChampDImportation.PA_Reel];

				if (Pa_Reel.Actif)
				{
					Pri.Pa_Reel = Pa_Reel.ChampNumeric;
					Pri.Pa_Reelfile = Pa_Reel.ChampNumeric;
				}
				else if (Pri.No_Article != "")
				{
					if ((decimal)((object[])readGencode.ContextReturnDatas)[4] != 0)
					{
						Pri.Pa_Reel = (decimal)((object[])readGencode.ContextReturnDatas)[4];
					}
				}
				else
				{
					MessageErr(LoadResources.LoadPack.StringFormat("Il n'y a pas de prix d'achat catalogue dans le magasin #{1} pour le gencod({0})", CodeGencod, LigneCde.No_Magasin));
				}

				InfoChamp Pv = _InfoImportation[ChampDImportation.PV];
				InfoChamp PvHT = _InfoImportation[ChampDImportation.PVHT];



				// Sale price with tax: file column first, then the catalogue value. The error is
				// raised only when neither sale price column is active.
				if (Pv.Actif)
				{
					Pri.Pv = Pv.ChampNumeric;
					Pri.Pvfile = Pv.ChampNumeric;
				}
				else
				if (Pri.No_Article != "")
				{
					if ((decimal)((object[])readGencode.ContextReturnDatas)[5] != 0)
					{
						Pri.Pv = (decimal)((object[])readGencode.ContextReturnDatas)[5];
					}
				}
				else
				{
					if (!PvHT.Actif)
					{
						MessageErr(LoadResources.LoadPack.StringFormat("Il n'a pas de prix de vente dans le magasin {0} pour le gencod({0})", CodeGencod, LigneCde.No_Magasin));
					}
				}

				// Sale price before tax follows the same precedence, using catalogue index 7.
				if (PvHT.Actif)
				{
					Pri.PvHT = PvHT.ChampNumeric;
					Pri.PvHTfile = PvHT.ChampNumeric;
				}
				else
				if (Pri.No_Article != "")
				{
					if ((decimal)((object[])readGencode.ContextReturnDatas)[7] != 0)
					{
						Pri.PvHT = (decimal)((object[])readGencode.ContextReturnDatas)[7];
					}
				}
				else
				{
					if (!Pv.Actif)
					{
						MessageErr(LoadResources.LoadPack.StringFormat("Il n'a pas de prix de vente dans le magasin {0} pour le gencod({0})", CodeGencod, LigneCde.No_Magasin));
					}
				}


				// With TypeDePrix true, file prices are in hundredths, so 1250 becomes 12.50. Only
				// values that came from active columns are divided; catalogue prices are left as
				// read.
				if ((TBool)_InfoImportation[OptionImportion.TypeDePrix].Donnee == TBool.True)
				{
					if (Pa.Actif)
					{
						Pri.PCF = Pri.PCF / 100;
						Pri.PCFfile = Pri.PCFfile / 100;
						Pri.Pa_Reel = Pri.Pa_Reel / 100;
						Pri.Pa_Reelfile = Pri.Pa_Reelfile / 100;
					}
					else
					if (Pa_Reel.Actif)
					{
						Pri.Pa_Reel = Pri.Pa_Reel / 100;
						Pri.Pa_Reelfile = Pri.Pa_Reelfile / 100;
					}
					if (Pv.Actif)
					{
						Pri.Pv = Pri.Pv / 100;
						Pri.Pvfile = Pri.Pvfile / 100;
					}
					if (PvHT.Actif)
					{
						Pri.PvHT = Pri.PvHT / 100;
						Pri.PvHTfile = Pri.PvHTfile / 100;
					}

				}
				// Currency conversion applies only to file prices. Inversermonnaies swaps which
				// side is the store currency. The "file" fields are not converted, so they keep
				// the currency of the file.
				if (_ForcerMonnaies)
				{
					MetierMonnaiesParites MonnaiePrelevement = null;
					MetierMonnaiesParites MonnaieDepot = null;
					if ((TBool)_InfoImportation[OptionImportion.Inversermonnaies].Donnee == TBool.False)
					{
						MonnaiePrelevement = RetourMonnaiesMagasin(ContexteMetier, LigneCde.No_Magasin);
						MonnaieDepot = this._MetierMonnaiesParites;
					}
					else
					{
						MonnaieDepot = RetourMonnaiesMagasin(ContexteMetier, LigneCde.No_Magasin);
						MonnaiePrelevement = this._MetierMonnaiesParites;
					}

					if (Pa.Actif)
					{
						Pri.PCF = MonnaiePrelevement.ToConvert(Pri.PCF, MonnaieDepot, _UserParams.LocalComportement.TailleDecimal);
						Pri.Pa_Reel = MonnaiePrelevement.ToConvert(Pri.Pa_Reel, MonnaieDepot, _UserParams.LocalComportement.TailleDecimal);
					}
					else
					if (Pa_Reel.Actif)
					{
						Pri.Pa_Reel = MonnaiePrelevement.ToConvert(Pri.Pa_Reel, MonnaieDepot, _UserParams.LocalComportement.TailleDecimal);
					}
					// Sale prices are converted and rounded with TypeArrondi only when
					// ChangementMonnaisPA is false; otherwise only the purchase prices change
					// currency.
					if ((TBool)_InfoImportation[OptionImportion.ChangementMonnaisPA].Donnee == TBool.False)
					{
						if (Pv.Actif)
						{
							Pri.Pv = TypeArrondi.Round(MonnaiePrelevement.ToConvert(Pri.Pv, MonnaieDepot, _UserParams.LocalComportement.TailleDecimal), _UserParams.LocalComportement.TailleDecimal);
						}
						if (PvHT.Actif)
						{
							Pri.PvHT = TypeArrondi.Round(MonnaiePrelevement.ToConvert(Pri.PvHT, MonnaieDepot, _UserParams.LocalComportement.TailleDecimal), _UserParams.LocalComportement.TailleDecimal);
						}
					}
				}


				InfoChamp Qte = _InfoImportation[ChampDImportation.Qte];
				// With no active or non-empty quantity column, the size quantity stays 0.
				if (Qte.Actif && Qte.Champ != "")
				{
					Pri.Qte = Qte.ChampInt;
				}
				LigneCde.Tailles.Add(CodeGencod, Pri);
			}
			else
			{
				// A repeated code adds its quantity to the first entry; its prices are ignored.
				MessageErr(LoadResources.LoadPack.StringFormat("Seconde entrée pour le gencod ({0})", CodeGencod));

				InfoChamp Qte = _InfoImportation[ChampDImportation.Qte];
				if (Qte.Actif && Qte.Champ != "")
				{
					LigneCde.Tailles[CodeGencod].Qte += Qte.ChampInt;
				}
			}
		}

		/// <summary>
		/// Must run before any Import call, because it creates _DicLignes. It also resets the
		/// progress steps and reads the supplier number of the current parameter set.
		/// </summary>
		protected override void Init(ProgressTraitment Source)
		{
			Source.Stats.ClearSteps();
			Source.Stats.AddStep(new ProgressStep(LoadResources.LoadPack.Translate("Importation des commandes"), LoadResources.LoadPack.Translate("Traitement du fichier"), false));
			Source.Stats.Invalidate();
			_IExtracteur.Message(LoadResources.LoadPack.Translate("Traitement des commandes"));

			this._DicLignes = new Dictionary<string, LigneCde>();
			_No_Fournisseur = _IExtracteur.DonneeMoiLeNoDe(Source, string.Format("SELECT no_fournisseur FROM param_referencier WHERE no_param_referencier = '{0}'", _No_Param_Referencier));
		}
		/// <summary>
		/// Any counted error stops the chain through _ToBeContinue and nothing is written; outside
		/// graphical mode this method does not save.
		/// </summary>
		protected override void Fin(ProgressTraitment Source)
		{
			if (CptError != 0)
			{
				_ToBeContinue = false;
				return;
			}
			if (_IExtracteur.Graphique)
			{
				Enregistrement(Source);
			}
		}
		/// <summary>
		/// Opens a transaction on the context and attaches a closing handler. The handler closes
		/// each gathered header unless NoCloture is set, then reports every order sharing an
		/// entmulti group with those headers, then clears dicEnt. dicEnt is the same instance
		/// Enregistrement fills, so clearing it starts the next batch empty.
		/// </summary>
		private ContexteMetier.ContexteTransaction Transaction(ContexteMetier contextemetier, Dictionary<string, MetierEntrer> dicEnt)
		{
			ContexteMetier.ContexteTransaction Transaction = contextemetier.Transaction(true, true);
			Transaction.EvCloture += (sender, e) =>
			{

				if (_InfoImportation[OptionImportion.NoCloture].TBool == TBool.False)
				{
					foreach (var ent in dicEnt.Values)
					{
						ent.Cloture(contextemetier);
					}
				}

				List<Int64> ListNoEntCde = new List<long>();
				foreach (var ent in dicEnt.Values)
				{
					ListNoEntCde.AddRange(ent.GetNoEntetes());
				}
				// Widens the touched header numbers to all headers in the same entmulti groups,
				// printing each code_ent through PCode together with the collection label.
				contextemetier.SQLReader(string.Format("SELECT DISTINCT e.code_ent, co.libelle FROM entcde AS e LEFT JOIN collection AS co USING(no_collection) WHERE e.entmulti IN(SELECT entmulti FROM entcde WHERE no_entcde IN({0}))", StringSQL.GenerationIN(ListNoEntCde)), (data) =>
			   {
				   IExtracteur.Message(LoadResources.LoadPack.StringFormat("Création ou modification du bon de commande N° {0} de la collection {1}", ProcedureFormatage.PCode(_UserParams, null, data.DataReader.GetInt64(0)), data.DataReader.GetString(1)));
			   });

				dicEnt.Clear();
			};
			return Transaction;
		}
		/// <summary>
		/// Writes the gathered lines. It sorts them, groups them by order (collection, order date,
		/// header tag) and then by line (critmod, delivery date, tag), creates or reloads one
		/// MetierEntrer per order with one header per store, adds lines and size details, saves
		/// each group and commits. Any exception rolls everything back.
		/// </summary>
		public override void Enregistrement(ProgressTraitment Source)
		{
			Dictionary<string, MetierEntrer> dicEnt = new Dictionary<string, MetierEntrer>();
			ContexteMetier contextemetier = _IExtracteur.CreateContexteMetier(Source);
			// The return value is not needed; the closing handler stays registered on the
			// context's transaction.
			Transaction(contextemetier, dicEnt);

			try
			{
				int Cpt = 0;
				InfoChamp Magasin = _InfoImportation[ChampDImportation.Magasin];
				InfoChamp CollectionCde = _InfoImportation[ChampDImportation.Collection];
				RepCommon.InfoTable InfoEntete = _IExtracteur.InfoTables.ReturnObject("entcde");
				RepCommon.DescriptionChamp ChampLib = InfoEntete.Champs.ReturnObject("libelle");
				RepCommon.DescriptionChamp ChampTag = InfoEntete.Champs.ReturnObject("tag");
				InfoChamp TagRensaren = _InfoImportation[ChampDImportation.EnteteCdeRensaren];
				InfoChamp IA_Monnaie = _InfoImportation[ChampDImportation.PA_Reel];
				List<LigneCde> ListLigneCde = new List<LigneCde>();
				ListLigneCde.AddRange(_DicLignes.Values);
				// Sorting by store, collection, order date, tag, critmod and then delivery date
				// keeps lines of the same order together and gives a stable creation order.
				ListLigneCde.Sort((x, y) =>
				{
					int Cmp;
					Cmp = x.No_Magasin.CompareTo(y.No_Magasin);
					if (Cmp != 0)
					{
						return Cmp;
					}
					Cmp = x.No_Collection.CompareTo(y.No_Collection);
					if (Cmp != 0)
					{
						return Cmp;
					}
					Cmp = x.DateCde.CompareTo(y.DateCde);
					if (Cmp != 0)
					{
						return Cmp;
					}

					string XTag = TagRensaren.Actif ? x.TagRensaren : x.Tag;
					string YTag = TagRensaren.Actif ? y.TagRensaren : y.Tag;
					Cmp = XTag.CompareTo(YTag);
					if (Cmp != 0)
					{
						return Cmp;
					}
					Cmp = x.No_CritMod.CompareTo(y.No_CritMod);
					if (Cmp != 0)
					{
						return Cmp;
					}

					Cmp = x.DatePrev.CompareTo(y.DatePrev);
					return Cmp;
				});

				// The outer key is one order, which can span several stores; the inner key is one
				// order line. listeNoMagasins collects the distinct store numbers of each order.
				// For example, lines for stores 1 and 2 with the same collection, date and tag
				// give one MetierEntrer with two headers.
				Dictionary<string, Dictionary<string, List<LigneCde>>> listeCdeTag = new Dictionary<string, Dictionary<string, List<LigneCde>>>();
				Dictionary<string, List<Int64>> listeNoMagasins = new Dictionary<string, List<Int64>>();

				foreach (var lignecde in ListLigneCde)
				{
					string cle = string.Format("{0}-{1:d}-{2}", lignecde.No_Collection, lignecde.DateCde, TagRensaren.Actif ? lignecde.TagRensaren : lignecde.Tag);
					string NewTag = string.Format("{0}-{1:d}-{2}", lignecde.No_CritMod, lignecde.DatePrev, lignecde.Tag);

					if (!listeCdeTag.ContainsKey(cle))
					{
						listeCdeTag.Add(cle, new Dictionary<string, List<LigneCde>>());
					}
					if (!listeCdeTag[cle].ContainsKey(NewTag))
					{
						listeCdeTag[cle].Add(NewTag, new List<LigneCde>());
					}
					listeCdeTag[cle][NewTag].Add(lignecde);

					if (!listeNoMagasins.ContainsKey(cle))
					{
						listeNoMagasins.Add(cle, new List<Int64>());
					}
					// Convert.ToInt64 throws on a non-numeric store number; the outer catch then
					// rolls back.
					if (!listeNoMagasins[cle].Contains(Convert.ToInt64(lignecde.No_Magasin)))
					{
						listeNoMagasins[cle].Add(Convert.ToInt64(lignecde.No_Magasin));
					}
				}
				foreach (var cles in listeCdeTag)
				{
					foreach (var cleEnt in cles.Value)
					{
						MetierEntrer MEntrer = null;

						foreach (var lignecde in cleEnt.Value)
						{
							// A line without sizes has nothing to write and is skipped.
							if (lignecde.Tailles.Count == 0)
							{
								continue;
							}
							// If _AModifier rejects the store number while the store column is
							// active, the raw code is looked up again. A second rejection rolls
							// back the whole save and stops.
							if (!_AModifier(lignecde.No_Magasin) && Magasin.Actif)
							{
								lignecde.No_Magasin = NoMagasin(Source, lignecde.Magasin);
								if (!_AModifier(lignecde.No_Magasin))
								{
									MessageErr(LoadResources.LoadPack.StringFormat("Le code magasin ({0}) n'est pas défini, le fichier est ignoré", lignecde.Magasin.ToUpper()));
									contextemetier.RollBack();
									return;
								}
							}

							if (!_AModifier(lignecde.No_Collection) && CollectionCde.Actif)
							{
								// _RCollection is used as a format string filled with the
								// quote-doubled code and the parameter set number.
								lignecde.No_Collection = IExtracteur.DonneeMoiLeNoDe(Source, string.Format(this._RCollection, lignecde.Collection.Replace("'", "''"), _No_Param_Referencier));
								if (!_AModifier(lignecde.No_Collection))
								{
									MessageErr(LoadResources.LoadPack.StringFormat("Le code collection ({0}) n'est pas défini, le fichier est ignoré", lignecde.Collection.ToUpper()));
									contextemetier.RollBack();
									return;
								}
							}

							string clEnt = cles.Key;
							MetierEntrer.Ligne LigneR = null;

							// The first line of an order creates or reloads the MetierEntrer;
							// later lines of the same order reuse it from dicEnt.
							if (!dicEnt.ContainsKey(clEnt))
							{
								long? no_entcde;

								// With AutoTransaction, every new order after the first commits
								// the previous work and starts a new transaction wired to the same
								// dicEnt.
								if (_InfoImportation[OptionImportion.AutoTransaction].TBool == TBool.True && dicEnt.Count > 0)
								{
									contextemetier.Commit();
									Transaction(contextemetier, dicEnt);
								}
								string tag = ALaBonneTaille(lignecde.Tag, ChampTag);
								no_entcde = null;
								// Modification mode looks for an existing header: by code_ent
								// built from the Rensaren tag when that column is active,
								// otherwise by the header tag if one is set.
								if ((TBool)_InfoImportation[OptionImportion.ModifCde].Donnee == TBool.True)
								{
									string RequeteETag = "";

									if (TagRensaren.Actif)
									{
										RequeteETag = string.Format("SELECT no_entcde, no_fournisseur, no_magasin FROM entcde WHERE code_ent = '{0}'", _ForamtTag(contextemetier, lignecde.TagRensaren, (string)_InfoImportation[OptionImportion.FormatCodeEnteteCde].Donnee).Replace("'", "''"));
									}
									else
									if (tag != "")
									{
										RequeteETag = string.Format("SELECT no_entcde, no_fournisseur, no_magasin FROM entcde WHERE tag = '{0}'", tag.Replace("'", "''"));
									}


									if (RequeteETag != "")
									{
										int cpte = 0;

										// For each matching row, a supplier or store mismatch is
										// reported and that row's number is ignored; only the
										// first row's number is kept, and the count is checked
										// after the loop.
										contextemetier.SQLReader(RequeteETag, (data) =>
										{
											cpte++;
											if (_No_Fournisseur != data.DataReader.GetString(1))
											{
												MessageErr(LoadResources.LoadPack.StringFormat("Le fournisseur n'est pas le même que la commande du tag {0}", tag.ToUpper()));
												return;
											}
											if (lignecde.No_Magasin != data.DataReader.GetString(2))
											{
												MessageErr(LoadResources.LoadPack.StringFormat("Le magasin n'est pas le même que la commande du tag {0}", tag.ToUpper()));
												return;
											}
											if (cpte == 1)
											{
												no_entcde = data.DataReader.GetInt64(0);
											}
										});
										// More than one matching header makes the target
										// ambiguous, so the whole save is rolled back.
										if (cpte > 1)
										{
											MessageErr(LoadResources.LoadPack.StringFormat("Il y a plus d'une entête de commande pour le  tag {0}", tag.ToUpper()));
											contextemetier.RollBack();
											return;
										}
										// Cancelling quantities needs an existing order; when none
										// is found, the save stops here without a commit.
										if (cpte == 0 && (TBool)_InfoImportation[OptionImportion.Qte_Ann].Donnee == TBool.True)
										{
											MessageErr(LoadResources.LoadPack.StringFormat("Impossible de trouver la commande pour le  tag {0} pour l'annulation", tag.ToUpper()));
											return;
										}
										if (no_entcde != null)
										{
											// A found order is marked through ActionCde and saved
											// before being loaded as a MetierEntrer for editing.
											ActionCde mdElem = new ActionCde();
											mdElem.Load(contextemetier, (long)no_entcde);
											mdElem.SetAction(true);
											mdElem.Sauvegarde(contextemetier, false);
											MEntrer = MetierEntrer.LoadCommand(contextemetier, (long)no_entcde);
										}
									}
								}


								if (MEntrer == null)
								{
									MEntrer = MetierEntrer.CreateCommand(contextemetier);
								}
								// Adds one header for each distinct store of this order.
								foreach (long no_mag in listeNoMagasins[clEnt])
								{
									MEntrer.AddEntete(no_mag, null);
								}

								// The coefficient applies only when purchase prices do not come
								// from the PA_Reel column.
								if (!IA_Monnaie.Actif)
								{
									MEntrer.SetAllCoefPa(_Coef_Pa);
								}

								MEntrer.SetAllDateEnt(lignecde.DateCde);
								MEntrer.SetAllFlagType(_TypeCde);
								MEntrer.SetAllNoCollection(Convert.ToInt64(lignecde.No_Collection));
								MEntrer.SetAllNoFournisseur(Convert.ToInt64(this._No_Fournisseur));
								// A reloaded order keeps its existing label; only an empty label
								// gets the import file name.
								if (MEntrer.GetAllLibelle() == "")
								{
									MEntrer.SetAllLibelle(ALaBonneTaille(LoadResources.LoadPack.StringFormat("Importation du fichier {0}", new FileInfo(_FileName).Name), ChampLib));
								}
								MEntrer.SetAllTag(tag);

								if (_ForcerMonnaies)
								{
									MEntrer.SetDoubleMonnaie(contextemetier, _MetierMonnaiesParites);
								}
								dicEnt.Add(clEnt, MEntrer);
							}
							else
							{
								MEntrer = dicEnt[clEnt];
							}
							Cpt++;
							LigneR = null;
							// When modifying a reloaded order, the existing line is found by line
							// tag, by a numeric code from _ForamtTag, or by critmod (optionally
							// together with the delivery date).
							if ((TBool)_InfoImportation[OptionImportion.ModifCde].Donnee == TBool.True && MEntrer.IsCreation() == false)
							{
								InfoChamp LigneModifCde = _InfoImportation[ChampDImportation.LigCdeRensaren];
								string RequeteLigneModifCde = "";
								if (LigneModifCde.Actif)
								{
									string CleLigCde = "";
									if ((TBool)_InfoImportation[OptionImportion.NumTagLigne].Donnee == TBool.True)
									{
										LigneR = MEntrer.LoadLigneTag(contextemetier, lignecde.TagLigCde);
									}
									else
									{
										CleLigCde = _ForamtTag(contextemetier, lignecde.TagLigCde, (string)_InfoImportation[OptionImportion.FormatCodeEnteteCde].Donnee);
										// A line code that is not an integer cannot identify a
										// line; the input line is reported and skipped.
										if (FormatString.IsEntier(CleLigCde))
										{
											LigneR = MEntrer.LoadLigneCodeligne(contextemetier, Convert.ToInt64(CleLigCde));
										}
										else
										{
											MessageErr(LoadResources.LoadPack.StringFormat("tag {0} de la ligne de commande n'est pas un entier", lignecde.TagLigCde.ToUpper()));
											continue;
										}
									}
								}
								else
								{
									int rowAffected = 0;
									if ((TBool)_InfoImportation[OptionImportion.CritModCde].Donnee == TBool.True)
									{
										LigneR = MEntrer.LoadOneLigneCritmod(contextemetier, Convert.ToInt64(lignecde.No_CritMod), ref rowAffected, lignecde.DatePrev);
										RequeteLigneModifCde += string.Format(" AND date_liv = '{0}'", RepCommon.StringSQL.FormatSQLDate(lignecde.DatePrev));
									}
									else
									{
										LigneR = MEntrer.LoadOneLigneCritmod(contextemetier, Convert.ToInt64(lignecde.No_CritMod), ref rowAffected, null);
									}

									// Several lines with the same critmod (and date) make the
									// match ambiguous, so the save stops.
									if (rowAffected > 1)
									{
										MessageErr(LoadResources.LoadPack.StringFormat("Impossible de trouver la ligne, le critère n'est pas unique dans la commande (en fonction de la date de livraison prévisionnelle)", lignecde.TagLigCde.ToUpper()));
										return;
									}

								}

								if (LigneR != null)
								{
									// A line found under a different critmod stops the save; the
									// message is shown only when the line tag column is active.
									if (lignecde.No_CritMod != LigneR.No_CritMod.ToString())
									{
										if (LigneModifCde.Actif)
										{
											MessageErr(LoadResources.LoadPack.StringFormat("Le critmod n'est pas le même que la ligne commande du tag {0}", lignecde.TagLigCde.ToUpper()));
										}
										return;
									}
								}
								else
								if (LigneModifCde.Actif)
								{
									MessageErr(LoadResources.LoadPack.StringFormat("Impossible de trouver la ligne pour le tag {0}, ou elle n'est pas unique", lignecde.TagLigCde.ToUpper()));
									continue;
								}
							}

							if ((TBool)_InfoImportation[OptionImportion.ModifCde].Donnee == TBool.True && LigneR == null)
							{
								// A header in Suppression mode with no matching line has nothing
								// to cancel, so the input line is skipped.
								if (MEntrer.GetOneNoEntete() != null && MEntrer.GetAllFlagMaj() == OpMaj.Suppression)
								{
									MessageErr(LoadResources.LoadPack.StringFormat("la ligne de commande n'existe pas pour le critère {0}, elle ne peut donc être annulée", lignecde.No_CritMod));
									continue;
								}
							}
							// With no existing line, a line for the critmod is added unless the
							// current model already carries it. The first added line for that
							// critmod and store is then used.
							if (LigneR == null)
							{
								if (MEntrer.MetierModele == null || MEntrer.MetierModele.GetCritMod().No_CritMod != Convert.ToInt64(lignecde.No_CritMod))
								{
									MEntrer.AddLigne(contextemetier, null, Convert.ToInt64(lignecde.No_CritMod), null);
								}

								LigneR = MEntrer.GetAddLignes(contextemetier, Convert.ToInt64(lignecde.No_CritMod), Convert.ToInt64(lignecde.No_Magasin), null)[0];
							}
							LigneR.DatePrev = lignecde.DatePrev;
							// ligne
							foreach (var taille in lignecde.Tailles.Values)
							{
								MetierEntrer.Detail Elem = LigneR.GetDetail(Convert.ToInt64(taille.No_LibTaille));
								// In creation mode, a size that already has a detail (for example
								// from another delivery date group) has its quantity added rather
								// than replaced.
								if (Elem != null && (TBool)_InfoImportation[OptionImportion.ModifCde].Donnee == TBool.False)
								{
									Elem.Qte = Elem.Qte + taille.Qte;
								}
								else
								{
									// A known article creates its detail by article number.
									// Otherwise the detail is created from the size number with
									// catalogue and real prices; for example, with PCF 20 and
									// coefficient 1.5 and no PA_Reel column, PA is 30.
									if (taille.No_Article != "")
									{
										Elem = LigneR.AddDetail(contextemetier, Convert.ToInt64(taille.No_Article), null, null, null, null, null);
									}
									else
									{
										Elem = LigneR.AddDetail(contextemetier, null, Convert.ToInt64(taille.No_LibTaille), null, taille.PCF, IA_Monnaie.Actif ? taille.Pa_Reel : (taille.PCF * _Coef_Pa), null);

										Elem.SetPV(taille.Pv, taille.PvHT);
									}
									Elem.PCF = taille.PCF;
									Elem.PA = IA_Monnaie.Actif ? taille.Pa_Reel : (taille.PCF * _Coef_Pa);
									Elem.SetPV(taille.Pv, taille.PvHT);
									if (_ForcerMonnaies)
									{
										// Second-currency prices use the "file" fields, which hold
										// the prices before conversion.
										Elem.AddPaMonnaies(this._MetierMonnaiesParites.GetPariteNoMonnaies(), taille.PCFfile, IA_Monnaie.Actif ? taille.Pa_Reelfile : (taille.PCFfile * _Coef_Pa));
										Elem.SetPV2(taille.Pvfile, taille.PvHTfile);
									}
									if ((TBool)_InfoImportation[OptionImportion.ModifCde].Donnee == TBool.True) // C'est pour recalculer les quantités restant à livrer
									{
										// An existing line under a Suppression header is
										// cancelled. With Qte_Ann, the file quantity is added to
										// the cancelled quantity, capped so Qt_Cde - Qt_Liv -
										// Qt_Ann stays at least 0, with a floor of 0. For example,
										// ordered 10, delivered 4, cancelled 1 and file 8 gives 9,
										// which exceeds the remaining quantity, so the cancelled
										// quantity becomes 6.
										if (LigneR.IsPrimaryKey && MEntrer.GetAllFlagMaj() == OpMaj.Suppression)  // Annulation de la quantité ou suppresion si quantité = 0 // Il faut vérifier que la ligne existe en base
										{
											if ((TBool)_InfoImportation[OptionImportion.Qte_Ann].Donnee == TBool.True)
											{
												Elem.Qt_Ann = Elem.Qt_Ann + taille.Qte; ;
												if (Elem.Qt_Cde - Elem.Qt_Liv - Elem.Qt_Ann < 0)
												{
													Elem.Qt_Ann = Elem.Qt_Cde - Elem.Qt_Liv;
													if (Elem.Qt_Ann < 0)
													{
														Elem.Qt_Ann = 0;
													}
												}
											}
											else
											if (lignecde.AnnuleEnt)
											{
												Elem.QteAnnule();
											}
											else
											if (lignecde.AnnuleLig)
											{
												Elem.QteAnnule();
											}
											else
											{
												Elem.Qte = taille.Qte;
											}
										}
										else // Sinon on fait la mise à jour
										if (MEntrer.GetAllFlagMaj() != OpMaj.Suppression)
										{
											// In update mode the file quantity replaces the
											// ordered quantity, except when Qte_Ann is set.
											if ((TBool)_InfoImportation[OptionImportion.Qte_Ann].Donnee != TBool.True)
											{
												Elem.Qte = taille.Qte;
											}
										}
									}
									else
									{
										Elem.Qte = taille.Qte;
									}
								}
							}
						}
						// Each line group is saved as soon as its input lines are processed.
						MEntrer.Sauvegarde(contextemetier, true);
					}
				}

				Source.Stats.ClearSteps();
				Source.Stats.AddStep(new ProgressStep(LoadResources.LoadPack.Translate("Importation des commandes"), LoadResources.LoadPack.Translate("Ecriture dans la base"), true));
				// The progress step is sized with Cpt, the number of input lines that reached
				// order processing.
				Source.Stats.ChangeToStep(0, Cpt);
				Source.Stats.Invalidate();

				// The control file is queued to the replicator inside the transaction, before the
				// commit.
				contextemetier.SendToReplicateur(AddControlFile(), RepPriorities.Higt, JobTypes.User, null, false);
				contextemetier.Commit();
			}
			catch (Exception ex)
			{
				// Any failure undoes all uncommitted work and is rethrown wrapped, with the
				// original as inner exception.
				contextemetier.RollBack();
				throw new Exception("RollBack", ex);
			}
		}

		/// <summary>
		/// Turns a tag into a numeric code. With no format, an empty tag gives "0" and any other
		/// tag is returned unchanged. With a format, the regex runs on the lowercased tag, and the
		/// first match gives cpt shifted left 14 bits plus the "nur" group, or the context NUR when
		/// that group is empty. For example, cpt 3 and nur 5 give 3 × 16384 + 5 = 49157. No match
		/// gives "0".
		/// </summary>
		private string _ForamtTag(ContexteMetier ContexteMetier, string Chaine, string Format)
		{
			if (Format == null || Format == "")
			{
				if (Chaine == "")
				{
					return "0"
;				}
				return Chaine;
			}
			string Retour = "0";

			Regex regex = new Regex(Format);

			foreach (Match match in regex.Matches(Chaine.ToLower()))
			{
				GroupCollection groups = match.Groups;
				string Cpt = groups["cpt"].Value.Trim();
				string NUR = ContexteMetier.NUR.ToString();
				if (groups["nur"].Value != null && groups["nur"].Value.Trim() != "")
				{
					NUR = groups["nur"].Value.Trim();
				}
				// Convert.ToInt64 throws when the "cpt" group is empty or not numeric.
				Int64 NoNur = (Convert.ToInt64(Cpt) << 14) + Convert.ToInt64(NUR);
				return NoNur.ToString();
			}
			return Retour;
		}
	}
}
