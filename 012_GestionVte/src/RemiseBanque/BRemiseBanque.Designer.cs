using System;
using Browse;
using Listes;
using System.Collections.Generic;

namespace GestionVte.RemiseBanque
{
    partial class BRemiseBanque : BrowseMem<DonneeBanque>
	{
        #region Initialisation.
        System.ComponentModel.IContainer components;
        BColumnHeader bDate;
        BColumnHeader bBanque;
        BColumnHeader bNom;
        BColumnHeader bPrenom;
        BColumnHeader bMontant;
        BColumnHeader bType;
        BColumnHeader bNote;
        BColumnHeader bMagasin;

        bool _Modif = false;
        public bool Modif {
            get { return _Modif; }
            set { _Modif = value; }
        }
        #endregion

        protected override void Dispose(bool disposing)
        {
            if (disposing && components != null)
                components.Dispose();
            base.Dispose(disposing);
        }

        private void InitializeComponent()
        {
            components = new System.ComponentModel.Container();
            bDate = new BColumnHeader();
            bBanque = new BColumnHeader();
            bNom = new BColumnHeader();
            bPrenom = new BColumnHeader();
            bMontant = new BColumnHeader();
            bType = new BColumnHeader();
            bNote = new BColumnHeader();
            bMagasin = new BColumnHeader();
            Columns.AddRange(new BColumnHeader[] {
            bDate,
            bMagasin,
            bType,
            bBanque,
            bNom,
            bPrenom,
            bMontant,
            bNote});
            // 
            // bDate
            // 
            bDate.ColFont = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            bDate.ColForeColor = System.Drawing.Color.Black;
            bDate.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            bDate.ForeColor = System.Drawing.SystemColors.ControlText;
            bDate.FormatChamp = RepCommon.ColumnCasing.Date;
            bDate.IconPackImg = null;
            bDate.InfoToolTip = "Date de ventes";
            bDate.ListView = this;
            bDate.MargeColumn = new System.Drawing.Rectangle(0, 0, 0, 0);
            bDate.SFont = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            bDate.Text = "Dates";
            bDate.Width = 60;
            bDate.ImageIndex = 0;
            bDate.CheckBox = true;
            // 
            // bMagasin
            // 
            bMagasin.ColFont = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            bMagasin.ColForeColor = System.Drawing.Color.Black;
            bMagasin.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            bMagasin.ForeColor = System.Drawing.SystemColors.ControlText;
            bMagasin.IconPackImg = null;
            bMagasin.ListView = this;
            bMagasin.MargeColumn = new System.Drawing.Rectangle(0, 0, 0, 0);
            bMagasin.SFont = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            bMagasin.Text = "Magasins";
            bMagasin.Width = 120;
            bMagasin.ImageIndex = 0;
            // 
            // bBanque
            // 
            bBanque.ColFont = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            bBanque.ColForeColor = System.Drawing.Color.Black;
            bBanque.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            bBanque.ForeColor = System.Drawing.SystemColors.ControlText;
            bBanque.IconPackImg = null;
            bBanque.ListView = this;
            bBanque.MargeColumn = new System.Drawing.Rectangle(0, 0, 0, 0);
            bBanque.SFont = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            bBanque.Text = "Banques";
            bBanque.Width = 120;
            bBanque.ColonneEdit = true;
            bBanque.TypeSaisie = 1;
            bBanque.FormatChamp = RepCommon.ColumnCasing.FirstLetter;
            // 
            // bNom
            // 
            bNom.ColFont = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            bNom.ColForeColor = System.Drawing.Color.Black;
            bNom.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            bNom.ForeColor = System.Drawing.SystemColors.ControlText;
            bNom.FormatChamp = RepCommon.ColumnCasing.Upper;
            bNom.IconPackImg = null;
            bNom.InfoToolTip = "Nom du client";
            bNom.ListView = this;
            bNom.MargeColumn = new System.Drawing.Rectangle(0, 0, 0, 0);
            bNom.SFont = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            bNom.Text = "Nom";
            bNom.Width = 90;
            bNom.ColonneEdit = true;
            bNom.TypeSaisie = 2;
            // 
            // bPrenom
            // 
            bPrenom.ColFont = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            bPrenom.ColForeColor = System.Drawing.Color.Black;
            bPrenom.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            bPrenom.ForeColor = System.Drawing.SystemColors.ControlText;
            bPrenom.FormatChamp = RepCommon.ColumnCasing.Capitalize;
            bPrenom.IconPackImg = null;
            bPrenom.InfoToolTip = "Prénom du client";
            bPrenom.ListView = this;
            bPrenom.MargeColumn = new System.Drawing.Rectangle(0, 0, 0, 0);
            bPrenom.SFont = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            bPrenom.Text = "Prénom";
            bPrenom.Width = 90;
            bPrenom.ColonneEdit = true;
            // 
            // bMontant
            // 
            bMontant.ColFont = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            bMontant.ColForeColor = System.Drawing.Color.Black;
            bMontant.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            bMontant.ForeColor = System.Drawing.SystemColors.ControlText;
            bMontant.FormatChamp = RepCommon.ColumnCasing.Decimal;
            bMontant.IconPackImg = null;
            bMontant.InfoToolTip = "Montant du réglement";
            bMontant.ListView = this;
            bMontant.MargeColumn = new System.Drawing.Rectangle(0, 0, 0, 0);
            bMontant.SFont = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            bMontant.Text = "Montant";
            bMontant.Width = 60;
            // 
            // bType
            // 
            bType.ColFont = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            bType.ColForeColor = System.Drawing.Color.Black;
            bType.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            bType.ForeColor = System.Drawing.SystemColors.ControlText;
            bType.IconPackImg = null;
            bType.InfoToolTip = "Type de règlements";
            bType.ListView = this;
            bType.MargeColumn = new System.Drawing.Rectangle(0, 0, 0, 0);
            bType.SFont = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            bType.Text = "Type ";
            bType.Width = 60;
            // 
            // bNote
            // 
            bNote.ColFont = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            bNote.ColForeColor = System.Drawing.Color.Black;
            bNote.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            bNote.ForeColor = System.Drawing.SystemColors.ControlText;
            bNote.FormatChamp = RepCommon.ColumnCasing.Lower;
            bNote.IconPackImg = null;
            bNote.ListView = this;
            bNote.MargeColumn = new System.Drawing.Rectangle(0, 0, 0, 0);
            bNote.SFont = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            bNote.Text = "Notes";
            bNote.Width = 120;
            bNote.ColonneEdit = true;
        }
	}
    class DonneeBanque
    {
        public decimal Montant;
        public TypeDonneeBanque Type;
        public int ordermagasin;
        public int Code_magasin;
        public bool NotEdit;
        public bool Modif;
        public string NomBanque = "";
        public string No_Banque = "";
        public string Nom = "";
        public string Prenom = "";
        public string No_Membre = "";
        public string Note = "";
        public DateTime Date_Vte = DateTime.MinValue;
        public string Symbole = "";
        public string NomMagasin = "";
        public string Ville = "";
        public string NomSociete = "";
        public string No_ModReg = "";
        public string No_RemiseBanque = "";
        public DateTime DateDif = DateTime.MinValue;
    }
}
