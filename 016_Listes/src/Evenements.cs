using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Windows.Forms;
using AvForm;

namespace Listes
{
    public delegate void EventBrowse(object sender, EventBrowseArgs e);
    public delegate void EventData(object sender, BrowseEventDataArgs e);
    public delegate void PEventArpreConstructeur(object sender, EventRecord e);
    public delegate void PEventAddColonneTaille(object sender, BrowseEventColonnneTaille e);
    public delegate void PEventDataTotal(object sender, EventDataTotalArgs e);

    /// <summary>After a list is built: its rows.</summary>
    public partial class EventBrowseArgs : EventArgs
    {
        public readonly BListViewItemCollection Items;

        public EventBrowseArgs(BListViewItemCollection Items)
        {
            this.Items = Items;
        }
    }

    /// <summary>
    /// Create, modify, delete or select from a list with buttons: the selected row's object
    /// (ChampDeSelection), the selected rows' objects, and what the record window gets as context.
    /// Cancel stops the action.
    /// </summary>
    public partial class BrowseEventDataArgs : CancelEventArgs
    {
        public object ChampDeSelection;
        public object[] ChampsDeSelection;
        public object[] Quarantaines;
        public object BrowseContext;

        public BrowseEventDataArgs()
        {
        }

        public BrowseEventDataArgs(object ChampDeSelection, object[] ChampsDeSelection)
        {
            this.ChampDeSelection = ChampDeSelection;
            this.ChampsDeSelection = ChampsDeSelection;
        }
    }

    /// <summary>A record window just made by a list with buttons, before it loads its record.</summary>
    public partial class EventRecord : EventArgs
    {
        public readonly IBrowseRecordFormTemplate CtrlModif;
        public readonly object Reference;

        public EventRecord(IBrowseRecordFormTemplate CtrlModif, object Reference)
        {
            this.CtrlModif = CtrlModif;
            this.Reference = Reference;
        }
    }

    /// <summary>A size column about to be added: the caller may set its format.</summary>
    public partial class BrowseEventColonnneTaille : EventArgs
    {
        public readonly BColumnHeader ColonneTaille;

        public BrowseEventColonnneTaille(BColumnHeader ColonneTaille)
        {
            this.ColonneTaille = ColonneTaille;
        }
    }

    /// <summary>The total row, filled after the sums so the caller can label it.</summary>
    public partial class EventDataTotalArgs : EventArgs
    {
        public readonly BListViewItem LigneTotal;
        /// <summary>The sums, by column index.</summary>
        public readonly double[] DataTotal;

        public EventDataTotalArgs(BListViewItem LigneTotal, double[] DataTotal)
        {
            this.LigneTotal = LigneTotal;
            this.DataTotal = DataTotal;
        }
    }

    /// <summary>Index of a column's editor in ControlSaisies: 0 is the list's own text box, 1 the first one added.</summary>
    public enum TypeSaisieBox
    {
        TEXTE = 0,
        SAISIE = 1
    }

    /// <summary>The rows whose check box changed.</summary>
    public partial class EventArgsCheckBox : EventArgs
    {
        public readonly List<BListViewItem> Items;
        public readonly BColumnHeader Column;

        public EventArgsCheckBox(List<BListViewItem> Items, BColumnHeader Column)
        {
            this.Items = Items;
            this.Column = Column;
        }
    }

    /// <summary>A cell edit: row index, column index and column, the edit control; Valide accepts or refuses it.</summary>
    public partial class EventArgsEdit : EventArgs
    {
        public readonly int Ligne;
        public readonly int Colonne;
        public readonly BColumnHeader Column;
        public readonly ControlSaisie ControlSaisie;
        public bool Valide = true;

        public EventArgsEdit(int Ligne, int Colonne, BColumnHeader Column, ControlSaisie ControlSaisie)
        {
            this.Ligne = Ligne;
            this.Colonne = Colonne;
            this.Column = Column;
            this.ControlSaisie = ControlSaisie;
        }
    }

    /// <summary>A column moved from one display position to another.</summary>
    public partial class EventArgsColonneChange : EventArgs
    {
        public readonly BColumnHeader Column;
        public readonly int AnciennePosition;
        public readonly int NouvellePosition;

        public EventArgsColonneChange(BColumnHeader Column, int AnciennePosition, int NouvellePosition)
        {
            this.Column = Column;
            this.AnciennePosition = AnciennePosition;
            this.NouvellePosition = NouvellePosition;
        }
    }

    /// <summary>
    /// The control that edits a cell: the list places it over the cell, gives it the cell's value
    /// (Donnee) and reads it back once OnValidating accepts it.
    /// </summary>
    public partial class ControlSaisie : UserControl
    {
        private object _Donnee;

        public virtual object Donnee
        {
            get { return _Donnee; }
            set { _Donnee = value; }
        }

        public virtual bool OnValidating()
        {
            return true;
        }
    }

    /// <summary>The default cell editor: a text box (_Edit) whose text is the value.</summary>
    public partial class EditBoxSaisie : ControlSaisie
    {
        protected readonly TextBox _Edit = new TextBox();

        public EditBoxSaisie()
        {
            _Edit.Dock = DockStyle.Fill;
            _Edit.BorderStyle = BorderStyle.None;
            Controls.Add(_Edit);
        }

        public override string Text
        {
            get { return _Edit.Text; }
            set { _Edit.Text = value; }
        }

        public override object Donnee
        {
            get { return base.Donnee ?? _Edit.Text; }
            set
            {
                base.Donnee = value;
                _Edit.Text = Convert.ToString(value is object[] ? ((object[])value)[0] : value);
            }
        }

        /// <summary>The typed text becomes the value.</summary>
        public override bool OnValidating()
        {
            base.Donnee = _Edit.Text;
            return true;
        }

        protected override void OnGotFocus(EventArgs e)
        {
            base.OnGotFocus(e);
            _Edit.Focus();
            _Edit.SelectAll();
        }
    }

    /// <summary>A record window that a list with buttons opens to create or modify a row.</summary>
    public partial interface IBrowseRecordFormTemplate
    {
        VForm CreateRecordWindow(Form Parent);
        void DeleteRecord(object[] reference, object[] Quarantaine, EventHandler WhenFinishCall);
        object GetActiveReference();
        bool GetIfRecordValidated();
        bool GetIfWantToBeRecalled();
        VForm GetWindow();
        void LoadData(object Reference, bool Clone = false, string NamePluginsAddons = "");
        void SetAgainFlag(bool Value);
        void SetBrowseContext(object Data);
    }

    /// <summary>A window that holds a record window.</summary>
    public partial interface IBrowseRecordFormTemplateContainer
    {
        bool GetCanGetBack();
        IBrowseRecordFormTemplate GetContain();
        void InitGetBack();
        void SetCanGetBack(bool Value);
        void SetTitle(string Title);
    }
}
