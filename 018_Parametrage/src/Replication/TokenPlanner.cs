/*
 * Shows and edits how replication tokens are spread across replication services, using two
 * synchronised views. The by-token tab lists each token from `rep_token` with an editable service
 * combo. The by-service tab shows, for each replicator, how many tokens of each `TokenKind` it
 * holds. Switching tabs converts one view into the other: `PopulateByServiceTab` turns counts into
 * per-token assignments, and `PopulateByTokenTab` turns assignments back into counts. On
 * validation, `DistributeTokens` turns each token whose service changed into a replicator
 * instruction. The `_Services` map filled while loading the token list must be ready before any of
 * these conversions run. Import and regenerate actions also go through the replicator and then
 * reload the token list.
 */
using AvForm;
using DesignProgress;
using IOLicence;
using Listes;
using logger;
using RepClient;
using RepClient.Utilitaires;
using RepCommon;
using Constantes = RepCommon.Constantes;
using RepGestionBase;
using RepGestionBase.API;
using RepGestionBase.Replication;
using RepGestionSQL;
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Linq;
using System.Threading;
using System.Windows.Forms;
using System.Windows.Forms.Layout;
using System.Xml;
using TemplateObjet;
using VegaControl;
using VegaControl.Templates;
using AvTextBox;

namespace Parametrage.Replication
{
	internal class TokenPlanner : VForm
	{
		/// <summary>
		/// Set only after a distribution succeeds, so that `ContainHasBeenModified` stops reporting
		/// pending changes while the form closes.
		/// </summary>
		bool haveBeenSaved = false;
		IContainer components;
		VExplainations vExplainations1;
		VTabControl vTabControl1;
		VTabPage tabPageParJeton;
		VTabPage tabPageParService;
		ListeAvecBouton listeParJetons;
		BListViewItem bListViewItem1;
		BColumnHeader bColumnHeader1;
		BColumnHeader bColumnHeader2;
		BColumnHeader bColumnHeader3;
		VButton buttonRegenerateTokens;
		BColumnHeader bColumnHeader4;
		VButtonTemplate vButtonTemplate2;
		VButtonTemplate vButtonTemplate1;
		VButton vButtonImportToken;
		ListeAvecBouton listeParServices;
		/// <summary>
		/// Maps a replicator number to its combo entry (label plus number). It is rebuilt on each
		/// token-list load and used to show and reassign a token's service. `Dictionary.Add` throws
		/// if the same replicator number is read twice.
		/// </summary>
		Dictionary<string, AvComboBoxEnum.ComboBoxFormatter> _Services = new Dictionary<string, AvComboBoxEnum.ComboBoxFormatter>();
		/// <summary>
		/// Combo editor for the token list's service column; its entries are ordered by label.
		/// </summary>
		AvRControlComboBox servicesList = new AvRControlComboBox();

		public TokenPlanner()
		{
			InitializeComponent();
			// The editor list is replaced so that the service combo sits at index 0, which later
			// `ControlSaisies[0].Validate` calls rely on.
			listeParJetons.ControlSaisies.Clear();
			listeParJetons.ControlSaisies.Add(servicesList);
			listeParJetons.AppelTraitement += listeParJeton_AppelTraitement;
			// The token row's service cell holds an `object[]` whose element 0 is a
			// `ComboBoxFormatter`; only its label is displayed.
			bColumnHeader4.procStyle = FormatServiceColumn;
			bColumnHeader5.FormatChamp = ColumnCasing.NonEditableCombo;
			// Service rows store `{number, label, master number}` in cell 0, so `data[1]` is the
			// label.
			bColumnHeader5.procStyle = FormatServiceName;
			// Both lists recompute the per-service counts after they finish building, so the
			// counts match whichever list loaded last.
			listeParJetons.ApresConstructionListe += listeAvecBouton1_ApresConstructionListe;
			listeParServices.AppelTraitement += listeParService_AppelTraitement;
			listeParServices.ApresConstructionListe += listeAvecBouton1_ApresConstructionListe;
			listeParServices.ControlSaisies.Clear();

			AvRControlNumerique numericColumn = new AvRControlNumerique();
			listeParServices.ControlSaisies.Add(numericColumn);

			// Adds one count column per `TokenKind` value. The `Tag` holds the kind, and a
			// non-null `Tag` is how the other methods tell count columns apart from the service
			// column.
			foreach (TokenKind tokenKind in Enum.GetValues(typeof(TokenKind)))
			{
				BColumnHeader colTokenKind = new BColumnHeader();
				colTokenKind.TitreSuperieur = LoadResources.LoadPack.Translate("Jetons");
				colTokenKind.Text = EnumDescription.ReturnDescription(tokenKind);
				colTokenKind.Tag = tokenKind;
				colTokenKind.Width = 90;
				colTokenKind.ColonneEdit = true;
				colTokenKind.FormatChamp = ColumnCasing.NonEditableNumber;
				listeParServices.Columns.Add(colTokenKind);
			}
		}

		private void listeAvecBouton1_ApresConstructionListe(object sender, EventBrowseArgs e)
		{
			PopulateByTokenTab();
		}
		public void Reload()
		{
			listeParJetons.RefreshPageList(true);
		}

		string FormatServiceColumn(TemplateObjet.ParamsControl.IParamsValues UserParams, IDonneeTransform IDonneeTransform, object[] data)
		{
			return ((AvComboBoxEnum.ComboBoxFormatter)data[0]).Label;
		}
		string FormatServiceName(TemplateObjet.ParamsControl.IParamsValues UserParams, IDonneeTransform IDonneeTransform, object[] data)
		{
			return data[1].ToString();
		}

		string FormatNbTokens(TemplateObjet.ParamsControl.IParamsValues UserParams, IDonneeTransform IDonneeTransform, object[] data)
		{
			return data[0].ToString();
		}

		/// <summary>
		/// Builds one row per replicator. Cell 0 is `{number, label, master number}`, followed by a
		/// zero cell for each count column, in column order. The counts are filled later by
		/// `PopulateByTokenTab`. A row whose master number is null is treated as the server row by
		/// the edit handlers.
		/// </summary>
		void listeParService_AppelTraitement(Traitment Source, ProgressStats Stats, ref BListViewItem IndexDeSelection, BListViewItemCollection Items)
		{
			SQLDirectReader serviceReader = new SQLDirectReader(LienSGBDM.SGBDM.ListeConnexions, "SELECT r.no_rep_replicateur, r.url, r.port, r.repconf, r.no_replicateur_maitre " + "FROM rep_replicateur AS r");
			serviceReader.DatasTraitment += (SQLDirectReader Reader, SQLReaderResult SqlDataResult) =>
			{
				while (SqlDataResult.DataReader.Read())
				{
					RepRemoteConfig rrc = new RepRemoteConfig();
					// If the stored configuration XML cannot be parsed, the default
					// `RepRemoteConfig` is kept and the label falls back to url and port.
					try
					{
						rrc = SerializableXml<RepRemoteConfig>.LoadFromXML(SqlDataResult.DataReader.GetString(3));
					}
					catch
					{
					}
					string libService = rrc.RepAlias;
					// An empty alias gives a label such as "host1:8080", built from url "host1"
					// and port "8080".
					if (libService == "") libService = SqlDataResult.DataReader.GetString(1) + ":" + SqlDataResult.DataReader.GetString(2);

					List<BListViewModule> list = new List<BListViewModule>();
					list.Add(new BListViewModule(new object[]
					{
						SqlDataResult.DataReader.GetString(0), // no replicateur
						libService, // nom
						SqlDataResult.DataReader.GetString(4) // no maitre
					}));
					// Adding one cell per tagged column keeps `data[col.Index]` aligned with each
					// count column, since the service cell occupies index 0.
					foreach (BColumnHeader column in listeParServices.Columns)
					{
						if (column.Tag != null)
						{
							list.Add(new BListViewModule(
								(int)0
							));
						}
					}
					Items.Add(new BListViewItem(list.ToArray()));
				}
			};
			serviceReader.Execute(Source);
		}

		/// <summary>
		/// Loads services first, filling `_Services` and the combo, and then loads tokens. Each
		/// token row is `[kind text, uid, validity, {formatter}, token, origin replicator number]`.
		/// Other methods read the token at `Length-2` and the origin at `Length-1`. Cell 3 holds
		/// the current assignment, which can be edited.
		/// </summary>
		void listeParJeton_AppelTraitement(Traitment Source, ProgressStats Stats, ref BListViewItem IndexDeSelection, BListViewItemCollection Items)
		{
			servicesList.Clear();
			_Services.Clear();
			List<string> libsServices = new List<string>();
			SQLDirectReader serviceReader = new SQLDirectReader(LienSGBDM.SGBDM.ListeConnexions, "SELECT r.no_rep_replicateur, r.url, r.port, r.repconf " + "FROM rep_replicateur AS r");
			serviceReader.DatasTraitment += (SQLDirectReader Reader, SQLReaderResult SqlDataResult) =>
			{
				while (SqlDataResult.DataReader.Read())
				{
					RepRemoteConfig rrc = new RepRemoteConfig();
					try
					{
						rrc = SerializableXml<RepRemoteConfig>.LoadFromXML(SqlDataResult.DataReader.GetString(3));
					}
					catch
					{
					}
					string libService = rrc.RepAlias;
					if (libService == "") libService = SqlDataResult.DataReader.GetString(1) + ":" + SqlDataResult.DataReader.GetString(2);
					libsServices.Add(libService);
					_Services.Add(SqlDataResult.DataReader.GetString(0), new AvComboBoxEnum.ComboBoxFormatter(libService, SqlDataResult.DataReader.GetString(0)));
				}
			};
			serviceReader.Execute(Source);
			// The combo is filled through `Invoke` on the list's thread, in label order: each
			// sorted label is matched back to its formatter.
			listeParJetons.Invoke(new ThreadStart(() =>
			{
				servicesList.Clear();
				libsServices.Sort();
				foreach (string s in libsServices)
				{
					foreach (KeyValuePair<string, AvComboBoxEnum.ComboBoxFormatter> boiteAOption in _Services)
					{
						if (boiteAOption.Value.Label == s)
						{
							servicesList.Add(boiteAOption.Value);
						}
					}
				}
			}));
			SQLDirectReader tokenReader = new SQLDirectReader(LienSGBDM.SGBDM.ListeConnexions, "SELECT t.xml_def, t.no_rep_replicateur " + "FROM rep_token AS t" + " LEFT JOIN rep_replicateur AS r ON (r.no_rep_replicateur = t.no_rep_replicateur)" + " LEFT JOIN magasin AS m ON (m.no_magasin = r.no_magasin)" + " LEFT JOIN societe AS s ON (s.no_societe = m.no_societe)");
			tokenReader.DatasTraitment += (SQLDirectReader Reader, SQLReaderResult SqlDataResult) =>
			{
				while (SqlDataResult.DataReader.Read())
				{
					OriginalToken RMT = OriginalToken.LoadFromXml(SqlDataResult.DataReader.GetString(0));

					string date = null;
					// A token expiring after the year 2100 is displayed as permanent instead of
					// with a date.
					if (RMT.DateExpire.Year > 2100)
					{
						date = LoadResources.LoadPack.Translate("Permanente");
					}
					else
					{
						date = RMT.DateExpire.ToShortDateString();
					}

					// The service cell wraps the formatter in an `object[]`, so the assignment can
					// later be replaced in place without rebuilding the row.
					BListViewItem Ligne = new BListViewItem(new[]
					{
						new BListViewModule(EnumDescription.ReturnDescription(RMT.Kind)),
						new BListViewModule(RMT.Uid),
						new BListViewModule(date),
						new BListViewModule(new object[]
						{
							_Services[SqlDataResult.DataReader.GetString(1)]
						}),
						new BListViewModule(RMT),
						new BListViewModule(SqlDataResult.DataReader.GetString(1))
					});
					Items.Add(Ligne);
				}
			};
			tokenReader.Execute(Source);
		}

		/// <summary>
		/// After confirmation, asks the replicator to delete every row of `rep_wanted_token` and
		/// `rep_token`, because the condition "True" matches all rows. `OnEndRegenerateTokens` then
		/// runs.
		/// </summary>
		void buttonRegenerateTokens_Click(object sender, EventArgs e)
		{
			if (MessageBox.Show(LoadResources.LoadPack.Translate("Vous êtes sur le point d'invalider tous les jetons déjà émis pour en regénérer des neufs d'après la licence.") + "\n" + LoadResources.LoadPack.Translate("Cette opération vous obligera à redistribuer les jetons sur vos sites.") + "\n" + LoadResources.LoadPack.Translate("Souhaitez-vous réellement continuer ?"), LoadResources.LoadPack.Translate("Attention !"), MessageBoxButtons.YesNo, MessageBoxIcon.Exclamation) == DialogResult.Yes)
			{
				Instructions instrs = new Instructions();
				instrs.Add(new InstructionDeleteWithCondition("rep_wanted_token", "True"));
				instrs.Add(new InstructionDeleteWithCondition("rep_token", "True"));
				LienSGBDM.SGBDM.SendToReplicateur(this, LoadResources.LoadPack.Translate("Regénération des jetons..."), Constantes.RepPriorities.Normal, OnEndRegenerateTokens, Constantes.JobTypes.Execute, instrs);
			}
		}

		/// <summary>
		/// A failed answer is only logged; the token list is refreshed in every case.
		/// </summary>
		void OnEndRegenerateTokens(RepMessage Msg)
		{
			if (Msg.AnswerCode != RepAnswerCode.Processed)
			{
				ULog.AppLog.Error(new RepGestionBase.RepException(Msg));
			}
			listeParJetons.RefreshPageList(true);
		}

		void vButtonTemplate2_Click(object sender, EventArgs e)
		{
			this.Close();
		}

		/// <summary>
		/// Runs the import as a three-step background `Traitment`, passing the chosen path through
		/// `ContextData`. The list is reloaded on completion whether or not the import failed.
		/// </summary>
		void vButtonImportToken_Click(object sender, EventArgs e)
		{
			OpenFileDialog ofd = new OpenFileDialog();
			ofd.Title = LoadResources.LoadPack.Translate("Sélectionnez le fichier contenant les jetons...");
			ofd.AddExtension = true;
			ofd.CheckFileExists = true;
			ofd.DefaultExt = ".xml";
			ofd.Filter = "Fichiers de jetons|*.xml";
			ofd.Multiselect = false;
			ofd.RestoreDirectory = true;
			if (ofd.ShowDialog() == DialogResult.OK)
			{
				Traitment importTraitment = new Traitment();
				importTraitment.Title = LoadResources.LoadPack.Translate("Importation de nouveaux jetons...");
				importTraitment.Stats.AddStep(new ProgressStep(LoadResources.LoadPack.Translate("Chargement des jetons existants"), LoadResources.LoadPack.Translate("Les jetons existants sont chargés en mémoire afin d'éliminer les probabilités de doublons..."), false));
				importTraitment.Stats.AddStep(new ProgressStep(LoadResources.LoadPack.Translate("Lecture des jetons du fichier"), LoadResources.LoadPack.Translate("Les jetons du fichier sont lus, décodés, et vérifier pour permettre leur importation..."), false));
				importTraitment.Stats.AddStep(new ProgressStep(LoadResources.LoadPack.Translate("Enregistrement des jetons"), LoadResources.LoadPack.Translate("Les nouveaux jetons lus sont importés dans le système et propagés..."), false));
				importTraitment.TraitmentProc += ImportToken_TraitmentProc;
				importTraitment.TraitmentComplete += (Traitment Source, Exception Error, ref bool ExceptionHandled) => { Reload(); };
				importTraitment.ContextData = ofd.FileName;
				importTraitment.BeginExecute(this);
			}
		}
		/// <summary>
		/// Collects existing uids, reads consecutive `orgtoken` elements from the file, and keeps
		/// only unexpired tokens with unseen uids. The kept tokens are sent as add instructions for
		/// the current service. Any exception, including the two "nothing to import" errors, is
		/// logged and not rethrown.
		/// </summary>
		void ImportToken_TraitmentProc(Traitment Source, ProgressStats Stats)
		{
			List<string> existingToken = new List<string>();
			Stats.ChangeToStep(0, 2);
			Stats.CurrentNbMade++;
			SQLDirectReader dd = new SQLDirectReader(LienSGBDM.SGBDM.ListeConnexions, "SELECT xml_def FROM rep_token");
			dd.DatasTraitment += (SQLDirectReader Reader, SQLReaderResult SqlDataResult) =>
			{
				while (SqlDataResult.DataReader.Read())
				{
					Reader.CancelCheck();
					OriginalToken t = OriginalToken.LoadFromXml(SqlDataResult.DataReader.GetString(0));
					existingToken.Add(t.Uid);
				}
			};
			dd.Execute(Source);

			Stats.ChangeToStep(Stats.CurrentStepIndex + 1, 2);
			Stats.CurrentNbMade++;
			try
			{
				using (System.IO.StreamReader fl = new System.IO.StreamReader((string)Source.ContextData))
				{
					using (XmlReader xr = XmlReader.Create(fl))
					{
						int total = 0;
						int valids = 0;
						List<OriginalToken> tokens = new List<OriginalToken>();
						// `ReadOuterXml` consumes the element and moves to the next node. Reading
						// stops at the first node that does not serialise as `<orgtoken ` with
						// attributes.
						if (xr.ReadToFollowing("orgtoken"))
						{
							bool isTokenTag = false;
							do
							{
								Source.CancelCheck();
								string outerXml = xr.ReadOuterXml();
								if (outerXml.StartsWith("<orgtoken "))
								{
									isTokenTag = true;
									OriginalToken RMT = OriginalToken.LoadFromXml(outerXml);
									if (RMT.DateExpire > DateTime.Now)
									{
										// The uid is added to `existingToken` right away, so a uid
										// repeated inside the file is imported once. Example:
										// three tokens, one expired and one already in
										// `rep_token`, give total 3 and valids 1.
										if (!existingToken.Contains(RMT.Uid))
										{
											tokens.Add(RMT);
											existingToken.Add(RMT.Uid);
											valids = valids + 1;
										}
									}
									total = total + 1;
								}
								else
								{
									isTokenTag = false;
								}
							} while (isTokenTag);
						}
						// A file with no token elements and a file with only expired or duplicate
						// tokens raise distinct errors.
						if (total == 0) throw new UEG_Exception(33554582);
						if (valids == 0) throw new UEG_Exception(33554583);
						Stats.ChangeToStep(Stats.CurrentStepIndex + 1, 2);
						Stats.CurrentNbMade++;
						Instructions instrs = new Instructions();
						foreach (OriginalToken entre in tokens)
						{
							Source.CancelCheck();
							instrs.Add(GestionBase.Add.Token(LienSGBDM.SGBDM.Replicateur.CurrentService.NoReplicateur, entre));
						}
						LienSGBDM.SGBDM.SendToReplicateur(Source, Constantes.RepPriorities.Normal, instrs);
					}
				}
			}
			catch (Exception ex)
			{
				ULog.AppLog.Error(ex);
			}
		}

		/// <summary>
		/// Reports unsaved changes while distribution would still produce instructions. When the
		/// by-service tab is selected, that call also rewrites the token assignments.
		/// </summary>
		protected override bool ContainHasBeenModified()
		{
			if (!haveBeenSaved &&
				DistributeTokens().Count > 0)
				return true;
			else
				return base.ContainHasBeenModified();
		}

		/// <summary>
		/// Turns the per-service counts into token assignments. First it sums the wanted count per
		/// kind and replicator. Each token whose current service still has quota for its kind keeps
		/// that service and uses one unit of quota; the others are queued. Each queued token then
		/// goes to the first service with remaining quota for its kind, or keeps its service if
		/// none is left. Example: A wants 2 Client and B wants 1, with all three Client tokens on
		/// A. The first two stay on A, and the third moves to B.
		/// </summary>
		private void PopulateByServiceTab()
		{
			listeParServices.ControlSaisies[0].Validate(false);
			listeParJetons.ControlSaisies[0].Validate(false);
			Dictionary<TokenKind, Dictionary<string, int>> dicNbJetons = new Dictionary<TokenKind, Dictionary<string, int>>();
			foreach (BListViewItem Ligne in listeParServices.Items)
			{
				string noRepReplicateur = (string)((object[])Ligne.data[0].donnee)[0];

				foreach (BColumnHeader col in listeParServices.Columns)
				{
					if (col.Tag != null)
					{
						TokenKind kind = (TokenKind)col.Tag;
						int value = Convert.ToInt32(Ligne.data[col.Index].donnee);
						if (!dicNbJetons.ContainsKey(kind))
						{
							dicNbJetons.Add(kind, new Dictionary<string, int>());
						}
						// Adding rather than overwriting merges counts if two service rows share a
						// replicator number.
						if (!dicNbJetons[kind].ContainsKey(noRepReplicateur))
							dicNbJetons[kind].Add(noRepReplicateur, value);
						else
							dicNbJetons[kind][noRepReplicateur] += value;
					}
				}
			}
			// `i` tracks the row index, so queued tokens can be reached again through
			// `Items[index]`.
			int i = 0;
			List<int> idJetonsADistribuer = new List<int>();
			foreach (BListViewItem Ligne in listeParJetons.Items)
			{
				OriginalToken token = (OriginalToken)Ligne.data[Ligne.data.Length - 2].donnee;
				string noRepReplicateur = ((AvComboBoxEnum.ComboBoxFormatter)((object[])Ligne.data[3].donnee)[0]).Value.ToString();
				if (dicNbJetons.ContainsKey(token.Kind) && dicNbJetons[token.Kind].ContainsKey(noRepReplicateur) && dicNbJetons[token.Kind][noRepReplicateur] > 0)
				{
					dicNbJetons[token.Kind][noRepReplicateur]--;
				}
				else
				{
					idJetonsADistribuer.Add(i);
				}
				i++;
			}
			foreach (int index in idJetonsADistribuer)
			{
				OriginalToken token = (OriginalToken)listeParJetons.Items[index].data[listeParJetons.Items[index].data.Length - 2].donnee;
				if (dicNbJetons.ContainsKey(token.Kind))
				{
					// Services are tried in the dictionary's enumeration order, and only one unit
					// of quota is used per queued token.
					foreach (KeyValuePair<string, int> item in dicNbJetons[token.Kind])
					{
						if (item.Value > 0)
						{
							((object[])listeParJetons.Items[index].data[3].donnee)[0] = _Services[item.Key];
							dicNbJetons[token.Kind][item.Key]--;
							break;
						}
					}
				}
			}

			listeParJetons.Invalidate();
		}

		/// <summary>
		/// Recomputes the by-service counts from the current token assignments. It zeroes every
		/// cell after cell 0 and then adds one to the matching kind column of the row whose
		/// replicator number equals the token's assigned one. A token whose replicator has no row
		/// is not counted.
		/// </summary>
		private void PopulateByTokenTab()
		{
			listeParServices.ControlSaisies[0].Validate(false);
			listeParJetons.ControlSaisies[0].Validate(false);

			foreach (BListViewItem serviceItem in listeParServices.Items)
			{
				for (int i = 1; i < serviceItem.data.Length; i++)
				{
					serviceItem.data[i].donnee = 0;
				}
			}

			foreach (BListViewItem item in listeParJetons.Items)
			{
				TokenKind tokenKind = ((OriginalToken)item.data[item.data.Length - 2].donnee).Kind;
				foreach (BListViewItem serviceItem in listeParServices.Items)
				{
					string noRepReplicateur = ((AvComboBoxEnum.ComboBoxFormatter)((object[])item.data[3].donnee)[0]).Value.ToString();
					if (((object[])serviceItem.data[0].donnee)[0].ToString() == noRepReplicateur)
					{
						foreach (BColumnHeader col in listeParServices.Columns)
						{
							if (col.Tag != null)
							{
								if (tokenKind == (TokenKind)col.Tag)
								{
									serviceItem.data[col.Index].donnee = (int)serviceItem.data[col.Index].donnee + 1;
									break;
								}
							}
						}
						break;
					}
				}
			}
			listeParServices.Invalidate();
		}

		/// <summary>
		/// When the by-service tab is active, its counts are first applied to the tokens, so edits
		/// there are not lost. Instructions are produced only for tokens whose assigned replicator
		/// differs from the one they were loaded with.
		/// </summary>
		private Instructions DistributeTokens()
		{
			if (vTabControl1.SelectedTab == tabPageParService)
			{
				PopulateByServiceTab();
			}
			else
			{
				listeParServices.ControlSaisies[0].Validate(false);
				listeParJetons.ControlSaisies[0].Validate(false);
			}
			Instructions instrs = new Instructions();

			foreach (BListViewItem Ligne in listeParJetons.Items)
			{
				string noRepReplicateurOrigin = (string)Ligne.data[Ligne.data.Length - 1].donnee;
				string noRepReplicateurDestination = ((AvComboBoxEnum.ComboBoxFormatter)((object[])Ligne.data[3].donnee)[0]).Value.ToString();
				OriginalToken token = (OriginalToken)Ligne.data[Ligne.data.Length - 2].donnee;

				if (noRepReplicateurOrigin != noRepReplicateurDestination)
				{
					// Client tokens are moved as a transfer between two replicators for that kind.
					// Every other kind updates its own `rep_token` row by uid.
					if (token.Kind == TokenKind.Client)
					{
						instrs.Add(GestionBase.Add.TokenTransfert(noRepReplicateurOrigin, noRepReplicateurDestination, TokenKind.Client));
					}
					else
					{
						// Cell 1 holds the uid. Quotes are doubled for the SQL condition, so a uid
						// `ab'c` becomes `'ab''c'`, and a null uid becomes an empty string.
						string uid = (string)Ligne.data[1].donnee;
						instrs.Add(new InstructionUpdateWithCondition("rep_token",
							new Field[]
							{
								new Field("no_rep_replicateur", noRepReplicateurDestination),
							},
							string.Format("uid = '{0}'", (uid ?? "").Replace("'", "''")),
							false
						));
					}
				}
			}
			return instrs;
		}

		/// <summary>
		/// Sends the instructions in a background `Traitment` and throws if the answer is not
		/// `Processed`. On success it marks the form saved and closes it. With no instructions,
		/// nothing is sent.
		/// </summary>
		void vButtonTemplate1_Click(object sender, EventArgs e)
		{
			Instructions instrs = DistributeTokens();
			if (instrs.Count > 0)
			{
				Traitment traitement = new Traitment(LoadResources.LoadPack.Translate("Distribution des jetons"));
				traitement.TraitmentProc += (Source, Stats) =>
				{
					RepMessage Msg = LienSGBDM.SGBDM.SendToReplicateur(Source, Constantes.RepPriorities.Normal, instrs);
					if (Msg.AnswerCode != RepAnswerCode.Processed)
					{
						throw new RepGestionBase.RepException(Msg);
					}
				};
				traitement.TraitmentComplete += (Traitment Source, Exception Error, ref bool ExceptionHandled) =>
				{
					if (Error != null) return;
					haveBeenSaved = true;
					this.Close();
				};
				traitement.BeginExecute(this);
			}
		}

		/// <summary>
		/// `SelectedIndexChanged` fires after the switch, so `SelectedTab` is the newly shown tab.
		/// Entering the by-token tab applies the counts; entering the by-service tab recounts them.
		/// </summary>
		void vTabControl1_SelectedIndexChanged(object sender, EventArgs e)
		{
			if (vTabControl1.SelectedTab == tabPageParJeton)
			{
				PopulateByServiceTab();
			}
			else if (vTabControl1.SelectedTab == tabPageParService)
			{
				PopulateByTokenTab();
			}
		}
		/// <summary>
		/// Service-name column of the by-service grid; it has no `Tag`, so the count loops skip it.
		/// </summary>
		BColumnHeader bColumnHeader5;

		/// <summary>
		/// The server row (null master number) cannot be edited. A change in another row is taken
		/// from, or given back to, the server row's cell in the same column, keeping the column
		/// total constant. An increase is capped by what the server row holds. Example: a cell
		/// holds 2, the user enters 5, and the server row holds 1. The diff of 3 is capped to 1,
		/// the cell becomes 3 and the server row becomes 0. Lowering a cell from 3 to 1 gives 2
		/// back to the server row. If no server row exists, the value is kept as entered.
		/// </summary>
		private void listeParServices_ValideEdit(object sender, EventArgsEdit e)
		{
			if (((object[])listeParServices.Items[e.Ligne].data[0].donnee)[2] == null)
			{
				e.Valide = false;
				return;
			}

			int colValue = Convert.ToInt32(listeParServices.Items[e.Ligne].data[e.Column.Index].donnee);
			int editValue = Convert.ToInt32(e.ControlSaisie.Donnee);
			int diff = (editValue - colValue);
			if (diff != 0)
			{
				BListViewItem ligneServer = null;

				foreach (BListViewItem ligne in listeParServices.Items)
				{
					if (((object[])ligne.data[0].donnee)[2] == null)
					{
						ligneServer = ligne;
						break;
					}
				}

				if (ligneServer != null)
				{
					int rest = Convert.ToInt32(ligneServer.data[e.Column.Index].donnee);
					if (rest < diff)
					{
						editValue = colValue + rest;
						diff = (editValue - colValue);
					}
					e.ControlSaisie.Donnee = editValue;
					ligneServer.data[e.Column.Index].donnee = rest - diff;
				}
			}
		}

		/// <summary>
		/// Applies the same server-row rule before editing starts, so that row's counts change only
		/// through the other rows' edits.
		/// </summary>
		private void listeParServices_CanEditLine(object sender, EventArgsEdit e)
		{
			if (((object[])listeParServices.Items[e.Ligne].data[0].donnee)[2] == null)
			{
				e.Valide = false;
				return;
			}
			e.Valide = true;
		}

		/// <summary>
		/// Disposes the designer container before the base form disposes its own resources.
		/// </summary>
		protected override void Dispose(bool disposing)
		{
			if (disposing && (components != null))
			{
				components.Dispose();
			}
			base.Dispose(disposing);
		}

		#region Code généré par le Concepteur Windows Form

		/// <summary>
		/// Méthode requise pour la prise en charge du concepteur - ne modifiez pas
		/// le contenu de cette méthode avec l'éditeur de code.
		/// </summary>
		private void InitializeComponent()
		{
			this.vExplainations1 = new VegaControl.Templates.VExplainations();
			this.vTabControl1 = new VegaControl.VTabControl();
			this.tabPageParJeton = new VegaControl.VTabPage();
			this.listeParJetons = new Listes.ListeAvecBouton();
			this.bColumnHeader3 = new Listes.BColumnHeader();
			this.bColumnHeader1 = new Listes.BColumnHeader();
			this.bColumnHeader2 = new Listes.BColumnHeader();
			this.bColumnHeader4 = new Listes.BColumnHeader();
			this.tabPageParService = new VegaControl.VTabPage();
			this.listeParServices = new Listes.ListeAvecBouton();
			this.bColumnHeader5 = new Listes.BColumnHeader();
			this.bListViewItem1 = new Listes.BListViewItem();
			this.buttonRegenerateTokens = new VegaControl.VButton();
			this.vButtonTemplate2 = new VegaControl.Templates.VButtonTemplate();
			this.vButtonTemplate1 = new VegaControl.Templates.VButtonTemplate();
			this.vButtonImportToken = new VegaControl.VButton();
			this.vTabControl1.SuspendLayout();
			this.tabPageParJeton.SuspendLayout();
			this.tabPageParService.SuspendLayout();
			this.SuspendLayout();
			// 
			// vExplainations1
			// 
			this.vExplainations1.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
			this.vExplainations1.BackColor = System.Drawing.SystemColors.Control;
			this.vExplainations1.ColorFix = true;
			this.vExplainations1.ForeColor = System.Drawing.SystemColors.Highlight;
			this.vExplainations1.Image = null;
			this.vExplainations1.ImageAlign = System.Drawing.ContentAlignment.TopLeft;
			this.vExplainations1.Location = new System.Drawing.Point(12, 9);
			this.vExplainations1.Name = "vExplainations1";
			this.vExplainations1.Size = new System.Drawing.Size(886, 24);
			this.vExplainations1.TabIndex = 0;
			this.vExplainations1.Text = "Utilisez le planificateur de déploiement pour distribuer facilement vos jetons su" +
    "r vos services.";
			this.vExplainations1.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
			this.vToolTip.SetToolTip(this.vExplainations1, "");
			// 
			// vTabControl1
			// 
			this.vTabControl1.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
            | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
			this.vTabControl1.Controls.Add(this.tabPageParJeton);
			this.vTabControl1.Controls.Add(this.tabPageParService);
			this.vTabControl1.Location = new System.Drawing.Point(12, 36);
			this.vTabControl1.Name = "vTabControl1";
			this.vTabControl1.SelectedIndex = 0;
			this.vTabControl1.Size = new System.Drawing.Size(886, 378);
			this.vTabControl1.TabIndex = 1;
			this.vToolTip.SetToolTip(this.vTabControl1, "");
			this.vTabControl1.SelectedIndexChanged += new System.EventHandler(this.vTabControl1_SelectedIndexChanged);
			// 
			// tabPageParJeton
			// 
			this.tabPageParJeton.Controls.Add(this.listeParJetons);
			this.tabPageParJeton.Location = new System.Drawing.Point(4, 22);
			this.tabPageParJeton.Name = "tabPageParJeton";
			this.tabPageParJeton.Padding = new System.Windows.Forms.Padding(3);
			this.tabPageParJeton.Size = new System.Drawing.Size(878, 352);
			this.tabPageParJeton.TabIndex = 0;
			this.tabPageParJeton.Text = "Distribution par jeton";
			this.vToolTip.SetToolTip(this.tabPageParJeton, "");
			this.tabPageParJeton.UseVisualStyleBackColor = true;
			// 
			// listeParJetons
			// 
			this.listeParJetons.AllowDrop = true;
			this.listeParJetons.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
            | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
			this.listeParJetons.BackColor_ligne1 = System.Drawing.Color.FromArgb(((int)(((byte)(220)))), ((int)(((byte)(232)))), ((int)(((byte)(255)))));
			this.listeParJetons.BackColor_ligne2 = System.Drawing.SystemColors.Window;
			this.listeParJetons.BCreer = null;
			this.listeParJetons.BModifier = null;
			this.listeParJetons.BSelect = null;
			this.listeParJetons.BSupprimer = null;
			this.listeParJetons.ColorDisable = System.Drawing.SystemColors.GrayText;
			this.listeParJetons.ColorFondTotal = System.Drawing.SystemColors.Window;
			this.listeParJetons.ColorGrille = System.Drawing.Color.LightGray;
			this.listeParJetons.ColorPreSelectFond = System.Drawing.Color.FromArgb(((int)(((byte)(231)))), ((int)(((byte)(237)))), ((int)(((byte)(245)))));
			this.listeParJetons.ColorSelectContour = System.Drawing.SystemColors.Highlight;
			this.listeParJetons.ColorSelectFond = System.Drawing.Color.FromArgb(((int)(((byte)(185)))), ((int)(((byte)(203)))), ((int)(((byte)(231)))));
			this.listeParJetons.ColorTotal = System.Drawing.SystemColors.WindowText;
			this.listeParJetons.Columns.AddRange(new Listes.BColumnHeader[] {
            this.bColumnHeader3,
            this.bColumnHeader1,
            this.bColumnHeader2,
            this.bColumnHeader4});
			this.listeParJetons.ForeColor_ligne1 = System.Drawing.SystemColors.WindowText;
			this.listeParJetons.ForeColor_ligne2 = System.Drawing.SystemColors.WindowText;
			this.listeParJetons.Location = new System.Drawing.Point(6, 6);
			this.listeParJetons.Name = "listeParJetons";
			this.listeParJetons.SaisieBox = true;
			this.listeParJetons.SelectNiveauTree = 0;
			this.listeParJetons.Size = new System.Drawing.Size(866, 340);
			this.listeParJetons.TabIndex = 0;
			this.listeParJetons.TailleHeader = 20;
			this.listeParJetons.Tailleligne = 18;
			this.listeParJetons.TailleSupHeader = 20;
			this.listeParJetons.Text = "listeAvecBouton1";
			this.vToolTip.SetToolTip(this.listeParJetons, "");
			this.listeParJetons.TreeColumn = null;
			this.listeParJetons.TypeFormSaisie = "";
			// 
			// bColumnHeader3
			// 
			this.bColumnHeader3.ColFont = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
			this.bColumnHeader3.ColForeColor = System.Drawing.Color.Black;
			this.bColumnHeader3.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
			this.bColumnHeader3.ForeColor = System.Drawing.SystemColors.ControlText;
			this.bColumnHeader3.IconPackImg = null;
			this.bColumnHeader3.ImageIndex = 0;
			this.bColumnHeader3.ListView = this.listeParJetons;
			this.bColumnHeader3.MargeColumn = new System.Drawing.Rectangle(0, 0, 0, 0);
			this.bColumnHeader3.SFont = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
			this.bColumnHeader3.Text = "Type";
			this.bColumnHeader3.Width = 90;
			// 
			// bColumnHeader1
			// 
			this.bColumnHeader1.ColFont = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
			this.bColumnHeader1.ColForeColor = System.Drawing.Color.Black;
			this.bColumnHeader1.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
			this.bColumnHeader1.ForeColor = System.Drawing.SystemColors.ControlText;
			this.bColumnHeader1.IconPackImg = null;
			this.bColumnHeader1.ListView = this.listeParJetons;
			this.bColumnHeader1.MargeColumn = new System.Drawing.Rectangle(0, 0, 0, 0);
			this.bColumnHeader1.SFont = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
			this.bColumnHeader1.Text = "Identifiant de jeton";
			this.bColumnHeader1.Width = 120;
			// 
			// bColumnHeader2
			// 
			this.bColumnHeader2.ColFont = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
			this.bColumnHeader2.ColForeColor = System.Drawing.Color.Black;
			this.bColumnHeader2.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
			this.bColumnHeader2.ForeColor = System.Drawing.SystemColors.ControlText;
			this.bColumnHeader2.IconPackImg = null;
			this.bColumnHeader2.ListView = this.listeParJetons;
			this.bColumnHeader2.MargeColumn = new System.Drawing.Rectangle(0, 0, 0, 0);
			this.bColumnHeader2.SFont = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
			this.bColumnHeader2.Text = "Validité";
			this.bColumnHeader2.Width = 90;
			// 
			// bColumnHeader4
			// 
			this.bColumnHeader4.ColFont = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
			this.bColumnHeader4.ColForeColor = System.Drawing.Color.Black;
			this.bColumnHeader4.ColonneEdit = true;
			this.bColumnHeader4.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
			this.bColumnHeader4.ForeColor = System.Drawing.SystemColors.ControlText;
			this.bColumnHeader4.FormatChamp = RepCommon.ColumnCasing.NonEditableCombo;
			this.bColumnHeader4.IconPackImg = null;
			this.bColumnHeader4.ListView = this.listeParJetons;
			this.bColumnHeader4.MargeColumn = new System.Drawing.Rectangle(0, 0, 0, 0);
			this.bColumnHeader4.SFont = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
			this.bColumnHeader4.Text = "Affecté au service";
			this.bColumnHeader4.Width = 180;
			// 
			// tabPageParService
			// 
			this.tabPageParService.Controls.Add(this.listeParServices);
			this.tabPageParService.Location = new System.Drawing.Point(4, 22);
			this.tabPageParService.Name = "tabPageParService";
			this.tabPageParService.Padding = new System.Windows.Forms.Padding(3);
			this.tabPageParService.Size = new System.Drawing.Size(878, 352);
			this.tabPageParService.TabIndex = 1;
			this.tabPageParService.Text = "Distribution par service";
			this.vToolTip.SetToolTip(this.tabPageParService, "");
			this.tabPageParService.UseVisualStyleBackColor = true;
			// 
			// listeParServices
			// 
			this.listeParServices.AllowDrop = true;
			this.listeParServices.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
            | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
			this.listeParServices.BackColor_ligne1 = System.Drawing.Color.FromArgb(((int)(((byte)(220)))), ((int)(((byte)(232)))), ((int)(((byte)(255)))));
			this.listeParServices.BackColor_ligne2 = System.Drawing.SystemColors.Window;
			this.listeParServices.BCreer = null;
			this.listeParServices.BModifier = null;
			this.listeParServices.BSelect = null;
			this.listeParServices.BSupprimer = null;
			this.listeParServices.ColorDisable = System.Drawing.SystemColors.GrayText;
			this.listeParServices.ColorFondTotal = System.Drawing.SystemColors.Window;
			this.listeParServices.ColorGrille = System.Drawing.Color.LightGray;
			this.listeParServices.ColorPreSelectFond = System.Drawing.Color.FromArgb(((int)(((byte)(231)))), ((int)(((byte)(237)))), ((int)(((byte)(245)))));
			this.listeParServices.ColorSelectContour = System.Drawing.SystemColors.Highlight;
			this.listeParServices.ColorSelectFond = System.Drawing.Color.FromArgb(((int)(((byte)(185)))), ((int)(((byte)(203)))), ((int)(((byte)(231)))));
			this.listeParServices.ColorTotal = System.Drawing.SystemColors.WindowText;
			this.listeParServices.Columns.AddRange(new Listes.BColumnHeader[] {
            this.bColumnHeader5});
			this.listeParServices.ForeColor_ligne1 = System.Drawing.SystemColors.WindowText;
			this.listeParServices.ForeColor_ligne2 = System.Drawing.SystemColors.WindowText;
			this.listeParServices.Location = new System.Drawing.Point(6, 6);
			this.listeParServices.Name = "listeParServices";
			this.listeParServices.SaisieBox = true;
			this.listeParServices.SelectNiveauTree = 0;
			this.listeParServices.Size = new System.Drawing.Size(866, 340);
			this.listeParServices.TabIndex = 0;
			this.listeParServices.TailleHeader = 20;
			this.listeParServices.Tailleligne = 18;
			this.listeParServices.TailleSupHeader = 20;
			this.listeParServices.Text = "listeAvecBouton1";
			this.vToolTip.SetToolTip(this.listeParServices, "");
			this.listeParServices.TreeColumn = null;
			this.listeParServices.TypeFormSaisie = "";
			this.listeParServices.ValideChampSaisie += new Listes.BListView.PEdit(this.listeParServices_ValideEdit);
			this.listeParServices.CanEditLine += new Listes.BListView.PEdit(this.listeParServices_CanEditLine);
			// 
			// bColumnHeader5
			// 
			this.bColumnHeader5.ColFont = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
			this.bColumnHeader5.ColForeColor = System.Drawing.Color.Black;
			this.bColumnHeader5.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
			this.bColumnHeader5.ForeColor = System.Drawing.SystemColors.ControlText;
			this.bColumnHeader5.IconPackImg = null;
			this.bColumnHeader5.ImageIndex = 0;
			this.bColumnHeader5.ListView = this.listeParServices;
			this.bColumnHeader5.MargeColumn = new System.Drawing.Rectangle(0, 0, 0, 0);
			this.bColumnHeader5.SFont = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
			this.bColumnHeader5.Text = "Service de réplication";
			this.bColumnHeader5.Width = 180;
			// 
			// bListViewItem1
			// 
			this.bListViewItem1.CheckTree = System.Windows.Forms.CheckState.Unchecked;
			this.bListViewItem1.Data = "§0";
			// 
			// buttonRegenerateTokens
			// 
			this.buttonRegenerateTokens.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
			this.buttonRegenerateTokens.IconSize = 32;
			this.buttonRegenerateTokens.ImageFromIconPack = null;
			this.buttonRegenerateTokens.Location = new System.Drawing.Point(12, 420);
			this.buttonRegenerateTokens.MultiLineLabel = true;
			this.buttonRegenerateTokens.Name = "buttonRegenerateTokens";
			this.buttonRegenerateTokens.Size = new System.Drawing.Size(129, 23);
			this.buttonRegenerateTokens.TabIndex = 2;
			this.buttonRegenerateTokens.Text = "Regénérer les jetons";
			this.vToolTip.SetToolTip(this.buttonRegenerateTokens, "");
			this.buttonRegenerateTokens.UseVisualStyleBackColor = true;
			this.buttonRegenerateTokens.Click += new System.EventHandler(this.buttonRegenerateTokens_Click);
			// 
			// vButtonTemplate2
			// 
			this.vButtonTemplate2.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
			this.vButtonTemplate2.ButtonTemplate = VegaControl.Templates.VButtonTemplateType.Cancel;
			this.vButtonTemplate2.DialogResult = System.Windows.Forms.DialogResult.Cancel;
			this.vButtonTemplate2.IconSize = 32;
			this.vButtonTemplate2.Image = null;
			this.vButtonTemplate2.ImageAlign = System.Drawing.ContentAlignment.MiddleLeft;
			this.vButtonTemplate2.ImageFromIconPack = "Annuler";
			this.vButtonTemplate2.Location = new System.Drawing.Point(823, 420);
			this.vButtonTemplate2.MultiLineLabel = true;
			this.vButtonTemplate2.Name = "vButtonTemplate2";
			this.vButtonTemplate2.Size = new System.Drawing.Size(75, 23);
			this.vButtonTemplate2.TabIndex = 3;
			this.vButtonTemplate2.Text = "&Annuler";
			this.vToolTip.SetToolTip(this.vButtonTemplate2, "Annule la modification des données et revient aux valeurs précédentes");
			this.vButtonTemplate2.UseVisualStyleBackColor = true;
			this.vButtonTemplate2.Click += new System.EventHandler(this.vButtonTemplate2_Click);
			// 
			// vButtonTemplate1
			// 
			this.vButtonTemplate1.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
			this.vButtonTemplate1.ButtonTemplate = VegaControl.Templates.VButtonTemplateType.Default;
			this.vButtonTemplate1.DialogResult = System.Windows.Forms.DialogResult.OK;
			this.vButtonTemplate1.IconSize = 32;
			this.vButtonTemplate1.Image = null;
			this.vButtonTemplate1.ImageAlign = System.Drawing.ContentAlignment.MiddleLeft;
			this.vButtonTemplate1.ImageFromIconPack = "Ok";
			this.vButtonTemplate1.Location = new System.Drawing.Point(742, 420);
			this.vButtonTemplate1.MultiLineLabel = true;
			this.vButtonTemplate1.Name = "vButtonTemplate1";
			this.vButtonTemplate1.Size = new System.Drawing.Size(75, 23);
			this.vButtonTemplate1.TabIndex = 4;
			this.vButtonTemplate1.Text = "&Valider";
			this.vToolTip.SetToolTip(this.vButtonTemplate1, "Valide les modifications et ferme la fenêtre");
			this.vButtonTemplate1.UseVisualStyleBackColor = true;
			this.vButtonTemplate1.Click += new System.EventHandler(this.vButtonTemplate1_Click);
			// 
			// vButtonImportToken
			// 
			this.vButtonImportToken.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
			this.vButtonImportToken.IconSize = 32;
			this.vButtonImportToken.ImageFromIconPack = null;
			this.vButtonImportToken.Location = new System.Drawing.Point(147, 420);
			this.vButtonImportToken.MultiLineLabel = true;
			this.vButtonImportToken.Name = "vButtonImportToken";
			this.vButtonImportToken.Size = new System.Drawing.Size(103, 23);
			this.vButtonImportToken.TabIndex = 5;
			this.vButtonImportToken.Text = "Importer jeton(s)";
			this.vToolTip.SetToolTip(this.vButtonImportToken, "Cliquez ici pour importer un ou plusieurs jetons d'utilisation");
			this.vButtonImportToken.UseVisualStyleBackColor = true;
			this.vButtonImportToken.Click += new System.EventHandler(this.vButtonImportToken_Click);
			// 
			// TokenPlanner
			// 
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.None;
			this.ClientSize = new System.Drawing.Size(910, 455);
			this.Controls.Add(this.vButtonImportToken);
			this.Controls.Add(this.vButtonTemplate1);
			this.Controls.Add(this.vButtonTemplate2);
			this.Controls.Add(this.buttonRegenerateTokens);
			this.Controls.Add(this.vTabControl1);
			this.Controls.Add(this.vExplainations1);
			this.MinimumSize = new System.Drawing.Size(480, 430);
			this.Name = "TokenPlanner";
			this.Text = "Planificateur de déploiement de jetons";
			this.vToolTip.SetToolTip(this, "");
			this.vTabControl1.ResumeLayout(false);
			this.tabPageParJeton.ResumeLayout(false);
			this.tabPageParService.ResumeLayout(false);
			this.ResumeLayout(false);

        }
		#endregion
	}
}
