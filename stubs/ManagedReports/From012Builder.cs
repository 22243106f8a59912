// Plain stand-in for the window of the product's report designer (not in this repository) that 012's markdown plan list opens: the edition is read
// from the definitions table and built for the given filter; it is not rendered.
using System;
using System.Windows.Forms;
using ManagedReports;

namespace ManagedReports
{
    public partial class MultiLangText
    {
        /// <summary>Ajoute du texte au texte.</summary>
        public void Append(string Texte) { Text += Texte; }
    }
}

namespace MReportDesigner.UI.Manager
{
    /// <summary>Fenêtre d'une édition : son titre et le filtre de ses données ; AfterFirstReportLoad après son premier chargement.</summary>
    public partial class ReportBuilder : AvForm.VForm
    {
        public partial class AfterFirstReportLoadEventArgs : EventArgs
        {
            public readonly ManagedReport Report;
            public AfterFirstReportLoadEventArgs(ManagedReport Report) { this.Report = Report; }
        }

        public delegate void AfterFirstReportLoadEventHandler(AfterFirstReportLoadEventArgs Args);

        public event AfterFirstReportLoadEventHandler AfterFirstReportLoad;

        public readonly string EditionUID;
        public readonly string XmlFilter;
        public readonly bool Lancer;
        private readonly Label _Titre = new Label { Dock = DockStyle.Fill };

        /// <summary>L'édition EditionUID (definitions.uid) pour le filtre XmlFilter ; Lancer : elle est construite à l'ouverture.</summary>
        public ReportBuilder(string EditionUID, string XmlFilter, bool Lancer)
        {
            this.EditionUID = EditionUID;
            this.XmlFilter = XmlFilter;
            this.Lancer = Lancer;
            Text = LoadResources.LoadPack.Translate("Edition");
            Size = new System.Drawing.Size(500, 300);
            Controls.Add(_Titre);
        }

        /// <summary>L'édition chargée (après l'ouverture).</summary>
        public ManagedReport Report { get; private set; }

        protected override void OnLoad(EventArgs e)
        {
            base.OnLoad(e);
            if (!Lancer) return;
            LienSGBDM.SGBDM.Action(this, delegate (LienSGBDM.ContexteFrontEnd c)
            {
                object def = c.SQLReaderParam("SELECT def FROM definitions WHERE uid = @p0 AND quarantaine = 0", EditionUID);
                ManagedReport r = new ManagedReport(c, ManagedReports.Elements.EMElementLibrary.CreateFromBdd(c));
                r.Parametres = (def as string) == null ? new EMEdition { EditionUID = EditionUID } : TemplateObjet.SerializableXml<EMEdition>.LoadFromXML((string)def) ?? new EMEdition { EditionUID = EditionUID };
                r.LoadReport(c.ProgressTraitment, XmlFilter);
                Report = r;
            }, delegate
            {
                if (Report == null) return;
                AfterFirstReportLoad?.Invoke(new AfterFirstReportLoadEventArgs(Report));
                _Titre.Text = Report.Parametres.Title.Translate();
            });
        }
    }
}
