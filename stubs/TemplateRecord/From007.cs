// Additions for 007 to the replacement of the product's TemplateRecord library: the table whose columns a record's schema text boxes edit.
namespace TemplateRecord
{
    public partial class RecordObjectControl
    {
        /// <summary>Table des colonnes que les zones de saisie liées (SchemaTextBox) éditent.</summary>
        public LienSGBDM.UIs.FileSchema TableSchema { get; } = new LienSGBDM.UIs.FileSchema(null);
    }
}
