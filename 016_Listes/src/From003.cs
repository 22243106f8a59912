using System.Drawing;

namespace Listes
{
    public partial class BColumnHeader
    {
        /// <summary>The column keeps its colours whatever the row's style.</summary>
        public bool ColorFix
        {
            get { return _ColorFix; }
            set { _ColorFix = value; }
        }

        /// <summary>Alignment of the column's upper title (TitreSuperieur).</summary>
        public ContentAlignment SAlign = ContentAlignment.MiddleLeft;
    }
}
