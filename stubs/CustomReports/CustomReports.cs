// Plain stand-in for the product's report designer CustomReports (not in this repository): chart and report descriptions kept as XML, no rendering.
using ManagedReports;
using TemplateObjet;

namespace CustomReports.Charts
{
    /// <summary>Description d'un graphique.</summary>
    public partial class CustomChartDesc : SerializableXml<CustomChartDesc>, IRemoteFileDesc
    {
        public string Id = "";
        public MultiLangText Title;
        public MultiLangText Path;
    }
}

namespace CustomReports.Description
{
    /// <summary>Description d'un rapport (mise en page d'un document).</summary>
    public partial class CustomReportDesc : SerializableXml<CustomReportDesc>, IRemoteFileDesc
    {
        public string Id = "";
        public MultiLangText Title;
        public MultiLangText Path;
        /// <summary>Sélecteur de données auquel le rapport s'applique.</summary>
        public string SelectorName;
    }
}
