/*
 * Dialog for viewing and editing the replenishment code of one model: a list of shop codes joined
 * by dots, stored in table prioreappro under no_critmod. The constructor loads the non-quarantined
 * shop codes that CheckCodeReappro checks every entry against. Choosing a model, or changing a
 * date or the checkbox, runs SelectionModele in a background Traitment: it reads the stored code
 * and asks CalculPrioReapro for a proposed one, then fills the labels, the text box and the
 * per-shop grid. The save buttons validate the text, then send insert-or-update instructions
 * through SendToReplicateur; any answer code other than 250 becomes an error. The _IsLoad flag
 * stops calls made through the parameterless SelectionModele until the first model-selection or
 * checkbox event.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Data;
using System.Drawing;
using System.Text;
using System.Windows.Forms;

using norteRo.StockMini;
using TelleLio.Lieur;
using RepGestionBase.Replication;
using RepGestionBase;
using RepClient;
using TemplateObjet;
using RepGestionSQL;


namespace StockIdeal.TransfertsAuto
{
	/// <summary>
	/// Form that shows the stored and the proposed replenishment code of the selected model, lets
	/// the user change it, and shows per-shop statistics taken from the calculator.
	/// </summary>
	public class SaisiePrioReapro : AvForm.VForm
	{
		/// <summary>
		/// Shop codes whose quarantaine column is 0, filled once in the constructor; a code segment
		/// not found here is rejected by CheckCodeReappro.
		/// </summary>
		List<string> _Codes_Magasins;

		/// <summary>
		/// Calculator shared by the single-model path; its InfosCritmod feeds the grid, and date
		/// changes clear its cached brand statistics.
		/// </summary>
		CalculPrioReapro _CalcReappro = new CalculPrioReapro();
		/// <summary>
		/// Code stored in the database for the displayed model ("" when none); the save handlers
		/// skip writing when the typed code equals it.
		/// </summary>
		string _CodeActuel = "";
		/// <summary>
		/// First value returned by the last single-model Calcul, shown as the proposal and restored
		/// by vButton2.
		/// </summary>
		string _CodeProposition = "";
		/// <summary>
		/// Most recent selection run; starting a new one asks this one to cancel, so overlapping
		/// selections do not both keep running.
		/// </summary>
		DesignProgress.Traitment _CurrentCalculReaproTraitment;
		public SaisiePrioReapro()
		{
			//
			// Requis pour la prise en charge du Concepteur Windows Forms
			//
			InitializeComponent();

			// Each time the grid is rebuilt, its rows are filled again from the calculator's
			// cached figures.
			browseInfos.ApresConstructionListe += new Listes.EventBrowse(browseInfos_ApresConstructionListe);

			_Codes_Magasins = new List<string>();
			DesignProgress.Traitment Pro = new DesignProgress.Traitment();
			SQLDirectReader Req =
				new SQLDirectReader(LienSGBDM.SGBDM.ListeConnexions,
				"SELECT code_magasin FROM magasin m WHERE quarantaine = 0");
			// Each row's first column is added, so the list holds one entry per shop row returned
			// by the query.
			Req.DatasTraitment += delegate(SQLDirectReader Reader, SQLReaderResult SqlDataResult)
			{
				while (SqlDataResult.DataReader.Read())
				{
					_Codes_Magasins.Add(SqlDataResult.DataReader.GetString(0));
				}
			};
			Req.Execute(Pro);

			// Both date filters default to midnight one month ago; at 15 March 14:00 they become
			// 15 February 00:00.
			avDateMvt.Date = DateTime.Now.AddMonths(-1).Date;
			avDateVentes.Date = DateTime.Now.AddMonths(-1).Date;
		}

		void browseInfos_ApresConstructionListe(object sender, Listes.EventBrowseArgs e)
		{
			// The handler ignores its arguments, so nulls are enough.
			browseReapro_SelectedIndexChanged(null, null);
		}

		private void browseModeles_SelectedIndexChanged(object sender, EventArgs e)
		{
			 SelectionModele();
		}

		/// <summary>
		/// Writes one insert-or-update on prioreappro that sets code_reappro for the given model; a
		/// non-250 reply is thrown so the caller's TraitmentComplete sees it as Error.
		/// </summary>
		void SaveCodesModele(DesignProgress.Traitment Source, string No_Critmod, string Code)
		{
			Instructions Inst = new Instructions();
			Fields Champs = new Fields();
			Champs.Add(new Field("no_critmod", No_Critmod));
			Field ChampCodeReapro = new RepGestionBase.Replication.Field("code_reappro", Code);
			Champs.Add(ChampCodeReapro);

			InstInsToUpdate In = new InstInsToUpdate("prioreappro", Champs.ToArray());
			Inst.Add(In);
			Source.CancelCheck();
			// On n'envoit que s'il y a bien des instructions
			if (Inst.Count > 0)
			{
				RepClient.RepMessage RepMsg = LienSGBDM.SGBDM.SendToReplicateur(Source, Inst);
				if ((int)RepMsg.AnswerCode != 250)
					throw new RepGestionBase.RepException(RepMsg);
			}
		}

		private void SelectionModele()
		{
			SelectionModele(true);
		}
		/// <summary>
		/// When isLoad is true and the form is still loading, nothing happens; the parameterless
		/// overload always passes true, so date changes made during construction do not start a
		/// calculation.
		/// </summary>
		private void SelectionModele(bool isLoad)
		{
			if (_IsLoad && isLoad)
				return;

			// An empty Choix means no model is selected, and the panels are left unchanged.
			if (avListeRecherCritmod1.Choix != "")
			{
				var nos_critmod = new List<string>();
				nos_critmod.Add(avListeRecherCritmod1.Choix);
				bool vchecksm = vCheckSM.Checked;
				long noCritmod;
				// Only a value that parses as a long reaches the query, and it is written back
				// with the invariant culture, so the SQL text holds just digits.
				if (nos_critmod.Count > 0 && long.TryParse(avListeRecherCritmod1.Choix, out noCritmod))
				{
					DesignProgress.Traitment Pro = new DesignProgress.Traitment(LoadResources.LoadPack.Translate("Calcul des codes réapprovisionnement"));
					DateTime dateVte = avDateVentes.Date;
					DateTime dateMvt = avDateMvt.Date;
					// These locals are written inside TraitmentProc and read by TraitmentComplete
					// once the run ends.
					Dictionary<string, string> codesReapro = null;
					// The LEFT JOIN still returns a row for a model with no prioreappro entry; its
					// NULL code is skipped, so code stays "".
					string querie = String.Format("SELECT pr.code_reappro FROM critmod as c LEFT JOIN prioreappro pr ON (c.no_critmod=pr.no_critmod) WHERE c.no_critmod = {0}", noCritmod.ToString(System.Globalization.CultureInfo.InvariantCulture));
					string code = "";
					Pro.TraitmentProc += delegate(DesignProgress.Traitment Source, ProgressStats Stats)
					{

						SQLDirectReader Req =
							new SQLDirectReader(LienSGBDM.SGBDM.ListeConnexions, querie);
						Req.DatasTraitment += delegate(SQLDirectReader Reader, SQLReaderResult SqlDataResult)
						{
							if (SqlDataResult.DataReader.Read() && !SqlDataResult.DataReader.IsDBNull(0))
							{
								code = SqlDataResult.DataReader.GetString(0);
							}
						};
						Req.Execute(Source);

						// Calcul gets a one-element list, so the proposal concerns only the
						// selected model.
						codesReapro = _CalcReappro.Calcul(LienSGBDM.SGBDM.ListeConnexions, Source,
							nos_critmod, Parametre.CurrentUser.Params, dateVte, dateMvt, vchecksm);

					};
					Pro.TraitmentComplete += new DesignProgress.Traitment.TraitmentCompleteEventHandler(delegate(DesignProgress.Traitment Source, Exception Error, ref bool ExceptionHandled)
					{
						// If the work failed before Calcul returned, codesReapro stays null and
						// the form is not touched.
						if (codesReapro != null)
						{
							vLabelA.Text = code;
							_CodeActuel = code;
							// Only the first value is kept; if the dictionary is empty,
							// _CodeProposition keeps its previous value.
							foreach (string val in codesReapro.Values)
							{
								_CodeProposition = val;
								break;
							}
							vLabelP.Text = _CodeProposition;
							// The stored code wins over the proposal as the starting text; the
							// proposal is used only when nothing is stored.
							if (code != "")
							{
								vTextBoxCode.Text = code;
							}
							else
							{
								vTextBoxCode.Text = _CodeProposition;
							}
							browseReapro_SelectedIndexChanged(null, null);
							vTextBoxCode.Select();

						}
					});
					if(_CurrentCalculReaproTraitment != null)
						_CurrentCalculReaproTraitment.BeginCancel();
					_CurrentCalculReaproTraitment = Pro;
					Pro.BeginExecute(this);
				}
			}

		}

		public override void UpdateIU(UserConfort UserConfort)
		{
			base.UpdateIU(UserConfort);
			// The checkbox state is restored from the user's saved settings, defaulting to
			// checked.
			vCheckSM.Checked = (bool)Parametre.CurrentUser.ConfortParams.GetParam(this.NomDeSauveGarde, "vCheckSM", true);
		}

		private void avListeRecherModeles1_EvNewSelectModele(object sender, EventArgs e)
		{
			// On the first event isLoad is false, so the loading guard is bypassed; after that
			// _IsLoad is false and every later call proceeds.
			SelectionModele(!_IsLoad);
			_IsLoad = false;
		}

		/// <summary>
		/// Accepts empty text, or digits and dots that start and end with a digit, where each
		/// dot-separated segment is a known shop code used only once. Example: "12.5.7" passes if
		/// all three shops exist; "a12" fails the first-character test; "12.12" fails the duplicate
		/// test. Every failure shows the same hotspot message on the text box and returns false.
		/// </summary>
		private bool CheckCodeReappro(string Valeur)
		{
			string valeur = Valeur.Trim();
			bool bOk = true;
			// Empty text is valid, so a save can store an empty code.
			if (valeur == "")
				return true;
			if (!char.IsDigit(valeur[0]))
			{
				bOk = false;
				new AvForm.VCtrlHotSpot(vTextBoxCode, 150995034); //Les codes de réapprovisionnement doivent commencer et finir par un chiffre
				return bOk;
			}
			else if (!char.IsDigit(valeur[valeur.Length - 1]))
			{
				bOk = false;
				new AvForm.VCtrlHotSpot(vTextBoxCode, 150995034);//Les codes de réapprovisionnement doivent commencer et finir par un chiffre
				return bOk;
			}
			else
			{
				foreach (char c in valeur)
				{
					if (!char.IsDigit(c) && c != '.')
					{
						bOk = false;
						new AvForm.VCtrlHotSpot(vTextBoxCode, 150995034); // Les codes de réapprovisionnement doivent contenir des magasins séparés par un point
						return bOk;
					}
				}
			}

			// Keys already seen in this code, used to detect a shop listed twice.
			var codes_deja_saisis = new Dictionary<string, bool>();
			foreach (string code in valeur.Split('.'))
			{
				if (!_Codes_Magasins.Contains(code))
				{
					bOk = false;
					new AvForm.VCtrlHotSpot(vTextBoxCode, 150995034);//Le code magasin n'est pas valide
					return bOk;
				}
				if (codes_deja_saisis.ContainsKey(code))
				{
					bOk = false;
					new AvForm.VCtrlHotSpot(vTextBoxCode, 150995034);//Un magasin est référencé plusieurs fois
					return bOk;
				}
				codes_deja_saisis.Add(code, true);
			}
			return bOk;
		}

		/// <summary>
		/// Rebuilds the grid for the selected model from _CalcReappro.InfosCritmod; a model not in
		/// that cache leaves the grid empty.
		/// </summary>
		private void browseReapro_SelectedIndexChanged(object sender, EventArgs e)
		{
			if (_CalcReappro == null)
				return;
			browseInfos.BeginUpdate();
			try
			{
				browseInfos.Items.Clear();
				if (_CalcReappro.InfosCritmod.ContainsKey(avListeRecherCritmod1.Choix))
				{

					foreach (KeyValuePair<string, InfoPerfMag> kvp in _CalcReappro.InfosCritmod[avListeRecherCritmod1.Choix])
					{
						Listes.BListViewItem Item = new Listes.BListViewItem();
						// The nine cells follow the column order set in InitializeComponent;
						// changing one side requires changing the other.
						Item.data = new Listes.BListViewModule[9];
						Item.data[0].donnee = kvp.Key + " - " + TemplateObjet.API.FormatString.Style(kvp.Value.Magasin);
						Item.data[1].donnee = Math.Round(kvp.Value.IndVte, 4);
						// Prices are rounded to the user's decimal setting; the sales index is
						// always rounded to 4 places.
						Item.data[2].donnee = Math.Round(kvp.Value.PA, Parametre.CurrentUser.Params.Comportement.TailleDecimal);
						Item.data[3].donnee = Math.Round(kvp.Value.PV, Parametre.CurrentUser.Params.Comportement.TailleDecimal);
						Item.data[4].donnee = kvp.Value.Stock;
						Item.data[5].donnee = kvp.Value.Ventes;
						Item.data[6].donnee = kvp.Value.Livres;
						Item.data[7].donnee = kvp.Value.Commandes;
						// The percentage is stored as a whole number and divided by 100 for the
						// Percent column, so 25 is shown as 25 %.
						Item.data[8].donnee = kvp.Value.PourcentMarque/100m;
						browseInfos.Items.Add(Item);
					}
				}
			}
			finally
			{
				// EndUpdate runs in finally so the grid is not left in update mode if filling
				// throws.
				browseInfos.EndUpdate();
			}
			browseInfos.OrderList();
		}

		private void browseReapro_DoubleClick(object sender, EventArgs e)
		{
			// Opens a stock sheet on the currently selected model.
			var o = TelleLio.Lieur.FormLierFiche.CreateFicheStock();
			o.SelectModele(avListeRecherCritmod1.Choix);
			o.Show();
		}

		/// <summary>
		/// Saves the typed code and closes the form. If the code is unchanged it closes at once;
		/// otherwise it closes only after the save succeeds.
		/// </summary>
		private void vButtonTemplateOK_Click(object sender, EventArgs e)
		{
			string no_critmod = avListeRecherCritmod1.Choix;
			// The code is lower-cased and trimmed before validation, so the saved text matches
			// what was checked.
			string code = vTextBoxCode.Text.ToLower().Trim();
			if (!CheckCodeReappro(code))
				return;

			if (code != _CodeActuel)
			{
				DesignProgress.Traitment Pro = new DesignProgress.Traitment { Title = LoadResources.LoadPack.Translate("Enregistrement des codes de réapprovisionnement pour ce modèle") };
				Pro.TraitmentProc += delegate(DesignProgress.Traitment Source, TemplateObjet.ProgressStats Stats)
				{
					SaveCodesModele(Source, no_critmod, code);
				};
				Pro.TraitmentComplete += new DesignProgress.Traitment.TraitmentCompleteEventHandler(delegate(DesignProgress.Traitment Source, Exception Error, ref bool ExceptionHandled)
				{
					if (Error == null)
						Close();
				});
				Pro.BeginExecute(this.FindForm());
			}
			else
				Close();
		}

		private void vButtonTemplateCancel_Click(object sender, EventArgs e)
		{
			Close();
		}

		private void avDateVentes_DataChanged(object sender, EventArgs e)
		{
			_CalcReappro.ClearBrandsStats();
			SelectionModele();
		}

		private void avDateMvt_DataChanged(object sender, EventArgs e)
		{
			_CalcReappro.ClearBrandsStats();
			SelectionModele();
		}

		/// <summary>
		/// Saves without closing; _CodeActuel and its label change only after success, so later
		/// comparisons use the saved value.
		/// </summary>
		private void vButtonApply_Click(object sender, EventArgs e)
		{
			string no_critmod = avListeRecherCritmod1.Choix;
			string code = vTextBoxCode.Text.ToLower().Trim();
			if (!CheckCodeReappro(code))
				return;
			if (code != _CodeActuel)
			{
				DesignProgress.Traitment Pro = new DesignProgress.Traitment { Title = LoadResources.LoadPack.Translate("Enregistrement des codes de réapprovisionnement pour ce modèle") };
				Pro.TraitmentProc += delegate(DesignProgress.Traitment Source, TemplateObjet.ProgressStats Stats)
				{
					SaveCodesModele(Source, no_critmod, code);
				};
				Pro.TraitmentComplete += new DesignProgress.Traitment.TraitmentCompleteEventHandler(delegate(DesignProgress.Traitment Source, Exception Error, ref bool ExceptionHandled)
				{
					if (Error == null)
					{
						_CodeActuel = code;
						vLabelA.Text = code;
					}
				});
				Pro.BeginExecute(this.FindForm());
			}
		}

		/// <summary>
		/// Saves, then moves the selection list to the next model; the move happens after the save
		/// succeeds, or at once when nothing changed.
		/// </summary>
		private void vButtonApplyNext_Click(object sender, EventArgs e)
		{
			string no_critmod = avListeRecherCritmod1.Choix;
			string code = vTextBoxCode.Text.ToLower().Trim();
			if (!CheckCodeReappro(code))
				return;
			if (code != _CodeActuel)
			{
				DesignProgress.Traitment Pro = new DesignProgress.Traitment { Title = LoadResources.LoadPack.Translate("Enregistrement des codes de réapprovisionnement pour ce modèle") };
				Pro.TraitmentProc += delegate(DesignProgress.Traitment Source, TemplateObjet.ProgressStats Stats)
				{
					SaveCodesModele(Source, no_critmod, code);
				};
				Pro.TraitmentComplete += new DesignProgress.Traitment.TraitmentCompleteEventHandler(delegate(DesignProgress.Traitment Source, Exception Error, ref bool ExceptionHandled)
				{
					if (Error == null)
						avListeRecherCritmod1.OnSuivant();
				});
				Pro.BeginExecute(this.FindForm());
			}
			else
				avListeRecherCritmod1.OnSuivant();
		}

		/// <summary>
		/// Applies the typed code to every model returned by ToArrayNo after confirmation, sending
		/// one instruction per model in a single batch, then reloads the current model.
		/// </summary>
		private void vButtonApplySelectedToAll_Click(object sender, EventArgs e)
		{
			string code = vTextBoxCode.Text.ToLower().Trim();
			var nos_critmod = avListeRecherCritmod1.ToArrayNo();
			if (!CheckCodeReappro(code))
				return;
			// One Field instance is reused in every instruction of the batch.
			var champCodeReapro = new RepGestionBase.Replication.Field("code_reappro", code);
			if (MessageBox.Show(LoadResources.LoadPack.StringFormat("Vous allez appliquer le code réapprovisionnement sélectionné à {0} modèle(s), êtes vous sur de vouloir continuer ?",
				nos_critmod.Count), LoadResources.LoadPack.Translate("Appliquer à tous les modèles"), MessageBoxButtons.OKCancel) == DialogResult.OK)
			{
				DesignProgress.Traitment Pro = new DesignProgress.Traitment(LoadResources.LoadPack.Translate("Sauvegarde des priorités de réapprovisionnement pour les modèles choisis"));
				Pro.TraitmentProc += delegate(DesignProgress.Traitment Source, TemplateObjet.ProgressStats Stats)
				{

					Instructions instructions = new Instructions();
					foreach (string no_critmod in nos_critmod)
					{
						instructions.Add(new InstInsToUpdate("prioreappro", new Field("no_critmod", no_critmod), champCodeReapro));
					}
					RepClient.RepMessage RepMsg = LienSGBDM.SGBDM.SendToReplicateur(Source, instructions);
					if ((int)RepMsg.AnswerCode != 250)
						throw new RepGestionBase.RepException(RepMsg);

				};
				Pro.TraitmentComplete += new DesignProgress.Traitment.TraitmentCompleteEventHandler(delegate(DesignProgress.Traitment Source, Exception Error, ref bool ExceptionHandled)
				{
					if (Error == null)
						SelectionModele();
				});
				Pro.BeginExecute(this.FindForm());
			}
		}

		/// <summary>
		/// Computes and saves codes for all listed models after confirmation, using a new
		/// calculator so the shared cache shown in the grid stays untouched.
		/// </summary>
		private void vButtonCalcForAll_Click(object sender, EventArgs e)
		{
			var nos_critmod = avListeRecherCritmod1.ToArrayNo();
			if (MessageBox.Show(LoadResources.LoadPack.StringFormat("Vous allez calculer et appliquer le code réapprovisionnement de {0} modèle(s), êtes vous sur de vouloir continuer ?",
				nos_critmod.Count), LoadResources.LoadPack.Translate("Calculer pour tous les modèles"), MessageBoxButtons.OKCancel) == DialogResult.OK)
			{
				Dictionary<string, string> codes_reappro = null;
				DesignProgress.Traitment Pro = new DesignProgress.Traitment(LoadResources.LoadPack.Translate("Sauvegarde des priorités de réapprovisionnement pour les modèles choisis"));
				Pro.TraitmentProc += delegate(DesignProgress.Traitment Source, TemplateObjet.ProgressStats Stats)
				{
					CalculPrioReapro calc = new CalculPrioReapro();
					codes_reappro = calc.Calcul(LienSGBDM.SGBDM.ListeConnexions, Source, nos_critmod, Parametre.CurrentUser.Params, avDateVentes.Date, avDateMvt.Date, vCheckSM.Checked); ;

					Instructions instructions = new Instructions();
					foreach (string no_critmod in nos_critmod)
					{
						// Models missing from the result get no instruction and keep their stored
						// code.
						if (codes_reappro.ContainsKey(no_critmod))
						{
							instructions.Add(new InstInsToUpdate("prioreappro", new Field("no_critmod", no_critmod), new Field("code_reappro", codes_reappro[no_critmod])));
						}
					}
					RepClient.RepMessage RepMsg = LienSGBDM.SGBDM.SendToReplicateur(Source, instructions);
					if ((int)RepMsg.AnswerCode != 250)
						throw new RepGestionBase.RepException(RepMsg);

				};
				Pro.TraitmentComplete += new DesignProgress.Traitment.TraitmentCompleteEventHandler(delegate(DesignProgress.Traitment Source, Exception Error, ref bool ExceptionHandled)
				{
					if (Error == null)
						SelectionModele();
				});
				Pro.BeginExecute(this.FindForm());
			}
		}

		/// <summary>
		/// Puts the stored code back into the text box.
		/// </summary>
		private void vModif_Click(object sender, EventArgs e)
		{
			vTextBoxCode.Text = _CodeActuel;
		}

		/// <summary>
		/// Saves the preference first, then recalculates, since the checkbox is passed to Calcul.
		/// </summary>
		private void vCheckSM_CheckedChanged(object sender, EventArgs e)
		{
			Parametre.CurrentUser.ConfortParams.SetParam(this.NomDeSauveGarde, "vCheckSM", vCheckSM.Checked);
			SelectionModele(!_IsLoad);
			_IsLoad = false;
		}
		/// <summary>
		/// True until the first model-selection or checkbox event; while true,
		/// SelectionModele(true) returns at once.
		/// </summary>
		bool _IsLoad = true;


		/// <summary>
		/// Puts the computed proposal back into the text box.
		/// </summary>
		private void vButton2_Click(object sender, EventArgs e)
		{
			vTextBoxCode.Text = _CodeProposition;
		}

		#region Code généré par le Concepteur Windows Form

		private System.ComponentModel.IContainer components = null;
		private Browse.BrowseColumnHeader browseColumnHeaderModele;
		private Browse.BrowseColumnHeader browseColumnHeaderN1;
		private Browse.BrowseColumnHeader browseColumnHeaderN2;
		private Browse.BrowseColumnHeader browseColumnHeaderN3;
		private Browse.BrowseColumnHeader browseColumnHeaderN4;
		private VegaControl.VGroupBox vGroupBoxDecli;
		private VegaControl.VGroupBox vGroupBoxInfo;
		private Listes.ListeAvecBouton browseInfos;
		private SelectionUniversel.AvListeRecherCriteres avListeRecherCritmod1;
		private Browse.BrowseColumnHeader browseColumnHeaderNoCritMod;
		private Browse.BrowseColumnHeader browseColumnHeaderLastCodeReapro;
		private Browse.BrowseColumnHeader browseColumnHeaderCodeAuto;
		private Browse.BrowseColumnHeader browseColumnHeaderCodeChoisi;
		private Listes.BColumnHeader bColumnHeaderMag;
		private Listes.BColumnHeader bColumnHeaderIndVte;
		private Listes.BColumnHeader bColumnHeaderPA;
		private Listes.BColumnHeader bColumnHeaderPV;
		private Listes.BColumnHeader bColumnHeaderStock;
		private Listes.BColumnHeader bColumnHeaderVte;
		private Listes.BColumnHeader bColumnHeaderLivr;
		private Browse.BrowseColumnHeader browseColumnHeaderNo_Prioreappro;
		private VegaControl.VSplitContainer vSplitContainer1;
		private Listes.BColumnHeader bColumnHeaderCommandes;
		private Listes.BColumnHeader bColumnHeaderPourcentVteMarque;
		private VegaControl.Templates.VButtonTemplate vButtonTemplateOK;
		private VegaControl.Templates.VButtonTemplate vButtonTemplateCancel;
		private VegaControl.VLabel vLabel1;
		private AvForm.AvDate avDateVentes;
		private VegaControl.VLabel vLabel2;
		private AvForm.AvDate avDateMvt;
		private VegaControl.VButton vButtonApplyNext;
		private VegaControl.VButton vButtonApply;
		private VegaControl.VSplitContainer vSplitContainer2;
		private VegaControl.VButton vButtonApplySelectedToAll;
		private VegaControl.VButton vButtonCalcForAll;
		private VegaControl.VButton vModif;
		private VegaControl.VCheckBox vCheckSM;
		private VegaControl.VTextBox vTextBoxCode;
		private VegaControl.VLabel vLabel5;
		private VegaControl.VLabel vLabelP1;
		private VegaControl.VLabel vLabelA1;
		private VegaControl.VButton vButton2;
		private VegaControl.VLabel vLabelP;
		private VegaControl.VLabel vLabelA;

		/// <summary>
		/// Disposes designer components before the base form.
		/// </summary>
		protected override void Dispose(bool disposing)
		{
			if (disposing && components != null)
			{
				components.Dispose();
			}
			base.Dispose(disposing);
		}

		/// <summary>
		/// Designer layout: creates the controls and wires the click, date-change, checkbox and
		/// model-selection events. avListeRecherCritmod1 allows multiple selection, so ToArrayNo
		/// can return several models while Choix names a single one.
		/// </summary>
		private void InitializeComponent()
		{
			this.browseColumnHeaderCodeChoisi = new Browse.BrowseColumnHeader();
			this.browseColumnHeaderNoCritMod = new Browse.BrowseColumnHeader();
			this.browseColumnHeaderN1 = new Browse.BrowseColumnHeader();
			this.browseColumnHeaderN2 = new Browse.BrowseColumnHeader();
			this.browseColumnHeaderN3 = new Browse.BrowseColumnHeader();
			this.browseColumnHeaderN4 = new Browse.BrowseColumnHeader();
			this.browseColumnHeaderModele = new Browse.BrowseColumnHeader();
			this.browseColumnHeaderLastCodeReapro = new Browse.BrowseColumnHeader();
			this.browseColumnHeaderCodeAuto = new Browse.BrowseColumnHeader();
			this.browseColumnHeaderNo_Prioreappro = new Browse.BrowseColumnHeader();
			this.vGroupBoxDecli = new VegaControl.VGroupBox();
			this.vLabelP = new VegaControl.VLabel();
			this.vLabelA = new VegaControl.VLabel();
			this.vButton2 = new VegaControl.VButton();
			this.vTextBoxCode = new VegaControl.VTextBox();
			this.vLabel5 = new VegaControl.VLabel();
			this.vLabelP1 = new VegaControl.VLabel();
			this.vLabelA1 = new VegaControl.VLabel();
			this.vModif = new VegaControl.VButton();
			this.vButtonApplySelectedToAll = new VegaControl.VButton();
			this.vButtonApplyNext = new VegaControl.VButton();
			this.vButtonApply = new VegaControl.VButton();
			this.vGroupBoxInfo = new VegaControl.VGroupBox();
			this.browseInfos = new Listes.ListeAvecBouton();
			this.bColumnHeaderMag = new Listes.BColumnHeader();
			this.bColumnHeaderIndVte = new Listes.BColumnHeader();
			this.bColumnHeaderPA = new Listes.BColumnHeader();
			this.bColumnHeaderPV = new Listes.BColumnHeader();
			this.bColumnHeaderStock = new Listes.BColumnHeader();
			this.bColumnHeaderVte = new Listes.BColumnHeader();
			this.bColumnHeaderLivr = new Listes.BColumnHeader();
			this.bColumnHeaderCommandes = new Listes.BColumnHeader();
			this.bColumnHeaderPourcentVteMarque = new Listes.BColumnHeader();
			this.avListeRecherCritmod1 = new SelectionUniversel.AvListeRecherCriteres();
			this.vSplitContainer1 = new VegaControl.VSplitContainer();
			this.vButtonTemplateOK = new VegaControl.Templates.VButtonTemplate();
			this.vButtonTemplateCancel = new VegaControl.Templates.VButtonTemplate();
			this.vLabel1 = new VegaControl.VLabel();
			this.avDateVentes = new AvForm.AvDate();
			this.vLabel2 = new VegaControl.VLabel();
			this.avDateMvt = new AvForm.AvDate();
			this.vSplitContainer2 = new VegaControl.VSplitContainer();
			this.vButtonCalcForAll = new VegaControl.VButton();
			this.vCheckSM = new VegaControl.VCheckBox();
			this.vGroupBoxDecli.SuspendLayout();
			this.vGroupBoxInfo.SuspendLayout();
			((System.ComponentModel.ISupportInitialize)(this.vSplitContainer1)).BeginInit();
			this.vSplitContainer1.Panel1.SuspendLayout();
			this.vSplitContainer1.Panel2.SuspendLayout();
			this.vSplitContainer1.SuspendLayout();
			((System.ComponentModel.ISupportInitialize)(this.vSplitContainer2)).BeginInit();
			this.vSplitContainer2.Panel1.SuspendLayout();
			this.vSplitContainer2.Panel2.SuspendLayout();
			this.vSplitContainer2.SuspendLayout();
			this.SuspendLayout();
			// 
			// browseColumnHeaderCodeChoisi
			// 
			this.browseColumnHeaderCodeChoisi.AutoGt = true;
			this.browseColumnHeaderCodeChoisi.ColFont = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
			this.browseColumnHeaderCodeChoisi.ColForeColor = System.Drawing.Color.Black;
			this.browseColumnHeaderCodeChoisi.ColonneEdit = true;
			this.browseColumnHeaderCodeChoisi.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
			this.browseColumnHeaderCodeChoisi.ForeColor = System.Drawing.SystemColors.ControlText;
			this.browseColumnHeaderCodeChoisi.IconPackImg = null;
			this.browseColumnHeaderCodeChoisi.MargeColumn = new System.Drawing.Rectangle(0, 0, 0, 0);
			this.browseColumnHeaderCodeChoisi.SFont = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
			this.browseColumnHeaderCodeChoisi.Width = 101;
			// 
			// browseColumnHeaderNoCritMod
			// 
			this.browseColumnHeaderNoCritMod.AutoGt = true;
			this.browseColumnHeaderNoCritMod.ChampSQL = "c.no_critmod";
			this.browseColumnHeaderNoCritMod.ColFont = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
			this.browseColumnHeaderNoCritMod.ColForeColor = System.Drawing.Color.Black;
			this.browseColumnHeaderNoCritMod.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
			this.browseColumnHeaderNoCritMod.ForeColor = System.Drawing.SystemColors.ControlText;
			this.browseColumnHeaderNoCritMod.IconPackImg = null;
			this.browseColumnHeaderNoCritMod.MargeColumn = new System.Drawing.Rectangle(0, 0, 0, 0);
			this.browseColumnHeaderNoCritMod.NonVisible = true;
			this.browseColumnHeaderNoCritMod.SFont = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
			this.browseColumnHeaderNoCritMod.Width = 0;
			// 
			// browseColumnHeaderN1
			// 
			this.browseColumnHeaderN1.AutoGt = true;
			this.browseColumnHeaderN1.ChampSQL = "n1.libelle";
			this.browseColumnHeaderN1.ColFont = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
			this.browseColumnHeaderN1.ColForeColor = System.Drawing.Color.Black;
			this.browseColumnHeaderN1.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
			this.browseColumnHeaderN1.ForeColor = System.Drawing.SystemColors.ControlText;
			this.browseColumnHeaderN1.IconPackImg = null;
			this.browseColumnHeaderN1.MargeColumn = new System.Drawing.Rectangle(0, 0, 0, 0);
			this.browseColumnHeaderN1.SFont = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
			this.browseColumnHeaderN1.Width = 70;
			// 
			// browseColumnHeaderN2
			// 
			this.browseColumnHeaderN2.AutoGt = true;
			this.browseColumnHeaderN2.ChampSQL = "n2.libelle";
			this.browseColumnHeaderN2.ColFont = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
			this.browseColumnHeaderN2.ColForeColor = System.Drawing.Color.Black;
			this.browseColumnHeaderN2.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
			this.browseColumnHeaderN2.ForeColor = System.Drawing.SystemColors.ControlText;
			this.browseColumnHeaderN2.IconPackImg = null;
			this.browseColumnHeaderN2.MargeColumn = new System.Drawing.Rectangle(0, 0, 0, 0);
			this.browseColumnHeaderN2.SFont = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
			this.browseColumnHeaderN2.Width = 70;
			// 
			// browseColumnHeaderN3
			// 
			this.browseColumnHeaderN3.AutoGt = true;
			this.browseColumnHeaderN3.ChampSQL = "n3.libelle";
			this.browseColumnHeaderN3.ColFont = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
			this.browseColumnHeaderN3.ColForeColor = System.Drawing.Color.Black;
			this.browseColumnHeaderN3.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
			this.browseColumnHeaderN3.ForeColor = System.Drawing.SystemColors.ControlText;
			this.browseColumnHeaderN3.IconPackImg = null;
			this.browseColumnHeaderN3.MargeColumn = new System.Drawing.Rectangle(0, 0, 0, 0);
			this.browseColumnHeaderN3.SFont = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
			this.browseColumnHeaderN3.Width = 70;
			// 
			// browseColumnHeaderN4
			// 
			this.browseColumnHeaderN4.AutoGt = true;
			this.browseColumnHeaderN4.ChampSQL = "n4.libelle";
			this.browseColumnHeaderN4.ColFont = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
			this.browseColumnHeaderN4.ColForeColor = System.Drawing.Color.Black;
			this.browseColumnHeaderN4.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
			this.browseColumnHeaderN4.ForeColor = System.Drawing.SystemColors.ControlText;
			this.browseColumnHeaderN4.IconPackImg = null;
			this.browseColumnHeaderN4.MargeColumn = new System.Drawing.Rectangle(0, 0, 0, 0);
			this.browseColumnHeaderN4.SFont = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
			this.browseColumnHeaderN4.Width = 70;
			// 
			// browseColumnHeaderModele
			// 
			this.browseColumnHeaderModele.AutoGt = true;
			this.browseColumnHeaderModele.AutoTrie = false;
			this.browseColumnHeaderModele.ChampSQL = "c.libelle";
			this.browseColumnHeaderModele.ColFont = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
			this.browseColumnHeaderModele.ColForeColor = System.Drawing.Color.Black;
			this.browseColumnHeaderModele.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
			this.browseColumnHeaderModele.ForeColor = System.Drawing.SystemColors.ControlText;
			this.browseColumnHeaderModele.FormatChamp = RepCommon.ColumnCasing.Upper;
			this.browseColumnHeaderModele.IconPackImg = null;
			this.browseColumnHeaderModele.MargeColumn = new System.Drawing.Rectangle(0, 0, 0, 0);
			this.browseColumnHeaderModele.SFont = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
			this.browseColumnHeaderModele.Width = 80;
			// 
			// browseColumnHeaderLastCodeReapro
			// 
			this.browseColumnHeaderLastCodeReapro.AutoGt = true;
			this.browseColumnHeaderLastCodeReapro.ChampSQL = "pr.code_reappro";
			this.browseColumnHeaderLastCodeReapro.ColFont = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
			this.browseColumnHeaderLastCodeReapro.ColForeColor = System.Drawing.Color.Black;
			this.browseColumnHeaderLastCodeReapro.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
			this.browseColumnHeaderLastCodeReapro.ForeColor = System.Drawing.SystemColors.ControlText;
			this.browseColumnHeaderLastCodeReapro.FormatChamp = RepCommon.ColumnCasing.Lower;
			this.browseColumnHeaderLastCodeReapro.IconPackImg = null;
			this.browseColumnHeaderLastCodeReapro.MargeColumn = new System.Drawing.Rectangle(0, 0, 0, 0);
			this.browseColumnHeaderLastCodeReapro.SFont = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
			this.browseColumnHeaderLastCodeReapro.Width = 200;
			// 
			// browseColumnHeaderCodeAuto
			// 
			this.browseColumnHeaderCodeAuto.AutoGt = true;
			this.browseColumnHeaderCodeAuto.AutoTotal = true;
			this.browseColumnHeaderCodeAuto.ColFont = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
			this.browseColumnHeaderCodeAuto.ColForeColor = System.Drawing.Color.Black;
			this.browseColumnHeaderCodeAuto.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
			this.browseColumnHeaderCodeAuto.ForeColor = System.Drawing.SystemColors.ControlText;
			this.browseColumnHeaderCodeAuto.FormatChamp = RepCommon.ColumnCasing.Lower;
			this.browseColumnHeaderCodeAuto.IconPackImg = null;
			this.browseColumnHeaderCodeAuto.MargeColumn = new System.Drawing.Rectangle(0, 0, 0, 0);
			this.browseColumnHeaderCodeAuto.SFont = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
			this.browseColumnHeaderCodeAuto.Width = 130;
			// 
			// browseColumnHeaderNo_Prioreappro
			// 
			this.browseColumnHeaderNo_Prioreappro.AutoGt = true;
			this.browseColumnHeaderNo_Prioreappro.ChampSQL = "pr.no_prioreappro";
			this.browseColumnHeaderNo_Prioreappro.ColFont = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
			this.browseColumnHeaderNo_Prioreappro.ColForeColor = System.Drawing.Color.Black;
			this.browseColumnHeaderNo_Prioreappro.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
			this.browseColumnHeaderNo_Prioreappro.ForeColor = System.Drawing.SystemColors.ControlText;
			this.browseColumnHeaderNo_Prioreappro.IconPackImg = null;
			this.browseColumnHeaderNo_Prioreappro.MargeColumn = new System.Drawing.Rectangle(0, 0, 0, 0);
			this.browseColumnHeaderNo_Prioreappro.NonVisible = true;
			this.browseColumnHeaderNo_Prioreappro.SFont = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
			this.browseColumnHeaderNo_Prioreappro.Width = 0;
			// 
			// vGroupBoxDecli
			// 
			this.vGroupBoxDecli.BackColor = System.Drawing.SystemColors.Control;
			this.vGroupBoxDecli.Controls.Add(this.vLabelP);
			this.vGroupBoxDecli.Controls.Add(this.vLabelA);
			this.vGroupBoxDecli.Controls.Add(this.vButton2);
			this.vGroupBoxDecli.Controls.Add(this.vTextBoxCode);
			this.vGroupBoxDecli.Controls.Add(this.vLabel5);
			this.vGroupBoxDecli.Controls.Add(this.vLabelP1);
			this.vGroupBoxDecli.Controls.Add(this.vLabelA1);
			this.vGroupBoxDecli.Controls.Add(this.vModif);
			this.vGroupBoxDecli.Controls.Add(this.vButtonApplySelectedToAll);
			this.vGroupBoxDecli.Controls.Add(this.vButtonApplyNext);
			this.vGroupBoxDecli.Controls.Add(this.vButtonApply);
			this.vGroupBoxDecli.Dock = System.Windows.Forms.DockStyle.Fill;
			this.vGroupBoxDecli.Location = new System.Drawing.Point(0, 0);
			this.vGroupBoxDecli.Name = "vGroupBoxDecli";
			this.vGroupBoxDecli.Size = new System.Drawing.Size(834, 123);
			this.vGroupBoxDecli.TabIndex = 0;
			this.vGroupBoxDecli.TabStop = false;
			this.vGroupBoxDecli.Text = "Déclinaisons";
			this.vToolTip.SetToolTip(this.vGroupBoxDecli, "");
			// 
			// vLabelP
			// 
			this.vLabelP.AutoSize = true;
			this.vLabelP.BackColor = System.Drawing.SystemColors.Control;
			this.vLabelP.ForeColor = System.Drawing.SystemColors.WindowText;
			this.vLabelP.Location = new System.Drawing.Point(176, 48);
			this.vLabelP.Name = "vLabelP";
			this.vLabelP.Size = new System.Drawing.Size(0, 13);
			this.vLabelP.TabIndex = 15;
			this.vLabelP.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
			this.vToolTip.SetToolTip(this.vLabelP, "");
			// 
			// vLabelA
			// 
			this.vLabelA.AutoSize = true;
			this.vLabelA.BackColor = System.Drawing.SystemColors.Control;
			this.vLabelA.ForeColor = System.Drawing.SystemColors.WindowText;
			this.vLabelA.Location = new System.Drawing.Point(176, 19);
			this.vLabelA.Name = "vLabelA";
			this.vLabelA.Size = new System.Drawing.Size(0, 13);
			this.vLabelA.TabIndex = 14;
			this.vLabelA.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
			this.vToolTip.SetToolTip(this.vLabelA, "");
			// 
			// vButton2
			// 
			this.vButton2.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
			this.vButton2.IconSize = 32;
			this.vButton2.ImageAlign = System.Drawing.ContentAlignment.MiddleLeft;
			this.vButton2.ImageFromIconPack = "propa_in16off";
			this.vButton2.Location = new System.Drawing.Point(721, 43);
			this.vButton2.MultiLineLabel = true;
			this.vButton2.Name = "vButton2";
			this.vButton2.Size = new System.Drawing.Size(107, 23);
			this.vButton2.TabIndex = 13;
			this.vButton2.Text = "Code proposé";
			this.vToolTip.SetToolTip(this.vButton2, "Appel du code \"reappro\" proposé");
			this.vButton2.UseVisualStyleBackColor = true;
			this.vButton2.Click += new System.EventHandler(this.vButton2_Click);
			// 
			// vTextBoxCode
			// 
			this.vTextBoxCode.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) | System.Windows.Forms.AnchorStyles.Right)));
			this.vTextBoxCode.ForceColor = false;
			this.vTextBoxCode.Location = new System.Drawing.Point(179, 72);
			this.vTextBoxCode.Name = "vTextBoxCode";
			this.vTextBoxCode.Size = new System.Drawing.Size(649, 20);
			this.vTextBoxCode.SupportTransparency = false;
			this.vTextBoxCode.TabIndex = 11;
			this.vTextBoxCode.TextInterieur = "";
			this.vToolTip.SetToolTip(this.vTextBoxCode, "");
			// 
			// vLabel5
			// 
			this.vLabel5.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) | System.Windows.Forms.AnchorStyles.Right)));
			this.vLabel5.BackColor = System.Drawing.SystemColors.Control;
			this.vLabel5.ForeColor = System.Drawing.SystemColors.WindowText;
			this.vLabel5.Location = new System.Drawing.Point(3, 72);
			this.vLabel5.Name = "vLabel5";
			this.vLabel5.Size = new System.Drawing.Size(144, 20);
			this.vLabel5.TabIndex = 10;
			this.vLabel5.Text = "Nouveau code \"réappro\"";
			this.vLabel5.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
			this.vToolTip.SetToolTip(this.vLabel5, "");
			// 
			// vLabelP1
			// 
			this.vLabelP1.AutoSize = true;
			this.vLabelP1.BackColor = System.Drawing.SystemColors.Control;
			this.vLabelP1.ForeColor = System.Drawing.SystemColors.WindowText;
			this.vLabelP1.Location = new System.Drawing.Point(3, 48);
			this.vLabelP1.Name = "vLabelP1";
			this.vLabelP1.Size = new System.Drawing.Size(128, 13);
			this.vLabelP1.TabIndex = 9;
			this.vLabelP1.Text = "Code \"réappro\" proposé :";
			this.vLabelP1.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
			this.vToolTip.SetToolTip(this.vLabelP1, "");
			// 
			// vLabelA1
			// 
			this.vLabelA1.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) | System.Windows.Forms.AnchorStyles.Right)));
			this.vLabelA1.AutoSize = true;
			this.vLabelA1.BackColor = System.Drawing.SystemColors.Control;
			this.vLabelA1.ForeColor = System.Drawing.SystemColors.WindowText;
			this.vLabelA1.Location = new System.Drawing.Point(3, 19);
			this.vLabelA1.Name = "vLabelA1";
			this.vLabelA1.Size = new System.Drawing.Size(119, 13);
			this.vLabelA1.TabIndex = 8;
			this.vLabelA1.Text = "Code \"réappro\" actuel :";
			this.vLabelA1.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
			this.vToolTip.SetToolTip(this.vLabelA1, "");
			// 
			// vModif
			// 
			this.vModif.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
			this.vModif.IconSize = 32;
			this.vModif.ImageAlign = System.Drawing.ContentAlignment.MiddleLeft;
			this.vModif.ImageFromIconPack = "propa_out16on";
			this.vModif.Location = new System.Drawing.Point(721, 14);
			this.vModif.MultiLineLabel = true;
			this.vModif.Name = "vModif";
			this.vModif.Size = new System.Drawing.Size(107, 23);
			this.vModif.TabIndex = 6;
			this.vModif.Text = "Code actuel";
			this.vToolTip.SetToolTip(this.vModif, "Rappel du code \"reappro\" actuel");
			this.vModif.UseVisualStyleBackColor = true;
			this.vModif.Click += new System.EventHandler(this.vModif_Click);
			// 
			// vButtonApplySelectedToAll
			// 
			this.vButtonApplySelectedToAll.IconSize = 32;
			this.vButtonApplySelectedToAll.ImageAlign = System.Drawing.ContentAlignment.MiddleLeft;
			this.vButtonApplySelectedToAll.ImageFromIconPack = "Appliquer";
			this.vButtonApplySelectedToAll.Location = new System.Drawing.Point(4, 98);
			this.vButtonApplySelectedToAll.MultiLineLabel = true;
			this.vButtonApplySelectedToAll.Name = "vButtonApplySelectedToAll";
			this.vButtonApplySelectedToAll.Size = new System.Drawing.Size(176, 23);
			this.vButtonApplySelectedToAll.TabIndex = 5;
			this.vButtonApplySelectedToAll.Text = "Appliquer à tous les modèles";
			this.vToolTip.SetToolTip(this.vButtonApplySelectedToAll, "");
			this.vButtonApplySelectedToAll.UseVisualStyleBackColor = true;
			this.vButtonApplySelectedToAll.Click += new System.EventHandler(this.vButtonApplySelectedToAll_Click);
			// 
			// vButtonApplyNext
			// 
			this.vButtonApplyNext.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
			this.vButtonApplyNext.IconSize = 32;
			this.vButtonApplyNext.ImageAlign = System.Drawing.ContentAlignment.MiddleLeft;
			this.vButtonApplyNext.ImageFromIconPack = "Appliquer";
			this.vButtonApplyNext.Location = new System.Drawing.Point(687, 98);
			this.vButtonApplyNext.MultiLineLabel = true;
			this.vButtonApplyNext.Name = "vButtonApplyNext";
			this.vButtonApplyNext.Size = new System.Drawing.Size(142, 23);
			this.vButtonApplyNext.TabIndex = 3;
			this.vButtonApplyNext.Text = "Appliquer et continuer";
			this.vToolTip.SetToolTip(this.vButtonApplyNext, "");
			this.vButtonApplyNext.UseVisualStyleBackColor = true;
			this.vButtonApplyNext.Click += new System.EventHandler(this.vButtonApplyNext_Click);
			// 
			// vButtonApply
			// 
			this.vButtonApply.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
			this.vButtonApply.IconSize = 32;
			this.vButtonApply.ImageAlign = System.Drawing.ContentAlignment.MiddleLeft;
			this.vButtonApply.ImageFromIconPack = "Appliquer";
			this.vButtonApply.Location = new System.Drawing.Point(606, 98);
			this.vButtonApply.MultiLineLabel = true;
			this.vButtonApply.Name = "vButtonApply";
			this.vButtonApply.Size = new System.Drawing.Size(75, 23);
			this.vButtonApply.TabIndex = 2;
			this.vButtonApply.Text = "Appliquer";
			this.vToolTip.SetToolTip(this.vButtonApply, "");
			this.vButtonApply.UseVisualStyleBackColor = true;
			this.vButtonApply.Click += new System.EventHandler(this.vButtonApply_Click);
			// 
			// vGroupBoxInfo
			// 
			this.vGroupBoxInfo.BackColor = System.Drawing.SystemColors.Control;
			this.vGroupBoxInfo.Controls.Add(this.browseInfos);
			this.vGroupBoxInfo.Dock = System.Windows.Forms.DockStyle.Fill;
			this.vGroupBoxInfo.Location = new System.Drawing.Point(0, 0);
			this.vGroupBoxInfo.Name = "vGroupBoxInfo";
			this.vGroupBoxInfo.Size = new System.Drawing.Size(834, 168);
			this.vGroupBoxInfo.TabIndex = 0;
			this.vGroupBoxInfo.TabStop = false;
			this.vGroupBoxInfo.Text = "Informations pour la déclinaison sélectionnée";
			this.vToolTip.SetToolTip(this.vGroupBoxInfo, "");
			// 
			// browseInfos
			// 
			this.browseInfos.ActiveLecture = false;
			this.browseInfos.BackColor_ligne1 = System.Drawing.Color.FromArgb(((int)(((byte)(220)))), ((int)(((byte)(232)))), ((int)(((byte)(255)))));
			this.browseInfos.BackColor_ligne2 = System.Drawing.SystemColors.Window;
			this.browseInfos.BClone = null;
			this.browseInfos.BCreer = null;
			this.browseInfos.BModifier = null;
			this.browseInfos.BSelect = null;
			this.browseInfos.BSupprimer = null;
			this.browseInfos.ColorDisable = System.Drawing.SystemColors.GrayText;
			this.browseInfos.ColorFondTotal = System.Drawing.SystemColors.Window;
			this.browseInfos.ColorGrille = System.Drawing.Color.LightGray;
			this.browseInfos.ColorPreSelectFond = System.Drawing.Color.FromArgb(((int)(((byte)(233)))), ((int)(((byte)(242)))), ((int)(((byte)(250)))));
			this.browseInfos.ColorSelectContour = System.Drawing.SystemColors.Highlight;
			this.browseInfos.ColorSelectFond = System.Drawing.Color.FromArgb(((int)(((byte)(189)))), ((int)(((byte)(219)))), ((int)(((byte)(248)))));
			this.browseInfos.ColorTotal = System.Drawing.SystemColors.WindowText;
			this.browseInfos.Columns.AddRange(new Listes.BColumnHeader[] {
				this.bColumnHeaderMag,
				this.bColumnHeaderIndVte,
				this.bColumnHeaderPA,
				this.bColumnHeaderPV,
				this.bColumnHeaderStock,
				this.bColumnHeaderVte,
				this.bColumnHeaderLivr,
				this.bColumnHeaderCommandes,
				this.bColumnHeaderPourcentVteMarque});
			this.browseInfos.Dock = System.Windows.Forms.DockStyle.Fill;
			this.browseInfos.ForeColor_ligne1 = System.Drawing.SystemColors.WindowText;
			this.browseInfos.ForeColor_ligne2 = System.Drawing.SystemColors.WindowText;
			this.browseInfos.Location = new System.Drawing.Point(3, 16);
			this.browseInfos.Metro = false;
			this.browseInfos.MonoLecture = true;
			this.browseInfos.Name = "browseInfos";
			this.browseInfos.Quarantaine = false;
			this.browseInfos.SelectNiveauTree = 0;
			this.browseInfos.Size = new System.Drawing.Size(828, 149);
			this.browseInfos.TabIndex = 0;
			this.browseInfos.TailleHeader = 20;
			this.browseInfos.Tailleligne = 18;
			this.browseInfos.TailleSupHeader = 20;
			this.browseInfos.Text = "browse1";
			this.vToolTip.SetToolTip(this.browseInfos, "");
			this.browseInfos.TreeColumn = null;
			this.browseInfos.TypeFormSaisie = "";
			// 
			// bColumnHeaderMag
			// 
			this.bColumnHeaderMag.ColFont = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
			this.bColumnHeaderMag.ColForeColor = System.Drawing.Color.Black;
			this.bColumnHeaderMag.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
			this.bColumnHeaderMag.ForeColor = System.Drawing.SystemColors.ControlText;
			this.bColumnHeaderMag.FormatChamp = RepCommon.ColumnCasing.Lower;
			this.bColumnHeaderMag.IconPackImg = null;
			this.bColumnHeaderMag.ListView = this.browseInfos;
			this.bColumnHeaderMag.MargeColumn = new System.Drawing.Rectangle(0, 0, 0, 0);
			this.bColumnHeaderMag.SFont = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
			this.bColumnHeaderMag.Text = "Magasins";
			this.bColumnHeaderMag.Width = 90;
			// 
			// bColumnHeaderIndVte
			// 
			this.bColumnHeaderIndVte.ColFont = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
			this.bColumnHeaderIndVte.ColForeColor = System.Drawing.Color.Black;
			this.bColumnHeaderIndVte.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
			this.bColumnHeaderIndVte.ForeColor = System.Drawing.SystemColors.ControlText;
			this.bColumnHeaderIndVte.FormatChamp = RepCommon.ColumnCasing.Decimal;
			this.bColumnHeaderIndVte.IconPackImg = null;
			this.bColumnHeaderIndVte.ListView = this.browseInfos;
			this.bColumnHeaderIndVte.MargeColumn = new System.Drawing.Rectangle(0, 0, 0, 0);
			this.bColumnHeaderIndVte.SFont = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
			this.bColumnHeaderIndVte.Text = "Indice de vente";
			this.bColumnHeaderIndVte.Width = 90;
			// 
			// bColumnHeaderPA
			// 
			this.bColumnHeaderPA.ColFont = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
			this.bColumnHeaderPA.ColForeColor = System.Drawing.Color.Black;
			this.bColumnHeaderPA.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
			this.bColumnHeaderPA.ForeColor = System.Drawing.SystemColors.ControlText;
			this.bColumnHeaderPA.FormatChamp = RepCommon.ColumnCasing.Currency;
			this.bColumnHeaderPA.IconPackImg = null;
			this.bColumnHeaderPA.ListView = this.browseInfos;
			this.bColumnHeaderPA.MargeColumn = new System.Drawing.Rectangle(0, 0, 0, 0);
			this.bColumnHeaderPA.SFont = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
			this.bColumnHeaderPA.Text = "Prix d'achat moyen";
			this.bColumnHeaderPA.Width = 80;
			// 
			// bColumnHeaderPV
			// 
			this.bColumnHeaderPV.ColFont = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
			this.bColumnHeaderPV.ColForeColor = System.Drawing.Color.Black;
			this.bColumnHeaderPV.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
			this.bColumnHeaderPV.ForeColor = System.Drawing.SystemColors.ControlText;
			this.bColumnHeaderPV.FormatChamp = RepCommon.ColumnCasing.Currency;
			this.bColumnHeaderPV.IconPackImg = null;
			this.bColumnHeaderPV.ListView = this.browseInfos;
			this.bColumnHeaderPV.MargeColumn = new System.Drawing.Rectangle(0, 0, 0, 0);
			this.bColumnHeaderPV.SFont = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
			this.bColumnHeaderPV.Text = "Prix de vente moyen";
			this.bColumnHeaderPV.Width = 80;
			// 
			// bColumnHeaderStock
			// 
			this.bColumnHeaderStock.ColFont = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
			this.bColumnHeaderStock.ColForeColor = System.Drawing.Color.Black;
			this.bColumnHeaderStock.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
			this.bColumnHeaderStock.ForeColor = System.Drawing.SystemColors.ControlText;
			this.bColumnHeaderStock.FormatChamp = RepCommon.ColumnCasing.Integer;
			this.bColumnHeaderStock.IconPackImg = null;
			this.bColumnHeaderStock.ListView = this.browseInfos;
			this.bColumnHeaderStock.MargeColumn = new System.Drawing.Rectangle(0, 0, 0, 0);
			this.bColumnHeaderStock.SFont = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
			this.bColumnHeaderStock.Text = "Stock";
			this.bColumnHeaderStock.Width = 60;
			// 
			// bColumnHeaderVte
			// 
			this.bColumnHeaderVte.ColFont = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
			this.bColumnHeaderVte.ColForeColor = System.Drawing.Color.Black;
			this.bColumnHeaderVte.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
			this.bColumnHeaderVte.ForeColor = System.Drawing.SystemColors.ControlText;
			this.bColumnHeaderVte.FormatChamp = RepCommon.ColumnCasing.Integer;
			this.bColumnHeaderVte.IconPackImg = null;
			this.bColumnHeaderVte.ListView = this.browseInfos;
			this.bColumnHeaderVte.MargeColumn = new System.Drawing.Rectangle(0, 0, 0, 0);
			this.bColumnHeaderVte.SFont = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
			this.bColumnHeaderVte.Text = "Ventes";
			this.bColumnHeaderVte.Width = 60;
			// 
			// bColumnHeaderLivr
			// 
			this.bColumnHeaderLivr.ColFont = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
			this.bColumnHeaderLivr.ColForeColor = System.Drawing.Color.Black;
			this.bColumnHeaderLivr.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
			this.bColumnHeaderLivr.ForeColor = System.Drawing.SystemColors.ControlText;
			this.bColumnHeaderLivr.FormatChamp = RepCommon.ColumnCasing.Integer;
			this.bColumnHeaderLivr.IconPackImg = null;
			this.bColumnHeaderLivr.ListView = this.browseInfos;
			this.bColumnHeaderLivr.MargeColumn = new System.Drawing.Rectangle(0, 0, 0, 0);
			this.bColumnHeaderLivr.SFont = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
			this.bColumnHeaderLivr.Text = "Livraisons";
			this.bColumnHeaderLivr.Width = 80;
			// 
			// bColumnHeaderCommandes
			// 
			this.bColumnHeaderCommandes.ColFont = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
			this.bColumnHeaderCommandes.ColForeColor = System.Drawing.Color.Black;
			this.bColumnHeaderCommandes.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
			this.bColumnHeaderCommandes.ForeColor = System.Drawing.SystemColors.ControlText;
			this.bColumnHeaderCommandes.FormatChamp = RepCommon.ColumnCasing.Integer;
			this.bColumnHeaderCommandes.IconPackImg = null;
			this.bColumnHeaderCommandes.ListView = this.browseInfos;
			this.bColumnHeaderCommandes.MargeColumn = new System.Drawing.Rectangle(0, 0, 0, 0);
			this.bColumnHeaderCommandes.SFont = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
			this.bColumnHeaderCommandes.Text = "Commandes";
			// 
			// bColumnHeaderPourcentVteMarque
			// 
			this.bColumnHeaderPourcentVteMarque.ColFont = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
			this.bColumnHeaderPourcentVteMarque.ColForeColor = System.Drawing.Color.Black;
			this.bColumnHeaderPourcentVteMarque.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
			this.bColumnHeaderPourcentVteMarque.ForeColor = System.Drawing.SystemColors.ControlText;
			this.bColumnHeaderPourcentVteMarque.FormatChamp = RepCommon.ColumnCasing.Percent;
			this.bColumnHeaderPourcentVteMarque.IconPackImg = null;
			this.bColumnHeaderPourcentVteMarque.ListView = this.browseInfos;
			this.bColumnHeaderPourcentVteMarque.MargeColumn = new System.Drawing.Rectangle(0, 0, 0, 0);
			this.bColumnHeaderPourcentVteMarque.SFont = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
			this.bColumnHeaderPourcentVteMarque.Text = "Pourcentage des ventes de la marque";
			// 
			// avListeRecherCritmod1
			// 
			this.avListeRecherCritmod1.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) | System.Windows.Forms.AnchorStyles.Left) | System.Windows.Forms.AnchorStyles.Right)));
			this.avListeRecherCritmod1.BackColor = System.Drawing.SystemColors.Control;
			this.avListeRecherCritmod1.Location = new System.Drawing.Point(4, 7);
			this.avListeRecherCritmod1.MinimumSize = new System.Drawing.Size(816, 110);
			this.avListeRecherCritmod1.MultiSelect = true;
			this.avListeRecherCritmod1.Name = "avListeRecherCritmod1";
			this.avListeRecherCritmod1.Size = new System.Drawing.Size(827, 129);
			this.avListeRecherCritmod1.TabIndex = 0;
			this.vToolTip.SetToolTip(this.avListeRecherCritmod1, "");
			this.avListeRecherCritmod1.EvNewSelectModele += new System.EventHandler(this.avListeRecherModeles1_EvNewSelectModele);
			// 
			// vSplitContainer1
			// 
			this.vSplitContainer1.Action = false;
			this.vSplitContainer1.BackColor = System.Drawing.SystemColors.Control;
			this.vSplitContainer1.Dock = System.Windows.Forms.DockStyle.Fill;
			this.vSplitContainer1.FixedPanel = System.Windows.Forms.FixedPanel.Panel1;
			this.vSplitContainer1.IsSplitterFixed = true;
			this.vSplitContainer1.Location = new System.Drawing.Point(0, 0);
			this.vSplitContainer1.Name = "vSplitContainer1";
			this.vSplitContainer1.Orientation = System.Windows.Forms.Orientation.Horizontal;
			// 
			// vSplitContainer1.Panel1
			// 
			this.vSplitContainer1.Panel1.BackColor = System.Drawing.SystemColors.Control;
			this.vSplitContainer1.Panel1.Controls.Add(this.vGroupBoxDecli);
			this.vToolTip.SetToolTip(this.vSplitContainer1.Panel1, "");
			// 
			// vSplitContainer1.Panel2
			// 
			this.vSplitContainer1.Panel2.BackColor = System.Drawing.SystemColors.Control;
			this.vSplitContainer1.Panel2.Controls.Add(this.vGroupBoxInfo);
			this.vToolTip.SetToolTip(this.vSplitContainer1.Panel2, "");
			this.vSplitContainer1.SavOrientation = false;
			this.vSplitContainer1.Size = new System.Drawing.Size(834, 295);
			this.vSplitContainer1.SplitterDistance = 123;
			this.vSplitContainer1.TabIndex = 4;
			this.vSplitContainer1.TabStop = false;
			this.vToolTip.SetToolTip(this.vSplitContainer1, "");
			// 
			// vButtonTemplateOK
			// 
			this.vButtonTemplateOK.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
			this.vButtonTemplateOK.ButtonTemplate = VegaControl.Templates.VButtonTemplateType.Valider;
			this.vButtonTemplateOK.DialogResult = System.Windows.Forms.DialogResult.OK;
			this.vButtonTemplateOK.IconSize = 32;
			this.vButtonTemplateOK.Image = null;
			this.vButtonTemplateOK.ImageAlign = System.Drawing.ContentAlignment.MiddleLeft;
			this.vButtonTemplateOK.ImageFromIconPack = "Ok";
			this.vButtonTemplateOK.Location = new System.Drawing.Point(683, 479);
			this.vButtonTemplateOK.MultiLineLabel = true;
			this.vButtonTemplateOK.Name = "vButtonTemplateOK";
			this.vButtonTemplateOK.Size = new System.Drawing.Size(75, 23);
			this.vButtonTemplateOK.TabIndex = 5;
			this.vButtonTemplateOK.Text = "&Valider";
			this.vToolTip.SetToolTip(this.vButtonTemplateOK, "Valide les modifications et ferme la fenêtre");
			this.vButtonTemplateOK.UseVisualStyleBackColor = true;
			this.vButtonTemplateOK.Click += new System.EventHandler(this.vButtonTemplateOK_Click);
			// 
			// vButtonTemplateCancel
			// 
			this.vButtonTemplateCancel.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
			this.vButtonTemplateCancel.ButtonTemplate = VegaControl.Templates.VButtonTemplateType.Annuler;
			this.vButtonTemplateCancel.DialogResult = System.Windows.Forms.DialogResult.Cancel;
			this.vButtonTemplateCancel.IconSize = 32;
			this.vButtonTemplateCancel.Image = null;
			this.vButtonTemplateCancel.ImageAlign = System.Drawing.ContentAlignment.MiddleLeft;
			this.vButtonTemplateCancel.ImageFromIconPack = "Annuler";
			this.vButtonTemplateCancel.Location = new System.Drawing.Point(764, 479);
			this.vButtonTemplateCancel.MultiLineLabel = true;
			this.vButtonTemplateCancel.Name = "vButtonTemplateCancel";
			this.vButtonTemplateCancel.Size = new System.Drawing.Size(75, 23);
			this.vButtonTemplateCancel.TabIndex = 6;
			this.vButtonTemplateCancel.Text = "&Annuler";
			this.vToolTip.SetToolTip(this.vButtonTemplateCancel, "Annule la modification des données et revient aux valeurs précédentes");
			this.vButtonTemplateCancel.UseVisualStyleBackColor = true;
			this.vButtonTemplateCancel.Click += new System.EventHandler(this.vButtonTemplateCancel_Click);
			// 
			// vLabel1
			// 
			this.vLabel1.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
			this.vLabel1.BackColor = System.Drawing.SystemColors.Control;
			this.vLabel1.ForeColor = System.Drawing.SystemColors.WindowText;
			this.vLabel1.Location = new System.Drawing.Point(3, 142);
			this.vLabel1.Name = "vLabel1";
			this.vLabel1.Size = new System.Drawing.Size(265, 21);
			this.vLabel1.TabIndex = 1;
			this.vLabel1.Text = "Date à partir de laquelle prendre en compte les ventes";
			this.vLabel1.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
			this.vToolTip.SetToolTip(this.vLabel1, "");
			// 
			// avDateVentes
			// 
			this.avDateVentes.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
			this.avDateVentes.BackColor = System.Drawing.SystemColors.Control;
			this.avDateVentes.DateMin = null;
			this.avDateVentes.Location = new System.Drawing.Point(273, 142);
			this.avDateVentes.Name = "avDateVentes";
			this.avDateVentes.Size = new System.Drawing.Size(101, 21);
			this.avDateVentes.TabIndex = 2;
			this.vToolTip.SetToolTip(this.avDateVentes, "");
			this.avDateVentes.DataChanged += new System.EventHandler(this.avDateVentes_DataChanged);
			// 
			// vLabel2
			// 
			this.vLabel2.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left) | System.Windows.Forms.AnchorStyles.Right)));
			this.vLabel2.BackColor = System.Drawing.SystemColors.Control;
			this.vLabel2.ForeColor = System.Drawing.SystemColors.WindowText;
			this.vLabel2.Location = new System.Drawing.Point(380, 141);
			this.vLabel2.Name = "vLabel2";
			this.vLabel2.Size = new System.Drawing.Size(154, 21);
			this.vLabel2.TabIndex = 3;
			this.vLabel2.Text = "les mouvements";
			this.vLabel2.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
			this.vToolTip.SetToolTip(this.vLabel2, "");
			// 
			// avDateMvt
			// 
			this.avDateMvt.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
			this.avDateMvt.BackColor = System.Drawing.SystemColors.Control;
			this.avDateMvt.DateMin = null;
			this.avDateMvt.Location = new System.Drawing.Point(540, 142);
			this.avDateMvt.Name = "avDateMvt";
			this.avDateMvt.Size = new System.Drawing.Size(101, 21);
			this.avDateMvt.TabIndex = 4;
			this.vToolTip.SetToolTip(this.avDateMvt, "");
			this.avDateMvt.DataChanged += new System.EventHandler(this.avDateMvt_DataChanged);
			// 
			// vSplitContainer2
			// 
			this.vSplitContainer2.Action = false;
			this.vSplitContainer2.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) | System.Windows.Forms.AnchorStyles.Left) | System.Windows.Forms.AnchorStyles.Right)));
			this.vSplitContainer2.BackColor = System.Drawing.SystemColors.Control;
			this.vSplitContainer2.Location = new System.Drawing.Point(5, 5);
			this.vSplitContainer2.Margin = new System.Windows.Forms.Padding(6);
			this.vSplitContainer2.Name = "vSplitContainer2";
			this.vSplitContainer2.Orientation = System.Windows.Forms.Orientation.Horizontal;
			// 
			// vSplitContainer2.Panel1
			// 
			this.vSplitContainer2.Panel1.BackColor = System.Drawing.SystemColors.Control;
			this.vSplitContainer2.Panel1.Controls.Add(this.vButtonCalcForAll);
			this.vSplitContainer2.Panel1.Controls.Add(this.avListeRecherCritmod1);
			this.vSplitContainer2.Panel1.Controls.Add(this.avDateMvt);
			this.vSplitContainer2.Panel1.Controls.Add(this.vLabel1);
			this.vSplitContainer2.Panel1.Controls.Add(this.vLabel2);
			this.vSplitContainer2.Panel1.Controls.Add(this.avDateVentes);
			this.vToolTip.SetToolTip(this.vSplitContainer2.Panel1, "");
			// 
			// vSplitContainer2.Panel2
			// 
			this.vSplitContainer2.Panel2.BackColor = System.Drawing.SystemColors.Control;
			this.vSplitContainer2.Panel2.Controls.Add(this.vSplitContainer1);
			this.vToolTip.SetToolTip(this.vSplitContainer2.Panel2, "");
			this.vSplitContainer2.SavOrientation = false;
			this.vSplitContainer2.Size = new System.Drawing.Size(834, 465);
			this.vSplitContainer2.SplitterDistance = 166;
			this.vSplitContainer2.TabIndex = 7;
			this.vSplitContainer2.TabStop = false;
			this.vToolTip.SetToolTip(this.vSplitContainer2, "");
			// 
			// vButtonCalcForAll
			// 
			this.vButtonCalcForAll.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
			this.vButtonCalcForAll.IconSize = 32;
			this.vButtonCalcForAll.ImageAlign = System.Drawing.ContentAlignment.MiddleLeft;
			this.vButtonCalcForAll.ImageFromIconPack = "Appliquer";
			this.vButtonCalcForAll.Location = new System.Drawing.Point(650, 141);
			this.vButtonCalcForAll.MultiLineLabel = true;
			this.vButtonCalcForAll.Name = "vButtonCalcForAll";
			this.vButtonCalcForAll.Size = new System.Drawing.Size(181, 23);
			this.vButtonCalcForAll.TabIndex = 5;
			this.vButtonCalcForAll.Text = "Calculer et appliquer pour tous";
			this.vToolTip.SetToolTip(this.vButtonCalcForAll, "");
			this.vButtonCalcForAll.UseVisualStyleBackColor = true;
			this.vButtonCalcForAll.Click += new System.EventHandler(this.vButtonCalcForAll_Click);
			// 
			// vCheckSM
			// 
			this.vCheckSM.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
			this.vCheckSM.BackColor = System.Drawing.SystemColors.Control;
			this.vCheckSM.ImageFromIconPack = null;
			this.vCheckSM.Location = new System.Drawing.Point(5, 479);
			this.vCheckSM.Name = "vCheckSM";
			this.vCheckSM.Size = new System.Drawing.Size(379, 25);
			this.vCheckSM.TabIndex = 12;
			this.vCheckSM.Text = "Transférer uniquement dans les magasins où les modèles sont en vente";
			this.vToolTip.SetToolTip(this.vCheckSM, "");
			this.vCheckSM.UseVisualStyleBackColor = true;
			this.vCheckSM.CheckedChanged += new System.EventHandler(this.vCheckSM_CheckedChanged);
			// 
			// SaisiePrioReapro
			// 
			this.AcceptButton = this.vButtonTemplateOK;
			this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
			this.CancelButton = this.vButtonTemplateCancel;
			this.ClientSize = new System.Drawing.Size(846, 510);
			this.Controls.Add(this.vCheckSM);
			this.Controls.Add(this.vSplitContainer2);
			this.Controls.Add(this.vButtonTemplateCancel);
			this.Controls.Add(this.vButtonTemplateOK);
			this.MinimumSize = new System.Drawing.Size(854, 487);
			this.Name = "SaisiePrioReapro";
			this.Text = "Saisie des priorités de réapprovisionnement";
			this.vToolTip.SetToolTip(this, "");
			this.vGroupBoxDecli.ResumeLayout(false);
			this.vGroupBoxDecli.PerformLayout();
			this.vGroupBoxInfo.ResumeLayout(false);
			this.vSplitContainer1.Panel1.ResumeLayout(false);
			this.vSplitContainer1.Panel2.ResumeLayout(false);
			((System.ComponentModel.ISupportInitialize)(this.vSplitContainer1)).EndInit();
			this.vSplitContainer1.ResumeLayout(false);
			this.vSplitContainer2.Panel1.ResumeLayout(false);
			this.vSplitContainer2.Panel2.ResumeLayout(false);
			((System.ComponentModel.ISupportInitialize)(this.vSplitContainer2)).EndInit();
			this.vSplitContainer2.ResumeLayout(false);
			this.ResumeLayout(false);

		}

		#endregion

	}
}
