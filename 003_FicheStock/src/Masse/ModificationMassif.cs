/*
 * Lets the user change many models and their criteria at once: the filter picks rows from critmod
 * joined to modele, and each ticked box adds one field to change. vOk_Click validates the input
 * through ValideSaisie, then packs every box and value into one object array for a background
 * Traitment. enregistrement_TraitmentProc unpacks that array and lists the matching models and
 * criteria, using readModele_DatasTraitment for both queries. It then builds one update
 * instruction per row and sends them to the replicator in batches. A size-grid change goes through
 * vBChangeGT_Click first, which stores the loaded model in _MetierModele for the run to reuse.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using AvForm;
using AvTextBox;
using DesignProgress;
using ExtractionWindow;
using Filters;
using LoadResources;
using LienSGBDM;
using norteRo.Metier.Mouvement;
using RepGestionBase;
using RepGestionBase.Replication;
using RepGestionSQL;
using TemplateObjet;
using Parametre;
using PlugIns;
using VegaControl;
using VegaControl.Templates;
using FicheStock.Modele;

namespace FicheStock.Masse
{
	internal class ModificationMassif : VForm
    {
	    public ModificationMassif()
        {
            InitializeComponent();

            vLabel1.Text = LoadPack.Translate("Attention :\nLes modifications demandées pour la liste de modèles ne seront prises en compte que dans le respect des contraintes de Rensaren.\n1 - Un modèle est unique par sous-famille, marque et catégories de 1 à 4.\n2 - Un critère est unique par modèle et niveaux de 1 à 4.\n3 - Une marque ne peut être remplacée que par une autre marque d'un même fournisseur.");

            // Run once after InitializeComponent so that, with every box still unticked, all
            // pickers and all "force" boxes start disabled.
            _Check();

            // This FROM clause is repeated in the three queries below, which append the filter's
            // SQL as their WHERE clause; all four must stay the same for the filter to mean the
            // same rows.
            frontEndFilterComponent1.FilterQuery("FROM critmod AS c LEFT JOIN modele AS m ON (m.no_modele = c.no_modele)");
            EvPlugIn += ModificationMassif_EvPlugIn;
        }

	    #region Initialisation

        /// <summary>
        /// ParamPlug is read as an object array: [0] is the action type and [1] a filter component.
        /// Only ActionChanged is handled, and it makes the filter button use the caller's filter
        /// component.
        /// </summary>
        private void ModificationMassif_EvPlugIn(object sender, EventArgs e)
		{
			if (ParamPlug != null)
			{
				object[] Params = (object[]) ParamPlug;
				if (((PluginSelectList.TypeParam) Params[0]) != PluginSelectList.TypeParam.ActionChanged)
					return;

				filtreBouton1.FilterComponent = (FilterComponent)Params[1];
			}
		}

		/// <summary>
		/// The base update is skipped entirely in design mode. Otherwise each row's visibility
		/// follows the user's settings, and the category and level boxes take their captions from
		/// the configured labels.
		/// </summary>
		public override void UpdateIU(UserConfort UserConfort)
		{
			if (Parametre.Parametre.Params.DesignMode)
				return;

			base.UpdateIU(UserConfort);

		    _AffichageSaisie(Parametre.Parametre.CurrentUser.Params.Comportement.UCategorie1, vPanelCat1);
		    _AffichageSaisie(Parametre.Parametre.CurrentUser.Params.Comportement.UCategorie2, vPanelCat2);
		    _AffichageSaisie(Parametre.Parametre.CurrentUser.Params.Comportement.UCategorie3, vPanelCat3);
		    _AffichageSaisie(Parametre.Parametre.CurrentUser.Params.Comportement.UCategorie4, vPanelCat4);
		    _AffichageSaisie(Parametre.Parametre.CurrentUser.Params.Comportement.UNiveau1, vPanelN1);
		    _AffichageSaisie(Parametre.Parametre.CurrentUser.Params.Comportement.UNiveau2, vPanelN2);
		    _AffichageSaisie(Parametre.Parametre.CurrentUser.Params.Comportement.UNiveau3, vPanelN3);
		    _AffichageSaisie(Parametre.Parametre.CurrentUser.Params.Comportement.UNiveau4, vPanelN4);
            _AffichageSaisie(Parametre.Parametre.CurrentUser.Params.Comportement.USaison, vPanelSaison);
            _AffichageSaisie(Parametre.Parametre.CurrentUser.Params.Comportement.UCollection, vPanelCollection);
            _AffichageSaisie(Parametre.Parametre.CurrentUser.Params.Comportement.USous_Famille, vPanelRFS);

            vCheckCat1.Text = Parametre.Parametre.CurrentUser.Params.Comportement.Categorie1.Style();
            vCheckCat2.Text = Parametre.Parametre.CurrentUser.Params.Comportement.Categorie2.Style();
            vCheckCat3.Text = Parametre.Parametre.CurrentUser.Params.Comportement.Categorie3.Style();
            vCheckCat4.Text = Parametre.Parametre.CurrentUser.Params.Comportement.Categorie4.Style();
            vCheckN1.Text = Parametre.Parametre.CurrentUser.Params.Comportement.Niveau1.Style();
            vCheckN2.Text = Parametre.Parametre.CurrentUser.Params.Comportement.Niveau2.Style();
            vCheckN3.Text = Parametre.Parametre.CurrentUser.Params.Comportement.Niveau3.Style();
            vCheckN4.Text = Parametre.Parametre.CurrentUser.Params.Comportement.Niveau4.Style();
        }

        /// <summary>
        /// An index of -1 in the user's settings hides the row's panel; any other value shows it.
        /// </summary>
        private void _AffichageSaisie(int Index, Control Control)
        {
            if (Index == -1)
            {
                Control.Visible = false;
                return;
            }

            Control.Visible = true;
        }

	    #endregion

        private void vAnnuler_Click(object sender, EventArgs e)
        {
            Close();
        }

        /// <summary>
        /// Re-run by every box change, as wired in InitializeComponent. A picker is usable only
        /// when its box is ticked and, for rows that have one, the "force" box is not. A force box
        /// is usable only when its main box is ticked. The size-grid picker is always off; ticking
        /// its box only enables the change button.
        /// </summary>
        private void _Check()
        {
            avRechCat1.Enabled = vCheckCat1.Checked  && !vCheckCat12.Checked;
            avRechCat2.Enabled = vCheckCat2.Checked  && !vCheckCat22.Checked;
            avRechCat3.Enabled = vCheckCat3.Checked  && !vCheckCat32.Checked;
            avRechCat4.Enabled = vCheckCat4.Checked  && !vCheckCat42.Checked;

            avRechN1.Enabled = vCheckN1.Checked && !vCheckN12.Checked;
            avRechN2.Enabled = vCheckN2.Checked && !vCheckN22.Checked;
            avRechN3.Enabled = vCheckN3.Checked && !vCheckN32.Checked;
            avRechN4.Enabled = vCheckN4.Checked && !vCheckN42.Checked;

            avRechRFS.Enabled = vCheckRFS.Checked && !vCheckRFS2.Checked;

            vCheckCat12.Enabled = vCheckCat1.Checked;
            vCheckCat22.Enabled = vCheckCat2.Checked;
            vCheckCat32.Enabled = vCheckCat3.Checked;
            vCheckCat42.Enabled = vCheckCat4.Checked;
            vCheckN12.Enabled = vCheckN1.Checked;
            vCheckN22.Enabled = vCheckN2.Checked;
            vCheckN32.Enabled = vCheckN3.Checked;
            vCheckN42.Enabled = vCheckN4.Checked;
            vCheckRFS2.Enabled = vCheckRFS.Checked;

            avRechCollection.Enabled = vCheckCollection.Checked;
            avRechEtiquette.Enabled = vCheckEtiquette.Checked;

            avRechGrilleTaille.Enabled = false;
            vBChangeGT.Enabled = vCheckGrilletaille.Checked;

            avRechMarque.Enabled = vCheckMarques.Checked;

            avRechSaison.Enabled = vCheckSaison.Checked;
            avRechFileTaxe.Enabled = vCheckTaxe.Checked;
        }

        private void vCheckCollection_CheckedChanged(object sender, EventArgs e)
        {
            _Check();
        }

        /// <summary>
        /// Returns true when the input is NOT acceptable, so callers stop on true. Each failing
        /// check sets the flag, but all of them still run, so every faulty picker gets its own
        /// CheckMustExist(true) call.
        /// </summary>
        private bool ValideSaisie()
        {
			// Closes the hint left by a previous attempt so that at most one hint stays open.
			if (_VCtrlHotSpot != null)
				_VCtrlHotSpot.Close();
			_VCtrlHotSpot = null;

            bool Erreur = false;

            // A row is only checked when its box is ticked and its force box is not, because a
            // forced row does not use its picker's value.
            if (vCheckCat1.Checked && !vCheckCat12.Checked && !avRechCat1.CheckMustExist(true))
                Erreur = true;
            if (vCheckCat2.Checked && !vCheckCat22.Checked && !avRechCat2.CheckMustExist(true))
                Erreur = true;
            if (vCheckCat3.Checked && !vCheckCat32.Checked && !avRechCat3.CheckMustExist(true))
                Erreur = true;
            if (vCheckCat4.Checked && !vCheckCat42.Checked && !avRechCat4.CheckMustExist(true))
                Erreur = true;
            if (vCheckN1.Checked && !vCheckN12.Checked && !avRechN1.CheckMustExist(true))
                Erreur = true;
            if (vCheckN2.Checked && !vCheckN22.Checked && !avRechN2.CheckMustExist(true))
                Erreur = true;
            if (vCheckN3.Checked && !vCheckN32.Checked && !avRechN3.CheckMustExist(true))
                Erreur = true;
            if (vCheckN4.Checked && !vCheckN42.Checked && !avRechN4.CheckMustExist(true))
                Erreur = true;
            if (vCheckCollection.Checked && !avRechCollection.CheckMustExist(true))
                Erreur = true;
            if (vCheckEtiquette.Checked && !avRechEtiquette.CheckMustExist(true))
                Erreur = true;
            // The size-grid picker cannot be edited here, so this check depends on the value set
            // on it by vBChangeGT_Click.
            if (vCheckGrilletaille.Checked && !avRechGrilleTaille.CheckMustExist(true))
                Erreur = true;
            if (vCheckMarques.Checked && !avRechMarque.CheckMustExist(true))
                Erreur = true;
            if (vCheckRFS.Checked && !vCheckRFS2.Checked && !avRechRFS.CheckMustExist(true))
                Erreur = true;
            if (vCheckSaison.Checked && !avRechSaison.CheckMustExist(true))
                Erreur = true;
            if (vCheckTaxe.Checked && !avRechFileTaxe.CheckMustExist(true))
                Erreur = true;

            // With no box ticked there is nothing to change, so this is an error, though no
            // message or hint is shown for it here.
            if (!vCheckCat1.Checked && !vCheckCat2.Checked && !vCheckCat3.Checked && !vCheckCat4.Checked && !vCheckN1.Checked && !vCheckN2.Checked && !vCheckN3.Checked && !vCheckN4.Checked && !vCheckCollection.Checked &&
    !vCheckEtiquette.Checked && !vCheckGrilletaille.Checked && !vCheckMarques.Checked && !vCheckRFS.Checked && !vCheckSaison.Checked && !vCheckTaxe.Checked)
            {
                Erreur = true;
            }

			// A filter is required; without one, a hint is anchored on the filter button.
			if (filtreBouton1.IsFiltre == false)
			{
				_VCtrlHotSpot = new VCtrlHotSpot(filtreBouton1, 150994945);
				Erreur = true;
			}

            return Erreur;
        }

        private void vOk_Click(object sender, EventArgs e)
        {
            if (ValideSaisie())
                return;

            // Any row whose force box is ticked triggers a confirmation;
            // MessageBoxDefaultButton.Button2 makes "No" the default answer.
            if ((vCheckCat1.Checked && vCheckCat12.Checked) || (vCheckCat2.Checked && vCheckCat22.Checked) || (vCheckCat3.Checked && vCheckCat32.Checked) || (vCheckCat4.Checked && vCheckCat42.Checked) ||
                (vCheckN1.Checked && vCheckN12.Checked) || (vCheckN2.Checked && vCheckN22.Checked) || (vCheckN3.Checked && vCheckN32.Checked) || (vCheckN4.Checked && vCheckN42.Checked) ||
                (vCheckRFS.Checked && vCheckRFS2.Checked))
            {
                if (MessageBox.Show(FindForm(), LoadPack.Translate("Une information va être redéfinie à sa valeur par défaut.\nVoulez-vous continuer ?"), LoadPack.Translate("Attention"), MessageBoxButtons.YesNo, MessageBoxIcon.Warning, MessageBoxDefaultButton.Button2) == DialogResult.No)
                    return;
            }

            // The run has a single progress step. It is relabelled and resized once the
            // instructions are built.
            Traitment Enregistrement = new Traitment();
            Enregistrement.Stats.AddStep(new ProgressStep(LoadPack.Translate("Modification des modèles"), LoadPack.Translate("Traitement des données"), true));
            Enregistrement.TraitmentProc += enregistrement_TraitmentProc;
            Enregistrement.TraitmentComplete += enregistrement_TraitmentComplete;
            // The array layout is fixed: 15 pairs of (box ticked, value), then the filter SQL at
            // index 30. For example, Categorie1 sits at [0] and [1], and Taxe at [28] and [29]. A
            // ticked force box sends "16384" in place of the picker's choice.
            // enregistrement_TraitmentProc reads these slots by position, so any reordering here
            // must be mirrored there.
            Enregistrement.BeginExecute(this, new object[] { vCheckCat1.Checked, vCheckCat12.Checked ? "16384" : avRechCat1.Choix, vCheckCat2.Checked, vCheckCat22.Checked ? "16384" : avRechCat2.Choix, vCheckCat3.Checked, vCheckCat32.Checked ? "16384" : avRechCat3.Choix, vCheckCat4.Checked, vCheckCat42.Checked ? "16384" : avRechCat4.Choix, vCheckN1.Checked, vCheckN12.Checked ? "16384" : avRechN1.Choix, vCheckN2.Checked, vCheckN22.Checked ? "16384" : avRechN2.Choix, vCheckN3.Checked, vCheckN32.Checked ? "16384" : avRechN3.Choix, vCheckN4.Checked, vCheckN42.Checked ? "16384" : avRechN4.Choix, vCheckCollection.Checked, avRechCollection.Choix, vCheckEtiquette.Checked, avRechEtiquette.Choix, vCheckGrilletaille.Checked, avRechGrilleTaille.Choix, vCheckMarques.Checked, avRechMarque.Choix, vCheckRFS.Checked, vCheckRFS2.Checked ? "16384" : avRechRFS.Choix, vCheckSaison.Checked, avRechSaison.Choix, vCheckTaxe.Checked, avRechFileTaxe.Choix, filtreBouton1.FilterComponent.SQLFilter });
        }

        /// <summary>
        /// Only a run without error gets the message, the list refresh and the close. After an
        /// error the form stays open, and ExceptionHandled is left unchanged.
        /// </summary>
        private void enregistrement_TraitmentComplete(Traitment Source, Exception Error, ref bool ExceptionHandled)
        {
            if (Error == null)
            {
                MessageBox.Show(this, LoadPack.Translate("Traitement terminé"), LoadPack.Translate("Information"), MessageBoxButtons.OK, MessageBoxIcon.Information);

                if (ParamPlug != null)
                {
                    object[] Params = (object[])ParamPlug;
                    // Slot [2] of ParamPlug, when present, is the caller's list; it is rebuilt so
                    // that it shows the new values.
                    if (Params.Length > 2 && Params[2] != null)
                    {
                        ((Listes.ListeAvecBouton)Params[2]).GeneListe();
                    }

                }

                Close();
            }
        }

        private void enregistrement_TraitmentProc(Traitment Source, ProgressStats Stats)
        {
            // Locks on the form instance, so two runs started from this form cannot build and send
            // instructions at the same time.
            lock (this)
            {
				bool Categorie1 = (bool)((object[])Source.ContextDatas)[0];
				string Categorie1_Value = (string)((object[])Source.ContextDatas)[1];
				bool Categorie2 = (bool)((object[])Source.ContextDatas)[2];
				string Categorie2_Value = (string)((object[])Source.ContextDatas)[3];
				bool Categorie3 = (bool)((object[])Source.ContextDatas)[4];
				string Categorie3_Value = (string)((object[])Source.ContextDatas)[5];
				bool Categorie4 = (bool)((object[])Source.ContextDatas)[6];
				string Categorie4_Value = (string)((object[])Source.ContextDatas)[7];
				bool Niveau1 = (bool)((object[])Source.ContextDatas)[8];
				string Niveau1_Value = (string)((object[])Source.ContextDatas)[9];
				bool Niveau2 = (bool)((object[])Source.ContextDatas)[10];
				string Niveau2_Value = (string)((object[])Source.ContextDatas)[11];
				bool Niveau3 = (bool)((object[])Source.ContextDatas)[12];
				string Niveau3_Value = (string)((object[])Source.ContextDatas)[13];
				bool Niveau4 = (bool)((object[])Source.ContextDatas)[14];
				string Niveau4_Value = (string)((object[])Source.ContextDatas)[15];
				bool Collection = (bool)((object[])Source.ContextDatas)[16];
				string Collection_Value = (string)((object[])Source.ContextDatas)[17];
				bool Etiquette = (bool)((object[])Source.ContextDatas)[18];
				string Etiquette_Value = (string)((object[])Source.ContextDatas)[19];
				bool GrilleTaille = (bool)((object[])Source.ContextDatas)[20];
				string GrilleTaille_Value = (string)((object[])Source.ContextDatas)[21];
				bool Marque = (bool)((object[])Source.ContextDatas)[22];
				string Marque_Value = (string)((object[])Source.ContextDatas)[23];
				bool RFS1 = (bool)((object[])Source.ContextDatas)[24];
				string RFS1_Value = (string)((object[])Source.ContextDatas)[25];
				bool Saison = (bool)((object[])Source.ContextDatas)[26];
				string Saison_Value = (string)((object[])Source.ContextDatas)[27];
				bool Taxe = (bool)((object[])Source.ContextDatas)[28];
				string Taxe_Value = (string)((object[])Source.ContextDatas)[29];

                // The filter is inserted as is as the body of the WHERE clause of both queries
                // below.
                string Filter = (string)((object[])Source.ContextDatas)[30];

                Instructions Instructions = new Instructions();
                // These flags map to columns of table modele. Collection, Saison and the levels
                // map to critmod and are handled in the second block; both blocks can run in the
                // same pass.
                if (Categorie1 || Categorie2 || Categorie3 || Categorie4 ||
                    Etiquette || GrilleTaille || Marque || RFS1 ||
                    Taxe)
                {
                    // DISTINCT is needed because the join yields one row per critmod. A model with
                    // three matching criteria would otherwise be listed, and updated, three times.
                    string Requete = string.Format("SELECT distinct m.no_modele {1} WHERE {0}", Filter, "FROM critmod AS c LEFT JOIN modele AS m ON (m.no_modele = c.no_modele)");

                    SQLDirectReader CritModeleReader = new SQLDirectReader(SGBDM.ListeConnexions, Requete);
                    CritModeleReader.DatasTraitment += readModele_DatasTraitment;
                    CritModeleReader.Execute(Source);
                    // ContextReturnData is filled by readModele_DatasTraitment with the first
                    // column of each row, as strings.
                    List<string> ListeModeles = (List<string>) CritModeleReader.ContextReturnData;

                    // One business context is created for the whole loop and shared by every grid
                    // change below.
                    ContexteFrontEnd ContexteMetier = new ContexteFrontEnd(Source);
                    foreach (string Modele in ListeModeles)
                    {
                        // Gives the Traitment a chance to stop the run between models, before any
                        // instruction has been sent.
                        Source.CancelCheck();

                        // Only ticked columns are added. With just Marque ticked, for example,
                        // each model gets an update with the single field no_marque.
                        Fields Fields = new Fields();
                        if(Categorie1)
                            Fields.Add(new Field("no_categorie1", Categorie1_Value));
                        if (Categorie2)
                            Fields.Add(new Field("no_categorie2", Categorie2_Value));
                        if (Categorie3)
                            Fields.Add(new Field("no_categorie3", Categorie3_Value));
                        if (Categorie4)
                            Fields.Add(new Field("no_categorie4", Categorie4_Value));
                        if (Etiquette)
                            Fields.Add(new Field("no_etiquette", Etiquette_Value));
                        if (GrilleTaille)
                            Fields.Add(new Field("no_grille_taille", GrilleTaille_Value));
                        if (Marque)
                            Fields.Add(new Field("no_marque", Marque_Value));
                        if (RFS1)
                            Fields.Add(new Field("no_sous_famille", RFS1_Value));
                        if (Taxe)
                            Fields.Add(new Field("no_groupe_taxe", Taxe_Value));

                        // The model number read by the query is used as the key of the UPDATE on
                        // table modele.
                        InstructionUpdate Instruction = new InstructionUpdate("modele", Fields.ToArray(), Modele);
                        Instruction.Erreur = false;

                        Instructions.Add(Instruction);

                        // _MetierModele is only set after a size-grid change was confirmed in
                        // vBChangeGT_Click, and then, with the size-grid box ticked, every listed
                        // model also gets the grid change
                        // instructions. It is reset whenever another filter is chosen, so it
                        // always matches the current filter.
                        if(GrilleTaille && _MetierModele != null)
                            Instructions.Add(_MetierModele.ModificationGrille(ContexteMetier, _MetierModele.GetModeleleNewNo_Grille_Taille().Value, Convert.ToInt64(Modele)));
                    }
                }

                if (Niveau1 || Niveau2 || Niveau3 || Niveau4 ||
                    Collection || Saison)
                {
                    // No DISTINCT here: each row of the join is already one critmod row, so each
                    // matching criterion is updated once.
                    string Requete = string.Format("SELECT c.no_critmod {1} WHERE {0}", Filter, "FROM critmod AS c LEFT JOIN modele AS m ON (m.no_modele = c.no_modele)");

                    SQLDirectReader CritModeleReader = new SQLDirectReader(SGBDM.ListeConnexions, Requete);
                    CritModeleReader.DatasTraitment += readModele_DatasTraitment;
                    CritModeleReader.Execute(Source);
                    List<string> ListeCritModeles = (List<string>)CritModeleReader.ContextReturnData;

                    foreach (string CritModele in ListeCritModeles)
                    {
                        Source.CancelCheck();

                        Fields Fields = new Fields();
                        if (Niveau1)
                            Fields.Add(new Field("no_niveau1", Niveau1_Value));
                        if (Niveau2)
                            Fields.Add(new Field("no_niveau2", Niveau2_Value));
                        if (Niveau3)
                            Fields.Add(new Field("no_niveau3", Niveau3_Value));
                        if (Niveau4)
                            Fields.Add(new Field("no_niveau4", Niveau4_Value));
                        if (Collection)
                            Fields.Add(new Field("no_collection", Collection_Value));
                        if (Saison)
                            Fields.Add(new Field("no_saison", Saison_Value));

                        // Same pattern as the model block, on table critmod with the criterion
                        // number as key.
                        InstructionUpdate Instruction = new InstructionUpdate("critmod", Fields.ToArray(), CritModele);
                        Instruction.Erreur = false;

                        Instructions.Add(Instruction);
                    }
                }

                // The single step now counts instructions: its total is the number built by the
                // two blocks above.
                Source.Stats[0].Description = LoadPack.Translate("Enregistrement dans la base");
                Source.Stats.ChangeToStep(0, Instructions.Count);
                Source.Stats.Invalidate();

			    // Instructions are sent in batches. A batch goes out as soon as it holds more than
			    // 20, so 50 instructions leave as 21, 21 and a final 8.
			    Instructions WithInstructions = new Instructions();
				foreach (Instruction instruction in Instructions)
				{
				    Source.CancelCheck();
                    WithInstructions.Add(instruction);

					if (WithInstructions.Count > 20)
					{
                        // Any answer code other than 250 raises RepException and ends the run.
                        // Batches already sent are not taken back here.
                        RepClient.RepMessage Answer = SGBDM.SendToReplicateur(Source, WithInstructions);
                        if (Answer.AnswerCode != 250)
                            throw new RepException(Answer);

                        WithInstructions.Clear();
					}
				}

				// Sends the remainder that never reached the batch size. With zero instructions
				// nothing is sent at all.
				if (WithInstructions.Count > 0)
				{
                    RepClient.RepMessage Answer = SGBDM.SendToReplicateur(Source, WithInstructions);
                    if (Answer.AnswerCode != 250)
                        throw new RepException(Answer);

					WithInstructions.Clear();
				}
			}
        }

        /// <summary>
        /// Shared by both readers: it collects column 0 of every row as a string and hands the list
        /// back through ContextReturnData. An empty result gives an empty list, so the caller's
        /// loop simply does nothing.
        /// </summary>
        void readModele_DatasTraitment(SQLDirectReader Reader, SQLReaderResult SqlDataResult)
        {
            List<string> Modeles = new List<string>();
            while (SqlDataResult.DataReader.Read())
            {
                Reader.CancelCheck();
                Modeles.Add(SqlDataResult.DataReader.GetString(0));
            }

            Reader.ContextReturnData = Modeles;
        }

        /// <summary>
        /// Closes any validation hint still open so that it does not outlive the form.
        /// </summary>
        private void ModificationMassif_FormClosed(object sender, FormClosedEventArgs e)
        {
            if (_VCtrlHotSpot != null)
                _VCtrlHotSpot.Close();
            _VCtrlHotSpot = null;
        }

        /// <summary>
        /// The hint currently shown by ValideSaisie, kept so that the next validation or the form
        /// closing can close it.
        /// </summary>
        private VCtrlHotSpot _VCtrlHotSpot = null;

        /// <summary>
        /// Model loaded by vBChangeGT_Click and kept once its grid-change dialog reports back;
        /// filtreBouton1_SelectedFilter clears it.
        /// </summary>
        private MetierModele _MetierModele = null;

        /// <summary>
        /// Groups the filtered rows by size grid, keeping the lowest model number of each grid. For
        /// example, models 12 and 40 on grid 3 give {3: 12}, a single grid, so model 12 is loaded.
        /// Grids 3 and 5 give two entries and only a hint is shown.
        /// </summary>
        private void vBChangeGT_Click(object sender, EventArgs e)
        {
            string requete = string.Format("SELECT Min(m.no_modele), m.no_grille_taille {1} WHERE {0} GROUP BY m.no_grille_taille", filtreBouton1.FilterComponent.SQLFilter, "FROM critmod AS c LEFT JOIN modele AS m ON (m.no_modele = c.no_modele)");

            Dictionary<long, long> dic = new Dictionary<long, long>();
            // Clears the previous choice first, so that a cancelled or failed change leaves no old
            // model or grid behind.
            _MetierModele = null;
            MetierModele modele = null;

            avRechGrilleTaille.NextGenChoix = null;

            // The second delegate reads dic and modele, which the first fills through connection
            // c.
            SGBDM.Action(FindForm(),
                c =>
                {
                    c.SQLReader(requete, 
                        data =>
                        {
                            // Keyed by grid number, with the model number as value; the GROUP BY
                            // gives one row per grid.
                            dic.Add(data.DataReader.GetInt64(1), data.DataReader.GetInt64(0));
                        }
                   );

                    if (dic.Count == 1)
                    {
                        foreach (KeyValuePair<long, long> keyValuePair in dic)
                        {
                            modele = MetierModele.LoadFromModele(c, keyValuePair.Value.ToString());
                        }
                    }
                },
                t =>
                {
                    if (dic.Count == 1)
                    {
                        ChangementDeGT masseDeChangement = new ChangementDeGT(modele, true);
                        // The picker value and _MetierModele are only set when the change dialog
                        // hands control back, not when it opens.
                        masseDeChangement.ApresParentReactive +=
                            (s, e1) =>
                            {
                                avRechGrilleTaille.NextGenChoix = modele.GetModeleGrilleTaille();
                                _MetierModele = modele;
                            };

                        masseDeChangement.ShowOwned(FindForm());
                    }
                    else if (dic.Count == 0)
                    {
                        // No row matched the filter, so there is no grid to change.
                        new VCtrlHotSpot(filtreBouton1, 150995091);
                    }
                    else
                    {
                        // The filtered models use more than one grid, so one common change cannot
                        // be set.
                        new VCtrlHotSpot(filtreBouton1, 150995089);
                    }
                });
        }

        /// <summary>
        /// A new filter may cover other models, so both the loaded model and the grid box are
        /// reset.
        /// </summary>
        private void filtreBouton1_SelectedFilter(object sender, EventArgs e)
        {
            _MetierModele = null;
            // Unticking fires CheckedChanged, which re-runs _Check and disables the grid button
            // again.
            vCheckGrilletaille.Checked = false;
        }

        #region Composants

        private IContainer components;
        private AvRechFile avRechCollection;
        private VButtonTemplate vAnnuler;
        private VButtonTemplate vOk;
        private VTabControl vTabControl1;
        private VTabPage vTabPage1;
        private VCheckBox vCheckCollection;
        private VFlowLayoutPanel vFlowLayoutPanel1;
        private VPanelFlow vPanelCollection;
        private VPanelFlow vPanelCat3;
        private VCheckBox vCheckCat3;
        private AvRechFile avRechCat3;
        private VPanelFlow vPanelRFS;
        private VCheckBox vCheckRFS;
        private AvRechFile avRechRFS;
        private VPanelFlow vPanelCat4;
        private VCheckBox vCheckCat4;
        private AvRechFile avRechCat4;
        private VPanelFlow vPanelMarque;
        private VCheckBox vCheckMarques;
        private AvRechFile avRechMarque;
        private VPanelFlow vPanelN1;
        private VCheckBox vCheckN1;
        private AvRechFile avRechN1;
        private VPanelFlow vPanelSaison;
        private VCheckBox vCheckSaison;
        private AvRechFile avRechSaison;
        private VPanelFlow vPanelN2;
        private VCheckBox vCheckN2;
        private AvRechFile avRechN2;
        private VPanelFlow vPanelCat1;
        private VCheckBox vCheckCat1;
        private AvRechFile avRechCat1;
        private VPanelFlow vPanelN3;
        private VCheckBox vCheckN3;
        private AvRechFile avRechN3;
        private VPanelFlow vPanelCat2;
        private VCheckBox vCheckCat2;
        private AvRechFile avRechCat2;
        private VPanelFlow vPanelN4;
        private VCheckBox vCheckN4;
        private AvRechFile avRechN4;
        private VPanelFlow vPanelEtiquette;
        private VCheckBox vCheckEtiquette;
        private AvRechFile avRechEtiquette;
        private VPanelFlow vPanelGrilleTaille;
        private VCheckBox vCheckGrilletaille;
        private AvRechFile avRechGrilleTaille;
        private VLabel vLabel1;
        private VSeparator vSeparator1;
        private VPanelFlow vPanelTaxe;
        private VCheckBox vCheckTaxe;
        private AvRechFile avRechFileTaxe;
        private VLabel vLabel2;
        private FiltreBouton filtreBouton1;
        private FrontEndFilterComponent frontEndFilterComponent1;
        private VCheckBox vCheckRFS2;
        private VCheckBox vCheckCat12;
        private VCheckBox vCheckCat22;
        private VCheckBox vCheckCat32;
        private VCheckBox vCheckCat42;
        private VCheckBox vCheckN12;
        private VCheckBox vCheckN22;
        private VCheckBox vCheckN32;
        private VCheckBox vCheckN42;
        private VButton vBChangeGT;

        /// <summary>
        /// components holds the filter component created with it in InitializeComponent, so
        /// disposing it also releases that component.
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
        /// Every main box's CheckedChanged and every force box's Click are wired to
        /// vCheckCollection_CheckedChanged. Any change to a row therefore re-runs _Check.
        /// </summary>
        private void InitializeComponent()
        {
            components = new Container();
            vOk = new VButtonTemplate();
            vAnnuler = new VButtonTemplate();
            vSeparator1 = new VSeparator();
            vLabel1 = new VLabel();
            vTabControl1 = new VTabControl();
            vTabPage1 = new VTabPage();
            vFlowLayoutPanel1 = new VFlowLayoutPanel();
            vPanelCollection = new VPanelFlow();
            vCheckCollection = new VCheckBox();
            avRechCollection = new AvRechFile();
            vPanelRFS = new VPanelFlow();
            vCheckRFS2 = new VCheckBox();
            vCheckRFS = new VCheckBox();
            avRechRFS = new AvRechFile();
            vPanelMarque = new VPanelFlow();
            vCheckMarques = new VCheckBox();
            avRechMarque = new AvRechFile();
            vPanelSaison = new VPanelFlow();
            vCheckSaison = new VCheckBox();
            avRechSaison = new AvRechFile();
            vPanelEtiquette = new VPanelFlow();
            vCheckEtiquette = new VCheckBox();
            avRechEtiquette = new AvRechFile();
            vPanelGrilleTaille = new VPanelFlow();
            vBChangeGT = new VButton();
            vCheckGrilletaille = new VCheckBox();
            avRechGrilleTaille = new AvRechFile();
            vPanelCat1 = new VPanelFlow();
            vCheckCat12 = new VCheckBox();
            vCheckCat1 = new VCheckBox();
            avRechCat1 = new AvRechFile();
            vPanelCat2 = new VPanelFlow();
            vCheckCat22 = new VCheckBox();
            vCheckCat2 = new VCheckBox();
            avRechCat2 = new AvRechFile();
            vPanelCat3 = new VPanelFlow();
            vCheckCat32 = new VCheckBox();
            vCheckCat3 = new VCheckBox();
            avRechCat3 = new AvRechFile();
            vPanelCat4 = new VPanelFlow();
            vCheckCat42 = new VCheckBox();
            vCheckCat4 = new VCheckBox();
            avRechCat4 = new AvRechFile();
            vPanelN1 = new VPanelFlow();
            vCheckN12 = new VCheckBox();
            vCheckN1 = new VCheckBox();
            avRechN1 = new AvRechFile();
            vPanelN2 = new VPanelFlow();
            vCheckN22 = new VCheckBox();
            vCheckN2 = new VCheckBox();
            avRechN2 = new AvRechFile();
            vPanelN3 = new VPanelFlow();
            vCheckN32 = new VCheckBox();
            vCheckN3 = new VCheckBox();
            avRechN3 = new AvRechFile();
            vPanelN4 = new VPanelFlow();
            vCheckN42 = new VCheckBox();
            vCheckN4 = new VCheckBox();
            avRechN4 = new AvRechFile();
            vPanelTaxe = new VPanelFlow();
            vCheckTaxe = new VCheckBox();
            avRechFileTaxe = new AvRechFile();
            vLabel2 = new VLabel();
            filtreBouton1 = new FiltreBouton();
            frontEndFilterComponent1 = new FrontEndFilterComponent(components);
            vTabControl1.SuspendLayout();
            vTabPage1.SuspendLayout();
            vFlowLayoutPanel1.SuspendLayout();
            vPanelCollection.SuspendLayout();
            vPanelRFS.SuspendLayout();
            vPanelMarque.SuspendLayout();
            vPanelSaison.SuspendLayout();
            vPanelEtiquette.SuspendLayout();
            vPanelGrilleTaille.SuspendLayout();
            vPanelCat1.SuspendLayout();
            vPanelCat2.SuspendLayout();
            vPanelCat3.SuspendLayout();
            vPanelCat4.SuspendLayout();
            vPanelN1.SuspendLayout();
            vPanelN2.SuspendLayout();
            vPanelN3.SuspendLayout();
            vPanelN4.SuspendLayout();
            vPanelTaxe.SuspendLayout();
            SuspendLayout();
            // 
            // vOk
            // 
            vOk.ButtonTemplate = VButtonTemplateType.Ok;
            vOk.Location = new Point(475, 488);
            vOk.Name = "vOk";
            vOk.TabIndex = 2;
            vToolTip.SetToolTip(vOk, "Valide les modifications et ferme la fenêtre");
            vOk.UseVisualStyleBackColor = true;
            vOk.Click += vOk_Click;
            // 
            // vAnnuler
            // 
            vAnnuler.ButtonTemplate = VButtonTemplateType.Cancel;
            vAnnuler.Location = new Point(556, 488);
            vAnnuler.Name = "vAnnuler";
            vAnnuler.TabIndex = 1;
            vToolTip.SetToolTip(vAnnuler, "Annule la modification des données et revient aux valeurs précédentes");
            vAnnuler.UseVisualStyleBackColor = true;
            vAnnuler.Click += vAnnuler_Click;
            // 
            // vSeparator1
            // 
            vSeparator1.Anchor = AnchorStyles.Bottom | AnchorStyles.Left | AnchorStyles.Right;
            vSeparator1.BackColor = SystemColors.Control;
            vSeparator1.ColorEnd = SystemColors.Control;
            vSeparator1.ColorStart = SystemColors.Control;
            vSeparator1.Location = new Point(8, 177);
            vSeparator1.Name = "vSeparator1";
            vSeparator1.Size = new Size(619, 10);
            vSeparator1.TabIndex = 15;
            vSeparator1.TabStop = false;
            // 
            // vLabel1
            // 
            vLabel1.Anchor = AnchorStyles.Top | AnchorStyles.Bottom | AnchorStyles.Left | AnchorStyles.Right;
            vLabel1.BackColor = SystemColors.Control;
            vLabel1.ColorFix = true;
            vLabel1.ForeColor = Color.Red;
            vLabel1.Location = new Point(12, 9);
            vLabel1.Name = "vLabel1";
            vLabel1.Size = new Size(615, 126);
            vLabel1.TabIndex = 5;
            vLabel1.Text = "Attention : ";
            // 
            // vTabControl1
            // 
            vTabControl1.Anchor = AnchorStyles.Bottom | AnchorStyles.Left | AnchorStyles.Right;
            vTabControl1.Controls.Add(vTabPage1);
            vTabControl1.Location = new Point(8, 193);
            vTabControl1.Name = "vTabControl1";
            vTabControl1.SelectedIndex = 0;
            vTabControl1.Size = new Size(619, 289);
            vTabControl1.TabIndex = 4;
            // 
            // vTabPage1
            // 
            vTabPage1.Controls.Add(vFlowLayoutPanel1);
            vTabPage1.Location = new Point(4, 22);
            vTabPage1.Name = "vTabPage1";
            vTabPage1.Size = new Size(611, 263);
            vTabPage1.TabIndex = 0;
            vTabPage1.Text = "Types de modification";
            // 
            // vFlowLayoutPanel1
            // 
            vFlowLayoutPanel1.Controls.Add(vPanelCollection);
            vFlowLayoutPanel1.Controls.Add(vPanelRFS);
            vFlowLayoutPanel1.Controls.Add(vPanelMarque);
            vFlowLayoutPanel1.Controls.Add(vPanelSaison);
            vFlowLayoutPanel1.Controls.Add(vPanelEtiquette);
            vFlowLayoutPanel1.Controls.Add(vPanelGrilleTaille);
            vFlowLayoutPanel1.Controls.Add(vPanelCat1);
            vFlowLayoutPanel1.Controls.Add(vPanelCat2);
            vFlowLayoutPanel1.Controls.Add(vPanelCat3);
            vFlowLayoutPanel1.Controls.Add(vPanelCat4);
            vFlowLayoutPanel1.Controls.Add(vPanelN1);
            vFlowLayoutPanel1.Controls.Add(vPanelN2);
            vFlowLayoutPanel1.Controls.Add(vPanelN3);
            vFlowLayoutPanel1.Controls.Add(vPanelN4);
            vFlowLayoutPanel1.Controls.Add(vPanelTaxe);
            vFlowLayoutPanel1.Dock = DockStyle.Fill;
            vFlowLayoutPanel1.Location = new Point(0, 0);
            vFlowLayoutPanel1.Name = "vFlowLayoutPanel1";
            vFlowLayoutPanel1.Size = new Size(611, 263);
            vFlowLayoutPanel1.TabIndex = 14;
            // 
            // vPanelCollection
            // 
            vPanelCollection.BackColor = SystemColors.Control;
            vPanelCollection.Controls.Add(vCheckCollection);
            vPanelCollection.Controls.Add(avRechCollection);
            vPanelCollection.ListPos = -1;
            vPanelCollection.Location = new Point(3, 3);
            vPanelCollection.MinWidth = 1;
            vPanelCollection.Name = "vPanelCollection";
            vPanelCollection.Size = new Size(298, 27);
            vPanelCollection.TabIndex = 0;
            // 
            // vCheckCollection
            // 
            vCheckCollection.AutoSize = true;
            vCheckCollection.BackColor = SystemColors.Control;
            vCheckCollection.ImageFromIconPack = null;
            vCheckCollection.Location = new Point(3, 3);
            vCheckCollection.Name = "vCheckCollection";
            vCheckCollection.Size = new Size(77, 17);
            vCheckCollection.TabIndex = 1;
            vCheckCollection.Text = "Collections";
            vCheckCollection.UseVisualStyleBackColor = true;
            vCheckCollection.CheckedChanged += vCheckCollection_CheckedChanged;
            // 
            // avRechCollection
            // 
            avRechCollection.BackColor = SystemColors.Control;
            avRechCollection.FormSize = new Size(0, 0);
            avRechCollection.IgnoreRef = "";
            avRechCollection.Location = new Point(146, 0);
            avRechCollection.Name = "avRechCollection";
            avRechCollection.Size = new Size(152, 21);
            avRechCollection.TabIndex = 0;
            avRechCollection.TableToUse = AvRechFile.table.collection;
            // 
            // vPanelRFS
            // 
            vPanelRFS.BackColor = SystemColors.Control;
            vPanelRFS.Controls.Add(vCheckRFS2);
            vPanelRFS.Controls.Add(vCheckRFS);
            vPanelRFS.Controls.Add(avRechRFS);
            vPanelRFS.ListPos = -1;
            vPanelRFS.Location = new Point(307, 3);
            vPanelRFS.MinWidth = 1;
            vPanelRFS.Name = "vPanelRFS";
            vPanelRFS.Size = new Size(298, 27);
            vPanelRFS.TabIndex = 3;
            // 
            // vCheckRFS2
            // 
            vCheckRFS2.AutoSize = true;
            vCheckRFS2.BackColor = SystemColors.Control;
            vCheckRFS2.ImageFromIconPack = null;
            vCheckRFS2.Location = new Point(125, 4);
            vCheckRFS2.Name = "vCheckRFS2";
            vCheckRFS2.Size = new Size(15, 14);
            vCheckRFS2.TabIndex = 2;
            vToolTip.SetToolTip(vCheckRFS2, "Forcer la valeur par défaut");
            vCheckRFS2.UseVisualStyleBackColor = true;
            vCheckRFS2.Click += vCheckCollection_CheckedChanged;
            // 
            // vCheckRFS
            // 
            vCheckRFS.AutoSize = true;
            vCheckRFS.BackColor = SystemColors.Control;
            vCheckRFS.ImageFromIconPack = null;
            vCheckRFS.Location = new Point(3, 3);
            vCheckRFS.Name = "vCheckRFS";
            vCheckRFS.Size = new Size(87, 17);
            vCheckRFS.TabIndex = 1;
            vCheckRFS.Text = "Sous-familles";
            vCheckRFS.UseVisualStyleBackColor = true;
            vCheckRFS.CheckedChanged += vCheckCollection_CheckedChanged;
            // 
            // avRechRFS
            // 
            avRechRFS.BackColor = SystemColors.Control;
            avRechRFS.FormSize = new Size(0, 0);
            avRechRFS.IgnoreRef = "";
            avRechRFS.Location = new Point(146, 0);
            avRechRFS.Name = "avRechRFS";
            avRechRFS.Size = new Size(152, 21);
            avRechRFS.TabIndex = 0;
            avRechRFS.TableToUse = AvRechFile.table.sous_famille;
            // 
            // vPanelMarque
            // 
            vPanelMarque.BackColor = SystemColors.Control;
            vPanelMarque.Controls.Add(vCheckMarques);
            vPanelMarque.Controls.Add(avRechMarque);
            vPanelMarque.ListPos = -1;
            vPanelMarque.Location = new Point(3, 36);
            vPanelMarque.MinWidth = 1;
            vPanelMarque.Name = "vPanelMarque";
            vPanelMarque.Size = new Size(298, 27);
            vPanelMarque.TabIndex = 5;
            // 
            // vCheckMarques
            // 
            vCheckMarques.AutoSize = true;
            vCheckMarques.BackColor = SystemColors.Control;
            vCheckMarques.ImageFromIconPack = null;
            vCheckMarques.Location = new Point(3, 3);
            vCheckMarques.Name = "vCheckMarques";
            vCheckMarques.Size = new Size(67, 17);
            vCheckMarques.TabIndex = 1;
            vCheckMarques.Text = "Marques";
            vCheckMarques.UseVisualStyleBackColor = true;
            vCheckMarques.CheckedChanged += vCheckCollection_CheckedChanged;
            // 
            // avRechMarque
            // 
            avRechMarque.BackColor = SystemColors.Control;
            avRechMarque.FormSize = new Size(0, 0);
            avRechMarque.IgnoreRef = "";
            avRechMarque.Location = new Point(146, 0);
            avRechMarque.Name = "avRechMarque";
            avRechMarque.Size = new Size(152, 21);
            avRechMarque.TabIndex = 0;
            avRechMarque.TableToUse = AvRechFile.table.marque;
            // 
            // vPanelSaison
            // 
            vPanelSaison.BackColor = SystemColors.Control;
            vPanelSaison.Controls.Add(vCheckSaison);
            vPanelSaison.Controls.Add(avRechSaison);
            vPanelSaison.ListPos = -1;
            vPanelSaison.Location = new Point(307, 36);
            vPanelSaison.MinWidth = 1;
            vPanelSaison.Name = "vPanelSaison";
            vPanelSaison.Size = new Size(298, 27);
            vPanelSaison.TabIndex = 7;
            // 
            // vCheckSaison
            // 
            vCheckSaison.AutoSize = true;
            vCheckSaison.BackColor = SystemColors.Control;
            vCheckSaison.ImageFromIconPack = null;
            vCheckSaison.Location = new Point(3, 3);
            vCheckSaison.Name = "vCheckSaison";
            vCheckSaison.Size = new Size(63, 17);
            vCheckSaison.TabIndex = 1;
            vCheckSaison.Text = "Saisons";
            vCheckSaison.UseVisualStyleBackColor = true;
            vCheckSaison.CheckedChanged += vCheckCollection_CheckedChanged;
            // 
            // avRechSaison
            // 
            avRechSaison.BackColor = SystemColors.Control;
            avRechSaison.FormSize = new Size(0, 0);
            avRechSaison.IgnoreRef = "";
            avRechSaison.Location = new Point(146, 0);
            avRechSaison.Name = "avRechSaison";
            avRechSaison.Size = new Size(152, 21);
            avRechSaison.TabIndex = 0;
            avRechSaison.TableToUse = AvRechFile.table.saison;
            // 
            // vPanelEtiquette
            // 
            vPanelEtiquette.BackColor = SystemColors.Control;
            vPanelEtiquette.Controls.Add(vCheckEtiquette);
            vPanelEtiquette.Controls.Add(avRechEtiquette);
            vPanelEtiquette.ListPos = -1;
            vPanelEtiquette.Location = new Point(3, 69);
            vPanelEtiquette.MinWidth = 1;
            vPanelEtiquette.Name = "vPanelEtiquette";
            vPanelEtiquette.Size = new Size(298, 27);
            vPanelEtiquette.TabIndex = 13;
            // 
            // vCheckEtiquette
            // 
            vCheckEtiquette.AutoSize = true;
            vCheckEtiquette.BackColor = SystemColors.Control;
            vCheckEtiquette.ImageFromIconPack = null;
            vCheckEtiquette.Location = new Point(3, 3);
            vCheckEtiquette.Name = "vCheckEtiquette";
            vCheckEtiquette.Size = new Size(73, 17);
            vCheckEtiquette.TabIndex = 1;
            vCheckEtiquette.Text = "Etiquettes";
            vCheckEtiquette.UseVisualStyleBackColor = true;
            vCheckEtiquette.CheckedChanged += vCheckCollection_CheckedChanged;
            // 
            // avRechEtiquette
            // 
            avRechEtiquette.BackColor = SystemColors.Control;
            avRechEtiquette.FormSize = new Size(0, 0);
            avRechEtiquette.IgnoreRef = "";
            avRechEtiquette.Location = new Point(146, 0);
            avRechEtiquette.Name = "avRechEtiquette";
            avRechEtiquette.Size = new Size(152, 21);
            avRechEtiquette.TabIndex = 0;
            avRechEtiquette.TableToUse = AvRechFile.table.etiquette;
            // 
            // vPanelGrilleTaille
            // 
            vPanelGrilleTaille.BackColor = SystemColors.Control;
            vPanelGrilleTaille.Controls.Add(vBChangeGT);
            vPanelGrilleTaille.Controls.Add(vCheckGrilletaille);
            vPanelGrilleTaille.Controls.Add(avRechGrilleTaille);
            vPanelGrilleTaille.ListPos = -1;
            vPanelGrilleTaille.Location = new Point(307, 69);
            vPanelGrilleTaille.MinWidth = 1;
            vPanelGrilleTaille.Name = "vPanelGrilleTaille";
            vPanelGrilleTaille.Size = new Size(298, 27);
            vPanelGrilleTaille.TabIndex = 14;
            // 
            // vBChangeGT
            // 
            vBChangeGT.Anchor = AnchorStyles.Top | AnchorStyles.Right;
            vBChangeGT.Enabled = false;
            vBChangeGT.IconSize = 32;
            vBChangeGT.ImageFromIconPack = "Reload";
            vBChangeGT.Location = new Point(276, 0);
            vBChangeGT.MultiLineLabel = true;
            vBChangeGT.Name = "vBChangeGT";
            vBChangeGT.Size = new Size(22, 22);
            vBChangeGT.TabIndex = 3;
            vToolTip.SetToolTip(vBChangeGT, "Changer de grille de tailles");
            vBChangeGT.UseVisualStyleBackColor = true;
            vBChangeGT.Click += vBChangeGT_Click;
            // 
            // vCheckGrilletaille
            // 
            vCheckGrilletaille.AutoSize = true;
            vCheckGrilletaille.BackColor = SystemColors.Control;
            vCheckGrilletaille.ImageFromIconPack = null;
            vCheckGrilletaille.Location = new Point(3, 3);
            vCheckGrilletaille.Name = "vCheckGrilletaille";
            vCheckGrilletaille.Size = new Size(98, 17);
            vCheckGrilletaille.TabIndex = 1;
            vCheckGrilletaille.Text = "Grilles de tailles";
            vCheckGrilletaille.UseVisualStyleBackColor = true;
            vCheckGrilletaille.CheckedChanged += vCheckCollection_CheckedChanged;
            // 
            // avRechGrilleTaille
            // 
            avRechGrilleTaille.BackColor = SystemColors.Control;
            avRechGrilleTaille.Enabled = false;
            avRechGrilleTaille.FormSize = new Size(0, 0);
            avRechGrilleTaille.IgnoreRef = "";
            avRechGrilleTaille.Location = new Point(146, 0);
            avRechGrilleTaille.Name = "avRechGrilleTaille";
            avRechGrilleTaille.Size = new Size(127, 21);
            avRechGrilleTaille.TabIndex = 0;
            avRechGrilleTaille.TableToUse = AvRechFile.table.grille_taille;
            // 
            // vPanelCat1
            // 
            vPanelCat1.BackColor = SystemColors.Control;
            vPanelCat1.Controls.Add(vCheckCat12);
            vPanelCat1.Controls.Add(vCheckCat1);
            vPanelCat1.Controls.Add(avRechCat1);
            vPanelCat1.ListPos = -1;
            vPanelCat1.Location = new Point(3, 102);
            vPanelCat1.MinWidth = 1;
            vPanelCat1.Name = "vPanelCat1";
            vPanelCat1.Size = new Size(298, 27);
            vPanelCat1.TabIndex = 9;
            // 
            // vCheckCat12
            // 
            vCheckCat12.AutoSize = true;
            vCheckCat12.BackColor = SystemColors.Control;
            vCheckCat12.ImageFromIconPack = null;
            vCheckCat12.Location = new Point(125, 4);
            vCheckCat12.Name = "vCheckCat12";
            vCheckCat12.Size = new Size(15, 14);
            vCheckCat12.TabIndex = 3;
            vToolTip.SetToolTip(vCheckCat12, "Forcer la valeur par défaut");
            vCheckCat12.UseVisualStyleBackColor = true;
            vCheckCat12.Click += vCheckCollection_CheckedChanged;
            // 
            // vCheckCat1
            // 
            vCheckCat1.AutoSize = true;
            vCheckCat1.BackColor = SystemColors.Control;
            vCheckCat1.ImageFromIconPack = null;
            vCheckCat1.Location = new Point(3, 3);
            vCheckCat1.Name = "vCheckCat1";
            vCheckCat1.Size = new Size(77, 17);
            vCheckCat1.TabIndex = 1;
            vCheckCat1.Text = "Categorie1";
            vCheckCat1.UseVisualStyleBackColor = true;
            vCheckCat1.CheckedChanged += vCheckCollection_CheckedChanged;
            // 
            // avRechCat1
            // 
            avRechCat1.BackColor = SystemColors.Control;
            avRechCat1.FormSize = new Size(0, 0);
            avRechCat1.IgnoreRef = "";
            avRechCat1.Location = new Point(146, 0);
            avRechCat1.Name = "avRechCat1";
            avRechCat1.Size = new Size(152, 21);
            avRechCat1.TabIndex = 0;
            avRechCat1.TableToUse = AvRechFile.table.categorie1;
            // 
            // vPanelCat2
            // 
            vPanelCat2.BackColor = SystemColors.Control;
            vPanelCat2.Controls.Add(vCheckCat22);
            vPanelCat2.Controls.Add(vCheckCat2);
            vPanelCat2.Controls.Add(avRechCat2);
            vPanelCat2.ListPos = -1;
            vPanelCat2.Location = new Point(307, 102);
            vPanelCat2.MinWidth = 1;
            vPanelCat2.Name = "vPanelCat2";
            vPanelCat2.Size = new Size(298, 27);
            vPanelCat2.TabIndex = 11;
            // 
            // vCheckCat22
            // 
            vCheckCat22.AutoSize = true;
            vCheckCat22.BackColor = SystemColors.Control;
            vCheckCat22.ImageFromIconPack = null;
            vCheckCat22.Location = new Point(125, 4);
            vCheckCat22.Name = "vCheckCat22";
            vCheckCat22.Size = new Size(15, 14);
            vCheckCat22.TabIndex = 5;
            vToolTip.SetToolTip(vCheckCat22, "Forcer la valeur par défaut");
            vCheckCat22.UseVisualStyleBackColor = true;
            vCheckCat22.Click += vCheckCollection_CheckedChanged;
            // 
            // vCheckCat2
            // 
            vCheckCat2.AutoSize = true;
            vCheckCat2.BackColor = SystemColors.Control;
            vCheckCat2.ImageFromIconPack = null;
            vCheckCat2.Location = new Point(3, 3);
            vCheckCat2.Name = "vCheckCat2";
            vCheckCat2.Size = new Size(77, 17);
            vCheckCat2.TabIndex = 1;
            vCheckCat2.Text = "Categorie2";
            vCheckCat2.UseVisualStyleBackColor = true;
            vCheckCat2.CheckedChanged += vCheckCollection_CheckedChanged;
            // 
            // avRechCat2
            // 
            avRechCat2.BackColor = SystemColors.Control;
            avRechCat2.FormSize = new Size(0, 0);
            avRechCat2.IgnoreRef = "";
            avRechCat2.Location = new Point(146, 0);
            avRechCat2.Name = "avRechCat2";
            avRechCat2.Size = new Size(152, 21);
            avRechCat2.TabIndex = 0;
            avRechCat2.TableToUse = AvRechFile.table.categorie2;
            // 
            // vPanelCat3
            // 
            vPanelCat3.BackColor = SystemColors.Control;
            vPanelCat3.Controls.Add(vCheckCat32);
            vPanelCat3.Controls.Add(vCheckCat3);
            vPanelCat3.Controls.Add(avRechCat3);
            vPanelCat3.ListPos = -1;
            vPanelCat3.Location = new Point(3, 135);
            vPanelCat3.MinWidth = 1;
            vPanelCat3.Name = "vPanelCat3";
            vPanelCat3.Size = new Size(298, 27);
            vPanelCat3.TabIndex = 2;
            // 
            // vCheckCat32
            // 
            vCheckCat32.AutoSize = true;
            vCheckCat32.BackColor = SystemColors.Control;
            vCheckCat32.ImageFromIconPack = null;
            vCheckCat32.Location = new Point(125, 4);
            vCheckCat32.Name = "vCheckCat32";
            vCheckCat32.Size = new Size(15, 14);
            vCheckCat32.TabIndex = 4;
            vToolTip.SetToolTip(vCheckCat32, "Forcer la valeur par défaut");
            vCheckCat32.UseVisualStyleBackColor = true;
            vCheckCat32.Click += vCheckCollection_CheckedChanged;
            // 
            // vCheckCat3
            // 
            vCheckCat3.AutoSize = true;
            vCheckCat3.BackColor = SystemColors.Control;
            vCheckCat3.ImageFromIconPack = null;
            vCheckCat3.Location = new Point(3, 3);
            vCheckCat3.Name = "vCheckCat3";
            vCheckCat3.Size = new Size(77, 17);
            vCheckCat3.TabIndex = 1;
            vCheckCat3.Text = "Categorie3";
            vCheckCat3.UseVisualStyleBackColor = true;
            vCheckCat3.CheckedChanged += vCheckCollection_CheckedChanged;
            // 
            // avRechCat3
            // 
            avRechCat3.BackColor = SystemColors.Control;
            avRechCat3.FormSize = new Size(0, 0);
            avRechCat3.IgnoreRef = "";
            avRechCat3.Location = new Point(146, 0);
            avRechCat3.Name = "avRechCat3";
            avRechCat3.Size = new Size(152, 21);
            avRechCat3.TabIndex = 0;
            avRechCat3.TableToUse = AvRechFile.table.categorie3;
            // 
            // vPanelCat4
            // 
            vPanelCat4.BackColor = SystemColors.Control;
            vPanelCat4.Controls.Add(vCheckCat42);
            vPanelCat4.Controls.Add(vCheckCat4);
            vPanelCat4.Controls.Add(avRechCat4);
            vPanelCat4.ListPos = -1;
            vPanelCat4.Location = new Point(307, 135);
            vPanelCat4.MinWidth = 1;
            vPanelCat4.Name = "vPanelCat4";
            vPanelCat4.Size = new Size(298, 27);
            vPanelCat4.TabIndex = 4;
            // 
            // vCheckCat42
            // 
            vCheckCat42.AutoSize = true;
            vCheckCat42.BackColor = SystemColors.Control;
            vCheckCat42.ImageFromIconPack = null;
            vCheckCat42.Location = new Point(125, 4);
            vCheckCat42.Name = "vCheckCat42";
            vCheckCat42.Size = new Size(15, 14);
            vCheckCat42.TabIndex = 6;
            vToolTip.SetToolTip(vCheckCat42, "Forcer la valeur par défaut");
            vCheckCat42.UseVisualStyleBackColor = true;
            vCheckCat42.Click += vCheckCollection_CheckedChanged;
            // 
            // vCheckCat4
            // 
            vCheckCat4.AutoSize = true;
            vCheckCat4.BackColor = SystemColors.Control;
            vCheckCat4.ImageFromIconPack = null;
            vCheckCat4.Location = new Point(3, 3);
            vCheckCat4.Name = "vCheckCat4";
            vCheckCat4.Size = new Size(77, 17);
            vCheckCat4.TabIndex = 1;
            vCheckCat4.Text = "Categorie4";
            vCheckCat4.UseVisualStyleBackColor = true;
            vCheckCat4.CheckedChanged += vCheckCollection_CheckedChanged;
            // 
            // avRechCat4
            // 
            avRechCat4.BackColor = SystemColors.Control;
            avRechCat4.FormSize = new Size(0, 0);
            avRechCat4.IgnoreRef = "";
            avRechCat4.Location = new Point(146, 0);
            avRechCat4.Name = "avRechCat4";
            avRechCat4.Size = new Size(152, 21);
            avRechCat4.TabIndex = 0;
            avRechCat4.TableToUse = AvRechFile.table.categorie4;
            // 
            // vPanelN1
            // 
            vPanelN1.BackColor = SystemColors.Control;
            vPanelN1.Controls.Add(vCheckN12);
            vPanelN1.Controls.Add(vCheckN1);
            vPanelN1.Controls.Add(avRechN1);
            vPanelN1.ListPos = -1;
            vPanelN1.Location = new Point(3, 168);
            vPanelN1.MinWidth = 1;
            vPanelN1.Name = "vPanelN1";
            vPanelN1.Size = new Size(298, 27);
            vPanelN1.TabIndex = 6;
            // 
            // vCheckN12
            // 
            vCheckN12.AutoSize = true;
            vCheckN12.BackColor = SystemColors.Control;
            vCheckN12.ImageFromIconPack = null;
            vCheckN12.Location = new Point(125, 4);
            vCheckN12.Name = "vCheckN12";
            vCheckN12.Size = new Size(15, 14);
            vCheckN12.TabIndex = 7;
            vToolTip.SetToolTip(vCheckN12, "Forcer la valeur par défaut");
            vCheckN12.UseVisualStyleBackColor = true;
            vCheckN12.Click += vCheckCollection_CheckedChanged;
            // 
            // vCheckN1
            // 
            vCheckN1.AutoSize = true;
            vCheckN1.BackColor = SystemColors.Control;
            vCheckN1.ImageFromIconPack = null;
            vCheckN1.Location = new Point(3, 3);
            vCheckN1.Name = "vCheckN1";
            vCheckN1.Size = new Size(66, 17);
            vCheckN1.TabIndex = 1;
            vCheckN1.Text = "Niveau1";
            vCheckN1.UseVisualStyleBackColor = true;
            vCheckN1.CheckedChanged += vCheckCollection_CheckedChanged;
            // 
            // avRechN1
            // 
            avRechN1.BackColor = SystemColors.Control;
            avRechN1.FormSize = new Size(0, 0);
            avRechN1.IgnoreRef = "";
            avRechN1.Location = new Point(146, 0);
            avRechN1.Name = "avRechN1";
            avRechN1.Size = new Size(152, 21);
            avRechN1.TabIndex = 0;
            avRechN1.TableToUse = AvRechFile.table.niveau1;
            // 
            // vPanelN2
            // 
            vPanelN2.BackColor = SystemColors.Control;
            vPanelN2.Controls.Add(vCheckN22);
            vPanelN2.Controls.Add(vCheckN2);
            vPanelN2.Controls.Add(avRechN2);
            vPanelN2.ListPos = -1;
            vPanelN2.Location = new Point(307, 168);
            vPanelN2.MinWidth = 1;
            vPanelN2.Name = "vPanelN2";
            vPanelN2.Size = new Size(298, 27);
            vPanelN2.TabIndex = 8;
            // 
            // vCheckN22
            // 
            vCheckN22.AutoSize = true;
            vCheckN22.BackColor = SystemColors.Control;
            vCheckN22.ImageFromIconPack = null;
            vCheckN22.Location = new Point(125, 4);
            vCheckN22.Name = "vCheckN22";
            vCheckN22.Size = new Size(15, 14);
            vCheckN22.TabIndex = 9;
            vToolTip.SetToolTip(vCheckN22, "Forcer la valeur par défaut");
            vCheckN22.UseVisualStyleBackColor = true;
            vCheckN22.Click += vCheckCollection_CheckedChanged;
            // 
            // vCheckN2
            // 
            vCheckN2.AutoSize = true;
            vCheckN2.BackColor = SystemColors.Control;
            vCheckN2.ImageFromIconPack = null;
            vCheckN2.Location = new Point(3, 3);
            vCheckN2.Name = "vCheckN2";
            vCheckN2.Size = new Size(66, 17);
            vCheckN2.TabIndex = 1;
            vCheckN2.Text = "Niveau2";
            vCheckN2.UseVisualStyleBackColor = true;
            vCheckN2.CheckedChanged += vCheckCollection_CheckedChanged;
            // 
            // avRechN2
            // 
            avRechN2.BackColor = SystemColors.Control;
            avRechN2.FormSize = new Size(0, 0);
            avRechN2.IgnoreRef = "";
            avRechN2.Location = new Point(146, 0);
            avRechN2.Name = "avRechN2";
            avRechN2.Size = new Size(152, 21);
            avRechN2.TabIndex = 0;
            avRechN2.TableToUse = AvRechFile.table.niveau2;
            // 
            // vPanelN3
            // 
            vPanelN3.BackColor = SystemColors.Control;
            vPanelN3.Controls.Add(vCheckN32);
            vPanelN3.Controls.Add(vCheckN3);
            vPanelN3.Controls.Add(avRechN3);
            vPanelN3.ListPos = -1;
            vPanelN3.Location = new Point(3, 201);
            vPanelN3.MinWidth = 1;
            vPanelN3.Name = "vPanelN3";
            vPanelN3.Size = new Size(298, 27);
            vPanelN3.TabIndex = 10;
            // 
            // vCheckN32
            // 
            vCheckN32.AutoSize = true;
            vCheckN32.BackColor = SystemColors.Control;
            vCheckN32.ImageFromIconPack = null;
            vCheckN32.Location = new Point(125, 4);
            vCheckN32.Name = "vCheckN32";
            vCheckN32.Size = new Size(15, 14);
            vCheckN32.TabIndex = 8;
            vToolTip.SetToolTip(vCheckN32, "Forcer la valeur par défaut");
            vCheckN32.UseVisualStyleBackColor = true;
            vCheckN32.Click += vCheckCollection_CheckedChanged;
            // 
            // vCheckN3
            // 
            vCheckN3.AutoSize = true;
            vCheckN3.BackColor = SystemColors.Control;
            vCheckN3.ImageFromIconPack = null;
            vCheckN3.Location = new Point(3, 3);
            vCheckN3.Name = "vCheckN3";
            vCheckN3.Size = new Size(66, 17);
            vCheckN3.TabIndex = 1;
            vCheckN3.Text = "Niveau3";
            vCheckN3.UseVisualStyleBackColor = true;
            vCheckN3.CheckedChanged += vCheckCollection_CheckedChanged;
            // 
            // avRechN3
            // 
            avRechN3.BackColor = SystemColors.Control;
            avRechN3.FormSize = new Size(0, 0);
            avRechN3.IgnoreRef = "";
            avRechN3.Location = new Point(146, 0);
            avRechN3.Name = "avRechN3";
            avRechN3.Size = new Size(152, 21);
            avRechN3.TabIndex = 0;
            avRechN3.TableToUse = AvRechFile.table.niveau3;
            // 
            // vPanelN4
            // 
            vPanelN4.BackColor = SystemColors.Control;
            vPanelN4.Controls.Add(vCheckN42);
            vPanelN4.Controls.Add(vCheckN4);
            vPanelN4.Controls.Add(avRechN4);
            vPanelN4.ListPos = -1;
            vPanelN4.Location = new Point(307, 201);
            vPanelN4.MinWidth = 1;
            vPanelN4.Name = "vPanelN4";
            vPanelN4.Size = new Size(298, 27);
            vPanelN4.TabIndex = 12;
            // 
            // vCheckN42
            // 
            vCheckN42.AutoSize = true;
            vCheckN42.BackColor = SystemColors.Control;
            vCheckN42.ImageFromIconPack = null;
            vCheckN42.Location = new Point(125, 4);
            vCheckN42.Name = "vCheckN42";
            vCheckN42.Size = new Size(15, 14);
            vCheckN42.TabIndex = 10;
            vToolTip.SetToolTip(vCheckN42, "Forcer la valeur par défaut");
            vCheckN42.UseVisualStyleBackColor = true;
            vCheckN42.Click += vCheckCollection_CheckedChanged;
            // 
            // vCheckN4
            // 
            vCheckN4.AutoSize = true;
            vCheckN4.BackColor = SystemColors.Control;
            vCheckN4.ImageFromIconPack = null;
            vCheckN4.Location = new Point(3, 3);
            vCheckN4.Name = "vCheckN4";
            vCheckN4.Size = new Size(66, 17);
            vCheckN4.TabIndex = 1;
            vCheckN4.Text = "Niveau4";
            vCheckN4.UseVisualStyleBackColor = true;
            vCheckN4.CheckedChanged += vCheckCollection_CheckedChanged;
            // 
            // avRechN4
            // 
            avRechN4.BackColor = SystemColors.Control;
            avRechN4.FormSize = new Size(0, 0);
            avRechN4.IgnoreRef = "";
            avRechN4.Location = new Point(146, 0);
            avRechN4.Name = "avRechN4";
            avRechN4.Size = new Size(152, 21);
            avRechN4.TabIndex = 0;
            avRechN4.TableToUse = AvRechFile.table.niveau4;
            // 
            // vPanelTaxe
            // 
            vPanelTaxe.BackColor = SystemColors.Control;
            vPanelTaxe.Controls.Add(vCheckTaxe);
            vPanelTaxe.Controls.Add(avRechFileTaxe);
            vPanelTaxe.ListPos = -1;
            vPanelTaxe.Location = new Point(3, 234);
            vPanelTaxe.MinWidth = 1;
            vPanelTaxe.Name = "vPanelTaxe";
            vPanelTaxe.Size = new Size(298, 27);
            vPanelTaxe.TabIndex = 15;
            // 
            // vCheckTaxe
            // 
            vCheckTaxe.AutoSize = true;
            vCheckTaxe.BackColor = SystemColors.Control;
            vCheckTaxe.ImageFromIconPack = null;
            vCheckTaxe.Location = new Point(3, 3);
            vCheckTaxe.Name = "vCheckTaxe";
            vCheckTaxe.Size = new Size(55, 17);
            vCheckTaxe.TabIndex = 1;
            vCheckTaxe.Text = "Taxes";
            vCheckTaxe.UseVisualStyleBackColor = true;
            vCheckTaxe.CheckedChanged += vCheckCollection_CheckedChanged;
            // 
            // avRechFileTaxe
            // 
            avRechFileTaxe.BackColor = SystemColors.Control;
            avRechFileTaxe.FormSize = new Size(0, 0);
            avRechFileTaxe.IgnoreRef = "";
            avRechFileTaxe.Location = new Point(146, 0);
            avRechFileTaxe.Name = "avRechFileTaxe";
            avRechFileTaxe.Size = new Size(152, 21);
            avRechFileTaxe.TabIndex = 0;
            avRechFileTaxe.TableToUse = AvRechFile.table.groupe_taxe;
            // 
            // vLabel2
            // 
            vLabel2.Anchor = AnchorStyles.Bottom | AnchorStyles.Left;
            vLabel2.AutoSize = true;
            vLabel2.BackColor = SystemColors.Control;
            vLabel2.ForeColor = SystemColors.WindowText;
            vLabel2.Location = new Point(9, 147);
            vLabel2.Name = "vLabel2";
            vLabel2.Size = new Size(174, 13);
            vLabel2.TabIndex = 16;
            vLabel2.Text = "Sélectionner votre filtre de données";
            // 
            // filtreBouton1
            // 
            filtreBouton1.Anchor = AnchorStyles.Bottom | AnchorStyles.Right;
            filtreBouton1.BackColor = SystemColors.Control;
            filtreBouton1.ButtonType = FiltreBouton.FilterButtonType.Normal;
            filtreBouton1.FilterComponent = frontEndFilterComponent1;
            filtreBouton1.Location = new Point(530, 138);
            filtreBouton1.Name = "filtreBouton1";
            filtreBouton1.Size = new Size(97, 33);
            filtreBouton1.TabIndex = 17;
            filtreBouton1.SelectedFilter += filtreBouton1_SelectedFilter;
            // 
            // frontEndFilterComponent1
            // 
            frontEndFilterComponent1.IncludeQuarantineDatas = Filters.Extractor.Filters.QuarantineState.Exclude;
            frontEndFilterComponent1.Name_OwnedFilter = "";
            frontEndFilterComponent1.No_OwnedFilter = "";
            frontEndFilterComponent1.XMLFilter = "";
            // 
            // ModificationMassif
            // 
            AcceptButton = vOk;
            AutoScaleDimensions = new SizeF(6F, 13F);
            AutoScaleMode = AutoScaleMode.Font;
            CancelButton = vAnnuler;
            ClientSize = new Size(643, 523);
            Controls.Add(filtreBouton1);
            Controls.Add(vLabel2);
            Controls.Add(vSeparator1);
            Controls.Add(vLabel1);
            Controls.Add(vTabControl1);
            Controls.Add(vOk);
            Controls.Add(vAnnuler);
            FormBorderStyle = FormBorderStyle.FixedSingle;
            MaximizeBox = false;
            Name = "ModificationMassif";
            Text = "Modification massive des modèles";
            FormClosed += ModificationMassif_FormClosed;
            vTabControl1.ResumeLayout(false);
            vTabPage1.ResumeLayout(false);
            vFlowLayoutPanel1.ResumeLayout(false);
            vPanelCollection.ResumeLayout(false);
            vPanelCollection.PerformLayout();
            vPanelRFS.ResumeLayout(false);
            vPanelRFS.PerformLayout();
            vPanelMarque.ResumeLayout(false);
            vPanelMarque.PerformLayout();
            vPanelSaison.ResumeLayout(false);
            vPanelSaison.PerformLayout();
            vPanelEtiquette.ResumeLayout(false);
            vPanelEtiquette.PerformLayout();
            vPanelGrilleTaille.ResumeLayout(false);
            vPanelGrilleTaille.PerformLayout();
            vPanelCat1.ResumeLayout(false);
            vPanelCat1.PerformLayout();
            vPanelCat2.ResumeLayout(false);
            vPanelCat2.PerformLayout();
            vPanelCat3.ResumeLayout(false);
            vPanelCat3.PerformLayout();
            vPanelCat4.ResumeLayout(false);
            vPanelCat4.PerformLayout();
            vPanelN1.ResumeLayout(false);
            vPanelN1.PerformLayout();
            vPanelN2.ResumeLayout(false);
            vPanelN2.PerformLayout();
            vPanelN3.ResumeLayout(false);
            vPanelN3.PerformLayout();
            vPanelN4.ResumeLayout(false);
            vPanelN4.PerformLayout();
            vPanelTaxe.ResumeLayout(false);
            vPanelTaxe.PerformLayout();
            ResumeLayout(false);
            PerformLayout();
        }

        #endregion
    }
}
