// Additions for 012 to the replacement of the product's LienSGBDM library (not in this repository): fields bound to a column of a FileSchema table.
using System.Windows.Forms;

namespace LienSGBDM.UIs
{
    /// <summary>Nombre saisi pour la colonne Champs de la table de FileSchema.</summary>
    public partial class SchemaNumericUpDown : NumericUpDown
    {
        public string Champs { get; set; } = "";
        public FileSchema FileSchema { get; set; }
    }

    /// <summary>Texte saisi pour la colonne Champs de la table de FileSchema ; TextInterieur s'affiche quand il est vide.</summary>
    public partial class SchemaTextBox : TextBox
    {
        public string Champs { get; set; } = "";
        public FileSchema FileSchema { get; set; }
        public bool ForceColor { get; set; }
        public bool SupportTransparency { get; set; }
        public string TextInterieur { get; set; } = "";
    }
}
