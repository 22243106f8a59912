/*
 * Manages one customer card type: a "typecarte" record with child lists of shops ("cartemagasin")
 * and selectors ("selecteur"), plus card options stored as XML in its "paramobject" column. The
 * options are deserialized lazily into _OptionCarte. After every Load, ApresLoad clears that
 * cache, reads it again and recomputes MinPoint. Before every save, the cached options are
 * serialized back into "paramobject". ListCheckData checks the label, the shops, their currency
 * and the tier lists for the card kind, and returns every error code it finds. The internal
 * constructor wraps a record that is already loaded and treats it as read-only.
 */
using System.Collections.Generic;
using System.Data;
using System.Text;
using RepCommon;
using RepGestionBase;
using RepMetier;
using TemplateObjet.API;
using RepGestionSQL;
using Parametre;
using TypeCarte = torbeZo.TypeCarte;
using System.Linq;
using TemplateObjet;
using System;

namespace torbeZo
{
	public class MetierTypeCarteClient : CMetier
	{
		/// <summary>
		/// Root record. NewClass creates it in editable mode, or the internal constructor supplies
		/// it; every getter and setter below reads or writes its columns.
		/// </summary>
		TClassTable _TypeCarteClient;
		/// <summary>
		/// Set by the internal constructor and by SetTypeCarte(TClassTable). When true, NewClass
		/// keeps the existing record and ListCheckData reports code 1.
		/// </summary>
		bool _ReadOnly = false;
		/// <summary>
		/// Cache of the deserialized options. Null means GetOptionCarte will parse "paramobject"
		/// again on its next call.
		/// </summary>
		TOptionCarte _OptionCarte;
		/// <summary>
		/// Int32.MaxValue means that no point threshold was found.
		/// </summary>
		int _MinPoint = Int32.MaxValue;
		/// <summary>
		/// {0} becomes a constant column holding the selector index. Because of it, the same
		/// article matched by two selectors stays as two rows after UNION, and RechercheSelecteur
		/// can see the repeat.
		/// </summary>
		private const string ControleFiltre = @"SELECT a.no_article, {0}, a.no_critmod, a.no_libtaille FROM article AS a LEFT JOIN critmod AS c ON(a.no_critmod = c.no_critmod) LEFT JOIN libtaille AS lt ON (a.no_libtaille = lt.no_libtaille) LEFT JOIN modele AS m ON(m.no_modele = c.no_modele)";
		/// <summary>
		/// Public query template; {0} takes one more selected column, placed just before the
		/// critmod and libtaille numbers.
		/// </summary>
		public const string RFiltre = @"SELECT distinct m.code_modele, m.libelle, c.libelle, n1.libelle, n2.libelle, n3.libelle, n3.libelle, lt.libelle, 0, {0}, c.no_critmod, lt.no_libtaille FROM critmod AS c LEFT JOIN critcode USING(no_critmod) LEFT JOIN libtaille AS lt USING(no_libtaille) LEFT JOIN modele AS m USING(no_modele) LEFT JOIN niveau1 AS n1 USING (no_niveau1) LEFT JOIN niveau2 AS n2 USING (no_niveau2) LEFT JOIN niveau3 AS n3 USING(no_niveau3) LEFT JOIN niveau4 AS n4 USING (no_niveau4)";

        /// <summary>
        /// Editable constructor. It runs ApresLoad after each Load and writes the options back
        /// before each save; both delegates ignore the event arguments.
        /// </summary>
        public MetierTypeCarteClient(List<PluginMetier> PluginMetiers = null)
            : base(PluginMetiers)
		{
			TransactionClient = true;
            SegmentationMagasin = false;
            RepPriorities = Constantes.RepPriorities.Metier;
            EvApresLoad += delegate { ApresLoad(); };
			EvAvantSauvegarde += delegate { _SauvOptionChAuto(); };
		}

		/// <summary>
		/// Read-only wrapper around an already loaded record. No load or save hooks are registered,
		/// so ApresLoad is called here directly.
		/// </summary>
		internal MetierTypeCarteClient(TClassTable TypeCarteClient)
			: base(null)
		{
			_ReadOnly = true;
			_TypeCarteClient = TypeCarteClient;
			ApresLoad();
		}

		protected virtual void ApresLoad()
		{
			// A reload brings a new "paramobject". Without this reset, the options from the
			// previous record would stay cached.
			_OptionCarte = null;
			GetOptionCarte();
			CalCulMinPoint();
		}

		/// <summary>
		/// Serializes the cached options into "paramobject", or writes an empty string when nothing
		/// is cached. ListCheckData also calls it, so validation sees the column as it would be
		/// saved.
		/// </summary>
		void _SauvOptionChAuto()
		{
			if (_OptionCarte != null)
			{
				SerialiseurOption Opt = new SerialiseurOption(_OptionCarte);
				_TypeCarteClient["paramobject"] = Opt.ToXml();
			}
			else
				_TypeCarteClient["paramobject"] = "";
		}
		/// <summary>
		/// In read-only mode this returns the record given to the constructor. Otherwise it builds
		/// a new one whose Ref_TypeCarte adds the shop and selector child lists.
		/// </summary>
		protected override TClassTable[] NewClass(TClassTable Parent, ContexteCMetier ContexteCMetier)
		{
			if (!_ReadOnly)
				_TypeCarteClient = new TClassTable(Parent, new Ref_TypeCarte(TypeRW.All), ContexteCMetier);

			return new[] { _TypeCarteClient };
		}

		/// <summary>
		/// Convert.ToInt64 throws on text that is not a number.
		/// </summary>
		public static MetierTypeCarteClient LoadFromTypeCarteClient(ContexteMetier Contexte, string No_TypeCarte, List<PluginMetier> PluginMetiers = null)
		{
			return LoadFromTypeCarteClient(Contexte, System.Convert.ToInt64(No_TypeCarte), PluginMetiers);
		}

		public static MetierTypeCarteClient LoadFromTypeCarteClient(ContexteMetier Contexte, long No_TypeCarte, List<PluginMetier> PluginMetiers = null)
		{
			var result = new MetierTypeCarteClient(PluginMetiers);
            // Loads only the row whose no_typecarte equals the given number.
            result.Load(Contexte, new ChampWhere($"typecarte", $"typecarte.no_typecarte = {No_TypeCarte}"));
			return result;
		}
        
		/// <summary>
		/// Any exception while deserializing, such as bad XML, replaces the options with a new
		/// default TOptionCarte. The method therefore always returns an object.
		/// </summary>
		public TOptionCarte GetOptionCarte()
		{
			if (_OptionCarte == null)
			{
				try
				{
					_OptionCarte = TemplateObjet.SerializableXml<SerialiseurOption>.LoadFromXML((string)_TypeCarteClient["paramobject"]).OptionCarte;
				}
				catch
				{
					_OptionCarte = new TOptionCarte();
				}
			}
			return _OptionCarte;
		}

		/// <summary>
		/// This getter and the three below use "as", so they return null when the stored options
		/// are of another kind.
		/// </summary>
		public TPoint GetOptionPoint()
		{
			return GetOptionCarte() as TPoint;
		}

		public TFidelite GetOptionFidelite()
		{
			return GetOptionCarte() as TFidelite;
		}

		public TRemise GetOptionRemise()
		{
			return GetOptionCarte() as TRemise;
		}

		public TDeclancheur GetOptionDeclancheur()
		{
			return GetOptionCarte() as TDeclancheur;
		}

		[ErreurAttribut(
@"1 : Lecture Seule
                         2 : Le libellé n'est pas défini
                         3 : Aucun magasin de définie
                         4 : le nombre de palier ne peut être nulle (fidélité)
                         5 : le nombre de palier ne peut être nulle (Point)
                         6 : Le palier n'est pas unique (fidélité)
                         7 : Le palier n'est pas unique (Point)
                         8 : Le seuil de point n'est pas unique (Point)
                         9 : Les montants sont en double (fidélité)
                         10 : les pourcentages sont en double (fidélité)
                         11 : le message du ticket n'est pas définie
                         12 : Les montants sur les point sont en double (Point)
                         13 : Les point sur les montants sont en double (Point)
                         14 : Les pourcentages sur les points sont en double (Point)
                         15 : Les point sur les pourcentages sont en double (Point)
                         16 : Aucun cadeau de définie (fidélité)
                         17 : Aucun cadeau de définie (Point)
                         18 : les points des cadeaux sont mal défini (fidélité)
                         19 : Les données sur les cadeaux ne sont pas cohérente  (fidélité)
                         20 : Les données sur les cadeaux ne sont pas cohérente  (Point)
                         21 : Selon les articles achetés n'est plus supporté
                         22 : les magasins n'ont pas tous la même monnaie")]
		public override List<int> ListCheckData(ContexteMetier ContexteMetier)
		{
			// Codes are collected, not returned at the first one, so one call can report several.
			// An empty list means the data passed every check.
			_SauvOptionChAuto();
			List<int> result = new List<int>();
			if (_ReadOnly)
				result.Add(1);

			if (_TypeCarteClient["libelle"] == null || (string)_TypeCarteClient["libelle"] == "")
				result.Add(2);

			List<long> magasins = GetMagasins();
			// The currency query runs only when there is at least one shop. It returns true when
			// all listed shops share a single no_monnaies.
			if (magasins.Count == 0)
				result.Add(3);
			else if (!ContexteMetier.SQLReader<bool>($"SELECT count(distinct no_monnaies) = 1 FROM magasin WHERE no_magasin IN({StringSQL.GenerationIN(magasins)})"))
				result.Add(22);
			// Remise cards get no checks beyond the label and shop checks above.
			switch (GetOptionCarte().ActionCarte)
			{
				case TypeCarte.CarteFidelite:
					var option_fidelite = GetOptionFidelite();
					// Tier lists are checked only when the trigger is neither Aucun nor
					// GestionExterieur.
					if (option_fidelite.Declancheur != Declancheur.Aucun && option_fidelite.Declancheur != Declancheur.GestionExterieur)
					{
						if (option_fidelite.NbPalier <= 0)
							result.Add(4);

						// The one-list overload also flags a zero value, so a zero tier reports
						// code 6 as well.
						if (DoublonDecimal(option_fidelite.Paliers))
							result.Add(6);
						switch (option_fidelite.Avantage)
						{
							case Avantage.Montant:
								if (DoublonDecimal(option_fidelite.ListMontant))
									result.Add(9);
								break;
							case Avantage.PourcentageTotal:
							case Avantage.PourcentageDebit:
							case Avantage.PourcentageProchainDebit:
								if (DoublonDecimal(option_fidelite.ListPourcentage))
									result.Add(10);
								break;
							case Avantage.TypeMessage:
								if (option_fidelite.MessageTicket == null || option_fidelite.MessageTicket == "")
									result.Add(11);
								break;
							case Avantage.SelonArticle:
								// SelonArticle is no longer supported, so choosing it always
								// yields code 21.
								result.Add(21);
								break;
						}

						// A gift card needs at least one selector (code 16). No article may match
						// two selectors (code 19), and the gift points must be distinct and
						// non-zero (code 18).
						if (option_fidelite.Cadeau)
						{
							if (GetSelecteurs().Count == 0)
								result.Add(16);
							else if (RechercheSelecteur(ContexteMetier, GetSelecteurs()))
								result.Add(19);
							if (DoublonDecimal(option_fidelite.PointCadeaux))
								result.Add(18);
						}
					}
					break;
				case TypeCarte.CartePoint:
					var option_point = GetOptionPoint();
					if (option_point.Declancheur != Declancheur.Aucun && option_point.Declancheur != Declancheur.GestionExterieur)
					{
						if (option_point.NbPalier <= 0)
							result.Add(5);
						// The pair overload stops at the first problem. It returns 1 for the first
						// column and 2 for the second, so at most one of codes 7 and 8 is added.
						switch (DoublonDecimal(option_point.Paliers))
						{
							case 1:
								result.Add(7);
								break;
							case 2:
								result.Add(8);
								break;
						}
						if (option_point.Montant)
							switch (DoublonDecimal(option_point.ListMontant))
							{
								case 1:
									result.Add(12);
									break;
								case 2:
									result.Add(13);
									break;
							}

						if (option_point.Pourcentage)
							switch (DoublonDecimal(option_point.ListPourcentage))
							{
								case 1:
									result.Add(14);
									break;
								case 2:
									result.Add(15);
									break;
							}
						if (option_point.Cadeau)
						{
							if (GetSelecteurs().Count == 0)
								result.Add(17);
							else if (RechercheSelecteur(ContexteMetier, GetSelecteurs()))
								result.Add(20);
						}
					}
					break;
				case TypeCarte.CarteRemise:
					var option_remise = GetOptionRemise();
					break;
			}
			return result;
		}

		/// <summary>
		/// Returns true on a repeated value or on any zero, scanning in order. For example, [10,
		/// 20, 10] gives true at the third item, [5, 0] gives true, and an empty list gives false.
		/// </summary>
		public bool DoublonDecimal(List<decimal> list)
		{
			var listint = new HashSet<decimal>();
			foreach (var data in list)
			{
				if (listint.Contains(data) || data == (decimal)0)
				{
					return true;
				}
				else
					listint.Add(data);
			}
			return false;
		}

		/// <summary>
		/// Each inner list needs at least two items, checked as an x,y pair. For example,
		/// [[100,10],[200,10]] returns 2 at the second pair because y repeats, and
		/// [[100,10],[100,20]] returns 1.
		/// </summary>
		public int DoublonDecimal(List<List<decimal>> list)
		{
			var listintx = new HashSet<decimal>();
			var listinty = new HashSet<decimal>();
			foreach (var data in list)
			{
				if (listintx.Contains(data[0]) || data[0] == (decimal)0)
				{
					return 1;
				}
				else
					listintx.Add(data[0]);
				if (listinty.Contains(data[1]) || data[1] == (decimal)0)
				{
					return 2;
				}
				else
					listinty.Add(data[1]);
			}
			return 0;
		}

		/// <summary>
		/// Switches the record to read-only and attaches it as the "typecarte" table of the given
		/// card record.
		/// </summary>
		internal void SetTypeCarte(TClassTable CarteClient)
		{
			_TypeCarteClient.Comportement.TypeRW = TypeRW.Read;
			_ReadOnly = true;
			CarteClient.SetTable("typecarte", _TypeCarteClient);
		}

		/// <summary>
		/// Day and Month both add NbJour days to the current time. Fix uses the configured date
		/// script, and any other value gives no expiry date.
		/// </summary>
		public DateTime? CalculDateValidite()
		{
			switch (GetOptionCarte().Validite)
			{
				case (Validite.Day):
				case (Validite.Month):
					return DateTime.Now.AddDays(GetOptionCarte().NbJour);
				case (Validite.Fix):
					return GetOptionCarte().ScriptDate.ScriptDate();
			}
			return null;
		}

		/// <summary>
		/// Returns the default points for point cards and 0 for every other kind.
		/// </summary>
		public int CalculNPoint()
		{
			switch (GetOptionCarte().ActionCarte)
			{
				case (TypeCarte.CartePoint):
					return ((TPoint)GetOptionCarte()).PointDefaut;
			}
			return 0;
		}

		/// <summary>
		/// Returns the default percentage for discount cards and 0 for every other kind.
		/// </summary>
		public decimal CalculPRemise()
		{
			switch (GetOptionCarte().ActionCarte)
			{
				case (TypeCarte.CarteRemise):
					return ((TRemise)GetOptionCarte()).PourcentageDefaut;
			}
			return 0;
		}

		/// <summary>
		/// The time of day is dropped from DatePoint. The cutoff is the first day of the sale's
		/// month, moved back NMoisPointFlottant months. For example, a sale on the 17th of month 5
		/// with 3 months gives a cutoff of the 1st of month 2. Cards without floating points always
		/// return true.
		/// </summary>
		public bool IsPointFlottantValide(DateTime DatePoint, DateTime DateVte)
		{
			TPoint optionPoint = GetOptionCarte() as TPoint;
			if (optionPoint != null && optionPoint.PointFlottant)
			{
				DatePoint = DatePoint.Date;
				DateTime months = new DateTime(DateVte.Year, DateVte.Month, 1).AddMonths(-optionPoint.NMoisPointFlottant).Date;
				return (DatePoint >= months);
			}
			return true;
		}

		public string GetTypeCarteLibelle()
		{
			return ((string)_TypeCarteClient["libelle"]);
		}

		/// <summary>
		/// Only rows listed in A_Afficher are checked, and rows with a null shop number are
		/// skipped.
		/// </summary>
		public bool IsMagasin(long No_Magasin)
		{
			foreach (TClassTable magasin in ((TClassTable)_TypeCarteClient.GetTables("cartemagasin")).A_Afficher)
				if (magasin["no_magasin"] != null && (long)magasin["no_magasin"] == No_Magasin)
					return true;
			return false;
		}

		public int MinPoint
		{
			get { return _MinPoint; }
		}

		/// <summary>
		/// Takes the smallest second column of the amount and percentage tiers, then lowers it with
		/// any Achat selector's Donnee when gifts are on, and truncates the result. For example,
		/// tiers at 150.7 and 200 with a selector at 120.5 give 120. When nothing is found,
		/// decimal.MaxValue is kept and MinPoint becomes Int32.MaxValue.
		/// </summary>
		internal void CalCulMinPoint()
		{
			decimal point = decimal.MaxValue;
			_MinPoint = int.MaxValue;
			if (GetOptionPoint() != null)
			{
				TPoint optionPoint = GetOptionPoint();

				if (optionPoint.Montant)
				{
					foreach (List<decimal> list in optionPoint.ListMontant)
					{
						if (list[1] < point)
							point = list[1];
					}
				}

				if (optionPoint.Pourcentage)
				{
					foreach (List<decimal> list in optionPoint.ListPourcentage)
					{
						if (list[1] < point)
							point = list[1];
					}
				}
			}
			// Runs only when the options are a TDeclancheur with Cadeau set.
			if (GetOptionDeclancheur() != null && GetOptionDeclancheur().Cadeau)
			{
				foreach (Selecteur selecteur in GetSelecteurs())
				{
					if (selecteur.Type == TypeSelecteur.Achat && point > selecteur.Donnee)
						point = selecteur.Donnee;
				}
			}
			if (point == decimal.MaxValue)
			{
				_MinPoint = Int32.MaxValue;
				return;
			}
			_MinPoint = System.Convert.ToInt32(System.Math.Truncate(point));
		}

		/// <summary>
		/// Appends a new selector row and returns it wrapped in a Selecteur.
		/// </summary>
		public Selecteur AddGetSelecteur()
		{
			TClassTable selecteur = ((TClassTable)_TypeCarteClient.GetTables("selecteur")).AddNewClassTable();
			return new Selecteur(_TypeCarteClient, selecteur);
		}

		/// <summary>
		/// Builds a new list on each call, wrapping every row in A_Afficher.
		/// </summary>
		public List<Selecteur> GetSelecteurs()
		{
			List<Selecteur> Selecteurs = new List<Selecteur>();
			foreach (TClassTable tct in ((TClassTable)_TypeCarteClient.GetTables("selecteur")).A_Afficher)
			{
				Selecteurs.Add(new Selecteur(_TypeCarteClient, tct));
			}
			return Selecteurs;
		}

		private void ClearSelecteur()
		{
			foreach (TClassTable tct in ((TClassTable)_TypeCarteClient.GetTables("selecteur")).A_Afficher)
			{
				tct.Delete();
			}
		}

		/// <summary>
		/// Choosing the current kind keeps the options and selectors. Choosing another kind
		/// replaces the options with a new object of that kind and deletes every selector. The
		/// default case always resets both.
		/// </summary>
		public void SetTypeCarte(TypeCarte TypeCarte)
		{
			TOptionCarte currentOption = GetOptionCarte();
			switch (TypeCarte)
			{
				case TypeCarte.CarteFidelite:
					if (currentOption.ActionCarte != TypeCarte)
					{
						_OptionCarte = new TFidelite();
						ClearSelecteur();
					}
					break;
				case TypeCarte.CartePoint:
					if (currentOption.ActionCarte != TypeCarte)
					{
						_OptionCarte = new TPoint();
						ClearSelecteur();
					}
					break;
				case TypeCarte.CarteRemise:
					if (currentOption.ActionCarte != TypeCarte)
					{
						_OptionCarte = new TRemise();
						ClearSelecteur();
					}
					break;
				default:
					_OptionCarte = new TOptionCarte();
					ClearSelecteur();
					break;
			}
		}

		public void SetTypeCarteLibelle(string Libelle)
		{
			// Stored trimmed and in lower case; a null argument throws.
			_TypeCarteClient["libelle"] = Libelle.Trim().ToLower();
		}

		public void SetTypeCarteFormatDefUID(string format_def_uid)
		{
			_TypeCarteClient["format_def_uid"] = format_def_uid;
		}

		public string GetTypeCarteFormatDefUID()
		{
			return ((string)_TypeCarteClient["format_def_uid"]);
		}

		public long GetTypeCarteNoTypeCarte()
		{
			return ((long)_TypeCarteClient["no_typecarte"]);
		}

		public List<long> GetMagasins()
		{
			List<long> magasins = new List<long>();
			foreach (TClassTable magasin in ((TClassTable)_TypeCarteClient.GetTables("cartemagasin")).A_Afficher)
				magasins.Add((long)magasin["no_magasin"]);
			return magasins;
		}

		/// <summary>
		/// Gives the same shop numbers as GetMagasins, as strings.
		/// </summary>
		public List<string> GetSMagasins()
		{
			List<string> magasins = new List<string>();
			foreach (TClassTable magasin in ((TClassTable)_TypeCarteClient.GetTables("cartemagasin")).A_Afficher)
				magasins.Add(magasin["no_magasin"].ToString());
			return magasins;
		}

		public void SetMagasin(List<string> No_Magasins)
		{
			List<long> ls = new List<long>();
			foreach (string st in No_Magasins)
				ls.Add(System.Convert.ToInt64(st));
			SetMagasin(ls);
		}

		/// <summary>
		/// Synchronizes the shop rows with the list. It walks every row of the table: rows whose
		/// number is listed are restored, and the others are deleted. Then it adds one row for each
		/// listed number that had no existing row.
		/// </summary>
		public void SetMagasin(List<long> No_Magasins)
		{
			HashSet<long> ControleDoubleMagasin = new HashSet<long>();
			HashSet<long> ControleMagasin = new HashSet<long>();

			foreach (long No_Magasin in No_Magasins)
			{
				ControleDoubleMagasin.Add(No_Magasin);
			}
			TClassTables table = _TypeCarteClient.GetTables("cartemagasin");
			foreach (TClassTable magasin in table)
			{
				if (magasin["no_magasin"] == null || !ControleDoubleMagasin.Contains((long)magasin["no_magasin"]))
					magasin.Delete();
				else
				{
					magasin.Restore();
					ControleMagasin.Add((long)magasin["no_magasin"]);
				}
			}

			foreach (long No_Magasin in No_Magasins)
			{
				if (!ControleMagasin.Contains(No_Magasin))
					table.AddNewClassTable()["no_magasin"] = No_Magasin;
			}
		}

		/// <summary>
		/// Turns each selector not in quarantine into an article query and joins them with UNION.
		/// It returns true when any article number comes back more than once, meaning two selectors
		/// match the same article. In design mode it returns false without querying.
		/// </summary>
		public bool RechercheSelecteur(ContexteMetier ContexteMetier, List<Selecteur> Selecteurs)
		{
			if (!Params.DesignMode)
			{
				string sql = "";
				var filter = ContexteMetier.CreateFilter();
				// Gives the filter the base query with index 0, so that SQLFilter can then render
				// each selector's XML.
				filter.FilterQuery(string.Format(ControleFiltre, 0));
				int i = 0;
				foreach (Selecteur selecteur in Selecteurs)
				{
					i++;
					if (selecteur.Quarantaine == RepCommon.TypeQuarantaine.None)
					{
						filter.XMLFilter = selecteur.ParamSelecteur;
						string filtre = filter.SQLFilter;
						StringBuilder curentSql = new StringBuilder();
						if (filtre != "")
							curentSql.Append(string.Format("{0} WHERE {1}", string.Format(ControleFiltre, i), filtre));
						else
							curentSql.Append(string.Format("{0}", string.Format(ControleFiltre, i)));
						if (sql == "")
							sql = curentSql.ToString();
						else
							sql += " UNION " + curentSql.ToString();
						// A selector whose Donnee is zero ends the whole check with false.
						if (selecteur.Donnee == 0)
							return false;
					}
				}
				if (sql != "")
				{
                    bool test = false;
                    var controleArt = new HashSet<long>();
					ContexteMetier.SQLReader(sql, (data) => {
                        if (!controleArt.Contains(data.DataReader.GetInt64(0)))
                        {
                            controleArt.Add(data.DataReader.GetInt64(0));
                        }
                        else
						    test = true;
                    });

					return test;
                }
			}

			return false;
		}

		/// <summary>
		/// On construction, each typecarte record gets two child lists, shops and selectors, with
		/// the same read/write mode.
		/// </summary>
		internal class Ref_TypeCarte : TRefTable
		{
			public Ref_TypeCarte(TypeRW TypeRW)
				: base("typecarte")
			{
				this.TypeRW = TypeRW;
				EvConstruction += delegate (object sender, EventArgsConstruction e)
				{
					new TClassTables(e.Parent, new Ref_CarteMagasin(TypeRW));
					new TClassTables(e.Parent, new Ref_Selecteur(TypeRW));
				};
			}
		}


		private class Ref_CarteMagasin : TRefTable
		{
			public Ref_CarteMagasin(TypeRW TypeRW)
				: base("cartemagasin")
			{
				// Each shop link row gets a "magasin" child that exposes only no_magasin, as
				// read-only.
				TypeInsWrite = TypeInsWrite.Update;
				this.TypeRW = TypeRW;
				EvConstruction += delegate (object sender, EventArgsConstruction e)
				{
					new TClassTable(e.Parent, new Ref_Magasin());
				};
			}
		}

		private class Ref_Magasin : TRefTable
		{
			public Ref_Magasin()
				: base("magasin")
			{
				TypeRW = TypeRW.Read;
				EvConstruction += delegate (object sender, EventArgsConstruction e)
				{
					// Every column is switched off first, and then only no_magasin is made
					// readable.
					e.Parent.Comportement.ForceAll(TypeRW.Notype);
					e.Parent.Comportement.Force(TypeRW.Read, "no_magasin");
				};
			}
		}

		private class Ref_Selecteur : TRefTable
		{
			public Ref_Selecteur(TypeRW TypeRW)
				: base("selecteur")
			{
				this.TypeRW = TypeRW;
				EvConstruction += delegate (object sender, EventArgsConstruction e)
				{
					e.Parent.SetLecture("quarantaine", 0);
				};
			}
		}


		/// <summary>
		/// Wraps one selector row. Each property reads or writes its column directly: Libelle is
		/// stored in lower case, and Quarantaine can only be read.
		/// </summary>
		public class Selecteur : MetierData
		{
			private TClassTable _Selecteur;

			public Selecteur(TClassTable parent, TClassTable Selecteur)
				: base(parent)
			{
				_Selecteur = Selecteur;
			}

			public long No_TypeCarte
			{
				get { return (long)_Selecteur["no_typecarte"]; }
				set { _Selecteur["no_typecarte"] = value; }
			}

			public string Libelle
			{
				get { return (string)_Selecteur["libelle"]; }
				set { _Selecteur["libelle"] = value.ToLower(); }
			}

			public string ParamSelecteur
			{
				get { return (string)_Selecteur["paramselecteur"]; }
				set { _Selecteur["paramselecteur"] = value; }
			}

			public decimal Donnee
			{
				get { return (decimal)_Selecteur["donnee"]; }
				set { _Selecteur["donnee"] = value; }
			}

			public TypeSelecteur Type
			{
				get { return (TypeSelecteur)_Selecteur["type"]; }
				set { _Selecteur["type"] = value; }
			}
			public TypeQuarantaine Quarantaine
			{
				get { return (TypeQuarantaine)_Selecteur["quarantaine"]; }
			}

			public void Delete()
			{
				_Selecteur.Delete();
			}
		}
	}
}
