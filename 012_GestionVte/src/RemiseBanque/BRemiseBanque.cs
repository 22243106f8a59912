/*
 * Shows bank deposit lines in an editable in-memory list and writes user edits back into each
 * DonneeBanque record. init attaches cell formatters, the bank and member lookup controls and the
 * event handlers. AppelLigneParLigne copies each record into the row cells, and the edit handlers
 * read those cells and the lookup results to update the record. Every accepted change sets both
 * the record's Modif flag and the list's _Modif flag, so callers can tell which records need
 * saving.
 */
using System;
using System.Collections.Generic;
using RepCommon;
using Browse;
using Listes;
using System.Windows.Forms;
using TemplateObjet.ParamsControl;
using TemplateObjet;

namespace GestionVte.RemiseBanque
{
    internal partial class BRemiseBanque
    {
        /// <summary>
        /// Both constructors build the designer columns before init, because init configures those
        /// same column objects.
        /// </summary>
        public BRemiseBanque()
        {
            InitializeComponent();
            init();
        }
        public BRemiseBanque(System.ComponentModel.IContainer container)
        {
            container.Add(this);
            InitializeComponent();
            init();
        }
        void init()
        {
            // Amount cells get the price formatter, and type, bank and name cells get the local
            // transforms below, which expect the object arrays built in AppelLigneParLigne.
            bMontant.procStyle = new ProcedureFormatage.PTransform(ProcedureFormatage.PPrix);
            bType.procStyle = new ProcedureFormatage.PTransform(_Transform);
            bType.FormatChamp = ColumnCasing.FirstCharUpper;
            bBanque.procStyle = new ProcedureFormatage.PTransform(_Transform2);
            bBanque.FormatChamp = ColumnCasing.FirstCharUpper;
            bNom.procStyle = new ProcedureFormatage.PTransform(_Transform2);
            bNom.FormatChamp = ColumnCasing.FirstCharUpper;
            AutoFormat.ForceFormat(bMagasin, FormatHeaderType.OrderText);
            // Two lookup editors are added, on the bank table and then the member table, both with
            // ModeCreation on, in the same order as the TypeSaisie values 1 and 2 set on the bank
            // and name columns.
            AvTextBox.AvRechFile f = new AvTextBox.AvRechFile();
            f.TableToUse = AvTextBox.AvRechFile.table.L_banque;
            f.ModeCreation = true;
            ControlSaisies.Add(new AvTextBox.AvRControlSaisie(f));
            
            AvTextBox.AvRechFile f2 = new AvTextBox.AvRechFile();
            f2.TableToUse = AvTextBox.AvRechFile.table.L_membre;
            f2.ModeCreation = true;
            ControlSaisies.Add(new AvTextBox.AvRControlSaisie(f2));
            AppelLigneParLigne += new TAppelLigneParLigne(BRemiseBanque_AppelLigneParLigne);
            ValideChampSaisie += new BListView.PEdit(BRemiseBanque_ValideChampSaisie);
            EvColonneEdit += new BListView.PEdit(BRemiseBanque_EvColonneEdit);
            EvCheckBoxChange += new EventHandler<EventArgsCheckBox>(BRemiseBanque_EvCheckBoxChange);
            if (!Parametre.Params.DesignMode)
                bDate.CheckBox = true;
        }

        /// <summary>
        /// Ticking or unticking the date box of any row marks it modified, and an unticked box sets
        /// NotEdit, which AppelLigneParLigne turns back into an unticked box on the next fill.
        /// </summary>
        void BRemiseBanque_EvCheckBoxChange(object sender, EventArgsCheckBox e)
        {
            _Modif = true;
            foreach (Listes.BListViewItem Item in e.Items)
            {
                DonneeBanque Dtl = (DonneeBanque)GetChampDeReference(Item);
                if (Item.data[0].Check == CheckState.Unchecked)
                {
                    Dtl.NotEdit = true;
                    Dtl.Modif = true;
                }
                else
                {
                    Dtl.NotEdit = false;
                    Dtl.Modif = true;
                }
            }
        }

        /// <summary>
        /// The first name may be edited only when the row has no linked member: the name cell holds
        /// {name, number}, and its number must be empty or "0".
        /// </summary>
        void BRemiseBanque_EvColonneEdit(object sender, EventArgsEdit e)
        {
            if (Columns[e.Colonne] == bPrenom)
            {
                string S = (string)((object[])Items[e.Ligne].data[bNom.Index].Donnees)[1];
                if (S == "" || S == "0")
                    e.Valide = true;
                else
                    e.Valide = false;
            }
        }

        /// <summary>
        /// Stores the edited value of the bank, name, first name or note column into the row's
        /// record, trimmed and in lower case; other columns are ignored.
        /// </summary>
        void BRemiseBanque_ValideChampSaisie(object sender, EventArgsEdit e)
        {
            BColumnHeader B = Columns[e.Colonne];
            DonneeBanque Dtl = (DonneeBanque)GetChampDeReference(e.Ligne);
            ControlSaisie C = e.ControlSaisie;
            if (B == bBanque)
            {
                // "0" and "" both mean no linked entry, so the stored number is normalised before
                // comparison; for example, No_Banque "0" against a lookup returning "0" compares
                // "" with "" and counts as unchanged.
                if (Dtl.No_Banque == "0")
                    Dtl.No_Banque = "";
                string sNom = ((string)((object[])C.Donnee)[0]).Trim().ToLower();
                string sNum = (string)((object[])C.Donnee)[1];
                if (sNum == "0")
                    sNum = "";
                string sTexte = ((AvTextBox.AvRControlSaisie)e.ControlSaisie).Text.Trim().ToLower();
                // A different number means a new bank was picked from the lookup, so its name
                // replaces the old one; with no number, only typed text that differs from the
                // current name is kept, and it is kept with no bank number.
                if (Dtl.No_Banque != sNum)
                {
                    Dtl.No_Banque = sNum;
                    Dtl.NomBanque = sNom;
                    Dtl.Modif = true;
                    _Modif = true;
                }
                else
                {
                    if (sNum == "" && Dtl.NomBanque != sTexte)
                    {
                        Dtl.No_Banque = "";
                        Dtl.NomBanque = sTexte;
                        Dtl.Modif = true;
                        _Modif = true;
                    }
                }
            }
            else if (B == bNom)
            {
                if (Dtl.No_Membre == "0")
                    Dtl.No_Membre = "";
                AvTextBox.AvRControlSaisie f = (AvTextBox.AvRControlSaisie)e.ControlSaisie;
                string sNum = (string)((object[])C.Donnee)[1];
                if (sNum == "0")
                    sNum = "";
                string sNom = f.Text.Trim().ToLower();
                // Picking a different member also copies its first name into the record and into
                // the first-name cell, and resets the lookup to the new number and name; typed
                // text without a member replaces only the surname.
                if (Dtl.No_Membre != sNum)
                {
                    object[] O = f.Donnees;
                    string sNom2 = ((string)O[0]).Trim().ToLower();
                    string sPrenom = ((string)O[1]).Trim().ToLower();
                    Dtl.No_Membre = sNum;
                    Dtl.Nom = sNom2;
                    Dtl.Prenom = sPrenom;
                    Dtl.Modif = true;
                    _Modif = true;
                    Items[e.Ligne].data[bPrenom.Index].donnee = sPrenom;
                    f.FixeValeur(sNum, sNom2);
                }
                else
                {
                    if (sNum == "" && Dtl.Nom != sNom)
                    {
                        Dtl.No_Membre = "";
                        Dtl.Nom = sNom;
                        Dtl.Modif = true;
                        _Modif = true;
                    }
                }
            }
            else if (B == bPrenom)
            {
                string sPrenom = ((string)C.Donnee).Trim().ToLower();
                if (Dtl.Prenom != sPrenom)
                {
                    Dtl.Prenom = sPrenom;
                    Dtl.Modif = true;
                    _Modif = true;
                }
            }
            else if (B == bNote)
            {
                string sNote= ((string)C.Donnee).Trim().ToLower();
                if (Dtl.Note != sNote)
                {
                    Dtl.Note = sNote;
                    Dtl.Modif = true;
                    _Modif = true;
                }
            }
        }

        /// <summary>
        /// Fills one row, with cell indexes following the column order given to Columns.AddRange:
        /// date, shop, type, bank, name, first name, amount, note.
        /// </summary>
        void BRemiseBanque_AppelLigneParLigne(List<DonneeBanque> Liste, DonneeBanque DonneeDansListe, BListViewItem Ligne)
        {
            Ligne.data[0].donnee = DonneeDansListe.Date_Vte;
            if (DonneeDansListe.NotEdit)
                Ligne.data[0].Check = CheckState.Unchecked;
            else
                Ligne.data[0].Check = CheckState.Checked;
            Ligne.data[1].donnee = new object[] { 
                DonneeDansListe.ordermagasin,
                DonneeDansListe.Code_magasin,
                DonneeDansListe.NomMagasin,
                DonneeDansListe.Ville,
                DonneeDansListe.NomSociete};
            Ligne.data[2].donnee = new object[] { DonneeDansListe.Type, DonneeDansListe.DateDif };
            Ligne.data[3].donnee = new object[] { DonneeDansListe.NomBanque,DonneeDansListe.No_Banque};
            Ligne.data[4].donnee = new object[] { DonneeDansListe.Nom,DonneeDansListe.No_Membre};
            Ligne.data[5].donnee = DonneeDansListe.Prenom;
            Ligne.data[6].donnee = new object[] {DonneeDansListe.Montant,DonneeDansListe.Symbole };
            Ligne.data[7].donnee = DonneeDansListe.Note;
            // The slot just past the last column holds the record itself, outside any displayed
            // column.
            Ligne.data[Columns.Count].donnee = DonneeDansListe;
        }
        /// <summary>
        /// The type's description is used as a format string, with the deferred date as its
        /// argument.
        /// </summary>
        String _Transform(IParamsValues UserParams, IDonneeTransform IDonneeTransform, object[] Reader)
        {
            return string.Format(EnumDescription.ReturnDescription(Reader[0]), (DateTime)Reader[1]);
        }
        /// <summary>
        /// Bank and member names are stored in lower case but shown in upper case.
        /// </summary>
        String _Transform2(IParamsValues UserParams, IDonneeTransform IDonneeTransform, object[] Reader)
        {
            return ((string)Reader[0]).ToUpper();
        }
    }
}
