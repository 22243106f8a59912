/*
 * Lets the user pick a sale or promotion plan and one of its markdown periods, then builds and
 * previews label sheets for the plan's priced articles. Choosing a plan, or opening the form with
 * a plan number, runs a query on soldemagasin dates that fills the markdown combo. Clicking OK
 * queries the label formats of the plan's models, limited by the user's filter and optionally by
 * stock. It builds one sheet per label format, then applies offsets, markdown and sort before one
 * preview. The chosen sort is kept in _LastestArgs, which the XML load and save handlers read and
 * write.
 */
using EditionsSpec;
using EditionsSpec.Etiquettes;
using ExtractionWindow;
using LienSGBDM;
using LienSGBDM.Impressions;
using LoadResources;
using RepCommon;
using RepGestionBase;
using RepGestionSQL;
using System;
using System.Collections.Generic;
using System.Windows.Forms;
using TemplateObjet;
using VegaControl.Templates;
using DesignProgress;

namespace GestionVte.Solde
{
    internal sealed partial class EtiquettesSolde : AvForm.VForm
    {
        #region Variables privées

        /// <summary>
        /// No soldeEntete
        /// </summary>
        private string _No_SoldeEntete = "";
        private string _SoldeTitle = "";
        /// <summary>
        /// Saved edit parameters for this form, created by the XML load handler and written back by
        /// the save handler; the OK completion updates its sort.
        /// </summary>
        private ParamsEtiquettesSoldeEdit _LastestArgs;

        #endregion

        #region Constructeurs

        /// <summary>
        /// Constructeur normal
        /// </summary>
        public EtiquettesSolde()
        {
            this.InitializeComponent();
            // Scopes the on-screen filter to these tables, so the XML filter the user builds can
            // be reused later against the label query.
            this.frontEndFilterComponent1.FilterQuery("FROM magasin, article, critmod, modele, soldeprix");
            this.avComboBoxEnumEtiSort.SetDatas(SortEtiquettesAttribute.TriSolde());
            this.avComboBoxEnumEtiSort.ActiveSorting();

            // Hooks the form's XML settings cycle so the sort choice persists between sessions.
            this.AvantSauvegardXml += new EventHandler(EtiquettesSolde_AvantSauvegardXml);
            this.ApresLectureXml += new EventHandler(EtiquettesSolde_ApresLectureXml);
        }

        /// <summary>
        /// Reads the saved parameters under this form's save name, using a fresh object's XML as
        /// the default value. After it runs, _LastestArgs is non-null even if loading throws or
        /// returns null. The sort control is restored only when loading succeeds.
        /// </summary>
        private void EtiquettesSolde_ApresLectureXml(object sender, EventArgs e)
        {
            _LastestArgs = null;
            try
            {
                _LastestArgs = SerializableXml<ParamsEtiquettesSoldeEdit>.LoadFromXML(Parametre.CurrentUser.ConfortParams.GetParam(NomDeSauveGarde, "ParamsEtiquettesSoldeEdit", new ParamsEtiquettesSoldeEdit().ToXml()));
                if (_LastestArgs == null)
                {
                    _LastestArgs = new ParamsEtiquettesSoldeEdit();
                }
                avComboBoxEnumEtiSort.RawValue = _LastestArgs.GetTri();
            }
            catch
            {
                if (_LastestArgs == null)
                {
                    _LastestArgs = new ParamsEtiquettesSoldeEdit();
                }
            }

        }

        private void EtiquettesSolde_AvantSauvegardXml(object sender, EventArgs e)
        {
            // Stores the current parameters, including the last sort applied in the OK completion,
            // under the same key the load handler reads.
            Parametre.CurrentUser.ConfortParams.SetParam(NomDeSauveGarde, "ParamsEtiquettesSoldeEdit", _LastestArgs.ToXml());
        }

        /// <summary>
        /// Constructeur appelé par le plan
        /// </summary>
        /// <param name="no_soldeEntete"></param>
        public EtiquettesSolde(string no_soldeEntete) : this()
        {
            // Kept until the form is shown, where it becomes the plan selection.
            this._No_SoldeEntete = no_soldeEntete;
        }

        #endregion

        #region Private

        private void vButtonTemplateCancel_Click(object sender, EventArgs e)
        {
            this.Close();
        }

        private void EtiquettesSolde_Shown(object sender, EventArgs e)
        {
            // Loads the plan before the user acts, then calls the validation handler directly,
            // because setting Choix here does not go through the DataValidated event wired in the
            // designer. With an empty number the handler only clears the combo and OK stays
            // disabled.
            this.avRechFilePlanSolde.Choix = this._No_SoldeEntete;
            this.avRechFilePlanSolde_AvValidated(sender, e);
        }

        /// <summary>
        /// Met en forme une valeur en littéral SQL
        /// </summary>
        /// <param name="value">valeur à encadrer</param>
        /// <returns></returns>
        private static string SqlLiteral(string value)
        {
            // Doubles embedded quotes and wraps the value, e.g. O'Neil becomes 'O''Neil'; a null
            // value throws on Replace.
            return "'" + value.Replace("'", "''") + "'";
        }

        #region Classe Intridèle
        /// <summary>
        /// Classe pour charger la date de démaquage
        /// </summary>
        private class Demarque
        {
            /// <summary>
            /// No démaquage
            /// </summary>
            public int No;
            /// <summary>
            /// Title démaquage
            /// </summary>
            public string Title;
            /// <summary>
            /// Date démaquage
            /// </summary>
            public DateTime Date;

            /// <summary>
            /// Constructeur
            /// </summary>
            /// <param name="no">no démaquage</param>
            /// <param name="title">title démaquage</param>
            /// <param name="date">date démaquage</param>
            public Demarque(int no, string title, DateTime date)
            {
                No = no;
                Title = title;
                Date = date;
            }

            /// <summary>
            /// Pour avoir l'affichage souhaiter
            /// </summary>
            /// <returns></returns>
            public override string ToString()
            {
                // Text shown in the markdown combo, e.g. No 2 with Title "X" gives "2 -X".
                return this.No + " -" + this.Title;
            }
        }
        #endregion

        #endregion

        #region Protected

        /// <summary>
        /// Each row overwrites ContextReturnData, so the last row's first column is what remains;
        /// CancelCheck lets the user stop between rows.
        /// </summary>
        private void sqlGetTitle_DatasTraitment(SQLDirectReader Reader, SQLReaderResult SqlDataResult)
        {
            while (SqlDataResult.DataReader.Read())
            {
                Reader.CancelCheck();
                Reader.ContextReturnData = SqlDataResult.DataReader.GetString(0);
            }
        }

        private void vRadioButtonQty_CheckedChanged(object sender, EventArgs e)
        {
            // The quantity box is usable only in precise-quantity mode; the stock option leaves it
            // disabled.
            if (vRadioButtonQty.Checked)
            {
                vNumericUpDownQty.Enabled = true;
            }
            else
            {
                vNumericUpDownQty.Enabled = false;
            }
        }

        private void vButtonTemplateOK_Click(object sender, EventArgs e)
        {
            string no_et = avRechFilePlanSolde.Choix;
            // Without a chosen plan nothing is built.
            if (no_et == null || no_et == "")
            {
                return;
            }

            // A null qty means "as many as in stock": it adds the stock > 0 condition below and is
            // passed to the sheet construction as is.
            string qty = null;
            if (vRadioButtonQty.Checked)
            {
                qty = vNumericUpDownQty.ValueInt.ToString();
            }
            bool vitrine = this.vRadiovitrine.Checked;
            List<PlancheEtiquettes> planches = new List<PlancheEtiquettes>();

            // TraitmentProc does the database work and fills planches; TraitmentComplete then
            // reads the form's controls and previews, so it relies on planches being filled first.
            Traitment process = new DesignProgress.Traitment(LoadPack.Translate("Chargement des données du plan"));


            process.Stats.AddStep(new ProgressStep(LoadPack.Translate("Interrogation serveur"), LoadPack.Translate("Chargement des données du plan, des étiquettes, et préparation du design des étiquettes"), true));
            process.TraitmentProc += delegate (Traitment Source, ProgressStats Stats)
            {
                ContexteFrontEnd contexte = new ContexteFrontEnd(Source);
                bool isPromo = false;
                // Stays false if the plan has no row; if several rows came back, the last one read
                // would win.
                new SQLDirectReader(SGBDM.ListeConnexions, $"SELECT promotion FROM soldeentete WHERE no_soldeentete = {SqlLiteral(no_et)}").OnData((reader, result) =>
                {
                    while (result.DataReader.Read())
                    {
                        isPromo = result.DataReader.GetBoolean(0);
                    }
                }).Execute(Source);



                // Distinct label formats of the models whose articles are priced in this plan's
                // shops.
                string sql = $"SELECT DISTINCT m.No_Etiquette FROM soldeprix AS ps " +
                    $"LEFT JOIN article AS a ON (a.no_article = ps.no_article) " +
                    $" LEFT JOIN critmod AS c ON (c.no_critmod = a.no_critmod) " +
                    $" LEFT JOIN modele AS m ON (m.no_modele = c.no_modele) " +
                    $" LEFT JOIN soldemagasin AS sm ON(sm.no_soldemagasin = ps.no_soldemagasin) " +
                    $" WHERE sm.no_soldeentete = {SqlLiteral(no_et)}";

                // A fresh filter component bound to this query receives the user's filter XML, so
                // its SQLFilter can be appended as an extra AND condition when not empty.
                FrontEndFilterComponent frontEnd = new FrontEndFilterComponent();
                frontEnd.FilterQuery(sql);
                frontEnd.XMLFilter = this.frontEndFilterComponent1.XMLFilter;

                if (frontEnd.SQLFilter != "")
                {
                    sql = sql + " AND (" + frontEnd.SQLFilter + ")";
                }

                if (qty == null)
                {
                    // Only in stock mode are out-of-stock articles excluded.
                    sql += " AND (a.stock > 0)";
                }


                List<string> etq = new List<string>();
                new SQLDirectReader(SGBDM.ListeConnexions, sql).OnData((Reader, SqlDataResult) =>
                {
                    while (SqlDataResult.DataReader.Read())
                    {
                        Reader.CancelCheck();
                        etq.Add(SqlDataResult.DataReader.GetString(0));
                    }
                }).Execute(Source);


                // Cache of label formats keyed by label number, so each format is loaded once.
                Dictionary<string, VReport.Etiquette.Etiquettes> etiquettes = new Dictionary<string, VReport.Etiquette.Etiquettes>();
                foreach (string element in etq)
                {
                    EditionsSpec.Etiquettes.ConfigurationPlanche configDesign = new EditionsSpec.Etiquettes.ConfigurationPlanche();

                    if (!etiquettes.ContainsKey(element))
                    {
                        etiquettes.Add(element, PlancheEtiquettes.LoadEtiquetteFormat(Source, SGBDM.ListeConnexions, element, false));
                    }

                    // Promotion plans use the Solde2 layout, others the Solde layout; the plan
                    // number, user filter, quantity, label number and window-label flag drive
                    // which labels go on the sheet.
                    configDesign.ConstructPlancheSoldes(Source, Parametre.CurrentUser.Params, SGBDM.ListeConnexions, isPromo ? etiquettes[element].Solde2 : etiquettes[element].Solde, no_et, 1, null, this.frontEndFilterComponent1.XMLFilter, qty, element, vitrine);
                    PlancheEtiquettes newPlanche = new EditionsSpec.Etiquettes.PlancheEtiquettes(contexte, configDesign);
                    newPlanche.SetName(LoadPack.StringFormat("Planche d'étiquettes {1} de solde «{0}»", _SoldeTitle, etiquettes[element].Libelle));

                    planches.Add(newPlanche);
                }
            };

            // Runs only when the processing ended without error. It applies the on-screen options
            // to every sheet and previews all of them together.
            process.TraitmentComplete += delegate (Traitment Source, Exception Error, ref bool ExceptionHandled)
            {
                if (Error == null)
                {
                    List<VReport.VReport> reports = new List<VReport.VReport>();
                    foreach (PlancheEtiquettes planche in planches)
                    {
                        // SelectedIndex is -1 when nothing is selected; in that case NoDemarque
                        // keeps the value set when the sheet was built.
                        if (this.vComboBoxDemarque.SelectedIndex >= 0 && this.vComboBoxDemarque.SelectedIndex < this.vComboBoxDemarque.Items.Count)
                        {
                            planche.ConfigurationTravail.NoDemarque = (this.vComboBoxDemarque.Items[this.vComboBoxDemarque.SelectedIndex] as Demarque).No;
                        }

                        planche.ConfigurationTravail.DecalageLine = this.vNumericUpDownLig.ValueInt;
                        planche.ConfigurationTravail.DecalageColumn = this.vNumericUpDownCol.ValueInt;
                        List<SortEtiquettesStock> tri = new List<SortEtiquettesStock>();
                        // The sort control returns its chosen criteria in order; each is cast to
                        // the enum the sheet expects.
                        foreach (object element in avComboBoxEnumEtiSort.RawValue)
                        {
                            tri.Add((SortEtiquettesStock)element);
                        }
                        planche.ConfigurationTravail.SortingStock = tri.ToArray();
                        // Every sheet gets the same array, so the value stored for saving is the
                        // same whichever sheet sets it last.
                        _LastestArgs.SetTri(planche.ConfigurationTravail.SortingStock);

                        reports.Add(planche);
                    }
                    VReporter.BuildAndPreview(this, reports, LoadPack.CurrentCulture);
                }
            };
            process.BeginExecute(this);
        }

        private void avRechFilePlanSolde_AvValidated(object sender, EventArgs e)
        {
            // Cleared up front so a stale period list never stays next to a new plan.
            this.vComboBoxDemarque.Items.Clear();
            string no_entete = this.avRechFilePlanSolde.Choix;
            if (no_entete != null && no_entete != "")
            {
                // OK becomes usable once a plan number is present.
                this.vButtonTemplateOK.Enabled = true;
                List<Demarque> demarques = new List<Demarque>();

                Traitment traitment = new DesignProgress.Traitment();
                traitment.TraitmentProc += delegate (Traitment Source, ProgressStats Stats)
                {
                    // date2 to date6 are read as text so the loop can check them for null; only
                    // the first row returned is used, since both branches return after it.
                    new SQLDirectReader(SGBDM.ListeConnexions, "SELECT DISTINCT date1, date2::varchar, date3::varchar, date4::varchar, date5::varchar, date6::varchar, date_fin FROM soldemagasin WHERE no_soldeentete = " + SqlLiteral(no_entete)).OnData((reader, results) =>
                    {
                        while (results.DataReader.Read())
                        {
                            DateTime date1 = results.DataReader.GetDateTime(0);
                            DateTime dateEnd = results.DataReader.GetDateTime(6);

                            // A plan whose start equals its end gives a single one-day period
                            // numbered 1.
                            if (date1 == dateEnd)
                            {
                                demarques.Add(new Demarque(1, LoadPack.StringFormat("Le {0}", date1.ToShortDateString()), date1));
                                return;
                            }

                            // Each non-null later date closes the period that started at date1. It
                            // ends the day before that date, or on the date itself when it is the
                            // end date. Example: date1 = D, date2 = D+7, date3 = date_fin = D+14
                            // gives period 1 from D to D+6 and period 2 from D+7 to D+14. Once
                            // date1 reaches the end date, later dates add no period.
                            int no = 1;
                            for (int i = 1; i < 7; i++)
                            {
                                string date = results.DataReader.GetString(i);
                                if (date != null)
                                {
                                    DateTime newDate = StringSQL.FromSQLDateTime(date);
                                    if (date1 != dateEnd)
                                    {
                                        if (newDate == dateEnd)
                                        {
                                            demarques.Add(new Demarque(no, LoadPack.StringFormat("Du {0} au {1}", date1.ToShortDateString(), newDate.ToShortDateString()), date1));
                                        }
                                        else
                                        {
                                            demarques.Add(new Demarque(no, LoadPack.StringFormat("Du {0} au {1}", date1.ToShortDateString(), newDate.AddDays(-1).ToShortDateString()), date1));
                                        }
                                        no++;
                                    }
                                    date1 = newDate;
                                }
                            }
                            return;
                        }
                    }).Execute(Source);
                };
                // The combo is refilled only on success, and the first period is selected so OK
                // has a markdown by default.
                traitment.TraitmentComplete += delegate (Traitment Source, Exception Error, ref bool ExceptionHandled)
                {
                    if (Error == null)
                    {
                        this.vComboBoxDemarque.Items.Clear();
                        foreach (Demarque demarque in demarques)
                        {
                            this.vComboBoxDemarque.Items.Add(demarque);
                        }
                        if (this.vComboBoxDemarque.Items.Count > 0)
                        {
                            this.vComboBoxDemarque.SelectedIndex = 0;
                        }
                    }
                };
                traitment.BeginExecute(this);
            }
        }
        #endregion
    }
}
