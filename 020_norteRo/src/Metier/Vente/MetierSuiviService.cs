/*
 * Wraps one "ts_suivis" row, a service follow-up, as a business object. Getters and setters read
 * and write named columns of the single root table built in NewClass, and child "ts_critmod" rows
 * hang under it, each linked to one "critmod" row and one "libtaille" row. Date setters cascade
 * backwards, so a later stage date fills an empty earlier one. Around saving, the constructor's
 * handlers keep the loaded return date before the save. After the save, if that date was empty and
 * is now set, and the service type enables SMS or email, the client is notified. ChangeEtat loads,
 * dates and saves a record in one call, and ListCheckData reports numbered validation errors.
 */
using torbeZo;
using norteRo.Metier.BaseSetup;
using LoadResources;
using norteRo.Metier.Client;
using RepGestionBase;
using RepGestionBase.Replication;
using RepGestionSQL;
using RepMetier;
using System;
using System.Collections.Generic;

namespace norteRo.Metier.Vente
{
	public class MetierSuiviService : CMetier
	{
		/// <summary>
		/// Root table of the ts_suivis row, assigned in NewClass; every getter, setter and save
		/// handler of this class reads it.
		/// </summary>
		private TClassTable _SuiviService;

		public MetierSuiviService()
		{
			TransactionClient = false;
			RepPriorities = RepCommon.Constantes.RepPriorities.New;
			EvApresLoad += delegate
			{
			};
			EvMiseAjourVariable += delegate
			{
			};
			EvAvantSauvegarde += delegate
			{
				// Keeps the value dateretour had when loaded (GetOldValue), so the after-save
				// handler can tell whether this save is the one that first sets a return date.
				_DateRetour = (DateTime?)_SuiviService.GetOldValue("dateretour");
			};
			EvApresSauvegarde += delegate (object sender, ContexteMetierNoReturnsEventArgs e)
			{
				// Notifies only on the transition from no return date to a return date: old null
				// with new set sends a message; old set with new changed sends nothing; old null
				// with new null sends nothing.
				if (!_DateRetour.HasValue && GetTSSuivieDateRetour().HasValue)
				{
					// The service type (ts_params row) is looked up by its number turned into a
					// string, which LoadFromTicketService parses back to a long.
					MetierTicketService metierTicketService = MetierTicketService.LoadFromTicketService(e.ContexteMetier, GetTSSuivieNoTSParams().ToString());
					// Either channel flag is enough to try; both flags are passed to SendMessage,
					// which chooses the channel or channels to use.
					if ((metierTicketService.InfoService.SMS || metierTicketService.InfoService.Email))
					{
						MetierClient metierClient = MetierClient.LoadFromClient(e.ContexteMetier, GetTSSuivieNoMembre());
						MetierMagasin m = MetierMagasin.LoadFromMagasin(e.ContexteMetier, GetTSSuivieNoMagasin().ToString());
						// The message body comes from the service type's SmsMessage template,
						// filled for this client, the formatted internal document number of this
						// follow-up and its store.
						string mailOut = MetierMailing.GetPublicPostageClient(e.ContexteMetier, metierTicketService.InfoService.SmsMessage, null, null, GetTSSuivieNoMembre(), RepGestionBase.Signature.FormatNF525DocumentNoInterne(GetTSSuivieNoTSSuivis()), GetTSSuivieNoMagasin());
						// Subject reads "[STORE NAME] Intervention(SERVICE LABEL) : number", with
						// store name and service label upper-cased; a false return means the
						// client could not be reached.
						if (!metierClient.SendMessage(e.ContexteMetier, metierTicketService.InfoService.Email, metierTicketService.InfoService.SMS, string.Format("[{1}] Intervention({2}) : {0}", Signature.FormatNF525DocumentNoInterne(GetTSSuivieNoTSSuivis()), m.GetMagasinNom().ToUpper(), metierTicketService.GetTicketServiceLibelle().ToUpper()), mailOut))
						{
							// Failure is only logged as a warning, so the save already done
							// stands; the phone shown is Tel2 when non-empty, otherwise Tel1.
							e.ContexteMetier.Logs.Warning(LoadPack.StringFormat("Impossible d'informer le client {0} {1} Tel : [{2}],  E-Mail : [{3}]", new object[] { metierClient.GetMembreNom().ToUpper(), metierClient.GetMembrePrenom(), (metierClient.GetMembreTel2() != "" ? metierClient.GetMembreTel2() : metierClient.GetMembreTel1()), metierClient.GetMembreMail() }));
						}
					}
				}
			};
		}

		/// <summary>
		/// Builds the single root table from Ref_TS_Suivis, whose construction also attaches the
		/// ts_critmod child collection used by AddCritmod and GetReferences.
		/// </summary>
		protected override TClassTable[] NewClass(TClassTable Parent, ContexteCMetier ContexteCMetier)
		{
			_SuiviService = new TClassTable(Parent, new Ref_TS_Suivis(), ContexteCMetier);
			return new TClassTable[] { _SuiviService };
		}

		public DateTime GetTSSuivieDateCreation()
		{
			return (DateTime)_SuiviService["datecreation"];
		}

		public DateTime? GetTSSuivieDateEnvoie()
		{
			return (DateTime?)_SuiviService["dateenvoie"];
		}

		public DateTime? GetTSSuivieDateRetour()
		{
			return (DateTime?)_SuiviService["dateretour"];
		}

		public DateTime? GetTSSuivieDateRecuperation()
		{
			return (DateTime?)_SuiviService["daterecuperation"];
		}

		public long? GetTSSuivieNoDetVte()
		{
			return (long?)_SuiviService["no_detvte"];
		}

		/// <summary>
		/// Direct unboxing cast throws if no_membre is still null, for example before a client is
		/// set; ListCheckData error 1 reports that case instead.
		/// </summary>
		public long GetTSSuivieNoMembre()
		{
			return (long)_SuiviService["no_membre"];
		}

		public long GetTSSuivieNoTSParams()
		{
			return (long)_SuiviService["no_ts_params"];
		}

		public long GetTSSuivieNoMagasin()
		{
			return (long)_SuiviService["no_magasin"];
		}

		public long GetTSSuivieNoTSSuivis()
		{
			return (long)_SuiviService["no_ts_suivis"];
		}

		public decimal GetTSSuiviePVT()
		{
			return (decimal)_SuiviService["pvt"];
		}

		public bool GetTSSuivieReglementFait()
		{
			return (bool)_SuiviService["reglementfait"];
		}

		public string GetTSSuivieNoteClient()
		{
			return (string)_SuiviService["noteclient"];
		}

		/// <summary>
		/// Splits on '\n' only, so text saved with "\r\n" keeps a trailing '\r' on each line; a
		/// null note throws.
		/// </summary>
		public string[] GetTSSuivieNoteClients()
		{
			return ((string)_SuiviService["noteclient"]).Split(new char[] { '\n' });
		}

		public string GetTSSuivieNoteService()
		{
			return (string)_SuiviService["noteservice"];
		}

		public string[] GetTSSuivieNoteServices()
		{
			return ((string)_SuiviService["noteservice"]).Split(new char[] { '\n' });
		}

		/// <summary>
		/// Text is trimmed before storing; a null argument throws on Trim.
		/// </summary>
		public void SetTSSuivieNoteClient(string NoteClient)
		{
			_SuiviService["noteclient"] = NoteClient.Trim();
		}

		public void SetTSSuivieNoteService(string NoteService)
		{
			_SuiviService["noteservice"] = NoteService.Trim();
		}

		public void SetTSSuiviePVT(decimal pvt)
		{
			_SuiviService["pvt"] = pvt;
		}

		/// <summary>
		/// Drops the time of day: day D at 14:35 is stored as D at 00:00; null is stored as null.
		/// </summary>
		public void SetTSSuivieDateCreation(DateTime? datecreation)
		{
			if (datecreation.HasValue)
			{
				datecreation = new DateTime?(datecreation.Value.Date);
			}
			_SuiviService["datecreation"] = datecreation;
		}

		public void SetTSSuivieDateEnvoie(DateTime? dateenvoie)
		{
			if (dateenvoie.HasValue)
			{
				dateenvoie = new DateTime?(dateenvoie.Value.Date);
			}
			_SuiviService["dateenvoie"] = dateenvoie;
		}

		/// <summary>
		/// Truncates to the date, then, if no send date is recorded, uses the return date as send
		/// date too. Example: dateenvoie null, call with day D at 10:00 gives dateenvoie = D and
		/// dateretour = D.
		/// </summary>
		public void SetTSSuivieDateRetour(DateTime? dateretour)
		{
			if (dateretour.HasValue)
			{
				dateretour = new DateTime?(dateretour.Value.Date);
			}
			if (_SuiviService["dateenvoie"] == null)
			{
				SetTSSuivieDateEnvoie(dateretour);
			}
			_SuiviService["dateretour"] = dateretour;
		}

		/// <summary>
		/// Cascades through SetTSSuivieDateRetour, which can in turn fill dateenvoie, so one call
		/// on a blank record fills all three dates with the same day.
		/// </summary>
		public void SetTSSuivieDateRecuperation(DateTime? daterecuperation)
		{
			if (daterecuperation.HasValue)
			{
				daterecuperation = new DateTime?(daterecuperation.Value.Date);
			}
			if (_SuiviService["dateretour"] == null)
			{
				SetTSSuivieDateRetour(daterecuperation);
			}
			_SuiviService["daterecuperation"] = daterecuperation;
		}

		public void SetTSSuivieNoMembre(long? No_Membre)
		{
			_SuiviService["no_membre"] = No_Membre;
		}

		public void SetTSSuivieNoDetVte(long? No_DetVte)
		{
			_SuiviService["no_detvte"] = No_DetVte;
		}

		public void SetTSSuivieNoMagasin(long? No_Magasin)
		{
			_SuiviService["no_magasin"] = No_Magasin;
		}

		public void SetTSSuivieReglementFait(bool reglementfait)
		{
			_SuiviService["reglementfait"] = reglementfait;
		}

		public void SetTSSuivieNoTSParams(long? no_ts_params)
		{
			_SuiviService["no_ts_params"] = no_ts_params;
		}

		/// <summary>
		/// Adds a new ts_critmod child and reads its critmod and libtaille rows by the given
		/// numbers; the new child's MagicNumber is returned as its handle.
		/// </summary>
		public MagicNumber AddCritmod(RepGestionBase.ContexteMetier ContexteMetier, long no_critmod, long no_libtaille)
		{
			TClassTable orAddNewClassTable = _SuiviService.GetTables("ts_critmod").AddNewClassTable();
			orAddNewClassTable.GetTable("critmod").Read(ContexteMetier, new ChampWhere[]
			{
				new ChampWhere("critmod", string.Format("critmod.no_critmod = {0}", no_critmod))
			});
			orAddNewClassTable.GetTable("libtaille").Read(ContexteMetier, new ChampWhere[]
			{
				new ChampWhere("libtaille", string.Format("libtaille.no_libtaille = {0}", no_libtaille))
			});
			return orAddNewClassTable.MagicNumber;
		}

		/// <summary>
		/// One Reference per ts_critmod child listed in A_Afficher, each wrapping that child and
		/// this object.
		/// </summary>
		public List<Reference> GetReferences()
		{
			List<Reference> list = new List<Reference>();
			foreach (TClassTable classTable in _SuiviService.GetTables("ts_critmod").A_Afficher)
			{
				Reference item = new Reference(this, classTable);
				list.Add(item);
			}
			return list;
		}

		/// <summary>
		/// Creates a fresh instance on each call and loads the row whose no_ts_suivis matches.
		/// </summary>
		public static MetierSuiviService LoadFromSuiviService(RepGestionBase.ContexteMetier Contexte, long no_ts_suivis)
		{
			MetierSuiviService metierSuiviService = new MetierSuiviService();
			metierSuiviService.Load(Contexte, new ChampWhere[]
			{
				new ChampWhere("ts_suivis", $"ts_suivis.no_ts_suivis = {no_ts_suivis}")
			});
			return metierSuiviService;
		}

		[ErreurAttribut("1 : La saisie d'un client est obligatoire\r\n2 : le type de service est obligatoire\r\n3 : la date de création est oubligatoire\r\n4 : Le magasin n'est pas définie\r\n5 : le service n'est pas suivi")]
		public override List<int> ListCheckData(RepGestionBase.ContexteMetier ContexteMetier)
		{
			// Codes match the attribute text: 1 client, 2 service type, 3 creation date, 4 store,
			// 5 service type not followed.
			List<int> list = new List<int>();
			if (_SuiviService["no_membre"] == null)
			{
				list.Add(1);
			}
			if (_SuiviService["no_ts_params"] == null)
			{
				list.Add(2);
			}
			else if (_SuiviService.GetOldValue("no_ts_params") == null || (long)_SuiviService["no_ts_params"] != (long)_SuiviService.GetOldValue("no_ts_params"))
			{
				MetierTicketService metierTicketService = MetierTicketService.LoadFromTicketService(ContexteMetier, GetTSSuivieNoTSParams().ToString());
				if (!metierTicketService.InfoService.Suivi)
				{
					list.Add(5);
				}
			}
			if (_SuiviService["datecreation"] == null)
			{
				list.Add(3);
			}
			if (_SuiviService["no_magasin"] == null)
			{
				list.Add(4);
			}
			return list;
		}

		/// <summary>
		/// Each string goes through Convert.ToInt64 and is saved on its own; a non-numeric entry
		/// throws and stops the loop, leaving earlier records already saved.
		/// </summary>
		public static void ChangeEtat(RepGestionBase.ContexteMetier ContexteMetier, string[] No_Ts_suivis, DateTime? dateenvoie = null, DateTime? dateretour = null, DateTime? daterecuperation = null)
		{
			foreach (string noTsSuivi in No_Ts_suivis)
			{
				ChangeEtat(ContexteMetier, Convert.ToInt64(noTsSuivi), dateenvoie, dateretour, daterecuperation);
			}
		}

		/// <summary>
		/// Null arguments leave that date unchanged. Dates apply in send, return, recovery order so
		/// the cascades only fill blanks, and Sauvegarde runs the save handlers, so a first return
		/// date triggers the client message.
		/// </summary>
		public static void ChangeEtat(RepGestionBase.ContexteMetier ContexteMetier, long No_Ts_suivi, DateTime? dateenvoie = null, DateTime? dateretour = null, DateTime? daterecuperation = null)
		{
			MetierSuiviService metierSuiviService = MetierSuiviService.LoadFromSuiviService(ContexteMetier, No_Ts_suivi);
			if (dateenvoie.HasValue)
			{
				metierSuiviService.SetTSSuivieDateEnvoie(dateenvoie);
			}
			if (dateretour.HasValue)
			{
				metierSuiviService.SetTSSuivieDateRetour(dateretour);
			}
			if (daterecuperation.HasValue)
			{
				metierSuiviService.SetTSSuivieDateRecuperation(daterecuperation);
			}
			metierSuiviService.Sauvegarde(ContexteMetier, false);
		}

		/// <summary>
		/// Written in EvAvantSauvegarde and read in EvApresSauvegarde of the same save.
		/// </summary>
		private DateTime? _DateRetour;

		/// <summary>
		/// On construction, forces "quarantaine" to Read, defaults datecreation to today's date so
		/// check 3 passes unless it is cleared, and attaches the ts_critmod collection.
		/// </summary>
		private class Ref_TS_Suivis : TRefTable
		{
			public Ref_TS_Suivis() : base("ts_suivis")
			{
				base.EvConstruction += delegate(object sender, EventArgsConstruction e)
				{
					e.Parent.Comportement.Force(RepCommon.TypeRW.Read, new string[]
					{
						"quarantaine"
					});
					e.Parent["datecreation"] = DateTime.Now.Date;
					new TClassTables(e.Parent, new TRefTable[]
					{
						new Ref_TS_CritMod()
					});
				};
			}
		}

		private class Ref_TS_CritMod : TRefTable
		{
			public Ref_TS_CritMod() : base("ts_critmod")
			{
				// Child rows are flagged OnlyInsert for writing.
				TypeInsWrite = TypeInsWrite.OnlyInsert;
				base.EvConstruction += delegate(object sender, EventArgsConstruction e)
				{
					new TClassTable(e.Parent, new Ref_CritMod());
					new TClassTable(e.Parent, new Ref_LibTaille());
				};
			}
		}

		private class Ref_CritMod : TRefTable
		{
			public Ref_CritMod() : base("critmod")
			{
				TypeRW = RepCommon.TypeRW.Write;
				// All critmod columns are forced to Read except its key, level keys and coderef,
				// which stay Write; the modele table and four niveau tables are attached beneath
				// it.
				base.EvConstruction += delegate(object sender, EventArgsConstruction e)
				{
					e.Parent.Comportement.ForceAll(RepCommon.TypeRW.Read);
					e.Parent.Comportement.Force(RepCommon.TypeRW.Write, new string[]
					{
						"no_critmod",
						"no_niveau1",
						"no_niveau2",
						"no_niveau3",
						"no_niveau4",
						"coderef"
					});
					new TClassTable(e.Parent, new Ref_Modele());
					new TClassTable(e.Parent, new Ref_Niveau(1));
					new TClassTable(e.Parent, new Ref_Niveau(2));
					new TClassTable(e.Parent, new Ref_Niveau(3));
					new TClassTable(e.Parent, new Ref_Niveau(4));
				};
			}
		}

		private class Ref_Modele : TRefTable
		{
			public Ref_Modele() : base("modele")
			{
				TypeRW = RepCommon.TypeRW.Write;
				base.EvConstruction += delegate(object sender, EventArgsConstruction e)
				{
					e.Parent.Comportement.ForceAll(RepCommon.TypeRW.Read);
					e.Parent.Comportement.Force(RepCommon.TypeRW.Write, new string[]
					{
						"no_modele",
						"code_modele",
						"coderef"
					});
				};
			}
		}

		private class Ref_Niveau : TRefTable
		{
			/// <summary>
			/// Table and key names are built from the number: Ref_Niveau(2) targets "niveau2" with
			/// key column "no_niveau2".
			/// </summary>
			public Ref_Niveau(byte no) : base("niveau" + no)
			{
				TypeRW = RepCommon.TypeRW.Write;
				base.EvConstruction += delegate(object sender, EventArgsConstruction e)
				{
					e.Parent.Comportement.ForceAll(RepCommon.TypeRW.Read);
					e.Parent.Comportement.Force(RepCommon.TypeRW.Write, new string[]
					{
						"no_niveau" + no,
						"libelle"
					});
				};
			}
		}

		private class Ref_LibTaille : TRefTable
		{
			public Ref_LibTaille() : base("libtaille")
			{
				TypeRW = RepCommon.TypeRW.Write;
				base.EvConstruction += delegate(object sender, EventArgsConstruction e)
				{
					e.Parent.Comportement.ForceAll(RepCommon.TypeRW.Read);
					e.Parent.Comportement.Force(RepCommon.TypeRW.Write, new string[]
					{
						"no_libtaille",
						"libelle"
					});
				};
			}
		}

		/// <summary>
		/// Read view of one ts_critmod child, giving its model, level labels, codes and size.
		/// </summary>
		public class Reference : MetierData
		{
			public string[] InfoModele
			{
				get
				{
					// Returns code_modele then the level 1 to 4 labels, in that order.
					TClassTable table = _ts_critmod.GetTable("critmod");
					string codeModele = (string)table.GetTable("modele")["code_modele"];
					string niveau1 = (string)table.GetTable("niveau1")["libelle"];
					string niveau2 = (string)table.GetTable("niveau2")["libelle"];
					string niveau3 = (string)table.GetTable("niveau3")["libelle"];
					string niveau4 = (string)table.GetTable("niveau4")["libelle"];
					return new string[] { codeModele, niveau1, niveau2, niveau3, niveau4 };
				}
			}

			public object[] CodeRef
			{
				get
				{
					// Two entries: the modele coderef first, then the critmod coderef, both as
					// nullable ints.
					TClassTable table2 = _ts_critmod.GetTable("critmod");
					return new object[]
					{
						(int?)table2.GetTable("modele")["coderef"],
						(int?)table2["coderef"]
					};
				}
			}

			public string Taille
			{
				get
				{
					return (string)_ts_critmod.GetTable("libtaille")["libelle"];
				}
			}

			/// <summary>
			/// Delegates to the wrapped child's Delete; the owning MetierSuiviService is not saved
			/// here.
			/// </summary>
			public void Delete()
			{
				_ts_critmod.Delete();
			}

			internal Reference(MetierSuiviService MetierSuiviService, TClassTable ts_critmod) : base(ts_critmod)
			{
				_MetierSuiviService = MetierSuiviService;
				_ts_critmod = ts_critmod;
			}

			internal readonly TClassTable _ts_critmod;

			internal readonly MetierSuiviService _MetierSuiviService;
		}
	}
}
