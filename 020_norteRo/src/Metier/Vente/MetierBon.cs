/*
 * Manages one row of the "bon" table together with a linked barcode row aliased "bcode". Accessors
 * read and write fields through _Bon, and several guards decide whether a write applies. A field
 * may be settable only at creation, only before the flag bit 0x01 is set, or only while n_retour
 * is 0. An amount is either a fixed montant or a fraction in pourcentage, and setting one clears
 * the other. Static factories wrap an existing row, load a row by number, or load every bon of a
 * transaction. Sauvegarde saves the row and can insert extra clones inside the same transaction by
 * attaching a handler for that one save only.
 */
using RepCommon;
using RepGestionBase;
using RepGestionBase.Replication;
using RepGestionSQL;
using RepMetier;
using System;
using System.Collections.Generic;
using System.Globalization;
using TemplateObjet;
using TemplateObjet.API;
using TemplateObjet.ParamsControl;
using LoadResources;
using TemplateObjet.ParamsControl.TypeParametre;

namespace norteRo.Metier.Vente
{
	public class MetierBon : CMetier
	{
		/// <summary>
		/// The row that every accessor uses. It is assigned in NewClass or CreateBon, so any
		/// accessor called before either of them hits a null reference.
		/// </summary>
		protected TClassTable _Bon;

        /// <summary>
        /// Number of copies requested by Sauvegarde. The value 1 means only the saved row, with no
        /// clones.
        /// </summary>
        int _NombreBon = 1;

		private class Ref_Bon : TRefTable
		{
			/// <summary>
			/// By default this reference blocks both creation and modification. AddRefBon lets a
			/// caller supply other rights.
			/// </summary>
			public Ref_Bon(string alias, TypeRW TypeRW = TypeRW.T_CREATION_BLOQUE | TypeRW.T_MODIF_BLOQUE) : base("bon", alias)
			{
				this.TypeRW = TypeRW;

				this.EvConstruction += Ref_Bon_EvConstruction;
			}

			void Ref_Bon_EvConstruction(object sender, EventArgsConstruction e)
			{
				//liaison avec la nomenclature des codes barres
				new TClassTable(e.Parent, new Ref_Code());

				// n_retour gets no write access here, and then both it and quarantaine are given a
				// read value of 0.
				e.Parent.Comportement.Force(TypeRW.T_AUCUN, "n_retour");

				e.Parent.SetLecture("n_retour", 0);
                e.Parent.SetLecture("quarantaine", 0);
			}
		}

		private class Ref_Code : TRefTable
		{
			public Ref_Code() : base("code", "bcode")
			{
				this.EvConstruction += Ref_Code_EvConstruction;
			}

			void Ref_Code_EvConstruction(object sender, EventArgsConstruction e)
			{
				// The barcode is computed automatically from the pattern with the COUPON and
				// EAN_13 code types, and the row type is preset to COUPON.
				e.Parent.AddAutoCalcul(new AutoCodeBarres("28<id>______<key>", TTypeDeCode.COUPON, TTypeDeCode.EAN_13));
				e.Parent["type"] = (int)TTypeDeCode.COUPON;
			}
		}

		public MetierBon() : base()
		{
			// Saves use high replication priority and no store segmentation. Instructions go out
			// in blocks of 30, a size also used when the clones are sent.
			this.RepPriorities = RepCommon.Constantes.RepPriorities.High;
			this.SegmentationMagasin = false;
            this.TailleBlockInstructions = 30;

			// If the bon has a non-zero return count, every field of the row is switched to read
			// mode just before saving.
			this.EvAvantSauvegarde += (object sender, ContexteMetierEventArgs e) =>
			{
				if (GetBonNRetour() > 0)
					this._Bon.SetLectureAll();
			};
        }

		/// <summary>
		/// Unboxing to long throws when no_monnaies is null, so call this only after the currency
		/// has been set.
		/// </summary>
		public long GetBonNoMonnaies() { return (long)this._Bon["no_monnaies"]; }
		public void SetBonNoMonnaies(long? NoMonnaies) { this._Bon["no_monnaies"] = NoMonnaies; }

		public string GetBonTransacGUID() { return (string)this._Bon["transac_guid"]; }
		public void SetBonTransacGUID(string guid) { this._Bon["transac_guid"] = guid; }

		public long? GetBonNoMembre() { return (long?)this._Bon["no_membre"]; }
		public void SetBonNoMembre(long? NoMembre)
		{
			// The member number can change only while n_retour is 0; otherwise the call does
			// nothing.
			if (GetBonNRetour() == 0)
				this._Bon["no_membre"] = NoMembre;
		}

		public long? GetBonNoLigVte() { return (long?)this._Bon["no_ligvte"]; }
		public void SetBonNoLigVte(long? NoLigVte)
		{
			// no_ligvte is fixed once the row exists, and calls on an existing row are silently
			// ignored.
			if (IsCreation())
				this._Bon["no_ligvte"] = NoLigVte;
		}
		public void SetBonNoLigVte(MagicField MagicField)
		{
			if (IsCreation())
				this._Bon.SetMagicField("no_ligvte", MagicField);
		}

		public DateTime GetBonDateEmis() { return (DateTime)this._Bon["date_emis"]; }
		public void SetBonDateEmis(ContexteMetier ContexteMetier, DateTime DateEmis)
		{
			// Changing the emission date also recomputes date_validite from the type's day count
			// when a type is already set.
			if (IsNotPrint())
			{
				this._Bon["date_emis"] = DateEmis;
				this.AutoCalCulDateValidite(ContexteMetier);
			}
		}

		public DateTime? GetBonDateRetour() { return (DateTime?)this._Bon["date_retour"]; }
		public void SetBonDateRetour(DateTime? DateRetour) { this._Bon["date_retour"] = DateRetour; }

		/// <summary>
		/// Pourcentage : le poucentage x 100
		/// </summary>
		public decimal? GetBonP100() { const int s = 100; var a = (decimal?)this._Bon["pourcentage"]; decimal b = s; return (a * b); }
		/// <summary>
		/// Takes a whole percent, clamps it to 0..100 and stores a fraction, so 25 becomes 0.25 and
		/// 150 becomes 1. montant is set to 0 rather than null, and pourcentage stays non-null, so
		/// IsPourcentage returns true.
		/// </summary>
		public void SetBonP100(decimal pourcentage)
		{
			if (IsNotPrint())
			{
				if (pourcentage > 100)
					pourcentage = 100;
				if (pourcentage < 0)
					pourcentage = 0;

				this._Bon["montant"] = 0M;
				this._Bon["pourcentage"] = pourcentage / 100M;
			}
		}
		/// <summary>
		/// Same as SetBonP100, except the input is already a fraction and is clamped to 0..1.
		/// </summary>
		public void SetBonPourcentage(decimal pourcentage)
		{
			if (IsNotPrint())
			{
				if (pourcentage > 1)
					pourcentage = 1;
				if (pourcentage < 0)
					pourcentage = 0;

				this._Bon["montant"] = 0M;
				this._Bon["pourcentage"] = pourcentage;
			}
		}
		/// <summary>
		/// A bon is percentage-based whenever pourcentage is non-null. SetBonMontant sets it to
		/// null to switch back to a fixed amount.
		/// </summary>
		public bool IsPourcentage() { return this._Bon["pourcentage"] != null; }

		public decimal GetBonMontant()
		{ return (decimal)this._Bon["montant"]; }

		/// <summary>
		/// In the percentage case, a total of 80.00 at 0.25 returns Arrondi.Round(20.00,
		/// TailleDecimal).
		/// </summary>
		public decimal GetBonMontant(decimal total, Arrondi Arrondi, int TailleDecimal)
		{
			if (this._Bon["pourcentage"] == null)
				return (decimal)this._Bon["montant"];
			else
				return Arrondi.Round(total * (decimal)this._Bon["pourcentage"], TailleDecimal);
		}

		public void SetBonMontant(decimal Montant)
		{
			if (IsNotPrint())
			{
				this._Bon["montant"] = Montant;
				this._Bon["pourcentage"] = null;
			}
		}

		/// <summary>
		/// attention uniquement pour les webs ou utilisation de bons manuels!!!!
		/// </summary>
		public void SetBonMontantMemeSiEmis(decimal Montant)
		{
			// Unlike SetBonMontant, there is no IsNotPrint guard, so this writes even after
			// printing or after a return.
			this._Bon["montant"] = Montant;
			this._Bon["pourcentage"] = null;
		}

		/// <summary>
		/// Calcule le montant du bon
		/// </summary>
		/// <param name="total">Total de la vente</param>
		/// <param name="max">Montant maximum possible</param>
		/// <param name="refseuil">Seuil afin d'appliquer le bon ou pas (valeur d'arrondi du bon)</param>
		/// <returns>le montant du bon ou 0 si le seuil n'est pas respecté </returns>
		public decimal GetMontant(decimal total, ref decimal max, decimal refseuil, Arrondi Arrondi, int TailleDecimal, bool ParamsChequecadeauNonSecable, decimal SeuilDebit = 0)
		{
			// A debit bon returns 0 when refseuil is below SeuilDebit, and max is left unchanged.
			if (refseuil < SeuilDebit && this.GetBonTypeBon() == TType_Bon.BON_DEBIT) //ne pas ramener sur le total d'opération
				return 0;

			Decimal m = 0;
			if (this._Bon["pourcentage"] == null)
				m = this.GetBonMontant();
			else
				m = Arrondi.Round(total * (decimal)this._Bon["pourcentage"], TailleDecimal);


            //pour le bond e débit cela dépend du paramètrage
			if (this.GetBonTypeBon() == TType_Bon.BON_DEBIT || (this.GetBonTypeBon() == TType_Bon.BON_CHEQUE_CADEAU && ParamsChequecadeauNonSecable))
			{
				// Debit bons are capped to the amount still available. Cheque-cadeau bons are
				// capped too when ParamsChequecadeauNonSecable is true. For example, m 50 with max
				// 30 becomes 30.
				if (m > max)
					m = max;
			}

			// max carries the remaining amount to the next bon and never goes below 0. Uncapped
			// types can exceed it: m 50 with max 30 returns 50 and leaves max at 0.
			max = max - m;
			if (max < 0)
				max = 0;

			return m;
		}

		/// <summary>
		/// A field is editable when the row is new or bit 0x01 of flag (set by CompteImpression) is
		/// clear, and in either case only while n_retour is 0.
		/// </summary>
		private bool IsNotPrint() { return (this.IsCreation() || (this.GetBonFlag() & 0x01) == 0) && GetBonNRetour() == 0; }

		public TType_Bon GetBonTypeBon() { return (TType_Bon)this._Bon["type_bon"]; }
		public void SetBonTypeBon(ContexteMetier ContexteMetier, TType_Bon Type_Bon)
		{
			// The type can be set only on a new row, and setting it also recomputes the validity
			// date.
			if (IsCreation())
			{
				this._Bon["type_bon"] = (int)Type_Bon;
				this.AutoCalCulDateValidite(ContexteMetier);
			}
		}

		private void AutoCalCulDateValidite(ContexteMetier ContexteMetier)
		{
			// This needs both the type and the emission date. SetBonTypeBon and SetBonDateEmis
			// each call it, so they can be called in either order.
			if (this._Bon["type_bon"] != null && this._Bon["date_emis"] != null)
			{
				OptionsBon ob = ContexteMetier.UserParams.LocalComportement.OptionVente.SelectParamBon(this.GetBonTypeBon());
				// A day count of 0 or less leaves date_validite untouched. Otherwise, 30 days from
				// the 1st gives the 31st, unless n_retour blocks SetBonDateValidite.
				if (ob.NombreJours > 0)
				{
					this.SetBonDateValidite(GetBonDateEmis().AddDays(ob.NombreJours));
				}
			}
		}

		public void SetBonTypeBon(ContexteMetier ContexteMetier, ComportementReglement cr)
		{
			TType_Bon? bon = GetTypeBon(cr);
			if (bon != null)
				this.SetBonTypeBon(ContexteMetier, (TType_Bon)bon);
		}

		public static TType_Bon? GetTypeBon(ComportementReglement cr)
		{
			// Only the bon-kind bits of cr are kept. If none or several of them are set, the
			// switch falls to default and returns null. Bon_Fidelité pairs with BON_DEBIT and
			// Bon_Debit with BON_FIDELITE, and GetTypeReglementBon uses the same pairs in reverse.
			switch (cr & (ComportementReglement.Bon_Cadeau | ComportementReglement.Bon_Fidelité | ComportementReglement.Bon_de_Remise | ComportementReglement.Bon_Cheque_cadeau | ComportementReglement.Bon_Debit))
			{
				case ComportementReglement.Bon_Cadeau: return TType_Bon.BON_CADEAU;
				case ComportementReglement.Bon_Fidelité: return TType_Bon.BON_DEBIT;
				case ComportementReglement.Bon_de_Remise: return TType_Bon.BON_REMISE;
				case ComportementReglement.Bon_Cheque_cadeau: return TType_Bon.BON_CHEQUE_CADEAU;
				case ComportementReglement.Bon_Debit: return TType_Bon.BON_FIDELITE;
				default: return null;
			}
		}
		public static TType_Bon? GetTypeBonRetour(ComportementReglement cr)
		{
			// Uses the same mapping as GetTypeBon, but each result is null unless cr also contains
			// Emission_bon_retour_n.
			switch (cr & (ComportementReglement.Bon_Cadeau | ComportementReglement.Bon_Fidelité | ComportementReglement.Bon_de_Remise | ComportementReglement.Bon_Cheque_cadeau | ComportementReglement.Bon_Debit))
			{
				case ComportementReglement.Bon_Cadeau: return (cr & ComportementReglement.Emission_bon_retour_n) == ComportementReglement.Emission_bon_retour_n ? TType_Bon.BON_CADEAU : (TType_Bon?)null;
				case ComportementReglement.Bon_Fidelité: return (cr & ComportementReglement.Emission_bon_retour_n) == ComportementReglement.Emission_bon_retour_n ? TType_Bon.BON_DEBIT : (TType_Bon?)null;
				case ComportementReglement.Bon_de_Remise: return (cr & ComportementReglement.Emission_bon_retour_n) == ComportementReglement.Emission_bon_retour_n ? TType_Bon.BON_REMISE : (TType_Bon?)null;
				case ComportementReglement.Bon_Cheque_cadeau: return (cr & ComportementReglement.Emission_bon_retour_n) == ComportementReglement.Emission_bon_retour_n ? TType_Bon.BON_CHEQUE_CADEAU : (TType_Bon?)null;
				case ComportementReglement.Bon_Debit: return (cr & ComportementReglement.Emission_bon_retour_n) == ComportementReglement.Emission_bon_retour_n ? TType_Bon.BON_FIDELITE : (TType_Bon?)null;
				default: return null;
			}
		}
		public static TType_Bon? GetTypeBonEmission(ComportementReglement cr)
		{
			// Uses the same mapping, but each result is gated on Emission_bon_sortie instead.
			switch (cr & (ComportementReglement.Bon_Cadeau | ComportementReglement.Bon_Fidelité | ComportementReglement.Bon_de_Remise | ComportementReglement.Bon_Cheque_cadeau | ComportementReglement.Bon_Debit))
			{
				case ComportementReglement.Bon_Cadeau: return (cr & ComportementReglement.Emission_bon_sortie) == ComportementReglement.Emission_bon_sortie ? TType_Bon.BON_CADEAU : (TType_Bon?)null;
				case ComportementReglement.Bon_Fidelité: return (cr & ComportementReglement.Emission_bon_sortie) == ComportementReglement.Emission_bon_sortie ? TType_Bon.BON_DEBIT : (TType_Bon?)null;
				case ComportementReglement.Bon_de_Remise: return (cr & ComportementReglement.Emission_bon_sortie) == ComportementReglement.Emission_bon_sortie ? TType_Bon.BON_REMISE : (TType_Bon?)null;
				case ComportementReglement.Bon_Cheque_cadeau: return (cr & ComportementReglement.Emission_bon_sortie) == ComportementReglement.Emission_bon_sortie ? TType_Bon.BON_CHEQUE_CADEAU : (TType_Bon?)null;
				case ComportementReglement.Bon_Debit: return (cr & ComportementReglement.Emission_bon_sortie) == ComportementReglement.Emission_bon_sortie ? TType_Bon.BON_FIDELITE : (TType_Bon?)null;
				default: return null;
			}
		}

		/// <summary>
		/// A null n_retour reads as 0, which is the value the setters' guards require.
		/// </summary>
		public int GetBonNRetour() { return this._Bon["n_retour"] == null ? 0 : (int)this._Bon["n_retour"]; }

		public int GetBonReserve() { return this._Bon["reservation"] == null ? 0 : (int)this._Bon["reservation"]; }
		public void SetBonReserve(int reserve)
		{
			// Reserving (reserve > 0) a bon whose n_retour is non-zero throws. Writing 0 is always
			// accepted.
			if (this.GetBonNRetour() != 0 && reserve > 0)
				throw new Exception("le bon est déjà utilisé, il ne peut pas être réservé");

			this._Bon["reservation"] = reserve;
		}

		public long? GetBonNoModReg() { return (long?)this._Bon["no_modreg"]; }
		public void SetBonNoModReg(long? NoModReg)
		{
			if (IsCreation())
				this._Bon["no_modreg"] = NoModReg;
		}

		public long? GetBonNoSiEntCdeCli() { return (long?)this._Bon["no_si_entcdecli"]; }
		public long? GetBonNoBon() { return (long?)this._Bon["no_bon"]; }

		public void SetBonNoSiEntCdeCli(long? NoSiEntCdeCli)
		{
			if (IsCreation())
				this._Bon["no_si_entcdecli"] = NoSiEntCdeCli;
		}

		public string GetBonLibelle() { return (string)this._Bon["libelle"]; }
		public TypeQuarantaine GetBonQuarantaine() { return (TypeQuarantaine)this._Bon["quarantaine"]; }
        public void SetBonLibelle(string Libelle)
		{
			if (GetBonNRetour() == 0)
				this._Bon["libelle"] = Libelle;
		}

		public DateTime? GetBonDateValidite() { return (DateTime?)this._Bon["date_validite"]; }
		/// <summary>
		/// Ignored once n_retour is non-zero, which also makes AutoCalCulDateValidite have no
		/// effect.
		/// </summary>
		public void SetBonDateValidite(DateTime? DateValidite)
		{
			if (GetBonNRetour() == 0)
				this._Bon["date_validite"] = DateValidite;
		}

		public int GetBonFlag() { return this._Bon["flag"] == null ? 0 : (int)this._Bon["flag"]; }
		public void SetBonFlag(int Flag) { this._Bon["flag"] = Flag; }

        public void SetBonQuarantaine(TypeQuarantaine Quarantaine) { this._Bon["quarantaine"] = (int)Quarantaine; }

		public string GetBonCode()
		{
			// The code is stored in the bcode row that Ref_Code attaches at construction, and a
			// null code yields an empty string.
			TClassTable code = this._Bon.GetTable("bcode");
			if (code["code"] != null) 
				return ((string)code["code"]).Trim();
			else
                return "";
        }
		public void SetBonCode(string code)
		{
            // The code is stored trimmed and without leading zeros, so "00123 " becomes "123" and
            // GetBonCode will not return the zeros. A null argument throws on Trim.
            this._Bon.GetTable("bcode")["code"] = code.Trim().TrimStart('0');
        }

		protected override TClassTable[] NewClass(TClassTable Parent, ContexteCMetier ContexteCMetier)
		{
			// This reference also blocks creation and modification through it.
			this._Bon = new TClassTable(Parent, new Ref_Bon("bon", TypeRW.T_CREATION_BLOQUE | TypeRW.T_MODIF_BLOQUE), ContexteCMetier);
			return new TClassTable[] { this._Bon };
		}

		/// <summary>
		/// !!! Attentions mettre à jour ClasseMere de SiEntcdecli !!!
		/// </summary>
		public static void AddRefBon(TClassTable Parent, string Alias, TypeRW TypeRW)
		{
			// Adds a bon reference under Parent with the caller's alias and rights.
			new TClassTable(Parent, new Ref_Bon(Alias, TypeRW));
		}

		public static MetierBon CreateBon(TClassTable Bon)
		{
			// Returns null for a row of any other table. Otherwise it wraps the existing row
			// without reading the database.
			if (Bon.Comportement.Table != "bon")
				return null;

			MetierBon Metier = new MetierBon();
			Metier._Bon = Bon;
			Metier.ClassTables = new TClassTable[] { Bon };

			return Metier;
		}

		public static MetierBon LoadFromBon(ContexteMetier Contexte, string No_Bon)
		{
            // Convert.ToInt64 throws on a string that is not numeric.
            return LoadFromBon(Contexte, Convert.ToInt64(No_Bon));
		}

		public static MetierBon LoadFromBon(ContexteMetier Contexte, long No_Bon)
		{
            MetierBon Metier = new MetierBon();
            Metier.Load(Contexte, new ChampWhere("bon", string.Format("bon.no_bon = {0}", No_Bon)));
            return Metier;
        }
		
		/// <summary>
		/// retourne tous les bons de la transaction avec le guid indiqué passé en paramètre
		/// </summary>
		public static List<MetierBon> ObtenirBonsDeLaTransaction(ContexteMetier ctx, string transac_guid)
		{
			List<MetierBon> list = new List<MetierBon>();
			// Runs one query to get the bon numbers, then one full load per bon. The guid is
			// escaped with FormatString.SqlEscape before it goes into the query.
			foreach (long no_bon in ctx.SqlQueryList<long>(string.Format("SELECT no_bon FROM bon WHERE transac_guid = '{0}'", FormatString.SqlEscape(transac_guid)), 0))
			{
                list.Add(LoadFromBon(ctx, no_bon));
			}
			return list;
		}

		[ErreurAttribut(
			"1 la date d'émission n'est pas définie\r\n" +
			"                         2 la monnaie du bon n'est pas définie\r\n" +
			"                         3 Le montant ou le pourcentage du bon n'est pas défini\r\n" +
			"                         4 le type de bon n'est pas défini\r\n" +
			"                         5 le libellé de bon n'est pas défini, mais il peut être vide\r\n" +
			"                         6 Seul les bons de remise peuvent être en pourcentage"
		)]
		/// <summary>
		/// liste tous les champs non remplis
		/// </summary>
		public override List<int> ListCheckData(ContexteMetier ContexteMetier)
		{
			// Collects the codes listed in ErreurAttribut, and an empty list means every check
			// passed.
			List<int> VoilaCeQuiNexistePas = new List<int>();

			#region test données
			if (this._Bon["date_emis"] == null)
				VoilaCeQuiNexistePas.Add(1);

			if (this._Bon["no_monnaies"] == null)
				VoilaCeQuiNexistePas.Add(2);

			// In this branch pourcentage is known to be non-null, so only the zero test can add
			// code 3. A zero value is accepted only when quarantaine is not Aucun.
			if (this.IsPourcentage())
			{
				if (this._Bon["pourcentage"] == null || ((decimal)this._Bon["pourcentage"] == 0 && (TypeQuarantaine)this._Bon["quarantaine"] == TypeQuarantaine.Aucun))
					VoilaCeQuiNexistePas.Add(3);
			}
			else
			{
				if (this._Bon["montant"] == null || ((decimal)this._Bon["montant"] == 0 && (TypeQuarantaine)this._Bon["quarantaine"] == TypeQuarantaine.Aucun))
					VoilaCeQuiNexistePas.Add(3);
			}

			// Code 6 is added when the bon has a percentage but its type is anything other than
			// BON_REMISE.
			if (this._Bon["type_bon"] == null)
				VoilaCeQuiNexistePas.Add(4);
			else if (this.IsPourcentage() && this.GetBonTypeBon() != TType_Bon.BON_REMISE)
				VoilaCeQuiNexistePas.Add(6);

			if (this._Bon["libelle"] == null)
				VoilaCeQuiNexistePas.Add(5);
			#endregion

			return VoilaCeQuiNexistePas;
		}


		public ComportementReglement GetTypeReglementBon()
		{
			ComportementReglement cr = ComportementReglement.Aucun;
			// Any type outside the five listed returns Aucun.
			switch (this.GetBonTypeBon())
			{
				case TType_Bon.BON_CADEAU: cr = ComportementReglement.Bon_Cadeau; break;
				case TType_Bon.BON_DEBIT: cr = ComportementReglement.Bon_Fidelité; break;
				case TType_Bon.BON_REMISE: cr = ComportementReglement.Bon_de_Remise; break;
				case TType_Bon.BON_CHEQUE_CADEAU: cr = ComportementReglement.Bon_Cheque_cadeau; break;
				case TType_Bon.BON_FIDELITE: cr = ComportementReglement.Bon_Debit; break;
			}
			return cr;
		}

		public NumberFormatInfo GetNumberFormatInfo(ContexteMetier ContexteMetier)
		{
            // Clones the culture so that the edits below stay local. The currency symbol comes
            // from this bon's monnaies row, grouping is removed, and the decimal count is the
            // user's TailleDecimal.
            var culture = (CultureInfo)LoadPack.CurrentCulture.Clone();
            NumberFormatInfo NFI = culture.NumberFormat;
            NFI.CurrencySymbol = ContexteMetier.SQLReader(string.Format(@"SELECT symbole FROM monnaies WHERE no_monnaies = {0}", this.GetBonNoMonnaies())).ToString();
            NFI.CurrencyGroupSeparator = "";
            NFI.CurrencyDecimalDigits = ContexteMetier.UserParams.LocalComportement.TailleDecimal;
			return NFI;
		}

		public void CompteImpression(ContexteMetier ContexteMetier)
		{
			// Only the first print sends an update, which ORs bit 0x01 into flag and replicates it
			// for this bon number. The in-memory flag is not changed here.
			if ((this.GetBonFlag() & 0x01) == 0)
			{
				InsUpdateMagic instruction = new InsUpdateMagic("bon", new Field[] { new Field("flag", this.GetBonFlag() | 0x01) }, GetBonNoBon().ToString());
				ContexteMetier.SendToReplicateur(instruction, RepCommon.Constantes.RepPriorities.High, RepCommon.Constantes.JobTypes.User_Action);
			}
		}

		public torbeZo.MetierCarteClient GetMetierCarteClient(ContexteMetier ContexteMetier)
		{
			// Looks up cards by member number and returns the first one, or null when there is no
			// member or no card is found.
			if (this.GetBonNoMembre().HasValue)
			{
				List<torbeZo.MetierCarteClient> Cartes = torbeZo.MetierCarteClient.LoadFromCarteClient(ContexteMetier, null, this.GetBonNoMembre(), null);
				if (Cartes.Count > 0)
					return Cartes[0];
			}
			return null;
		}

		public String GetLibelleEnteteVente(ContexteMetier ContexteMetier)
		{
			// The default label is the current date and time. If a payment row is linked, the
			// reader callback replaces it with the seller, store, till and formatted debit number,
			// then the sale date and the current time.
			String LibelleEntVte = LoadPack.StringLangFormat(LoadPack.CurrentCulture, "{0:d} {0:t}", DateTime.Now);
			if (GetBonNoModReg() != null)
				ContexteMetier.SQLReader(
					string.Format(
						"SELECT code_magasin, caisse, date_vte, n_debit, code_vendeur FROM modreg LEFT JOIN ligvte USING(no_ligvte) LEFT JOIN entvte USING(no_entvte) LEFT JOIN magasin USING(no_magasin) LEFT JOIN vendeur USING(no_vendeur) WHERE no_modreg = {0} ",
						GetBonNoModReg()),
					delegate(SQLReaderResult data)
					{ //problème de culture avec N en affichage
						LibelleEntVte = LoadPack.StringLangFormat(LoadPack.CurrentCulture, "V{4}M{0}C{1}D{3} {2:d} {5:t}",
							data.DataReader.GetInt32(0), data.DataReader.GetInt32(1), data.DataReader.GetDateTime(2),
							ProcedureFormatage.PCode(ContexteMetier.UserParams, null, Convert.ToInt64(data.DataReader.GetInt64(3))),
							data.DataReader.GetInt32(4),
							DateTime.Now);
					}
				);
			return LibelleEntVte;
		}

        public long? Sauvegarde(ContexteMetier ContexteMetier,int nombreBon)
        {
			// The lock keeps _NombreBon and the temporary handler from being shared between
			// concurrent saves on this instance.
			lock(this)
			{
				if (nombreBon > 1)
				{
					_NombreBon = nombreBon;
					// The handler is attached only for this save and removed right after it, so
					// later saves create no clones.
					EvApresSauvegardeAvantCommit += MetierBon_EvApresSauvegardeAvantCommit;
				}
				base.Sauvegarde(ContexteMetier, true);

				if (nombreBon > 1)
				{
					_NombreBon = nombreBon;
					EvApresSauvegardeAvantCommit -= MetierBon_EvApresSauvegardeAvantCommit;
				}

				// Returns the number of the saved row; the clones' numbers are not returned.
				return GetBonNoBon();
			}
			
		}

        private void MetierBon_EvApresSauvegardeAvantCommit(object sender, ContexteMetierNoReturnsEnTransactionEventArgs e)
        {
            if (_NombreBon > 1)
			{
				var list = new Instructions();
				// Each pass clones the row as new and queues its insert built with the open
				// transaction. So nombreBon 3 adds 2 copies, all sent in one replication call in
				// blocks of TailleBlockInstructions.
				for (int i = 1; i < _NombreBon; i++)
				{
					_Bon.CloneNew();
					list.Add(_Bon.GetNewList(e.ContextTransaction));
				}
				e.ContexteMetier.SendToReplicateur(TailleBlockInstructions, list, RepPriorities, RepCommon.Constantes.JobTypes.User_Action, null, false);
			}
		}
    }
}
