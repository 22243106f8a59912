/*
 * Lets the user print labels for a single article, either on an Eltron printer or on a label sheet
 * format. Init stores the owning form, which later serves as owner for the background jobs,
 * message boxes and preview, so it is called before the other methods. ChangeToModele records the
 * article and, in a background job, preselects the label format of that article's model. The print
 * button then either sends a job to the configured Eltron port or builds a label sheet for the
 * chosen format and quantity and opens its preview.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Windows.Forms;
using AvTextBox;
using DesignProgress;
using EditionsSpec.Etiquettes;
using ImpressionDirect;
using LienSGBDM;
using LoadResources;
using logger;
using Port;
using RepGestionSQL;
using TemplateObjet;
using VegaControl;
using VegaControl.Templates;
using VReport;

namespace FicheStock.Etiquette
{
	internal class EditEtiquette : VUserControl
	{
		private Form _ParentFrom;

		private string _No_Article = "";

		private IContainer components;

		private VLabel vLabel4;

		private AvRechFile avRechFileEtq;

		private VNumericUpDown vNumericUpDown1;

		private VLabel vLabel1;

		private VButton vButtonPrint;

		public EditEtiquette()
		{
			InitializeComponent();
			// With Eltron printing on, the format picker is disabled because the Eltron branch of
			// the print button never reads it.
			if (ParamIDirect.OptionIDirect.EltronBon)
			{
				avRechFileEtq.Enabled = false;
				vLabel4.Text = LoadPack.Translate("Les étiquettes seront imprimées sur Eltron");
			}
		}

		public void Init(Form Form)
		{
			_ParentFrom = Form;
		}

		public void ChangeToModele(string NoArticle)
		{
			// Kept for the print button, which always prints this one article.
			_No_Article = NoArticle;
			string no_etiquette_default = null;
			new Traitment()
				.OnDo(delegate(Traitment src, TemplateObjet.ProgressStats stats)
				{
					// Joins article to critmod and critmod to modele to reach the model's label
					// format; single quotes are doubled so the article number stays a string
					// literal in the SQL.
					new SQLDirectReader(SGBDM.ListeConnexions, string.Format("SELECT m.no_etiquette FROM article AS a LEFT JOIN critmod AS c ON (c.no_critmod = a.no_critmod) LEFT JOIN modele AS m ON (m.no_modele = c.no_modele) WHERE a.no_article = '{0}'", (_No_Article ?? "").Replace("'", "''"))).OnData(delegate(SQLDirectReader reader, SQLReaderResult result)
					{
						// If several rows come back, the last one read wins.
						while (result.DataReader.Read())
						{
							// Lets a cancel of the progress job stop the read between rows.
							reader.CancelCheck();
							no_etiquette_default = result.DataReader.GetString(0);
						}
					})
						.Execute(src);
				})
				.OnEnd(delegate(Traitment Source, Exception Error, ref bool ExceptionHandled)
				{
					// The picker keeps its current choice when the query failed or returned no
					// row.
					if (Error == null && no_etiquette_default != null)
					{
						avRechFileEtq.Choix = no_etiquette_default;
					}
				})
				.BeginExecute(_ParentFrom);
		}

		private void vButtonPrint_Click(object sender, EventArgs e)
		{
			if (ParamIDirect.OptionIDirect.EltronBon)
			{
				// With no configured port nothing can be sent, so the user is warned and nothing
				// is printed.
				if (ParamIDirect.OptionIDirect.PortEltron.TypeDePort == Port.TypeDePort.Aucun)
				{
					MessageBox.Show(_ParentFrom, LoadPack.Translate("Aucun port d'imprimante Eltron n'a été paramétré"), LoadPack.Translate("Erreur de paramétrage"), MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
				}
				else
				{
					// One article line, printed per combination, in the quantity taken from the
					// spinner (1 to 10000).
					OptionBons option = new OptionBons
					{
						Ligne = new List<string>
						{
							_No_Article
						},
						Mode = OptionBons.Modes.ParCombinaison,
						Qte = vNumericUpDown1.ValueInt
					};
					SGBDM.Action(_ParentFrom, delegate(LienSGBDM.ContexteFrontEnd c)
					{
						ParamIDirect.OptionIDirect.PortEltron.PrintEtiquetteBon(c, option);
					});
				}
			}
			else
			{
				string noEtq = avRechFileEtq.Choix;
				// An empty format choice is logged as an error and nothing is printed.
				if (noEtq == null || noEtq == "")
				{
					ULog.AppLog.Error(new UEG_Exception(33554594));
					return;
				}
				// The sheet builder takes the quantity as text, for example "3".
				string nbEtq = vNumericUpDown1.ValueInt.ToString();
				ConfigurationPlanche cfg = new ConfigurationPlanche();
				PlancheEtiquettes pe = null;
				new Traitment()
					.OnDo(delegate(Traitment src, TemplateObjet.ProgressStats stats)
					{
						// Loads the chosen format and builds the sheet off the UI thread; pe is
						// only read once the job has ended without error.
						VReport.Etiquette.Etiquettes normal = PlancheEtiquettes.LoadEtiquetteFormat(src, SGBDM.ListeConnexions, noEtq);
						cfg.ConstructPlancheArticle(src, Parametre.CurrentUser.Params, SGBDM.ListeConnexions, normal.Normal, new List<string>
						{
							_No_Article
						}, null, nbEtq);
						pe = new PlancheEtiquettes(new LienSGBDM.ContexteFrontEnd(src), cfg);
					})
					.OnEnd(delegate(Traitment Source, Exception Error, ref bool ExceptionHandled)
					{
						if (Error == null)
						{
							((AvForm.VForm)_ParentFrom).CloseIntegratedToolbox();
							// The parent must be a VForm here; its integrated toolbox is closed
							// before the preview opens.
							LienSGBDM.Impressions.VReporter.BuildAndPreview(_ParentFrom as AvForm.VForm, pe);
						}
					})
					.BeginExecute(_ParentFrom);
			}
		}

		protected override void Dispose(bool disposing)
		{
			if (disposing && components != null)
			{
				components.Dispose();
			}
			base.Dispose(disposing);
		}

		private void InitializeComponent()
		{
			this.vLabel4 = new VegaControl.VLabel();
			this.avRechFileEtq = new AvTextBox.AvRechFile();
			this.vNumericUpDown1 = new VegaControl.VNumericUpDown();
			this.vLabel1 = new VegaControl.VLabel();
			this.vButtonPrint = new VegaControl.VButton();
			this.SuspendLayout();
			// 
			// vLabel4
			// 
			this.vLabel4.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) | System.Windows.Forms.AnchorStyles.Right)));
			this.vLabel4.Location = new System.Drawing.Point(7, 9);
			this.vLabel4.Name = "vLabel4";
			this.vLabel4.Size = new System.Drawing.Size(243, 16);
			this.vLabel4.TabIndex = 0;
			this.vLabel4.Text = "Imprimer sur une étiquette au format :";
			// 
			// avRechFileEtq
			// 
			this.avRechFileEtq.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) | System.Windows.Forms.AnchorStyles.Right)));
			this.avRechFileEtq.BackColor = System.Drawing.SystemColors.Control;
			this.avRechFileEtq.FormSize = new System.Drawing.Size(0, 0);
			this.avRechFileEtq.IgnoreRef = "";
			this.avRechFileEtq.Location = new System.Drawing.Point(10, 28);
			this.avRechFileEtq.Name = "avRechFileEtq";
			this.avRechFileEtq.Size = new System.Drawing.Size(240, 21);
			this.avRechFileEtq.TabIndex = 1;
			this.avRechFileEtq.TableToUse = AvTextBox.AvRechFile.table.Etiquette;
			// 
			// vNumericUpDown1
			// 
			this.vNumericUpDown1.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) | System.Windows.Forms.AnchorStyles.Right)));
			this.vNumericUpDown1.BackColor = System.Drawing.SystemColors.Window;
			this.vNumericUpDown1.ForeColor = System.Drawing.SystemColors.WindowText;
			this.vNumericUpDown1.Location = new System.Drawing.Point(117, 56);
			this.vNumericUpDown1.Maximum = new decimal(new int[] {
            10000,
            0,
            0,
            0});
			this.vNumericUpDown1.Minimum = new decimal(new int[] {
            1,
            0,
            0,
            0});
			this.vNumericUpDown1.Name = "vNumericUpDown1";
			this.vNumericUpDown1.Size = new System.Drawing.Size(133, 21);
			this.vNumericUpDown1.TabIndex = 3;
			this.vNumericUpDown1.Value = new decimal(new int[] {
            1,
            0,
            0,
            0});
			// 
			// vLabel1
			// 
			this.vLabel1.ForeColor = System.Drawing.SystemColors.WindowText;
			this.vLabel1.Location = new System.Drawing.Point(7, 60);
			this.vLabel1.Name = "vLabel1";
			this.vLabel1.Size = new System.Drawing.Size(91, 17);
			this.vLabel1.TabIndex = 2;
			this.vLabel1.Text = "Quantité à sortir :";
			// 
			// vButtonPrint
			// 
			this.vButtonPrint.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) | System.Windows.Forms.AnchorStyles.Right)));
			this.vButtonPrint.Font = new System.Drawing.Font("Microsoft Sans Serif", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
			this.vButtonPrint.IconSize = 32;
			this.vButtonPrint.ImageAlign = System.Drawing.ContentAlignment.MiddleLeft;
			this.vButtonPrint.ImageFromIconPack = "imprimer";
			this.vButtonPrint.Location = new System.Drawing.Point(10, 89);
			this.vButtonPrint.MultiLineLabel = true;
			this.vButtonPrint.Name = "vButtonPrint";
			this.vButtonPrint.Size = new System.Drawing.Size(240, 40);
			this.vButtonPrint.TabIndex = 4;
			this.vButtonPrint.Text = "&Editer";
			this.vButtonPrint.UseVisualStyleBackColor = true;
			this.vButtonPrint.Click += new System.EventHandler(this.vButtonPrint_Click);
			// 
			// EditEtiquette
			// 
			this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
			this.Controls.Add(this.vButtonPrint);
			this.Controls.Add(this.vLabel4);
			this.Controls.Add(this.avRechFileEtq);
			this.Controls.Add(this.vNumericUpDown1);
			this.Controls.Add(this.vLabel1);
			this.Name = "EditEtiquette";
			this.Size = new System.Drawing.Size(260, 139);
			this.ResumeLayout(false);

		}
	}
}
