/*
 * Lists cheque and card payments for a date range and a set of stores so they can be prepared for
 * a bank remittance, lets the user edit them in the browse1 grid, and writes the edits through the
 * replicator. A change to the date, store or type filters goes to _Autolecture, then Sauvegarde,
 * then a completion handler, then CheckData and ReadReglement. ReadReglement runs its query in a
 * background Traitment, and reader_DatasTraitment builds DonneeBanque rows that
 * Traitment_TraitmentComplete puts into browse1. When browse1 rebuilds, the card and cheque totals
 * of the checked rows are recomputed. browse1.Liste is read and replaced under a lock on browse1,
 * and browse1.Modif tracks whether there are edits not yet saved.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.ComponentModel;
using System.Data;
using System.Drawing;
using System.Globalization;
using System.Text;
using System.Windows.Forms;
using DesignProgress;
using InfosReaders;
using LienSGBDM;
using Listes;
using LoadResources;
using Parametre;
using RepClient;
using RepCommon;
using RepGestionBase.Replication;
using RepGestionSQL;
using TemplateObjet;
using TemplateRecord;
using VegaControl;
using VegaControl.Templates;
using Instruction = RepGestionBase.Replication.Instruction;
using Instructions = RepGestionBase.Replication.Instructions;
namespace GestionVte.RemiseBanque
{
	/// <summary>
	/// Résumé de description pour SaisieRemiseBanque.
	/// </summary>
	public class SaisieRemiseBanque : AvForm.VForm
	{
		#region Variable

		/// <summary>
		/// Totals of the checked rows. _CalculTotal changes them one row at a time, and they are
		/// reset to zero and summed again after a list rebuild or a change that touches several
		/// rows.
		/// </summary>
		private decimal _TotalCheque = 0;
		private decimal _TotalCarte = 0;
		/// <summary>
		/// Currency symbol shown with the totals. CheckData replaces it with the currency of the
		/// first selected store.
		/// </summary>
		private string _Symbole = "€";

		#endregion Variable

		private System.ComponentModel.IContainer components;
		private VegaControl.Templates.VButtonTemplate vAnnuler;
		private VegaControl.Templates.VButtonTemplate vOk;
		private AvForm.AvDate avDateFin;
		private AvForm.AvDate avDatedebut;
		private VegaControl.VRetractGroup2 vRetractGroup21;
		private VegaControl.VPanel vPanel1;
		private VegaControl.VLabel vLabel2;
		private VegaControl.VLabel vLabel1;
		private BRemiseBanque browse1;
		private VegaControl.VCheckBox vCheckCarte;
		private VegaControl.VCheckBox vCheckCheque;
		private LanveTo.AvMultiMag avMultiMag1;
		private VegaControl.VCheckBox vCheckAuto;
		private VegaControl.VButton vAppliquer;
		private VegaControl.VLabel vCarte;
		private VegaControl.VLabel vCheque;

		public SaisieRemiseBanque()
		{
			InitializeComponent();

			// Shows both totals as zero with the default symbol before any read has run.
			_AfficheTotal();

		}

		private void vAnnuler_Click(object sender, System.EventArgs e)
		{
			this.Close();
		}

		#region Recherche

		/// <summary>
		/// Fills the grid with payments from sales whose sale date is in the range and that have no
		/// deferred date, or whose deferred date is in the range. Payments already linked to an
		/// entremisebanque row are left out. Each COALESCE takes data from an existing remisebanque
		/// row first, then from the member behind the card, and otherwise falls back to '' or '0'.
		/// </summary>
		private void ReadReglement()
		{
			var req = new StringBuilder();

			req.Append("SELECT e.date_vte, ");
			req.Append("COALESCE(rb.banque, ''), ");
			req.Append("COALESCE(rb.no_banque, '0'), ");
			req.Append("COALESCE(rb.nom, COALESCE(m2.nom, '')), ");
			req.Append("COALESCE(rb.prenom, COALESCE(m2.prenom, '')), ");
			req.Append("COALESCE(rb.no_membre, COALESCE(m2.no_membre, '0')), ");
			// When the payment has no currency (no_monnaies is null), the amount is mr.rg;
			// otherwise it is mr.valeurdevise.
			req.Append("CASE WHEN r.no_monnaies IS null THEN mr.rg ELSE mr.valeurdevise END, ");
			req.Append("COALESCE(rb.note, l.libelle), ");
			req.Append("mr.no_modreg, ");
			// A payment with no remisebanque row yet comes back as '0'. InstructionWrite treats
			// '0' as a new row to insert.
			req.Append("COALESCE(rb.no_remisebanque, '0'), ");
			req.Append("r.flag, ");
			req.Append("COALESCE(mor.symbole, m.t_symbole), ");
			req.Append("m.code_magasin, m.nom, m.ville, m.t_nomsociete, ");
			req.Append("COALESCE(notedit, true), ");
			req.Append("mr.date_dif, m.ordermagasin ");
			req.Append("FROM modreg As mr ");
			req.Append("LEFT JOIN ligvte AS l ON(mr.no_ligvte = l.no_ligvte) ");
			req.Append("LEFT JOIN entvte AS e ON(e.no_entvte = l.no_entvte) ");
			req.Append("LEFT JOIN reglement AS r ON(r.no_reglement = mr.no_reglement) ");
			req.Append("LEFT JOIN remisebanque AS rb ON(rb.no_modreg = mr.no_modreg) ");
			req.Append("LEFT JOIN banque AS b ON(b.no_banque = rb.no_banque) ");
			req.Append("LEFT JOIN membre AS m1 ON(m1.no_membre = rb.no_membre) ");
			req.Append("LEFT JOIN carte AS c ON(c.no_carte = l.no_carte AND c.quarantaine = 0) ");
			req.Append("LEFT JOIN membre AS m2 ON(m2.no_membre = c.no_membre AND m2.quarantaine = 0) ");
			req.Append("LEFT JOIN magasin AS m ON(m.no_magasin = e.no_magasin) ");
			req.Append("LEFT JOIN monnaies AS mor ON(mor.no_monnaies = r.no_monnaies) ");

			req.AppendFormat("WHERE ((e.date_vte >= '{0}' AND e.date_vte <= '{1}' AND mr.date_dif IS null) OR (mr.date_dif >= '{0}' AND mr.date_dif <= '{1}')) AND e.no_magasin IN({2}) AND (",
							  StringSQL.FormatSQLDate(avDatedebut.Date),
							  StringSQL.FormatSQLDate(avDateFin.Date),
							  StringSQL.GenerationIN(avMultiMag1.GetListMags()));
			// Builds the payment type filter. Cheque only gives the cheque clause; card only gives
			// the card clause; both give cheque OR card; neither gives the cheque clause alone,
			// because of !vCheckCarte.Checked.
			if (vCheckCheque.Checked || !vCheckCarte.Checked)
				req.AppendFormat("r.flag & {0} = {1} ", 133693440, (int)ModReg.RegleUniversel.Cheque);
			if (vCheckCheque.Checked && vCheckCarte.Checked)
				req.Append("OR ");
			if (vCheckCarte.Checked)
				req.AppendFormat("r.flag & {0} = {1} ", 133693440, (int)ModReg.RegleUniversel.Carte);
			req.Append(")");
			req.Append(" AND rb.no_entremisebanque is null");

			// The query string becomes the first entry of ContextDatas, which
			// Traitment_TraitmentProc reads back by index.
			Traitment Traitement = new Traitment();
			Traitement.TraitmentProc += new Traitment.TraitmentEventHandler(Traitment_TraitmentProc);
			Traitement.TraitmentComplete += new Traitment.TraitmentCompleteEventHandler(Traitment_TraitmentComplete);
			Traitement.BeginExecute(this, req.ToString());
		}

		/// <summary>
		/// On success, replaces the grid data and rebuilds the grid. When Error is set, nothing
		/// changes here and the previous list stays on screen.
		/// </summary>
		private void Traitment_TraitmentComplete(Traitment Source, Exception Error, ref bool ExceptionHandled)
		{
			if (Error == null)
			{
				lock (browse1)
				{
					// The list arrives as the first element of the object array that
					// reader_DatasTraitment returns.
					browse1.Liste = (List<DonneeBanque>)((object[])Source.ContextReturnDatas)[0];
				}
				browse1.GeneListeNonThread();
			}
		}

		private void Traitment_TraitmentProc(Traitment Source, ProgressStats Stats)
		{
			SQLDirectReader reader = new SQLDirectReader(SGBDM.ListeConnexions, (string)((object[])Source.ContextDatas)[0]);
			reader.DatasTraitment += new SQLDirectReader.DataTraitmentEventHandler(reader_DatasTraitment);
			reader.Execute(Source);

			Source.ContextReturnData = reader.ContextReturnData;
		}

		/// <summary>
		/// Maps each row to a DonneeBanque by column index, so these indexes must follow the SELECT
		/// order in ReadReglement. CancelCheck on each row lets a cancel request stop the read.
		/// </summary>
		private void reader_DatasTraitment(SQLDirectReader Reader, SQLReaderResult SqlDataResult)
		{
			var liste = new List<DonneeBanque>();

			while (SqlDataResult.DataReader.Read())
			{
				Reader.CancelCheck();
				var regl = new DonneeBanque();
				regl.Date_Vte = SqlDataResult.DataReader.GetDateTime(0);
				regl.NomBanque = SqlDataResult.DataReader.GetString(1);
				regl.No_Banque = SqlDataResult.DataReader.GetString(2);
				regl.Nom = SqlDataResult.DataReader.GetString(3);
				regl.Prenom = SqlDataResult.DataReader.GetString(4);
				regl.No_Membre = SqlDataResult.DataReader.GetString(5);
				regl.Montant = SqlDataResult.DataReader.GetDecimal(6);
				// The note is lowercased before it is shown and before any save.
				regl.Note = SqlDataResult.DataReader.GetString(7).ToLower();
				regl.No_ModReg = SqlDataResult.DataReader.GetString(8);
				regl.No_RemiseBanque = SqlDataResult.DataReader.GetString(9);

				// A flag whose masked value equals the cheque value is a cheque, and it becomes CD
				// when bit 64 is also set. Only CD rows read the deferred date in column 17. Every
				// other row is counted as a card.
				if ((SqlDataResult.DataReader.GetInt32(10) & 133693440) == (int)ModReg.RegleUniversel.Cheque)
				{
					if ((SqlDataResult.DataReader.GetInt32(10) & 64) == 64)
					{
						regl.Type = TypeDonneeBanque.CD;
						regl.DateDif = SqlDataResult.DataReader.GetDateTime(17);
					}
					else regl.Type = TypeDonneeBanque.Cheque;
				}
				else
					regl.Type = TypeDonneeBanque.Carte;

				regl.Symbole = SqlDataResult.DataReader.GetString(11);
				regl.Code_magasin = SqlDataResult.DataReader.GetInt32(12);
				regl.NomMagasin = SqlDataResult.DataReader.GetString(13);
				regl.Ville = SqlDataResult.DataReader.GetString(14);
				regl.NomSociete = SqlDataResult.DataReader.GetString(15);
				regl.NotEdit = SqlDataResult.DataReader.GetBoolean(16);
				regl.ordermagasin = SqlDataResult.DataReader.GetInt32(18);
				
				liste.Add(regl);
			}
			Reader.ContextReturnData = new object[] { liste };
		}

		#endregion

		/// <summary>
		/// Lets the base form know whether there are unsaved grid edits.
		/// </summary>
		protected override bool ContainHasBeenModified()
		{
			return browse1.Modif;
		}

		/// <summary>
		/// Applies the filters only when CheckData finds no error. With Test false, the user is
		/// asked about unsaved edits before the list is read again.
		/// </summary>
		private void vButton1_Click_1(object sender, EventArgs e)
		{
			if (!CheckData(true))
				Sauvegarde(false, new Traitment.TraitmentCompleteEventHandler(enregistrement_TraitmentCompleteAppliquation));
		}

		private void vCheckCarte_CheckedChanged(object sender, EventArgs e)
		{
			// Keeps at least one payment type selected: unchecking the last box checks the other
			// one.
			if (!vCheckCarte.Checked && !vCheckCheque.Checked)
				vCheckCheque.Checked = true;

			_Autolecture();
		}

		private void vCheckCheque_CheckedChanged(object sender, EventArgs e)
		{
			if (!vCheckCarte.Checked && !vCheckCheque.Checked)
				vCheckCarte.Checked = true;

			_Autolecture();
		}

		private void avDateFin_DataChanged(object sender, EventArgs e)
		{
			_Autolecture();
		}

		private void avDatedebut_DataChanged(object sender, EventArgs e)
		{
			_Autolecture();
		}

		private void avMultiMag1_EvChangeSelection(object sender, EventArgs e)
		{
			_Autolecture();
		}

		/// <summary>
		/// Goes through Sauvegarde even for a plain reread, so any pending edits are offered for
		/// saving first.
		/// </summary>
		private void _Autolecture()
		{
			if (vCheckAuto.Checked)
				Sauvegarde(false, new Traitment.TraitmentCompleteEventHandler(enregistrement_TraitmentCompleteReLoad));
		}

		/// <summary>
		/// Returns true when there is an error: the start date is after the end date, or the store
		/// selection is rejected. Message decides whether the error marks are shown. When the input
		/// is valid, the currency of the first selected store is used for the totals, even when
		/// several stores are selected.
		/// </summary>
		private bool CheckData(bool Message)
		{
			bool erreur = false;
			if (avDatedebut.Date > avDateFin.Date)
			{
				erreur = true;
				if (Message)
					new AvForm.VCtrlHotSpot(avDatedebut, AvForm.VCtrlHotSpot.Symbol.Erreur);
			}
			if (avMultiMag1.ControlSaisie(true, Message, ""))
				erreur = true;
			
			if(!erreur)
			{
				var magasin = avMultiMag1.GetListMags()[0];
				var mag = SGBDM.Magasins.GetByNo(magasin);
				_Symbole = mag.Monnaie.Symbole;
				_AfficheTotal();
			}

			return erreur;
		}

		private void SaisieRemiseBanque_ApresLectureXml(object sender, System.EventArgs e)
		{
			// Restores the three check boxes from the user's saved settings under NomDeSauveGarde.
			// Each one defaults to true.
			vCheckCarte.Checked = (bool)Parametre.CurrentUser.ConfortParams.GetParam(NomDeSauveGarde, "vCheckCarte", true);
			vCheckCheque.Checked = (bool)Parametre.CurrentUser.ConfortParams.GetParam(NomDeSauveGarde, "vCheckCheque", true);
			vCheckAuto.Checked = (bool)Parametre.CurrentUser.ConfortParams.GetParam(NomDeSauveGarde, "vCheckAuto", true);
		}

		private void SaisieRemiseBanque_AvantSauvegardXml(object sender, System.EventArgs e)
		{
			Parametre.CurrentUser.ConfortParams.SetParam(NomDeSauveGarde, "vCheckCarte", vCheckCarte.Checked);
			Parametre.CurrentUser.ConfortParams.SetParam(NomDeSauveGarde, "vCheckCheque", vCheckCheque.Checked);
			Parametre.CurrentUser.ConfortParams.SetParam(NomDeSauveGarde, "vCheckAuto", vCheckAuto.Checked);
		}

		/// <summary>
		/// Saves pending edits when needed, then runs a query that returns the remisebanque ids
		/// matching the current filters. The instructions go in ContextDatas[0] and the query in
		/// ContextDatas[1], and Proc receives the result. Test true saves without asking. Test
		/// false asks, with No as the default button.
		/// </summary>
		private void Sauvegarde(bool Test, Traitment.TraitmentCompleteEventHandler Proc)
		{
			var req = new StringBuilder();

			#region Proc lecture

			req.Append("SELECT rb.no_remisebanque  ");
			req.Append("FROM modreg As mr ");
			req.Append("LEFT JOIN ligvte AS l ON(mr.no_ligvte = l.no_ligvte) ");
			req.Append("LEFT JOIN entvte AS e ON(e.no_entvte = l.no_entvte) ");
			req.Append("LEFT JOIN reglement AS r ON(r.no_reglement = mr.no_reglement) ");
			req.Append("LEFT JOIN remisebanque AS rb ON(rb.no_modreg = mr.no_modreg) ");

			req.AppendFormat("WHERE ((e.date_vte >= '{0}' AND e.date_vte <= '{1}' AND mr.date_dif IS null) OR (mr.date_dif >= '{0}' AND mr.date_dif <= '{1}')) AND e.no_magasin IN({2}) AND (",
							  StringSQL.FormatSQLDate(avDatedebut.Date),
							  StringSQL.FormatSQLDate(avDateFin.Date),
							  StringSQL.GenerationIN(avMultiMag1.GetListMags()));

			if (vCheckCheque.Checked || !vCheckCarte.Checked)
				req.AppendFormat("r.flag & {0} = {1} ", 133693440, (int)ModReg.RegleUniversel.Cheque);
			if (vCheckCheque.Checked && vCheckCarte.Checked)
				req.Append("OR ");
			if (vCheckCarte.Checked)
				req.AppendFormat("r.flag & {0} = {1} ", 133693440, (int)ModReg.RegleUniversel.Carte);
			req.Append(")");
			// Because rb.notedit must equal false, payments with no remisebanque row (NULL
			// notedit) are excluded. The id list therefore contains only existing, not yet linked
			// rows.
			req.Append(" AND rb.notedit = false AND rb.no_entremisebanque is null");

			#endregion

			if (browse1.Modif)
			{
				if (!Test && MessageBox.Show(this, LoadPack.Translate("Les dernières modifications ne sont pas enregistrées, voulez-vous le faire maintenant?"),
					                         LoadPack.Translate("Demande sauvegarde"),
					                         MessageBoxButtons.YesNo, MessageBoxIcon.Asterisk,
					                         MessageBoxDefaultButton.Button2) == DialogResult.Yes)
					Test = true;

				if (Test)
				{
					Traitment Traitement = new Traitment();
					Traitement.TraitmentProc += new Traitment.TraitmentEventHandler(enregistrement_TraitmentProc);
					Traitement.TraitmentComplete += new Traitment.TraitmentCompleteEventHandler(Proc);
					Traitement.BeginExecute(this, InstructionWrite(), req.ToString());
				}
				else
				{
					Traitment Traitement = new Traitment();
					Traitement.TraitmentProc += new Traitment.TraitmentEventHandler(enregistrement_TraitmentProc);
					Traitement.TraitmentComplete += new Traitment.TraitmentCompleteEventHandler(Proc);
					Traitement.BeginExecute(this, new Instructions(), req.ToString());
				}
			}
			else
			{
				Traitment Traitement = new Traitment();
				Traitement.TraitmentProc += new Traitment.TraitmentEventHandler(enregistrement_TraitmentProc);
				Traitement.TraitmentComplete += new Traitment.TraitmentCompleteEventHandler(Proc);
				Traitement.BeginExecute(this, new Instructions(), req.ToString());
			}
		}

		/// <summary>
		/// Runs after a save triggered by a filter change. It clears the unsaved flag and reads
		/// again when the filters are valid; otherwise it empties the grid.
		/// </summary>
		private void enregistrement_TraitmentCompleteReLoad(Traitment Source, Exception Error, ref bool ExceptionHandled)
		{
			if (Error == null)
			{
				browse1.Modif = false;
				if (!CheckData(false))
					ReadReglement();
				else
				{
					browse1.Items.Clear();
					browse1.Invalidate();
				}
			}
		}

		private void enregistrement_TraitmentCompleteAppliquation(Traitment Source, Exception Error, ref bool ExceptionHandled)
		{
			if (Error == null)
			{
				browse1.Modif = false;
				ReadReglement();
			}
		}

		/// <summary>
		/// Runs after Valider has saved. The loop stops at the first checked row, because only the
		/// presence of a checked row matters. If there is one, the parameter window opens with the
		/// id list returned by the query; if there is none, the form closes.
		/// </summary>
		private void enregistrement_TraitmentCompleteValider(Traitment Source, Exception Error, ref bool ExceptionHandled)
		{
			if (Error == null)
			{
				browse1.Modif = false;

				int nbsel = 0;
				lock (browse1)
				{
					for (int i = 0; i < browse1.Items.Count; i++)
					{
						if (browse1.Items[i].data[0].Check == CheckState.Checked)
						{
							nbsel++;
							break;
						}
					}
				}

				if (nbsel > 0)
				{
					var reqbase = new ParamRemiseBanqueModif();
					var w = reqbase.CreateRecordWindow(FindForm());

					w.Owner = FindForm();
					w.ApresParentReactive += new EventHandler(Window_ApresParentReactive);
					reqbase.SetBrowseContext(Source.ContextReturnData);
					reqbase.LoadData("", false, "");
				}
				else
					this.Close();
			}
		}

		/// <summary>
		/// If the parameter window closed with OK, this form is killed as well. Otherwise the list
		/// is read again.
		/// </summary>
		private void Window_ApresParentReactive(object sender, System.EventArgs e)
		{
			if (((AvForm.VForm)sender).DialogResult == DialogResult.OK)
			{
				Kill();
			}
			else
				ReadReglement();
		}

		/// <summary>
		/// Sends the instructions to the replicator only when there are any. A non-OK answer
		/// throws, so the query does not run and the completion handler receives the error.
		/// </summary>
		private void enregistrement_TraitmentProc(Traitment Source, ProgressStats Stats)
		{
			Instructions lstRequete = (Instructions)((object[])Source.ContextDatas)[0];
			if (lstRequete.Count > 0)
			{
				RepMessage rep = SGBDM.SendToReplicateur(Source, lstRequete);
				if (rep.AnswerCode != RepCommon.Port.RepCode.ReponseOK)
				{
					throw new RepGestionBase.RepException(rep);
				}
			}

			SQLDirectReader reader = new SQLDirectReader(SGBDM.ListeConnexions, (string)((object[])Source.ContextDatas)[1]);
			reader.DatasTraitment += new SQLDirectReader.DataTraitmentEventHandler(readno_DatasTraitment);
			reader.Execute(Source);

			Source.ContextReturnData = reader.ContextReturnData;
		}

		/// <summary>
		/// Collects the remisebanque ids into the list that becomes Source.ContextReturnData.
		/// </summary>
		private void readno_DatasTraitment(SQLDirectReader Reader, SQLReaderResult SqlDataResult)
		{
			var liste = new List<string>();

			while (SqlDataResult.DataReader.Read())
			{
				Reader.CancelCheck();
				liste.Add(SqlDataResult.DataReader.GetString(0));
			}

			Reader.ContextReturnData = liste;
		}

		/// <summary>
		/// Turns every modified row into an insert or an update on remisebanque. An empty or '0'
		/// bank or member number is written as the "%nil%" marker. Text fields are cut to the
		/// column size through Limiter. no_entremisebanque is always written as "%nil%".
		/// </summary>
		private Instructions InstructionWrite()
		{
			var table = SGBDM.ListeConnexions.BaseSchema.ReturnObject("remisebanque");
			var Fields = new Fields();
			var lstRequete = new Instructions();

			lock (browse1)
			{
				foreach (DonneeBanque regl in browse1.Liste)
				{
					if (regl.Modif)
					{
						Instruction req = null;
						Fields = new Fields();

						Fields.Add(new Field("date_vte", regl.Date_Vte));

						if (regl.No_Banque != "" && regl.No_Banque != "0")
							Fields.Add(new Field("no_banque", regl.No_Banque));
						else
							Fields.Add(new Field("no_banque", "%nil%"));

						if (regl.No_Membre != "" && regl.No_Membre != "0")
							Fields.Add(new Field("no_membre", regl.No_Membre));
						else
							Fields.Add(new Field("no_membre", "%nil%"));

						Fields.Add(new Field("nom", table.Champs.ReturnObject("nom").Limiter(regl.Nom)));
						Fields.Add(new Field("prenom", table.Champs.ReturnObject("prenom").Limiter(regl.Prenom)));
						Fields.Add(new Field("banque", table.Champs.ReturnObject("banque").Limiter(regl.NomBanque)));
						Fields.Add(new Field("note", table.Champs.ReturnObject("note").Limiter(regl.Note)));
						Fields.Add(new Field("notedit", regl.NotEdit));
						Fields.Add(new Field("no_entremisebanque", "%nil%"));

						// For example, a payment read with no remisebanque row has No_RemiseBanque
						// '0' from the COALESCE, so it is inserted with its no_modreg and amount.
						// An existing row is updated by its id and does not resend those two
						// fields.
						if (regl.No_RemiseBanque == "" || regl.No_RemiseBanque == "0")
						{
							Fields.Add(new Field("no_modreg", regl.No_ModReg));
							Fields.Add(new Field("montant", regl.Montant));
							req = new InstructionInsert("remisebanque", Fields);
						}
						else
							req = new InstructionUpdate("remisebanque", Fields, regl.No_RemiseBanque);

						lstRequete.Add(req);
					}
				}
			}

			return lstRequete;
		}

		private void vOk_Click(object sender, System.EventArgs e)
		{
			// Test true saves any pending edits without asking before going on to the Valider
			// step.
			Sauvegarde(true, new Traitment.TraitmentCompleteEventHandler(enregistrement_TraitmentCompleteValider));
		}

		private void _AfficheTotal()
		{
			// Works on a clone, so setting the currency symbol leaves the shared culture
			// unchanged.
			var cul = (CultureInfo)LoadPack.CurrentCulture.Clone();
			cul.NumberFormat.CurrencySymbol = _Symbole;
			vCarte.Text = LoadPack.StringFormat(cul.NumberFormat, "Total cartes : {0:c}", _TotalCarte);
			vCheque.Text = LoadPack.StringFormat(cul.NumberFormat, "Total chèques : {0:c}", _TotalCheque);
		}

		private void browse1_EvCheckBoxChange(object sender, EventArgsCheckBox e)
		{
			// One changed row adjusts the totals by that row's amount: a card of 50 unchecked
			// lowers _TotalCarte by 50. Several changed rows reset both totals and sum only the
			// checked rows among e.Items.
			if (e.Items.Count == 1)
			{
				_CalculTotal(e.Items, false);
			}
			else
			{
				_TotalCarte = 0;
				_TotalCheque = 0;
				_CalculTotal(e.Items, true);
			}
		}

		/// <summary>
		/// With Total true, only checked rows are added. With Total false, unchecked rows are
		/// subtracted as well. Every type other than Carte, CD included, counts toward the cheque
		/// total.
		/// </summary>
		private void _CalculTotal(IEnumerable Items, bool Total)
		{
			foreach (BListViewItem Item in Items)
			{
				var element = (DonneeBanque)browse1.GetChampDeReference(Item);

				if (Item.data[0].Check == CheckState.Checked)
				{
					if (element.Type == TypeDonneeBanque.Carte)
						_TotalCarte += element.Montant;
					else
						_TotalCheque += element.Montant;
				}
				else if(!Total)
				{
					if (element.Type == TypeDonneeBanque.Carte)
						_TotalCarte -= element.Montant;
					else
						_TotalCheque -= element.Montant;
				}
			}
			_AfficheTotal();
		}

		private void browse1_ApresConstructionListe(object sender, EventBrowseArgs e)
		{
			// After each rebuild, the totals are computed again from zero over every grid item.
			_TotalCheque = 0;
			_TotalCarte = 0;
			_CalculTotal(browse1.Items, true);
		}

		#region Code généré par le Concepteur Windows Form

		/// <summary>
		/// Nettoyage des ressources utilisées.
		/// </summary>
		protected override void Dispose(bool disposing)
		{
			if (disposing)
			{
				if (components != null)
				{
					components.Dispose();
				}
			}
			base.Dispose(disposing);
		}

		#region Désigner

		/// <summary>
		/// Méthode requise pour la prise en charge du concepteur - ne modifiez pas
		/// le contenu de cette méthode avec l'éditeur de code.
		/// </summary>
		private void InitializeComponent()
		{
			this.components = new System.ComponentModel.Container();
			this.vAnnuler = new VegaControl.Templates.VButtonTemplate();
			this.vOk = new VegaControl.Templates.VButtonTemplate();
			this.avDateFin = new AvForm.AvDate();
			this.avDatedebut = new AvForm.AvDate();
			this.vRetractGroup21 = new VegaControl.VRetractGroup2();
			this.vCarte = new VegaControl.VLabel();
			this.vCheque = new VegaControl.VLabel();
			this.vAppliquer = new VegaControl.VButton();
			this.vCheckAuto = new VegaControl.VCheckBox();
			this.vCheckCarte = new VegaControl.VCheckBox();
			this.vCheckCheque = new VegaControl.VCheckBox();
			this.avMultiMag1 = new LanveTo.AvMultiMag();
			this.vLabel2 = new VegaControl.VLabel();
			this.vLabel1 = new VegaControl.VLabel();
			this.vPanel1 = new VegaControl.VPanel();
			this.browse1 = new GestionVte.RemiseBanque.BRemiseBanque(this.components);
            this.vRetractGroup21.vPanelContainer.SuspendLayout();
            this.vRetractGroup21.SuspendLayout();
			this.vPanel1.SuspendLayout();
			this.SuspendLayout();
			// 
			// vAnnuler
			// 
			this.vAnnuler.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
			this.vAnnuler.ButtonTemplate = VegaControl.Templates.VButtonTemplateType.Fermer;
			this.vAnnuler.DialogResult = System.Windows.Forms.DialogResult.Cancel;
			this.vAnnuler.IconSize = 32;
			this.vAnnuler.Image = null;
			this.vAnnuler.ImageAlign = System.Drawing.ContentAlignment.MiddleLeft;
			this.vAnnuler.ImageFromIconPack = "Fermer";
			this.vAnnuler.Location = new System.Drawing.Point(733, 394);
			this.vAnnuler.MultiLineLabel = true;
			this.vAnnuler.Name = "vAnnuler";
			this.vAnnuler.Size = new System.Drawing.Size(75, 23);
			this.vAnnuler.TabIndex = 0;
			this.vAnnuler.Text = "&Fermer";
			this.vToolTip.SetToolTip(this.vAnnuler, "Ferme la fenêtre");
			this.vAnnuler.UseVisualStyleBackColor = true;
			this.vAnnuler.Click += new System.EventHandler(this.vAnnuler_Click);
			// 
			// vOk
			// 
			this.vOk.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
			this.vOk.ButtonTemplate = VegaControl.Templates.VButtonTemplateType.Ok;
			this.vOk.DialogResult = System.Windows.Forms.DialogResult.OK;
			this.vOk.IconSize = 32;
			this.vOk.Image = null;
			this.vOk.ImageAlign = System.Drawing.ContentAlignment.MiddleLeft;
			this.vOk.ImageFromIconPack = "Ok";
			this.vOk.Location = new System.Drawing.Point(652, 394);
			this.vOk.MultiLineLabel = true;
			this.vOk.Name = "vOk";
			this.vOk.Size = new System.Drawing.Size(75, 23);
			this.vOk.TabIndex = 1;
			this.vOk.Text = "&Valider";
			this.vToolTip.SetToolTip(this.vOk, "Valide les modifications et ferme la fenêtre");
			this.vOk.UseVisualStyleBackColor = true;
			this.vOk.Click += new System.EventHandler(this.vOk_Click);
			// 
			// avDateFin
			// 
			this.avDateFin.BackColor = System.Drawing.SystemColors.Control;
			this.avDateFin.DateMin = this.avDatedebut;
			this.avDateFin.Location = new System.Drawing.Point(275, 6);
			this.avDateFin.Name = "avDateFin";
			this.avDateFin.Size = new System.Drawing.Size(101, 21);
			this.avDateFin.TabIndex = 2;
			this.vToolTip.SetToolTip(this.avDateFin, "");
			this.avDateFin.DataChanged += new System.EventHandler(this.avDateFin_DataChanged);
			// 
			// avDatedebut
			// 
			this.avDatedebut.BackColor = System.Drawing.SystemColors.Control;
			this.avDatedebut.DateMin = this.avDatedebut;
			this.avDatedebut.Location = new System.Drawing.Point(100, 6);
			this.avDatedebut.Name = "avDatedebut";
			this.avDatedebut.Size = new System.Drawing.Size(101, 21);
			this.avDatedebut.TabIndex = 3;
			this.vToolTip.SetToolTip(this.avDatedebut, "");
			this.avDatedebut.DataChanged += new System.EventHandler(this.avDatedebut_DataChanged);
			// 
			// vRetractGroup21
			// 
			this.vRetractGroup21.AutoValidate = System.Windows.Forms.AutoValidate.EnablePreventFocusChange;
			this.vRetractGroup21.BackColor = System.Drawing.SystemColors.Control;
			this.vRetractGroup21.Dock = System.Windows.Forms.DockStyle.Top;
			this.vRetractGroup21.Location = new System.Drawing.Point(0, 0);
			this.vRetractGroup21.MinimumSize = new System.Drawing.Size(1, 1);
			this.vRetractGroup21.Name = "vRetractGroup21";
			this.vRetractGroup21.Size = new System.Drawing.Size(796, 217);
			this.vRetractGroup21.TabIndex = 5;
			this.vRetractGroup21.Title = "Paramètres de sélections";
			this.vToolTip.SetToolTip(this.vRetractGroup21, "");
			// 
			// vRetractGroup21.vPanelContainer
			// 
			this.vRetractGroup21.vPanelContainer.BackColor = System.Drawing.SystemColors.Control;
			this.vRetractGroup21.vPanelContainer.Controls.Add(this.vCarte);
			this.vRetractGroup21.vPanelContainer.Controls.Add(this.vCheque);
			this.vRetractGroup21.vPanelContainer.Controls.Add(this.vAppliquer);
			this.vRetractGroup21.vPanelContainer.Controls.Add(this.vCheckAuto);
			this.vRetractGroup21.vPanelContainer.Controls.Add(this.vCheckCarte);
			this.vRetractGroup21.vPanelContainer.Controls.Add(this.vCheckCheque);
			this.vRetractGroup21.vPanelContainer.Controls.Add(this.avMultiMag1);
			this.vRetractGroup21.vPanelContainer.Controls.Add(this.vLabel2);
			this.vRetractGroup21.vPanelContainer.Controls.Add(this.vLabel1);
			this.vRetractGroup21.vPanelContainer.Controls.Add(this.avDateFin);
			this.vRetractGroup21.vPanelContainer.Controls.Add(this.avDatedebut);
			this.vRetractGroup21.vPanelContainer.Location = new System.Drawing.Point(18, 21);
			this.vRetractGroup21.vPanelContainer.Name = "_vPanelContainer";
			this.vRetractGroup21.vPanelContainer.Size = new System.Drawing.Size(778, 196);
			this.vRetractGroup21.vPanelContainer.TabIndex = 2;
			this.vToolTip.SetToolTip(this.vRetractGroup21.vPanelContainer, "");
			// 
			// vCarte
			// 
			this.vCarte.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
			this.vCarte.AutoSize = true;
			this.vCarte.BackColor = System.Drawing.SystemColors.Control;
			this.vCarte.Location = new System.Drawing.Point(237, 173);
			this.vCarte.Name = "vCarte";
			this.vCarte.Size = new System.Drawing.Size(32, 13);
			this.vCarte.TabIndex = 12;
			this.vCarte.Text = "Carte";
			this.vToolTip.SetToolTip(this.vCarte, "");
			// 
			// vCheque
			// 
			this.vCheque.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
			this.vCheque.AutoSize = true;
			this.vCheque.BackColor = System.Drawing.SystemColors.Control;
			this.vCheque.Location = new System.Drawing.Point(4, 173);
			this.vCheque.Name = "vCheque";
			this.vCheque.Size = new System.Drawing.Size(44, 13);
			this.vCheque.TabIndex = 11;
			this.vCheque.Text = "Chèque";
			this.vToolTip.SetToolTip(this.vCheque, "");
			// 
			// vAppliquer
			// 
			this.vAppliquer.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
			this.vAppliquer.IconSize = 32;
			this.vAppliquer.ImageAlign = System.Drawing.ContentAlignment.MiddleLeft;
			this.vAppliquer.ImageFromIconPack = "Appliquer";
			this.vAppliquer.Location = new System.Drawing.Point(685, 169);
			this.vAppliquer.MultiLineLabel = true;
			this.vAppliquer.Name = "vAppliquer";
			this.vAppliquer.Size = new System.Drawing.Size(90, 21);
			this.vAppliquer.TabIndex = 7;
			this.vAppliquer.Text = "&Appliquer";
			this.vToolTip.SetToolTip(this.vAppliquer, "");
			this.vAppliquer.UseVisualStyleBackColor = true;
			this.vAppliquer.Click += new System.EventHandler(this.vButton1_Click_1);
			// 
			// vCheckAuto
			// 
			this.vCheckAuto.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
			this.vCheckAuto.AutoSize = true;
			this.vCheckAuto.BackColor = System.Drawing.SystemColors.Control;
			this.vCheckAuto.ImageFromIconPack = null;
			this.vCheckAuto.Location = new System.Drawing.Point(622, 9);
			this.vCheckAuto.Name = "vCheckAuto";
			this.vCheckAuto.Size = new System.Drawing.Size(140, 17);
			this.vCheckAuto.TabIndex = 10;
			this.vCheckAuto.Text = "Recherche automatique";
			this.vToolTip.SetToolTip(this.vCheckAuto, "");
			this.vCheckAuto.UseVisualStyleBackColor = true;
			// 
			// vCheckCarte
			// 
			this.vCheckCarte.AutoSize = true;
			this.vCheckCarte.BackColor = System.Drawing.SystemColors.Control;
			this.vCheckCarte.ImageFromIconPack = null;
			this.vCheckCarte.Location = new System.Drawing.Point(467, 9);
			this.vCheckCarte.Name = "vCheckCarte";
			this.vCheckCarte.Size = new System.Drawing.Size(105, 17);
			this.vCheckCarte.TabIndex = 9;
			this.vCheckCarte.Text = "Cartes de crédits";
			this.vToolTip.SetToolTip(this.vCheckCarte, "");
			this.vCheckCarte.UseVisualStyleBackColor = true;
			this.vCheckCarte.CheckedChanged += new System.EventHandler(this.vCheckCarte_CheckedChanged);
			// 
			// vCheckCheque
			// 
			this.vCheckCheque.AutoSize = true;
			this.vCheckCheque.BackColor = System.Drawing.SystemColors.Control;
			this.vCheckCheque.ImageFromIconPack = null;
			this.vCheckCheque.Location = new System.Drawing.Point(393, 9);
			this.vCheckCheque.Name = "vCheckCheque";
			this.vCheckCheque.Size = new System.Drawing.Size(68, 17);
			this.vCheckCheque.TabIndex = 8;
			this.vCheckCheque.Text = "Chèques";
			this.vToolTip.SetToolTip(this.vCheckCheque, "");
			this.vCheckCheque.UseVisualStyleBackColor = true;
			this.vCheckCheque.CheckedChanged += new System.EventHandler(this.vCheckCheque_CheckedChanged);
			// 
			// avMultiMag1
			// 
			this.avMultiMag1.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
            | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
			this.avMultiMag1.BackColor = System.Drawing.SystemColors.Control;
			this.avMultiMag1.Location = new System.Drawing.Point(7, 33);
			this.avMultiMag1.Name = "avMultiMag1";
			this.avMultiMag1.Size = new System.Drawing.Size(771, 130);
			this.avMultiMag1.TabIndex = 7;
			this.vToolTip.SetToolTip(this.avMultiMag1, "");
			this.avMultiMag1.EvChangeSelection += new System.EventHandler(this.avMultiMag1_EvChangeSelection);
			// 
			// vLabel2
			// 
			this.vLabel2.BackColor = System.Drawing.SystemColors.Control;
			this.vLabel2.ForeColor = System.Drawing.SystemColors.WindowText;
			this.vLabel2.Location = new System.Drawing.Point(207, 6);
			this.vLabel2.Name = "vLabel2";
			this.vLabel2.Size = new System.Drawing.Size(62, 21);
			this.vLabel2.TabIndex = 6;
			this.vLabel2.Text = "Date de fin";
			this.vLabel2.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
			this.vToolTip.SetToolTip(this.vLabel2, "");
			// 
			// vLabel1
			// 
			this.vLabel1.BackColor = System.Drawing.SystemColors.Control;
			this.vLabel1.ForeColor = System.Drawing.SystemColors.WindowText;
			this.vLabel1.Location = new System.Drawing.Point(4, 6);
			this.vLabel1.Name = "vLabel1";
			this.vLabel1.Size = new System.Drawing.Size(90, 21);
			this.vLabel1.TabIndex = 5;
			this.vLabel1.Text = "Date de début";
			this.vLabel1.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
			this.vToolTip.SetToolTip(this.vLabel1, "");
			// 
			// vPanel1
			// 
			this.vPanel1.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
            | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
			this.vPanel1.BackColor = System.Drawing.SystemColors.Control;
			this.vPanel1.Controls.Add(this.browse1);
			this.vPanel1.Controls.Add(this.vRetractGroup21);
			this.vPanel1.Location = new System.Drawing.Point(12, 12);
			this.vPanel1.Name = "vPanel1";
			this.vPanel1.Size = new System.Drawing.Size(796, 376);
			this.vPanel1.TabIndex = 6;
			this.vToolTip.SetToolTip(this.vPanel1, "");
			// 
			// browse1
			// 
			this.browse1.ActiveLecture = false;
			this.browse1.BackColor_ligne1 = System.Drawing.Color.FromArgb(((int)(((byte)(220)))), ((int)(((byte)(232)))), ((int)(((byte)(255)))));
			this.browse1.BackColor_ligne2 = System.Drawing.SystemColors.Window;
			this.browse1.BClone = null;
			this.browse1.BCreer = null;
			this.browse1.BModifier = null;
			this.browse1.BSelect = null;
			this.browse1.BSupprimer = null;
			this.browse1.ColorDisable = System.Drawing.SystemColors.GrayText;
			this.browse1.ColorFondTotal = System.Drawing.SystemColors.Window;
			this.browse1.ColorGrille = System.Drawing.Color.LightGray;
			this.browse1.ColorPreSelectFond = System.Drawing.Color.FromArgb(((int)(((byte)(233)))), ((int)(((byte)(242)))), ((int)(((byte)(250)))));
			this.browse1.ColorSelectContour = System.Drawing.SystemColors.Highlight;
			this.browse1.ColorSelectFond = System.Drawing.Color.FromArgb(((int)(((byte)(189)))), ((int)(((byte)(219)))), ((int)(((byte)(248)))));
			this.browse1.ColorTotal = System.Drawing.SystemColors.WindowText;
			this.browse1.Dock = System.Windows.Forms.DockStyle.Fill;
			this.browse1.FenetrePop = false;
			this.browse1.ForeColor_ligne1 = System.Drawing.SystemColors.WindowText;
			this.browse1.ForeColor_ligne2 = System.Drawing.SystemColors.WindowText;
			this.browse1.Location = new System.Drawing.Point(0, 217);
			this.browse1.Metro = false;
			this.browse1.Modif = false;
			this.browse1.Name = "browse1";
			this.browse1.SaisieBox = true;
			this.browse1.SelectNiveauTree = 0;
			this.browse1.Size = new System.Drawing.Size(796, 159);
			this.browse1.TabIndex = 6;
			this.browse1.TailleHeader = 20;
			this.browse1.Tailleligne = 18;
			this.browse1.TailleSupHeader = 20;
			this.browse1.Text = "browse1";
			this.vToolTip.SetToolTip(this.browse1, "");
			this.browse1.TreeColumn = null;
			this.browse1.TypeFormSaisie = "";
			this.browse1.ApresConstructionListe += new Listes.EventBrowse(this.browse1_ApresConstructionListe);
			this.browse1.EvCheckBoxChange += new System.EventHandler<Listes.EventArgsCheckBox>(this.browse1_EvCheckBoxChange);
			// 
			// SaisieRemiseBanque
			// 
			this.AcceptButton = this.vOk;
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.None;
			this.CancelButton = this.vAnnuler;
			this.ClientSize = new System.Drawing.Size(820, 429);
			this.Controls.Add(this.vPanel1);
			this.Controls.Add(this.vOk);
			this.Controls.Add(this.vAnnuler);
			this.MinimumSize = new System.Drawing.Size(800, 386);
			this.Name = "SaisieRemiseBanque";
			this.Text = "Remise en Banque";
			this.vToolTip.SetToolTip(this, "");
			this.ApresLectureXml += new System.EventHandler(this.SaisieRemiseBanque_ApresLectureXml);
			this.AvantSauvegardXml += new System.EventHandler(this.SaisieRemiseBanque_AvantSauvegardXml);
            this.vRetractGroup21.vPanelContainer.ResumeLayout(false);
            this.vRetractGroup21.vPanelContainer.PerformLayout();
            this.vRetractGroup21.ResumeLayout(false);
            this.vRetractGroup21.PerformLayout();
			this.vPanel1.ResumeLayout(false);
			this.ResumeLayout(false);

		}

		#endregion

		#endregion
	}
}
