/*
 * Turns import lines into customer reservation orders. Init creates a dictionary of reservations
 * keyed by reservation number. Import runs per line: it resolves the store, looks up the article's
 * model and size through SQL, and accumulates quantities and prices per model and size into the
 * matching reservation. Fin stops the run when errors were counted; otherwise, in graphical mode,
 * it calls Enregistrement. Enregistrement finds or creates an order for each reservation and
 * attaches the customer found by mail. It also computes tax multipliers per line, applies
 * quantities and cancellations, saves each order and finally hands a control file to the
 * replicator.
 */
using LoadResources;
using logger;
using mellaNia.Common;
using mellaNia.Utilitaire;
using norteRo.Metier.BaseSetup;
using norteRo.Metier.Mouvement;
using RepCommon;
using RepGestionBase;
using RepGestionSQL;
using System;
using System.Collections.Generic;
using System.Data;
using System.Data.SqlClient;
using System.Linq;
using System.Text;
using TemplateObjet;
using TemplateObjet.ParamsControl;
using piu_iCatalog.GestionCdes;

namespace mellaNia.Importateur
{
    public class IReservation : Extracteur
    {
        /// <summary>
        /// Created with this extractor. In model-search mode it builds the WHERE clause and may
        /// rewrite the EAN through its ref argument.
        /// </summary>
        private RModele _RModele;

        public IReservation(IExtracteur IExtracteur, IParamsValues UserParams, OptionImp OptionImp, string No_Param_Referencier)
            : base(IExtracteur, UserParams, OptionImp, No_Param_Referencier, "", false, "")
        {
			_RModele = new RModele(this, "");
        }
		public override TImp TypeImport { get { return TImp.Reservation; } }

		/// <summary>
		/// Keyed by reservation number, so all lines that share a number merge into one order. It
		/// is null until Init runs.
		/// </summary>
		private Dictionary<string, Reservation> _DicLignes = null;		
		private class Reservation
		{
			public string NoReservation = "";
            public string No_Magasin = "";
            public string Magasin = "";
            public string MailClient = "";
            public DateTime Date;

            /// <summary>
            /// Keyed by "no_critmod_no_libtaille" (critmod 12 with size 3 gives "12_3"), so
            /// repeated lines for the same model and size add up in a single entry.
            /// </summary>
            public Dictionary<string, ligneReservation> detailles = new Dictionary<string, ligneReservation>();
		}

        private class ligneReservation
        {
            /// <summary>
            /// PVUTTC keeps the last unit price read, while PVTTTC sums the line totals of lines
            /// that are not cancelled.
            /// </summary>
            public decimal PVUTTC = 0M;
            public decimal PVUHT = 0M;
            public decimal PVTTTC = 0M;
            public decimal PVTHT = 0M;
            public int Qte = 0;
            public int QteAnnule = 0;
            public bool Annulation = false;

            public long NoCritmod = 0;
            public long NoLibTaille = 0;
            public string Ean = "";
        }

        /// <summary>
        /// Doubles backslashes and single quotes so the value can sit inside an E'...' literal,
        /// where PostgreSQL reads backslashes as escapes. For example, O'Neil becomes O''Neil. A
        /// null input returns null.
        /// </summary>
        private static string EchapperSQL(string valeur)
        {
            return valeur == null ? null : valeur.Replace("\\", "\\\\").Replace("'", "''");
        }

		protected override void Import(ProgressTraitment Source, int Cpt, string Ligne)
		{
            string Key = "";
			string Champ = "";
			string ean = Gencod(Ligne, true);
			Reservation Reservation = new Reservation();

			InfoChamp InfoChamp = _InfoImportation[ChampDImportation.NoReservation];
            if (InfoChamp.Actif) Reservation.NoReservation = InfoChamp.Champ;

            InfoChamp = _InfoImportation[ChampDImportation.email];
			if (InfoChamp.Actif) Reservation.MailClient = InfoChamp.Champ;
			
			// Defaults to the current time. If the date field cannot be parsed, an error is logged
			// and this default is kept.
			Reservation.Date = DateTime.Now;
            InfoChamp = _InfoImportation[ChampDImportation.DateReservation];
			if (InfoChamp.Actif)
			{
				try { Reservation.Date = DeFormatDate(InfoChamp.Champ, OptionImportion.TypeDate); }
				catch { MessageErr(LoadPack.StringFormat("Erreur de format de date ({0})", InfoChamp.Champ)); }
			}

            DescriptionChamp DescChamp = _IExtracteur.InfoTables.ReturnObject("ref_magasin").Champs.ReturnObject("code_magasin");
            InfoChamp = _InfoImportation[ChampDImportation.Magasin];
            if (InfoChamp.Actif)
            {
                // Depending on the option, the store code is resolved either through _CalculNo or
                // through NoMagasin. In the NoMagasin path an empty result ends the line here,
                // before it reaches the dictionary.
                if (_InfoImportation[OptionImportion.MagasinRensaren].TBool == TBool.False)
                {
                    Reservation.No_Magasin = _CalculNo(Source, ALaBonneTaille(InfoChamp.Champ, DescChamp),
                                _ErrMagasin, _RMagasin, ref _OpenMagasin, ref Reservation.Magasin, "ref_magasin", "code_magasin",
                                 LoadPack.Translate("Le code magasin ({0}) n'est pas défini"), ref Champ, null);
                }
                else
                {
                    Reservation.No_Magasin = NoMagasin(Source, ALaBonneTaille(InfoChamp.Champ, DescChamp));
                    if (Reservation.No_Magasin == "") return;
                }
            }
		
			string sql = "";
			// Either searches articles through the model criteria built by _RModele, or matches
			// the EAN exactly in the code table. Only the EAN branch passes its value through
			// EchapperSQL.
			if (_InfoImportation[OptionImportion.RechercheModele].TBool == TBool.True)
				sql = String.Format("SELECT distinct a.no_critmod, a.no_libtaille " +
                                        "FROM article AS a " +
							            "LEFT JOIN critmod AS cm ON(cm.no_critmod = a.no_critmod) " +
							            "LEFT JOIN modele AS m ON(m.no_modele = cm.no_modele) " +
							            "LEFT JOIN libtaille AS lt ON(lt.no_libtaille = a.no_libtaille) " +
                                        "LEFT JOIN niveau1 AS n1 ON(cm.no_niveau1 = n1.no_niveau1) " +
							            "LEFT JOIN niveau2 AS n2 ON(cm.no_niveau2 = n2.no_niveau2) " +
							            "LEFT JOIN niveau3 AS n3 ON(cm.no_niveau3 = n3.no_niveau3) " +
							            "LEFT JOIN niveau4 AS n4 ON(cm.no_niveau4 = n4.no_niveau4) " +
                                        "WHERE {0}", _RModele.RetourWhere(Source, Cpt, Ligne, ref ean, false));
			else
				sql = String.Format("SELECT cc.no_critmod, cc.no_libtaille " +
                                        "FROM code AS c " +
										"LEFT JOIN critcode AS cc ON(cc.no_code = c.no_code) " +
										"LEFT JOIN critmod AS cm ON(cm.no_critmod = cc.no_critmod) " +
										"LEFT JOIN modele AS m ON(m.no_modele = cm.no_modele) " +
                                        "WHERE c.code = E'{0}' AND {1}", EchapperSQL(ean), ConditionCode.RetourWhereArticle("c"));


            // The first line seen for a reservation number supplies the store, mail and date. On
            // later lines the freshly built Reservation is discarded in favour of the stored one.
            Key = String.Format("{0}", Reservation.NoReservation);
            if (!_DicLignes.ContainsKey(Key)) _DicLignes.Add(Key, Reservation);
            else Reservation = _DicLignes[Key];

			SQLDirectReader readerModele = new SQLDirectReader(_IExtracteur.SqlConnection, sql);
			readerModele.DatasTraitment += delegate(SQLDirectReader Reader, SQLReaderResult SqlDataResult)
			{
				// Reset before reading so that a null after Execute means no row matched. Each row
				// sets it again at the end of the loop.
				Reader.ContextReturnData = null;
				while (SqlDataResult.DataReader.Read())
				{
					Reader.CancelCheck();
					string No_Critmod = SqlDataResult.DataReader.GetString(0);
					string No_LibTaille = SqlDataResult.DataReader.GetString(1);

                    // Each returned row gets the line's quantity and prices, so a model search
                    // that matches several sizes feeds all of them.
                    ligneReservation currentLigneReservation = AddTaille(Reader, Reservation, ean, No_Critmod, No_LibTaille);

                    currentLigneReservation.Ean = ean;

                    InfoChamp = _InfoImportation[ChampDImportation.AnnuleLigCde];
                    if (InfoChamp.Actif)
                        currentLigneReservation.Annulation = InfoChamp.ChampBool;


                    InfoChamp = _InfoImportation[ChampDImportation.Qte];
                    if (InfoChamp.Actif)
                    {
                        // Cancelled lines add to QteAnnule instead of Qte and are left out of the
                        // PVT total further down.
                        if (currentLigneReservation.Annulation)
                        {
                            currentLigneReservation.QteAnnule += InfoChamp.ChampInt;
                        }
                        else
                        {

                            currentLigneReservation.Qte += InfoChamp.ChampInt;
                        }
                    }
                    
                    InfoChamp = _InfoImportation[ChampDImportation.PVU];
                    if (InfoChamp.Actif) currentLigneReservation.PVUTTC = InfoChamp.ChampNumeric;


                    InfoChamp = _InfoImportation[ChampDImportation.PVT];
                    if (InfoChamp.Actif && !currentLigneReservation.Annulation) currentLigneReservation.PVTTTC += InfoChamp.ChampNumeric;

                    Reader.ContextReturnData = new object[] { No_Critmod, No_LibTaille };

				}
				return;
			};
			readerModele.Execute(Source);
			// The reservation was already stored in the dictionary. If none of its lines match an
			// article, it keeps an empty detail set and Enregistrement skips it. The message shows
			// the EAN up to its first '-'.
			if (readerModele.ContextReturnData == null)
			{
				MessageErr(LoadPack.StringFormat("Le code ou le modèle ({0}) n'existe pas dans la base", ean.Split('-')[0]));
				return;
			}
		}

        private ligneReservation AddTaille(ProgressTraitment Source, Reservation reservation, string gencod, string No_Critmod, string No_LibTaille)
		{
            // Creates the entry on first use, converting both numbers to long; a value that is not
            // numeric makes Convert.ToInt64 throw. Later calls return the same object so amounts
            // accumulate.
            string Cle = String.Format("{0}_{1}", No_Critmod, No_LibTaille);
            if (!reservation.detailles.ContainsKey(Cle))
            {
                ligneReservation lgR = new ligneReservation();
                lgR.NoLibTaille = Convert.ToInt64(No_LibTaille);
                lgR.NoCritmod = Convert.ToInt64(No_Critmod);
                reservation.detailles.Add(Cle, lgR);
            }

            return reservation.detailles[Cle];
        }

		protected override void Init(ProgressTraitment Source)
		{
            Source.Stats.ClearSteps();
            Source.Stats.AddStep(new ProgressStep(LoadPack.Translate("Importation des réservations"), LoadPack.Translate("Traitement du fichier"), false));
            Source.Stats.Invalidate();

            IExtracteur.Message(LoadPack.Translate("Traitement des réservations"));

            _DicLignes = new Dictionary<string, Reservation>();
		}

		protected override void Fin(ProgressTraitment Source)
		{
			// Any counted error clears _ToBeContinue and returns before anything is saved.
			if (CptError != 0) { _ToBeContinue = false; return; }

			if (_IExtracteur.Graphique)
				Enregistrement(Source);
		}

        public override void Enregistrement(ProgressTraitment Source)
        {
            Source.Stats.ClearSteps();
            Source.Stats.AddStep(new ProgressStep(LoadPack.Translate("Importation des réservation"), LoadPack.Translate("Ecriture dans la base"), true));
            // The counter advances once per reservation, including reservations skipped because
            // they have no matched lines.
            Source.Stats.ChangeToStep(0, _DicLignes.Values.Count);
            Source.Stats.Invalidate();

            CommandeClient cde = null;            

            ContexteMetier context = IExtracteur.CreateContexteMetier(Source);

            foreach (Reservation reservation in _DicLignes.Values)
            {
                Source.Stats.CurrentNbMade++;
                if (reservation.detailles.Count == 0)
                {
                    continue;
                }

                long? no_cde = null;
                // "%nil%" marks a member not yet found. It stays in place if neither the mail
                // lookup nor the fallback lookup returns a row.
                string no_membre = "%nil%";
                string no_adresses = "%nil%";

                if (reservation.NoReservation != "")
                {
                    // Finds an order whose tag equals the reservation number. New orders receive
                    // that tag, so importing the same number again reuses the saved order.
                    context.SQLReader(string.Format("SELECT no_si_entcdecli FROM si_entcdecli WHERE tag = E'{0}'", EchapperSQL(reservation.NoReservation)), data =>
                    {
                        no_cde = data.DataReader.GetInt64(0);
                    });
                }
                if (reservation.MailClient != "")
                {
                    // Takes the most recently modified member with this mail, using ORDER BY
                    // t_lastmodif DESC with LIMIT 1.
                    context.SQLReader(String.Format("SELECT no_membre, no_adresses FROM membre LEFT JOIN familleclient USING(no_familleclient) WHERE mail = E'{0}' ORDER BY membre.t_lastmodif DESC LIMIT 1", EchapperSQL(reservation.MailClient)),
                    data =>
                    {
                        no_membre = data.DataReader.GetString(0);
                        no_adresses = data.DataReader.GetString(1);
                    });
                }

                if (no_membre == "%nil%")
                {
                    // When no member matched the mail, or no mail was given, the member is looked
                    // up through a fixed fallback mail address.
                    context.SQLReader(String.Format("SELECT no_membre, no_adresses FROM membre LEFT JOIN familleclient USING(no_familleclient) WHERE mail = '{0}' ORDER BY membre.t_lastmodif DESC LIMIT 1", "default@default.fr"),
                        data =>
                        {
                            no_membre = data.DataReader.GetString(0);
                            no_adresses = data.DataReader.GetString(1);
                        });
                }
                
                if (!no_cde.HasValue)
                {
                    // A new order is created as a reservation for the resolved store, member and
                    // addresses, and it is dated with the reservation date.
                    cde = CommandeClient.CreateCommande(reservation.Date, context.UserParams);
                    cde.SetCommandeClient(TypeCdeClient.Reservation, reservation.No_Magasin, no_membre, no_adresses, reservation.Date, "", DateTime.MinValue, context.UserParams.No_Profil);

					cde.Tag = reservation.NoReservation;
                }
                else
                    cde = CommandeClient.CreateFromNoCdeClient(context, no_cde.ToString());

                foreach (ligneReservation currentLigneReservation in reservation.detailles.Values)
                {
                    InfosReaders.InfosProduit Produit = InfosReaders.InfosProduit.Empty;
                    InfosReaders.InfosTaille Taille = InfosReaders.InfosTaille.Empty;

                    Produit = InfosReaders.InfosProduit.CreateFromNo(context.ProgressTraitment, context.Pool, "null", currentLigneReservation.NoCritmod.ToString());
                    Taille = InfosReaders.InfosTaille.CreateFromNo(Source, context.Pool, currentLigneReservation.NoLibTaille.ToString());

                    StringBuilder sb = new StringBuilder();
                    // Each tax column returns 1 plus the rate valid on the order date, for the
                    // model's tax group in the store's country. Ordre 1 feeds the first tax and
                    // ordre 10 the second, so a rate r yields 1 + r and a missing rate yields 1.
                    sb.AppendFormat("SELECT 1::numeric + COALESCE(tt1.taux, 0::numeric) AS taxe1, 1::numeric + COALESCE(tt2.taux, 0::numeric) AS taxe2 ");
                    sb.Append("FROM critmod c ");
                    sb.Append("LEFT JOIN modele mod ON (mod.no_modele = c.no_modele) ");
                    sb.AppendFormat("LEFT JOIN magasin mag ON(mag.no_magasin = {0}) ", cde.No_Magasin);
                    sb.Append("LEFT JOIN taxe t1 ON(t1.no_groupe_taxe = mod.no_groupe_taxe AND t1.no_pays = mag.no_pays AND t1.ordre = 1)");
                    sb.Append("LEFT JOIN taxe t2 ON t2.no_groupe_taxe = mod.no_groupe_taxe AND t2.no_pays = mag.no_pays AND t2.ordre = 10 ");
                    sb.AppendFormat("LEFT JOIN tauxtaxe tt1 ON(tt1.no_taxe = t1.no_taxe AND tt1.date_debut <= '{0}' AND tt1.date_fin > '{0}') ", StringSQL.FormatSQLDate(cde.DateCde));
                    sb.AppendFormat("LEFT JOIN tauxtaxe tt2 ON(tt2.no_taxe = t2.no_taxe AND tt2.date_debut <= '{0}' AND tt2.date_fin > '{0}') ", StringSQL.FormatSQLDate(cde.DateCde));
                    sb.AppendFormat("WHERE c.no_critmod = '{0}' ", currentLigneReservation.NoCritmod);

                    // These remain 1 if the query returns no row.
                    Decimal taxe1 = 1;
                    Decimal taxe2 = 1;

                    context.SQLReader(sb.ToString(), (data) =>
                    {
                        taxe1 = data.DataReader.GetDecimal(0);
                        taxe2 = data.DataReader.GetDecimal(1);
                    });

                    // For a new order only positive quantities are added, and cancelled quantities
                    // are not applied.
                    if (!no_cde.HasValue)
                    {
                        if (currentLigneReservation.Qte > 0)
                            cde.AddQte(Produit, Taille, currentLigneReservation.Qte, new DetailLigneCommandeClient.DetailCommandeClientArgs(currentLigneReservation.PVTTTC, currentLigneReservation.PVUTTC, taxe1,taxe2, cde.DateCde, StatutVte.aucun));
                    }
                    else
                    {

                        if (currentLigneReservation.Qte > 0)
                        {
                            // For an existing order the quantity is added and then set with
                            // ChangeQte using the same quantity and total price.
                            cde.AddQte(Produit, Taille, currentLigneReservation.Qte, new DetailLigneCommandeClient.DetailCommandeClientArgs(currentLigneReservation.PVTTTC, currentLigneReservation.PVUTTC, taxe1, taxe2, cde.DateCde, StatutVte.aucun));
                            cde.ChangeQte(Produit, Taille, currentLigneReservation.Qte, currentLigneReservation.PVTTTC);
                        }

                        if (currentLigneReservation.QteAnnule > 0)
                        {
                            // Cancelled quantities are applied only to orders that already
                            // existed, keyed by model and size number.
                            cde.Annulation(currentLigneReservation.NoCritmod.ToString(), currentLigneReservation.NoLibTaille.ToString(), currentLigneReservation.QteAnnule);
                        }


                    }
                }

                // Each order is saved on its own inside the loop. The replicator is called once,
                // after all reservations have been handled.
                cde.Sauvegarde(context);

            }

            _IExtracteur.SendToReplicateur(Source, AddControlFile());
        }
	}
}
