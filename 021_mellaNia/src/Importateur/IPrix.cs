/*
 * Imports a price-change file line by line and saves the result as price-change receipt documents.
 * For each file line, Import finds the store(s) and the collection and queries the articles that
 * match the line's code or model. It then hands each row to AddTaille, which compares the file
 * prices with the stored ones and keeps only sizes that changed. Records are gathered in a
 * dictionary that Init must create before the first line and that spans the whole file. Fin calls
 * Enregistrement only when no error was counted and the extractor is graphical; Enregistrement
 * writes everything in one transaction and closes and reports the documents when that transaction
 * closes.
 */
namespace mellaNia.Importateur
{
	using System;
	using System.Collections.Generic;
	using System.IO;
	using LoadResources;
	using RepCommon.Pieces;
	using RepGestionBase;
	using RepGestionSQL;
	using RepGestionSQL.Debug;
	using RepMetier;
	using norteRo.Metier;
	using norteRo.Metier.BaseSetup;
	using norteRo.Metier.Mouvement;
	using mellaNia.Common;
	using mellaNia.Common.Utilitaires;
	using mellaNia.Utilitaire;
	using RepCommon;
	using RepMetier.Utilitaires;
	using TemplateObjet;
	using TemplateObjet.ParamsControl.TypeParametre;

	// Classe permettant l'importation des changements de prix.


	public class IPrix : Extracteur
	{
		#region Structure
		/// <summary>
		/// Prices for one size. The fields ending in "file" keep the values as read from the file,
		/// while PCF, PA_Reel, Pv, PvHT and Pamp may later be converted to another currency.
		/// </summary>
		private class structureTaille
		{
			public decimal PCF;
			public decimal PA_Reel;
			public decimal Pv;
			public decimal PvHT;
			public decimal PvfileHT;
			public decimal PARevient;
			public int Qte;
			public decimal Pamp;
			public decimal PCFfile;
			public decimal PA_Reelfile;
			public decimal Pvfile;
			public string No_Article = "";
			public string No_LibTaille = "";
		}


		/// <summary>
		/// One record per store, collection and model (critmod), built from one or more file lines.
		/// Tailles is keyed by article number, or by "-" plus the size number when there is no
		/// article.
		/// </summary>
		private class LigneRec
		{
			public bool Pm;
			public string No_CritMod = "";
			public string No_Magasin = "";
			public string No_Collection = "";
			public string No_Groupe_Taxe = "";
			public Dictionary<string, structureTaille> Tailles = new Dictionary<string, structureTaille>();
			public string Magasin = "";
			public string Collection = "";
			public DateTime DateActif = DateTime.Now;
		}

		#endregion
		/// <summary>
		/// Created by Init and filled by Import across all file lines. Keys have the form
		/// "'store-collection-critmod", for example store 12, collection 3 and critmod 450 give
		/// "'12-3-450".
		/// </summary>
		private Dictionary<string, LigneRec> _DicLignes;
		private DateTime _DateBon;

		/// <summary>
		/// Starts as the list passed to the constructor; when the store column is active, it is
		/// replaced by a one-item list for each line.
		/// </summary>
		private List<string> _ListMagasin;

		private string _No_Marque = "";
		private RModele _RModele;

		public IPrix(IExtracteur IExtracteur, TemplateObjet.ParamsControl.IParamsValues UserParams, OptionImp OptionImp, string No_Param_Referencier, string No_Collection, string No_Marque, List<string> ListMagasin, DateTime DateBon, bool ForcerMonnaies, string No_Monnaies)
			: base(IExtracteur, UserParams, OptionImp, No_Param_Referencier, No_Collection, ForcerMonnaies, No_Monnaies)
		{
			this._ListMagasin = ListMagasin;
			this._No_Marque = No_Marque;
			this._DateBon = DateBon;
			this._RModele = new RModele(this, No_Marque);
		}

		public override TImp TypeImport
		{
			get
			{
				return TImp.ChangementPrix;
			}
		}

		protected override void Import(TemplateObjet.ProgressTraitment Source, int Cpt, string Ligne)
		{
			ContexteMetier ContexteMetier = this._IExtracteur.CreateContexteMetier(Source);
			string KeyDico = "";
			string S = null;

			// Gencod is passed by ref to RetourWhere, which may change it; its part before the
			// first '-' is reused in the not-found message.
			string Gencod = this.Gencod(Ligne, true);

			InfoTable RefMAg = ((TChamps<InfoTable>)this._IExtracteur.InfoTables).ReturnObject("ref_magasin");
			InfoTable RefCollection = ((TChamps<InfoTable>)this._IExtracteur.InfoTables).ReturnObject("ref_collection");

			DescriptionChamp DCMagasin = ((TChamps<DescriptionChamp>)RefMAg.Champs).ReturnObject("code_magasin");
			DescriptionChamp DCCOllection = ((TChamps<DescriptionChamp>)RefCollection.Champs).ReturnObject("code_collection");

			InfoChamp ICMag = this._InfoImportation[ChampDImportation.Magasin];
			InfoChamp ICCol;
			// With an active store column, the constructor's store list is dropped and only the
			// store named on this line is processed.
			if (ICMag.Actif)
			{
				this._ListMagasin = new List<string>();
				string NoMagasin = "";
				string MagasinRech = ICMag.Champ;
				// When MagasinRensaren is off, the store is found by code; on failure, pending
				// instructions are sent to the replicator and cleared before the line is skipped.
				// The else branch skips without flushing.
				if ((int)this._InfoImportation[OptionImportion.MagasinRensaren].TBool == (int)TBool.False)
				{
					NoMagasin = this._CalculNo(Source, this.ALaBonneTaille(ICMag.Champ, DCMagasin),
						this._ErrMagasin, this._RMagasin, ref this._OpenMagasin, ref MagasinRech, "ref_magasin",
						"code_magasin", LoadPack.Translate("Le code magasin ({0}) n'est pas défini"),
						ref KeyDico);

					if (NoMagasin == "")
					{
						this._IExtracteur.SendToReplicateur(Source, this._Instructions);
						this._Instructions.Clear();
						return;
					}
					this._ListMagasin.Add(NoMagasin);
				}
				else
				{
					NoMagasin = this.NoMagasin(Source, this.ALaBonneTaille(ICMag.Champ, DCMagasin));
					if (NoMagasin == "")
					{
						return;
					}
					this._ListMagasin.Add(NoMagasin);
				}
			}

			string NoCollection = "";
			string Collection = "";
			ICCol = this._InfoImportation[ChampDImportation.Collection];
			// S only receives a key that is not used afterwards; Collection receives the code by
			// ref and is copied into each record.
			if (ICCol.Actif)
			{
				NoCollection = this._CalculNo(Source, this.ALaBonneTaille(ICCol.Champ, DCCOllection),
					this._ErrCollection,
					this._RCollection, ref this._OpenCollection, ref Collection, "ref_collection", "code_collection",
					 LoadPack.Translate("Le code collection ({0}) n'est pas défini"), ref S);
			}
			else
			{
				NoCollection = this._No_Collection;
			}
			// One query per store; the first store with no matching row ends the whole line.
			foreach (string NoMagasin in this._ListMagasin)
			{
				this.RetourMonnaiesMagasin(ContexteMetier, NoMagasin);
				string SqlCode;
				// In model mode, the store's articles are filtered by the model WHERE clause. In
				// code mode, the article join is a LEFT JOIN, so a code with no article in this
				// store still returns a row whose article columns are null.
				if (this._InfoImportation[OptionImportion.RechercheModele].TBool == TBool.True)
				{
					SqlCode = string.Format(
						"SELECT a.no_critmod, a.no_libtaille, a.no_article, m.no_groupe_taxe, a.pa_hc, a.pva, cm.pm, a.stock, a.pa, a.pvaht "
						+ "FROM article AS a "
						+ "LEFT JOIN critmod AS cm ON(cm.no_critmod = a.no_critmod) "
						+ "LEFT JOIN modele AS m ON(m.no_modele = cm.no_modele) "
						+ "LEFT JOIN libtaille AS lt ON(lt.no_libtaille = a.no_libtaille) "
						+ "LEFT JOIN niveau1 AS n1 ON(cm.no_niveau1 = n1.no_niveau1) "
						+ "LEFT JOIN niveau2 AS n2 ON(cm.no_niveau2 = n2.no_niveau2) "
						+ "LEFT JOIN niveau3 AS n3 ON(cm.no_niveau3 = n3.no_niveau3) "
						+ "LEFT JOIN niveau4 AS n4 ON(cm.no_niveau4 = n4.no_niveau4) "
						+ "WHERE a.no_magasin = '{0}' AND {1}",
						NoMagasin.Replace("'", "''"), this._RModele.RetourWhere(Source, Cpt, Ligne, ref Gencod, false));
				}
				else
				{
					SqlCode = string.Format(
						"SELECT cc.no_critmod, cc.no_libtaille, a.no_article, m.no_groupe_taxe, a.pa_hc, a.pva, cm.pm, a.stock, a.pa, a.pvaht "
						+ "FROM code AS c "
						+ "LEFT JOIN critcode AS cc ON(cc.no_code = c.no_code) "
						+ "LEFT JOIN article AS a ON(a.no_critmod = cc.no_critmod AND a.no_libtaille = cc.no_libtaille AND a.no_magasin = '{0}') "
						+ "LEFT JOIN critmod AS cm ON(cm.no_critmod = cc.no_critmod) "
						+ "LEFT JOIN modele AS m ON(m.no_modele = cm.no_modele) "
						+ "WHERE c.code = '{1}' AND {2}",
						NoMagasin.Replace("'", "''"), Gencod.Replace("'", "''"), ConditionCode.RetourWhereArticle("c"));
				}

				SQLDirectReader DirectReader = new SQLDirectReader(this._IExtracteur.SqlConnection, SqlCode);
				DirectReader.DatasTraitment += (SQLDirectReader Reader, SQLReaderResult SqlDataResult) =>
					{
						((TemplateObjet.ProgressTraitment)Reader).ContextReturnData = null;
						while (SqlDataResult.DataReader.Read())
						{
							((TemplateObjet.ProgressTraitment)Reader).CancelCheck();
							LigneRec Rec = new LigneRec();
							Rec.No_Magasin = NoMagasin;
							Rec.No_Collection = NoCollection;
							Rec.Collection = Collection;

							string NoCritMod = SqlDataResult.DataReader.GetString(0);
							string NoLibelleTaille = SqlDataResult.DataReader.GetString(1);
							string NoGroupeTaxe = SqlDataResult.DataReader.GetString(3);
							bool PmMod = SqlDataResult.DataReader.GetBoolean(6);

							decimal Pv = new decimal();
							decimal Pcf = new decimal();
							decimal Pa = new decimal();
							int Stock = 0;
							string NoArticle = "";

							decimal PvfileHT = new decimal();

							// A null article number leaves prices and stock at zero and NoArticle
							// empty, so AddTaille keys the size by "-" plus the size number. The
							// pva and pvaht columns can be null on their own.
							if (!SqlDataResult.DataReader.IsDBNull(2))
							{
								NoArticle = SqlDataResult.DataReader.GetString(2);
								Pcf = SqlDataResult.DataReader.GetDecimal(4);
								Pa = SqlDataResult.DataReader.GetDecimal(8);
								if (!SqlDataResult.DataReader.IsDBNull(5))
								{
									Pv = SqlDataResult.DataReader.GetDecimal(5);
								}
								Stock = SqlDataResult.DataReader.GetInt32(7);
								if (!SqlDataResult.DataReader.IsDBNull(9))
								{
									PvfileHT = SqlDataResult.DataReader.GetDecimal(9);
								}
							}

							Rec.No_CritMod = NoCritMod;
							Rec.No_Groupe_Taxe = NoGroupeTaxe;
							Rec.Pm = PmMod;
							// The first row for a key stores the new record; later rows for the
							// same store, collection and model, from this line or a later one,
							// reuse the stored record and drop the new one.
							KeyDico = string.Format("'{0}-{1}-{2}", Rec.No_Magasin, Rec.No_Collection, Rec.No_CritMod);
							if (!this._DicLignes.ContainsKey(KeyDico))
							{
								this._DicLignes.Add(KeyDico, Rec);
							}
							else
							{
								Rec = this._DicLignes[KeyDico];
							}
							// The date is set on every row and overwrites the shared record, so
							// the last line wins. A date that cannot be parsed is reported and the
							// previous date is kept.
							InfoChamp ICDate = this._InfoImportation[ChampDImportation.DateActive];
							if (ICDate.Actif)
							{
								try
								{
									Rec.DateActif = this.DeFormatDate(ICDate.Champ, OptionImportion.TypeDate);
								}
								catch
								{
									this.MessageErr(LoadPack.StringFormat("Erreur de format de date ({0})", ICDate.Champ));
								}
							}
							else
							{
								Rec.DateActif = this._DateBon;
							}

							this.AddTaille(Reader, Rec, NoArticle, NoLibelleTaille, Pcf, Pa, Pv, Stock, PvfileHT);
							((TemplateObjet.ProgressTraitment)Reader).ContextReturnData = new object[] { NoCritMod, NoLibelleTaille, NoArticle, NoGroupeTaxe, Pa, Pv, PmMod, Stock, PvfileHT};
						}
					};
				((TemplateObjet.ProgressTraitment)DirectReader).Execute(Source);
				// No row was read for this store, so the error is reported and the remaining
				// stores of the line are skipped. For example, "ABC-12" is reported as "ABC".
				if (((TemplateObjet.ProgressTraitment)DirectReader).ContextReturnData == null)
				{
					this.MessageErr(LoadPack.StringFormat("Le code ou le modèle ({0}) n'existe pas dans la base", Gencod.Split('-')[0]));
					return;
				}
			}
		}

		/// <summary>
		/// Compares the file prices with the stored prices passed in, counting each difference in
		/// Chg, and adds the size only if Chg &gt; 0 or the price-change document is forced.
		/// Example: with the file PCF 10.00 equal to the stored 10.00 and no other price column
		/// active, Chg stays 0 and the size is dropped.
		/// </summary>
		private void AddTaille(TemplateObjet.ProgressTraitment Source, LigneRec ligneRec, string No_Article, string No_LibTaille, decimal PCF, decimal PA, decimal PV, int Qte, decimal PVHT)
		{
			ContexteMetier ContexteMetier = this._IExtracteur.CreateContexteMetier(Source);
			// Sizes are keyed by article number, or by size number when there is no article, so a
			// second file line for the same article is never applied; it is reported as a second
			// entry only when the size-control option is off.
			string CleTaille = No_Article != "" ? No_Article : "-" + No_LibTaille;
			if (!ligneRec.Tailles.ContainsKey(CleTaille))
			{
				int Chg = 0;
				structureTaille Taille = new structureTaille();
				Taille.No_Article = No_Article;
				Taille.No_LibTaille = No_LibTaille;

				InfoChamp ICPCF = this._InfoImportation[ChampDImportation.PA];
				InfoChamp ICPA = this._InfoImportation[ChampDImportation.PA_Reel];
				// PA is the catalogue price (PCF). When the real-PA column is inactive, the real
				// PA follows it. Without the column, the stored values are used when they are
				// non-zero.
				if (ICPCF.Actif)
				{
					Taille.PCF = this.GetPrix(ICPCF.ChampNumeric);
					if (PCF != Taille.PCF)
					{
						Chg++;
					}
					Taille.PCFfile = Taille.PCF;
					if (!ICPA.Actif)
					{
						Taille.PA_Reel = Taille.PCF;
						Taille.PA_Reelfile = Taille.PCF;
					}
				}
				else
				{
					// Pas de PCF
					if (Taille.No_Article != "")
					{
						// Il va chercher le PA Réel en base
						if (PCF != 0)
						{
							Taille.PCF = PCF;
							Taille.PA_Reel = PCF;
						}
					}
					else
					{
						this.MessageErr(LoadPack.StringFormat("Il n'y a pas de prix d'achat catalogue dans le magasin #{1} pour l'article({0})", No_Article, ligneRec.No_Magasin));
					}
				}

				// An active real-PA column overrides the real PA set just above.
				if (ICPA.Actif)
				{
					Taille.PA_Reel = this.GetPrix(ICPA.ChampNumeric);
					Taille.PA_Reelfile = Taille.PA_Reel;
					if (PA != Taille.PA_Reel)
					{
						Chg++;
					}
				}
				else
				{
					// Pas de PA
					if (Taille.No_Article != "")
					{
						// Il va chercher le PA Réel en base
						if (PA != 0)
						{
							Taille.PA_Reel = PA;
						}
					}
					else
					{
						this.MessageErr(LoadPack.StringFormat("Il n'a pas de prix d'achat réel dans le magasin {1} pour l'article({0})", No_Article, ligneRec.No_Magasin));
					}
				}

				InfoChamp ICPAMP = this._InfoImportation[ChampDImportation.PAMP];
				if (ICPAMP.Actif)
				{
					Taille.Pamp = this.GetPrix(ICPAMP.ChampNumeric);
					// An active PAMP column always counts as a change, even when its value is
					// unchanged.
					Chg++;
				}
				InfoChamp ICPV = this._InfoImportation[ChampDImportation.PV];
				InfoChamp ICPVHT = this._InfoImportation[ChampDImportation.PVHT];
				if (ICPV.Actif)
				{
					// With PrixSup, the file price is used only when it is strictly higher than
					// the stored one. Example: stored 20, file 18 keeps 20, so Pv equals PV and no
					// change is counted; file 25 gives Pv 25 and Chg + 1.
					if ((int)this._InfoImportation[OptionImportion.PrixSup].TBool == (int)TBool.False || (this.GetPrix(ICPV.ChampNumeric) > (decimal)PV))
					{
						Taille.Pv = this.GetPrix(ICPV.ChampNumeric);
						Taille.Pvfile = this.GetPrix(ICPV.ChampNumeric);
					}
					else
					{
						Taille.Pv = PV;
						Taille.Pvfile = PV;
					}
					if (Taille.Pv != PV)
					{
						Chg++;
					}
				}
				else
				{
					// Pas de PV
					if (Taille.No_Article != "")
					{
						// Il va chercher le PV TTC en base
						if (PV != 0)
						{
							Taille.Pv = PV;
						}
					}
				}

				// Same rule as the TTC price, applied to the pre-tax price and the stored pvaht.
				if (ICPVHT.Actif)
				{
					if ((int)this._InfoImportation[OptionImportion.PrixSup].TBool == (int)TBool.False || (this.GetPrix(ICPVHT.ChampNumeric) > PVHT))
					{
						Taille.PvHT = this.GetPrix(ICPVHT.ChampNumeric);
						Taille.PvfileHT = this.GetPrix(ICPVHT.ChampNumeric);
					}
					else
					{
						Taille.PvHT = PVHT;
						Taille.PvfileHT = PVHT;
					}
					if (Taille.PvHT != PVHT)
					{
						Chg++;
					}
				}
				else
				{
					// Pas de PV
					if (Taille.No_Article != "")
					{
						// Il va chercher le PV HT en base
						if (PVHT != 0)
						{
							Taille.PvHT = PVHT;
						}
					}
				}
				// Conversion runs after Chg has been counted, so changes are judged on the
				// unconverted file values. Inversermonnaies swaps the roles of the store's parity
				// and the import's parity in each ToConvert call.
				if (this._ForcerMonnaies)
				{
					MetierMonnaiesParites MMPk = null;
					MetierMonnaiesParites MMPl = null;

					if ((int)this._InfoImportation[OptionImportion.Inversermonnaies].Donnee == (int)TBool.False)
					{
						MMPk = this.RetourMonnaiesMagasin(ContexteMetier, ligneRec.No_Magasin);
						MMPl = this._MetierMonnaiesParites;
					}
					else
					{
						MMPl = this.RetourMonnaiesMagasin(ContexteMetier, ligneRec.No_Magasin);
						MMPk = this._MetierMonnaiesParites;
					}

					// When both purchase columns are active, the real PA is converted once, in the
					// first branch.
					if (ICPCF.Actif)
					{
						Taille.PCF = MMPk.ToConvert(Taille.PCF, MMPl, this._UserParams.LocalComportement.TailleDecimal);
						Taille.PA_Reel = MMPk.ToConvert(Taille.PA_Reel, MMPl, this._UserParams.LocalComportement.TailleDecimal);
					}
					else if (ICPA.Actif)
					{
						Taille.PA_Reel = MMPk.ToConvert(Taille.PA_Reel, MMPl, this._UserParams.LocalComportement.TailleDecimal);
					}
					// When ChangementMonnaisPA is off, sale prices are also converted and then
					// rounded with the configured rounding type; otherwise only purchase prices
					// and PAMP are converted.
					if ((int)this._InfoImportation[OptionImportion.ChangementMonnaisPA].Donnee == (int)TBool.False)
					{
						if (ICPV.Actif)
						{
							Arrondi Arrondi = (Arrondi)this._InfoImportation[OptionImportion.TypeArrondi].Donnee;
							Taille.Pv = Arrondi.Round(MMPk.ToConvert(Taille.Pv, MMPl, this._UserParams.LocalComportement.TailleDecimal), this._UserParams.LocalComportement.TailleDecimal);
						}
						if (ICPVHT.Actif)
						{
							Arrondi Arrondi = (Arrondi)this._InfoImportation[OptionImportion.TypeArrondi].Donnee;
							Taille.PvHT = Arrondi.Round(MMPk.ToConvert(Taille.PvHT, MMPl, this._UserParams.LocalComportement.TailleDecimal), this._UserParams.LocalComportement.TailleDecimal);
						}
					}

					if (ICPAMP.Actif)
					{
						Taille.Pamp = MMPk.ToConvert(Taille.Pamp, MMPl, this._UserParams.LocalComportement.TailleDecimal);
					}
				}

				Taille.Qte = Qte;

				if (Chg > 0 || this._InfoImportation[OptionImportion.ForceLeBonDeChangementDePrix].TBool == TBool.True)
				{
					ligneRec.Tailles.Add(CleTaille, Taille);
				}
			}
			else
			{
				if ((int)this._InfoImportation[OptionImportion.CrontroleTaille].TBool == (int)TBool.False)
				{
					this.MessageErr(LoadPack.StringFormat("Seconde entrée pour l'article ({0})", No_Article));
				}
			}
		}

		/// <summary>
		/// When TypeDePrix is set, file prices are in hundredths: 1250 becomes 12.50.
		/// </summary>
		private decimal GetPrix(decimal p)
		{
			if ((TBool)this._InfoImportation[OptionImportion.TypeDePrix].Donnee == TBool.True)
			{
				return p / 100;
			}
			return p;
		}

		/// <summary>
		/// Must run before Import, because Import adds to _DicLignes without creating it.
		/// </summary>
		protected override void Init(TemplateObjet.ProgressTraitment Source)
		{
			((TemplateObjet.ProgressTraitment)Source).Stats.ClearSteps();

			((TemplateObjet.ProgressTraitment)Source).Stats.AddStep(new ProgressStep(LoadPack.Translate("Importation des changements de prix"), LoadPack.Translate("Traitement du fichier"), false));


			((TemplateObjet.ProgressTraitment)Source).Stats.Invalidate();

			this._IExtracteur.Message(LoadPack.Translate("Traitement des changements de prix"));

			this._DicLignes = new Dictionary<string, LigneRec>();
		}

		protected override void Fin(TemplateObjet.ProgressTraitment Source)
		{
			// Any counted error stops the process before anything is saved.
			if (this.CptError != 0)
			{
				this._ToBeContinue = false;
				return;
			}
			if (this._IExtracteur.Graphique)
			{
				this.Enregistrement(Source);
			}
		}

		#region Surdefinition de la fonction Enregistrement - Sortie des données du test sous forme de bon de changement de prix

		/// <summary>
		/// Records are grouped by store and collection into one document each. Each record adds one
		/// line per model, with one detail per size, and each document is saved after each record.
		/// All of this runs inside one transaction that is committed at the end or rolled back on
		/// any exception.
		/// </summary>
		public override void Enregistrement(TemplateObjet.ProgressTraitment Source)
		{
			Dictionary<string, MetierEntrer> dicEnt = new Dictionary<string, MetierEntrer>();
			ContexteMetier CtxMetier = this._IExtracteur.CreateContexteMetier(Source);
			// The close handler is attached before any work is done. It captures dicEnt, so it
			// sees every document added later. Unless NoCloture is set, it closes them, then
			// reports every header that shares an entmulti group with the created headers.
			CtxMetier.Transaction(true, true).EvCloture += (sender, e) =>
				{
					if (this._InfoImportation[OptionImportion.NoCloture].TBool == TBool.False)
					{
						foreach (MetierEntrer ent in dicEnt.Values)
						{
							ent.Cloture(CtxMetier);
						}
					}

					List<long> ListNoEnt = new List<long>();

					foreach (MetierEntrer ent in dicEnt.Values)
					{
						// On liste les numéros de bons à afficher
						ListNoEnt.AddRange(ent.GetNoEntetes());
					}

					string Req = string.Format(
						"SELECT DISTINCT e.code_ent, co.libelle " +
						"FROM entmvt AS e " +
						"LEFT JOIN collection AS co USING(no_collection) " +
						"WHERE e.entmulti IN(SELECT entmulti FROM entmvt WHERE no_entmvt IN({0}))",
						StringSQL.GenerationIN(ListNoEnt));

					CtxMetier.SQLReader(Req, (data) =>
						{
							this._IExtracteur.Message(LoadPack.StringFormat("Création ou modification du bon de changement de prix N° {0} de la collection {1}",
									ProcedureFormatage.PCode(this._UserParams, null, data.DataReader.GetInt64(0)),
									data.DataReader.GetString(1)));
						});
				};

			try
			{
				int Cpt = 0;

				InfoChamp ICMag = this._InfoImportation[ChampDImportation.Magasin];
				InfoChamp ICCol = this._InfoImportation[ChampDImportation.Collection];

				// Dico de eGD en cours
				Dictionary<MetierEntrer, List<MetierEntrer.Ligne>> dic_eGD = new Dictionary<MetierEntrer, List<MetierEntrer.Ligne>>();

				InfoTable infoEntMvt = ((TChamps<InfoTable>)this._IExtracteur.InfoTables).ReturnObject("entmvt");
				DescriptionChamp VIEnt_Libelle = ((TChamps<DescriptionChamp>)infoEntMvt.Champs).ReturnObject("libelle");


				// Transfert du Dico en liste
				List<LigneRec> ListeLignes = new List<LigneRec>();
				ListeLignes.AddRange(this._DicLignes.Values);

				// Sorts by model and then collection using string comparison, so "10" comes before
				// "9".
				ListeLignes.Sort((x, y) =>
				{
					int Ret = x.No_CritMod.CompareTo(y.No_CritMod);
				   if (Ret != 0)
				   {
					   return Ret;
				   }
					Ret = x.No_Collection.CompareTo(y.No_Collection);

					return Ret;
				});

				foreach (LigneRec ligne in ListeLignes)
				{
					// Records whose sizes were all unchanged and not forced have no sizes and are
					// skipped.
					if (ligne.Tailles.Count != 0)
					{
						// When the store or collection number is missing, it is looked up again by
						// its code; if it is still missing, saving stops and is rolled back.
						if (!this._AModifier(ligne.No_Magasin) && ICMag.Actif)
						{
							ligne.No_Magasin = this.NoMagasin(Source, ligne.Magasin.Replace("'", "''"));
							if (!this._AModifier(ligne.No_Magasin))
							{
								this.MessageErr(LoadPack.StringFormat("Le code magasin ({0}) n'est pas défini, le fichier est ignoré", ligne.Magasin.ToUpper()));
								CtxMetier.RollBack();
								return;
							}
						}
						if (!this._AModifier(ligne.No_Collection) && ICCol.Actif)
						{
							// Le libellé de la collection n'est pas trouvé
							ligne.No_Collection = this._IExtracteur.DonneeMoiLeNoDe(Source, string.Format(this._RCollection, ligne.Collection.Replace("'", "''"), this._No_Param_Referencier));
							if (!this._AModifier(ligne.No_Collection))
							{
								this.MessageErr(LoadPack.StringFormat("Le code collection ({0}) n'est pas défini, le fichier est ignoré", ligne.Collection.ToUpper()));
								CtxMetier.RollBack();
								return;
							}
						}

						// Key of the form "store-collection", for example "12-3". The header is
						// created from the first record seen for that key, so its date is that
						// record's DateActif; later records with the same key do not change it.
						string KeyDicEnt = string.Format("{0}-{1}", ligne.No_Magasin, ligne.No_Collection);
						MetierEntrer EntRec = null;
						if (!dicEnt.ContainsKey(KeyDicEnt))
						{
							EntRec = MetierEntrer.CreateReception(CtxMetier);
							EntRec.AddEntete(Convert.ToInt64(ligne.No_Magasin), null);

							EntRec.SetAllCoefPa(1);
							EntRec.SetAllDateEnt(ligne.DateActif);
							EntRec.SetAllFlagType(TypeMvt.ChgPxCat);
							EntRec.SetAllNoCollection(Convert.ToInt64(ligne.No_Collection));
							EntRec.SetAllNoFournisseur(null);
							// The label is cut to the size of the entmvt libelle column.
							EntRec.SetAllLibelle(this.ALaBonneTaille(LoadPack.StringFormat("Importation du fichier {0}", new FileInfo(this._FileName).Name),VIEnt_Libelle));
							if (this._ForcerMonnaies)
							{
								EntRec.SetDoubleMonnaie(CtxMetier, this._MetierMonnaiesParites);
							}
							dicEnt.Add(KeyDicEnt, EntRec);
						}
						else
						{
							EntRec = dicEnt[KeyDicEnt];
						}
						Cpt++;
						// Details are written and the document saved only when exactly one line
						// comes back for the model.
						List<MetierEntrer.Ligne> LigneRecs = EntRec.AddLigne(CtxMetier, null, Convert.ToInt64(ligne.No_CritMod), null);
						if (LigneRecs.Count == 1)
						{
							MetierEntrer.Ligne eGDLigne = LigneRecs[0];

							if (!dic_eGD.ContainsKey(EntRec))
							{
								dic_eGD.Add(EntRec, new List<MetierEntrer.Ligne>());
							}
							dic_eGD[EntRec].Add(eGDLigne);

							InfoChamp ICPAMP = this._InfoImportation[ChampDImportation.PAMP];

							foreach (structureTaille Taille in ligne.Tailles.Values)
							{
								InfoChamp ICPA = this._InfoImportation[ChampDImportation.PA_Reel];

								// Ajout des détails car il n'y en a pas
								MetierEntrer.Detail det = eGDLigne.GetDetail(Convert.ToInt64(Taille.No_LibTaille));
								// An existing detail for the size is left as it is. When there is
								// no article, the detail is created from the size number with its
								// prices. PA falls back to PCF when the real-PA column is
								// inactive, and "* 1m" leaves the value unchanged.
								if (det == null)
								{
									if (Taille.No_Article != "")
									{
										det = eGDLigne.AddDetail(CtxMetier, Convert.ToInt64(Taille.No_Article), null, null, null, null, null);
									}
									else
									{
										det = eGDLigne.AddDetail(CtxMetier, null, Convert.ToInt64(Taille.No_LibTaille), null, Taille.PCF, ICPA.Actif ? Taille.PA_Reel : Taille.PCF * 1m, null);
										det.SetPV(Taille.Pv, Taille.PvHT);
									}
									if (ICPAMP.Actif)
									{
										det.APamp = Taille.Pamp;
									}
									det.PCF = Taille.PCF;
									det.PA = ICPA.Actif ? Taille.PA_Reel : Taille.PCF * 1m;
									det.SetPV(Taille.Pv, Taille.PvHT);
									// In forced-currency mode, the unconverted file values are
									// recorded as the second-currency prices.
									if (this._ForcerMonnaies)
									{
										det.AddPaMonnaies(this._MetierMonnaiesParites.GetPariteNoMonnaies(), Taille.PCFfile, ICPA.Actif ? Taille.PA_Reelfile : Taille.PCFfile*1m);
										det.SetPV2(Taille.Pvfile, Taille.PvfileHT);
									}
								}
							}
							EntRec.Sauvegarde(CtxMetier, true);
						}
					}
				}

				// The progress step is rebuilt once the loop ends, with Cpt counting the records
				// processed.
				Source.Stats.ClearSteps();
				Source.Stats.AddStep(new ProgressStep(LoadPack.Translate("Importation des réceptions"), LoadPack.Translate("Ecriture dans la base"), true));
				Source.Stats.ChangeToStep(0, Cpt);
				Source.Stats.Invalidate();

				// The control file goes to the replicator inside the transaction, before the
				// commit.
				CtxMetier.SendToReplicateur(this.AddControlFile());
				CtxMetier.Commit();
			}
			catch (Exception ex)
			{
				// Any failure undoes the whole import and is rethrown with the message "RollBack"
				// and the original exception as inner exception.
				CtxMetier.RollBack();
				throw new Exception("RollBack", ex);
			}
		}

		#endregion
	}
}
