/*
 * Wraps one "ts_params" row describing a service type, whose options (copies, date prompt,
 * follow-up, SMS and email flags, ticket text, SMS template) are stored as XML in the "optionxml"
 * column. After a load, that XML is deserialized into cInfoService, falling back to default
 * options if it fails. EvMiseAjourVariable and SauveXML serialize the options back, so edits to
 * InfoService reach the column only through one of them. GestionVente loads every service type
 * into a dictionary keyed by its critmod number for lookups from sale lines.
 */
using LoadResources;
using Npgsql;
using RepGestionBase.Replication;
using RepGestionSQL;
using RepMetier;
using System;
using System.Collections.Generic;
using TemplateObjet;

namespace norteRo.Metier.Vente
{
	public class MetierTicketService : CMetier
	{
		private TClassTable _TicketService;

		public MetierTicketService.cInfoService InfoService
		{
			get
			{
				return _InfoService;
			}
		}

		public MetierTicketService()
		{
			TransactionClient = false;
			RepPriorities = RepCommon.Constantes.RepPriorities.New;
			EvApresLoad += delegate(object sender, ContexteMetierForLoadEventArgs e)
			{
				try
				{
					// Any failure, such as null or malformed XML, yields default options instead
					// of failing the load.
					_InfoService = SerializableXml<cInfoService>.LoadFromXML((string)_TicketService["optionxml"]);
				}
				catch
				{
					_InfoService = new cInfoService();
				}
			};
			EvMiseAjourVariable += delegate (object sender, MetierEventArgs e)
			{
				_TicketService["optionxml"] = _InfoService.ToXml();
			};
		}

		protected override TClassTable[] NewClass(TClassTable Parent, CMetier.ContexteCMetier ContexteCMetier)
		{
			_TicketService = new TClassTable(Parent, new MetierTicketService.Ref_TicketService(), ContexteCMetier);
			return new TClassTable[] { _TicketService };
		}

		public string GetTicketServiceLibelle()
		{
			return (string)_TicketService["libelle"];
		}

		public long? GetTicketServiceNoCritMod()
		{
			return (long?)_TicketService["no_critmod"];
		}

		public long GetTicketServiceNoTSParams()
		{
			return (long)_TicketService["no_ts_params"];
		}

		public void SetTicketServiceLibelle(string Libelle)
		{
			// Stored trimmed and lower-cased: "  Repair " becomes "repair".
			_TicketService["libelle"] = Libelle.Trim().ToLower();
		}

		public void SetTicketServiceNoCritMod(long? No_CritMod)
		{
			_TicketService["no_critmod"] = No_CritMod;
		}

		public static MetierTicketService LoadFromTicketService(RepGestionBase.ContexteMetier Contexte, string no_ts_params)
		{
			long noTsParams;
			// The TryParse result is ignored, so an unparseable string leaves noTsParams at 0 and
			// the row numbered 0 is requested.
			long.TryParse(no_ts_params, out noTsParams);
			MetierTicketService metierTicketService = new MetierTicketService();
			metierTicketService.Load(Contexte, new ChampWhere[]
			{
				new ChampWhere("ts_params", string.Format("ts_params.no_ts_params = {0}", noTsParams))
			});
			return metierTicketService;
		}

		[ErreurAttribut("1 : Le libellé de la saison est vide\r\n                         2 : No_Critmod non définie")]
		public override List<int> ListCheckData(RepGestionBase.ContexteMetier ContexteMetier)
		{
			List<int> list = new List<int>();
			if (GetTicketServiceLibelle() == "" || GetTicketServiceLibelle() == null)
			{
				list.Add(1);
			}
			// A critmod number of 0 counts as undefined, as null does.
			if (_TicketService["no_critmod"] == null || (long)_TicketService["no_critmod"] == 0L)
			{
				list.Add(2);
			}
			return list;
		}

		public void SauveXML()
		{
			_TicketService["optionxml"] = _InfoService.ToXml();
		}

		private cInfoService _InfoService = new cInfoService();

		private class Ref_TicketService : TRefTable
		{
			public Ref_TicketService() : base("ts_params")
			{
				base.EvConstruction += delegate(object sender, EventArgsConstruction e)
				{
					e.Parent.Comportement.Force(RepCommon.TypeRW.Read, new string[]
					{
						"quarantaine"
					});
				};
			}
		}

		public class cInfoService : SerializableXml<cInfoService>
		{
			public int NombreDeCopy
			{
				get
				{
					// Values below 1 are raised to 1 on read and stored back: 0 or -2 read as 1.
					if (this._NombreDeCopy < 1)
					{
						this._NombreDeCopy = 1;
					}
					return this._NombreDeCopy;
				}
				set
				{
					this._NombreDeCopy = value;
				}
			}

			public bool DemanderUneDate;

			public bool Suivi;

			public bool SMS;

			public bool Email;

			public string Titre = "";

			public string[] TextTicket = new string[0];

			private int _NombreDeCopy = 1;

			public string SmsMessage = "";
		}

		public class GestionVente
		{
			public void Load(RepGestionBase.ContexteMetier ContextMetier)
			{
				// All numbers are collected inside the reader callback first, and each service
				// type is loaded after the query ends.
				List<long> listnots = new List<long>();
				ContextMetier.SQLReader("SELECT no_ts_params FROM ts_params", delegate(SQLReaderResult data)
				{
					listnots.Add(data.DataReader.GetInt64(0));
				});
				foreach (long noTsParams in listnots)
				{
					MetierTicketService metierTicketService = MetierTicketService.LoadFromTicketService(ContextMetier, noTsParams.ToString());
					// Add throws if two service types share a critmod number, and .Value throws if
					// one has none.
					this._DicMetierTicketService.Add(metierTicketService.GetTicketServiceNoCritMod().Value, metierTicketService);
				}
			}

			public bool IsService(long No_CritMod)
			{
				return this._DicMetierTicketService.ContainsKey(No_CritMod);
			}

			/// <summary>
			/// Returns null when no service type is registered for that critmod number.
			/// </summary>
			public MetierTicketService GetMetierTicketService(long No_CritMod)
			{
				if (!this._DicMetierTicketService.ContainsKey(No_CritMod))
				{
					return null;
				}
				return this._DicMetierTicketService[No_CritMod];
			}

			private Dictionary<long, MetierTicketService> _DicMetierTicketService = new Dictionary<long, MetierTicketService>();
		}
	}
}
