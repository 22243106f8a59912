/*
 * Edits the components of a lot in a grid. Each row shows a LotComposant's model code, four
 * criteria levels, its quantity and one column per size, and keeps the object itself after the
 * last column. A search box bound to the model table edits size cells, and a numeric box edits the
 * quantity. Before a cell is edited, the search is narrowed to the row model's size grid. After
 * validation, the chosen size number is written back through SetTaille. AfficheLaGrille decides
 * which size columns can be edited: it marks only the sizes it is given.
 */
using System.Collections.Generic;
using System;
using Listes;
using AvTextBox;
using norteRo.Metier.Mouvement;
using static norteRo.Metier.Mouvement.MetierModele;
using static norteRo.Metier.Mouvement.MetierLotPlan;
using TemplateObjet.ParamsControl;

namespace GestionVte.Lot
{
    class BrowseAddModele : BrowseMem<LotComposant>
    {
        /// <summary>
        /// One search is shared by every size cell. SelectEdit rewrites its SQL filters before each
        /// edit, so the filter belongs to the row last opened for editing.
        /// </summary>
        AvRechFile _AvRecherche;
        public readonly BColumnHeader[] BColumnHeaders;
        public BrowseAddModele()
        {
            AppelLigneParLigne += new TAppelLigneParLigne(BrowseAddModele_AppelLigneParLigne);

            Liste = new List<LotComposant>();

            // The headers are built once and reused. VBrowse_Load adds them to the grid, and
            // AfficheLaGrille indexes them by size order, so their positions must match the size
            // positions.
            BColumnHeaders = ColonnesDeGrille(40);
            SaisieBox = true;

            _AvRecherche = new AvRechFile();
            _AvRecherche.TableToUse = AvRechFile.table.Modele;
            // The search control is added first and the numeric one second; ValideChampSaisie
            // tells them apart by type, not by position.
            AvRControlSaisie LanveToSaisieFilename = new AvRControlSaisie(_AvRecherche);
            ControlSaisies.Add(LanveToSaisieFilename);

            AvRControlNumerique Var = new AvRControlNumerique();
            ControlSaisies.Add(Var);


            SelectEdit += new BListView.PEdit(BrowseAddModele_SelectEdit);
            ValideChampSaisie += new BListView.PEdit(BrowseAddModele_ValideChampSaisie);
        }

        /// <summary>
        /// Fills one row: columns 0 to 4 hold the model code and criteria levels, and column 5 the
        /// quantity. Each later column i holds size i - 5, so column 6 shows size 1 and column 8
        /// shows size 3.
        /// </summary>
        void BrowseAddModele_AppelLigneParLigne(List<LotComposant> Liste, LotComposant DonneeDansListe, BListViewItem Ligne)
        {
            Ligne.data[0].donnee = DonneeDansListe.ModeleComposant.GetModeleCode_Modele();
            Ligne.data[1].donnee = DonneeDansListe.ModeleComposant.GetCritMod().Niveau1;
            Ligne.data[2].donnee = DonneeDansListe.ModeleComposant.GetCritMod().Niveau2;
            Ligne.data[3].donnee = DonneeDansListe.ModeleComposant.GetCritMod().Niveau3;
            Ligne.data[4].donnee = DonneeDansListe.ModeleComposant.GetCritMod().Niveau4;
            Ligne.data[5].donnee = DonneeDansListe.Qte;
            for (int i = 6; i < this.Columns.Count; i++)
            {
                Ligne.data[i].donnee = DonneeDansListe.GetTaille(i - 5);
            }

            // The extra slot past the last column keeps the LotComposant on the row, so the edit
            // handlers can cast it back.
            Ligne.data[Columns.Count].donnee = DonneeDansListe;
        }

        protected override void VBrowse_Load(object sender, EventArgs e)
        {
            base.VBrowse_Load(sender, e);
            // Columns are added after the base load, then labelled from an array of
            // NombreMaxTaille nulls. Size headers stay blank until AfficheLaGrille supplies names.
            Columns.AddRange(BColumnHeaders);
            AddTableColAdd(BColumnHeaders, new string[Parametre.CurrentUser.Params.Comportement.NombreMaxTaille]);
        }

        public void AddTableColAdd(string[] Taille)
        {
            AddTableColAdd(BColumnHeaders, Taille);
        }

        void BrowseAddModele_SelectEdit(object sender, EventArgsEdit e)
        {
            LotComposant Lot = (LotComposant)GetChampDeReference(e.Ligne);
            // A null grid number becomes an empty string, and single quotes are doubled so the
            // value stays inside the SQL string literal. The same filter is set both as a WHERE
            // clause and as an extra AND condition.
            string Grille = (Convert.ToString(Lot.ModeleComposant.GetModeleGrilleTaille()) ?? "").Replace("'", "''");
            _AvRecherche.SetSqlAddWhere(String.Format("no_grille_taille = '{0}'", Grille));
            _AvRecherche.SetSQLAddCondition(String.Format("AND no_grille_taille = '{0}'", Grille));
        }

        public void AfficheLaGrille(List<Taille> ListeTaille)
        {
            // Labels are placed by size order, leaving null at positions the grid doesn't use.
            string[] LibTailles = new string[Parametre.CurrentUser.Params.Comportement.NombreMaxTaille];
            // Every header is reset first, so sizes from a grid shown earlier can't stay editable
            // or keep an old Tag.
            foreach (BColumnHeader BC in BColumnHeaders)
            {
                BC.ColonneEdit = false;
                BC.Tag = null;
            }
            foreach (Taille T in ListeTaille)
            {
                // OrdreTaille is 1-based: a size of order 3 goes to index 2. An order of 0, or one
                // past the array lengths, throws.
                LibTailles[T.OrdreTaille - 1] = T.LibTaille;
                // The Taille stored in Tag is what ValideChampSaisie reads back to know which size
                // position the cell edits.
                BColumnHeaders[T.OrdreTaille - 1].Tag = T;
                BColumnHeaders[T.OrdreTaille - 1].ColonneEdit = true;
                BColumnHeaders[T.OrdreTaille - 1].TypeSaisie = TypeSaisieEnum.Texte;
                BColumnHeaders[T.OrdreTaille - 1].FormatChamp = RepCommon.ColumnCasing.Upper;
                BColumnHeaders[T.OrdreTaille - 1].procStyle = _Transform;
            }

            AddTableColAdd(LibTailles);
        }

        /// <summary>
        /// Upper-cases the first value of the row data for the size columns; that value is cast to
        /// string.
        /// </summary>
        private string _Transform(IParamsValues UserParams, RepCommon.IDonneeTransform IDonneeTransform, object[] Reader)
        {
            return ((string)Reader[0]).ToUpper();
        }

        void BrowseAddModele_ValideChampSaisie(object sender, EventArgsEdit e)
        {
            LotComposant Lot = (LotComposant)GetChampDeReference(e.Ligne);
            if (e.ControlSaisie is AvRControlSaisie)
            {
                // The search returns a label at index 0 and a size number at index 1.
                object[] DatasGrille = (object[])e.ControlSaisie.Donnee;
                // The edit is accepted when a size number was picked, or when the label was
                // blanked to clear the cell. Typed text with no matching number is refused.
                if (DatasGrille[1] != null && Convert.ToString(DatasGrille[1]) != "" || ((string)DatasGrille[0]).Trim() == "")
                {
                    long? NoTaille = null;
                    if (DatasGrille[1] != null && Convert.ToString(DatasGrille[1]) != "")
                        NoTaille = Convert.ToInt64(DatasGrille[1]);
                    long? NoTaille2 = null;
                    // This is the size number the cell currently holds, or null when the cell is
                    // empty.
                    if (((object[])this.Items[e.Ligne].data[e.Colonne].Donnees)[1] != null && Convert.ToString(((object[])this.Items[e.Ligne].data[e.Colonne].Donnees)[1]) != "")
                        NoTaille2 = Convert.ToInt64(((object[])this.Items[e.Ligne].data[e.Colonne].Donnees)[1]);
                    // Writes only when the cell had no size or the size changed. Clearing a cell
                    // passes null to SetTaille.
                    if (NoTaille2 == null || NoTaille != NoTaille2)
                    {
                        Taille _Taille = (Taille)e.Column.Tag;
                        // The column's Tag gives the size position; it is null for columns
                        // AfficheLaGrille didn't enable.
                        Lot.SetTaille(_Taille.OrdreTaille, NoTaille);
                        this.Items[e.Ligne].data[e.Colonne].donnee = new string[]{
                        (string)DatasGrille[0],
                        Convert.ToString(DatasGrille[1])
                    };
                    }
                }
                else
                {
                    // Setting Valide to false keeps the typed text from being accepted into the
                    // cell.
                    e.Valide = false;
                }
            }
            else if (e.ControlSaisie is AvTextBox.AvRControlNumerique)
            {
                Lot.Qte = Convert.ToInt32(e.ControlSaisie.Donnee);
            }
        }
    }
}
