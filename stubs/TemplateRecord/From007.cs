// Additions for 007 to the replacement of the product's TemplateRecord library: the record's window being shown, the culture of the record's texts and the rows its query read.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Windows.Forms;

namespace TemplateRecord
{
    public partial class RecordObjectControl
    {
        /// <summary>Culture des textes de l'enregistrement (celle du poste).</summary>
        public partial class InternationalInformation
        {
            public CultureInfo Culture = CultureInfo.CurrentCulture;
        }

        public readonly InternationalInformation International_Information = new InternationalInformation();

        private EventHandler _ContainerShown;

        /// <summary>La fenêtre qui porte l'enregistrement vient d'être montrée.</summary>
        public event EventHandler ContainerShown
        {
            add { _ContainerShown += value; }
            remove { _ContainerShown -= value; }
        }

        protected override void OnParentChanged(EventArgs e)
        {
            base.OnParentChanged(e);
            Form f = FindForm();
            if (f != null) { f.Shown -= _Montree; f.Shown += _Montree; }
        }

        private void _Montree(object sender, EventArgs e) { if (_ContainerShown != null) _ContainerShown(this, e); }
    }

    public partial class RecordSQLObject
    {
        /// <summary>Lignes lues par la requête de l'enregistrement (colonnes en texte, dans l'ordre de SqlSelect).</summary>
        public partial class RecordRequest
        {
            internal readonly List<string[]> _Lignes = new List<string[]>();
            public int Count { get { return _Lignes.Count; } }
            public string[] GetAt(int Index) { return _Lignes[Index]; }
        }

        public readonly RecordRequest Request = new RecordRequest();
    }
}
