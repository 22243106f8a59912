/*
 * Lists catalogue models for one chosen website, lets the user tick which are published and edit
 * each "new until" date, then sends only the changed rows to the replicator. The list stays empty
 * until a site is picked; picking one rebuilds the query so each row carries the stored published
 * flag, photo sequence and new-until date as custom data 0, 1 and 2. Checkbox changes and date
 * edits are compared with those stored values to drive `_modified`, which locks the site picker
 * and enables Apply. Apply and Ok run a background `Traitment` whose worker builds and sends the
 * instructions and whose completion handler resets the state and either closes or reloads.
 */
using System;
using System.Collections.ObjectModel;
using System.Windows.Forms;

using VegaControl;
using VegaControl.Templates;

using TemplateObjet;

using LoadResources;

using AvForm;
using AvTextBox;
using AvForm.FormFlottante;

using Listes;

using Filters;

using Browse;

using RepGestionBase;
using Replication = RepGestionBase.Replication;

using RepCommon;

using RepClient;

using LienSGBDM;

using DesignProgress;

using SqlPhotosCollection;
using SqlPhotosCollection.MiniPhoto;

using Parametre;

namespace iCatalog.ManageWebsites
{
    public partial class PublishCritmod : VForm
    {
        /// <summary>
        /// True while at least one row differs from the values loaded from the database; it is
        /// always recomputed from the rows rather than toggled.
        /// </summary>
        private bool _modified = false;

        private DiaporamaModele diaporamaModele1;
        private VExplainations vExplainations1;
        private VSeparator vSeparator1;
        private VSeparator vSeparator2;
        private VSplitContainer vSplitContainer1;
        private VButtonTemplate vButtonTemplateCancel;
        private VButtonTemplate vButtonTemplateOk;
        private VButtonTemplate vButtonTemplateApply;
        private Browse.Browse browse1;
        private BrowseColumnHeader browseColumnHeader1;
        private BrowseColumnHeader browseColumnHeader2;
        private BrowseColumnHeader browseColumnHeader3;
        private BrowseColumnHeader browseColumnHeader4;
        private BrowseColumnHeader browseColumnHeader5;
        private AvRechFile avRechFileSite;
        private VLabel vLabel1;
        private BrowseColumnHeader browseColumnHeader6;
        private VButton vButtonModifNewUntil;
        /// <summary>
        /// Entry editor for the editable new-until column; the constructor makes it the list's only
        /// entry control.
        /// </summary>
        private AvRControlDate _NewUntilControl = new AvRControlDate();

        public PublishCritmod()
        {
            InitializeComponent();

            // pour le choix par défaut du site 
            avRechFileSite.Choix = Parametre.CurrentUser.Params.Comportement.NoWebsiteDefaut;

            // Columns 2 to 5 show the four category levels, so each gets the matching picklist
            // format.
            AutoFormat.ForceFormat(browseColumnHeader2, FormatHeaderType.PicklistCategory, "");
            AutoFormat.ForceFormat(browseColumnHeader3, FormatHeaderType.PicklistSubCategory, "");
            AutoFormat.ForceFormat(browseColumnHeader4, FormatHeaderType.PicklistSubSubCategory, "");
            AutoFormat.ForceFormat(browseColumnHeader5, FormatHeaderType.PicklistSubSubSubCategory, "");

            // Clearing before adding leaves the date control as the sole editor.
            browse1.ControlSaisies.Clear();
            browse1.ControlSaisies.Add(_NewUntilControl);
        }

        private void vButtonTemplateCancel_Click(object sender, EventArgs e)
        {
            Close();
        }

        private void vButtonTemplateOk_Click(object sender, EventArgs e)
        {
            Apply(true);
        }

        private void vButtonTemplateApply_Click(object sender, EventArgs e)
        {
            Apply(false);
        }

        /// <summary>
        /// Locking the site picker while edits are pending stops a site change from rebuilding the
        /// list and discarding unsaved rows.
        /// </summary>
        private void UpdateUI()
        {
            if (_modified)
            {
                avRechFileSite.Enabled = false;
                vButtonTemplateApply.Enabled = true;

            }
            else
            {
                avRechFileSite.Enabled = true;
                vButtonTemplateApply.Enabled = false;
            }
        }

        /// <summary>
        /// `CloseAfterUpdate` is true for Ok and false for Apply.
        /// </summary>
        private void Apply(bool CloseAfterUpdate)
        {
            string NoSite = avRechFileSite.Choix;
            // With no site chosen there is nothing to write, and the call returns without starting
            // any work.
            if (NoSite == "")
                return;

            Traitment applyTraitment = new Traitment();
            applyTraitment.Title = LoadPack.Translate("Mise à jour des données");
            applyTraitment.Stats.AddStep(new ProgressStep(LoadPack.Translate("Enregistrement des données"),
                LoadPack.Translate("Le programme enregistre vos modifications et poste les changements sur le site Internet..."), false));
            applyTraitment.ContextData = CloseAfterUpdate;

            applyTraitment.TraitmentComplete += new Traitment.TraitmentCompleteEventHandler(applyTraitment_TraitmentComplete);
            applyTraitment.TraitmentProc += new Traitment.TraitmentEventHandler(applyTraitment_TraitmentProc);
            // The two trailing arguments become `ContextDatas`: index 0 is the close flag read on
            // completion, index 1 is the site number read by the worker.
            applyTraitment.BeginExecute(this, CloseAfterUpdate, NoSite);
        }

        /// <summary>
        /// Runs as the worker of the `Traitment`, turning each changed row into one `si_critmod`
        /// instruction for the chosen site.
        /// </summary>
        private void applyTraitment_TraitmentProc(Traitment Source, ProgressStats Stats)
        {
            string NoSite = (string)((object[])Source.ContextDatas)[1];

            Replication.Instructions inst = new Replication.Instructions();

            foreach (BListViewItem item in browse1.Items)
            {
                Replication.Fields fields = new Replication.Fields();

                // Custom data 0 is the published value as loaded, with 0 when the site has no row
                // for this model.
                bool oldpublished = System.Convert.ToBoolean(browse1.GetCustomData(item, 0));
                bool newpublished = (item.data[0].Check == CheckState.Checked);

                if (oldpublished != newpublished)
                {
                    // Publishing stamps `date_first_publish` with the current time; unpublishing
                    // resets it to 1 January 2000.
                    fields.Add(new Replication.Field("published", System.Convert.ToInt32(newpublished)));
                    if (newpublished)
                    {
                        fields.Add(new Replication.Field("date_first_publish", StringSQL.FormatSQLDate(DateTime.Now)));
                    }
                    else
                    {
                        fields.Add(new Replication.Field("date_first_publish", StringSQL.FormatSQLDate(new DateTime(2000, 1, 1))));
                    }
                }

                // Column index 5 is the "Nouveau jusqu'au" column; custom data 2 is its loaded
                // value, 2001-01-01 when no row existed.
                if ((DateTime)browse1.GetCustomData(item, 2) != (DateTime)(item.data[5]).donnee)
                {
                    fields.Add(new Replication.Field("new_until", StringSQL.FormatSQLDate((DateTime)(item.data[5]).donnee)));

                }


                // The site and model keys are added only when something changed, so unchanged rows
                // produce no instruction.
                if (fields.Count > 0)
                {
                    fields.Add(new Replication.Field("no_si_site", NoSite));
                    fields.Add(new Replication.Field("no_critmod", browse1.GetChampDeReference(item).ToString()));

                    inst.Add(new Replication.InstPublishCritmod("si_critmod", fields));
                }

            }

            // Envoi en différé pour éviter les saturations du server par la suite
            if (inst.Count > 0)
            {
                // Instructions are sent in successive groups rather than in one message.
                Replication.Instructions send = new Replication.Instructions();

                foreach (Replication.Instruction ins in inst)
                {
                    send.Add(ins);
                    // The test is strictly greater than 50, so a group is sent once it holds 51
                    // instructions; for example 120 instructions go out as 51, 51 and then 18 in
                    // the final send.
                    if (send.Count > 50)
                    {
                        // on envoi
                        RepMessage answer = SGBDM.SendToReplicateur(Source, send);
                        // Any answer other than `SQLModif` throws, ending the loop; groups already
                        // passed to `SendToReplicateur` are not resent, and the error reaches the
                        // completion handler.
                        if (answer.AnswerCode != RepMessageEnum.SQLModif)
                            throw new RepException(answer);

                        send = new Replication.Instructions();
                    }
                }

                if (send.Count > 0)
                {
                    RepMessage answer = SGBDM.SendToReplicateur(Source, send);
                    if (answer.AnswerCode != RepMessageEnum.SQLModif)
                        throw new RepException(answer);

                    send = new Replication.Instructions();
                }

            }
        }

        /// <summary>
        /// Called when the worker ends; on error nothing is reset here, so `_modified` stays true
        /// and the user can retry.
        /// </summary>
        private void applyTraitment_TraitmentComplete(Traitment Source, Exception Error, ref bool ExceptionHandled)
        {
            if (Error == null)
            {
                _modified = false;
                UpdateUI();

                // Index 0 of `ContextDatas` is the `CloseAfterUpdate` flag passed by `Apply`.
                if ((bool)((object[])Source.ContextDatas)[0]) // CloseAfterUpdate
                {
                    Close();
                }
                else
                {
                    // on refresh! la liste pour bien refresh les données
                    browse1.GeneListe();
                }
            }
        }

        private void avRechFileSite_AvValidated(object sender, EventArgs e)
        {
            changeList();
        }

        /// <summary>
        /// Rebuilds the list for the site currently in `avRechFileSite`.
        /// </summary>
        private void changeList()
        {
            if (avRechFileSite.Choix != "")
            {
                // Backslashes and single quotes are doubled so the site number stays inside the
                // quoted SQL literal built below.
                string noSite = avRechFileSite.Choix.Replace("\\", "\\\\").Replace("'", "''");
                // The site test sits in the join condition, not a WHERE clause, so every model
                // still appears; those without a row for this site get the COALESCE defaults
                // (unpublished, 2001-01-01).
                browse1.SqlAddTable = String.Format("_view_critere AS critmod LEFT JOIN si_critmod AS sicrit ON (sicrit.no_critmod = critmod.no_critmod AND sicrit.no_si_site = '{0}')", noSite);
                browse1.SqlAddWhere = "";
            }
            else
            {
                // The literal condition `false` returns no rows, which is the same empty state the
                // designer starts with.
                browse1.SqlAddWhere = "false";
            }

            browse1.GeneListe();
        }

        /// <summary>
        /// The publish checkbox and the new-until date are compared with their loaded values here.
        /// </summary>
        private bool HaveBeenModified()
        {
            foreach (BListViewItem item in browse1.Items)
            {
                bool oldpublished = System.Convert.ToBoolean(browse1.GetCustomData(item, 0));
                bool newpublished = (item.data[0].Check == CheckState.Checked);

                if (oldpublished != newpublished)
                {
                    return true;
                }

                // Returns at the first differing row, so the cost depends on how early a change
                // appears.
                if ((DateTime)browse1.GetCustomData(item, 2) != (DateTime)(item.data[5]).donnee)
                {
                    return true;
                }
            }
            return false;
        }

        private void browse1_EvCheckBoxChange(object sender, EventArgsCheckBox e)
        {
            bool NewModifiedState = HaveBeenModified();
            if (NewModifiedState != _modified)
            {
                _modified = NewModifiedState;
                UpdateUI();
            }
        }

        /// <summary>
        /// Shows the photos of the selected model, using custom data 1 (photo sequence, 0 when
        /// none) as the slideshow number.
        /// </summary>
        private void browse1_SelectedIndexChanged(object sender, EventArgs e)
        {
            if (browse1.SelectValide())
                diaporamaModele1.NoDiaporama = System.Convert.ToInt64(browse1.GetCustomData(browse1.Selected, 1));
        }

        /// <summary>
        /// Checkboxes are set from the loaded published value after each list build, so a fresh
        /// list starts unmodified.
        /// </summary>
        private void browse1_ApresConstructionListe(object sender, EventBrowseArgs e)
        {
            foreach (BListViewItem item in e.Items)
            {
                if (System.Convert.ToBoolean(browse1.GetCustomData(item, 0)))
                {
                    item.data[0].Check = CheckState.Checked;
                }
                else
                {
                    item.data[0].Check = CheckState.Unchecked;
                }
            }
        }

        /// <summary>
        /// Applies the XML filter of a `FilterComponent` without saving it as the list's stored
        /// filter; any other data is ignored.
        /// </summary>
        public void SetContext(object data)
        {
            if (data != null && data is FilterComponent)
            {
                browse1.SauveFiltre = false;
                browse1.SetFilters(((FilterComponent)data).XMLFilter, "");
            }
        }

        /// <summary>
        /// Fired after a cell edit is validated, which here means the new-until date column.
        /// </summary>
        private void browse1_ValideChampSaisie(object sender, EventArgsEdit e)
        {
            _modified = HaveBeenModified();
            UpdateUI();
        }

        /// <summary>
        /// Lets the user set one new-until date on every selected row at once.
        /// </summary>
        private void vButtonModifNewUntil_Click(object sender, EventArgs e)
        {
            SetDateNewUntil newUntilAsk = new SetDateNewUntil();
            // The choice is read only after the owned dialog returns control to this form, and
            // only when it was confirmed.
            newUntilAsk.ApresParentReactive += (object sl, EventArgs el) =>
            {
                if (newUntilAsk.Ok)
                {
                    DateTime DateChoosen = newUntilAsk.DateChoosen;

                    // on modifie tout ce qui est sélectionné
                    ReadOnlyCollection<BListViewItem> lines = browse1.GetMultiSelect().AsReadOnly();
                    // Only the displayed date is changed; the stored value in custom data 2 stays,
                    // so the comparison still finds the difference.
                    foreach (BListViewItem item in lines)
                    {
                        (item.data[5]).donnee = DateChoosen;
                    }

                    // Recomputed rather than set to true, since the chosen date may equal every
                    // loaded value.
                    _modified = HaveBeenModified();
                    UpdateUI();
                }
            };

            newUntilAsk.ShowOwned(this);

        }

    }
}
