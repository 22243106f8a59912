/*
 * Shows a checkbox tree of rayons, families and sub-families loaded by a Browse, and reads or sets
 * which sub-families are checked. ParamRFS_TreeFormat builds each row's labels for the three
 * levels. After every list build, _ForceRFS reapplies the wanted sub-family codes and the ready
 * flag is set. GetSousFamille and SetListSousFamille pump messages until that first build has
 * finished. ControlSaisie shows a hotspot when nothing is checked, and any checkbox change closes
 * it.
 */
namespace LanveTo {
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Data;
using System.Windows.Forms;
using Listes;
using System.Drawing;
using AvForm;
using VegaControl;

public class AvRfsListe : VUserControl {

  #region PRIVÉ

  VCtrlHotSpot _VCtrlHotSpot = null;
  /// <summary>
  /// Set once the first list build has finished. The public methods wait on this flag before they
  /// read or write the checks.
  /// </summary>
  bool _LecteurUneFois = false;
  /// <summary>
  /// Sub-family labels to check, reapplied after every build. SetListSousFamille stores the
  /// caller's list itself here.
  /// </summary>
  List<string> _SousFamille = new List<string>();

  private System.ComponentModel.IContainer components = null;
  private Browse.BrowseColumnHeader browseColumnHeader1;
  private Browse.Browse browse;
  private VegaControl.VTooltip vTooltip1;

  public AvRfsListe() {
   InitializeComponent();
   browse.TreeFormat = new TTreeFormat(ParamRFS_TreeFormat);  
  }
  #endregion
  #region ÉVÈNEMENTS
  /// <summary>
  /// Au moment de préparer le Browse : GeneListe();
  /// </summary>
  void browse_EventAvantGesliste(object sender, EventArgs e) {
   browse.ActiveLimite = false;
  }

  /// <summary>
  /// Pour construire le titre de cette liste
  /// </summary>
  object[] ParamRFS_TreeFormat(object sender, object[] Champ, out object[] Reftree, out object[] Quarantaine) {
   // Champ follows ChampSQL: 0 to 5 are code and label pairs for rayon, family and sub-family, 6
   // and 7 are the rayon and family numbers returned in Reftree, and 8 and 9 are the quarantine
   // values, which default to "0".
   string[] data = new string[3];
   string[] dataTmp = new string[3];
   dataTmp[0] = "";
   dataTmp[1] = "";
   dataTmp[2] = "";
   
   // Quarantaine
   Quarantaine = new string[3];
   Quarantaine[0] = "0";
   Quarantaine[1] = "0";
   Quarantaine[2] = "0";


   // Rayon :
   if(Champ[0].ToString().Length > 0) {
    string lib = Champ[1].ToString().ToLower();
    // Capitalises only the first letter, so code "ab" with label "FRUITS" gives "AB Fruits".
    if(lib.Length>0) lib = lib[0].ToString().ToUpper()+lib.Substring(1);
    data[0] = Champ[0].ToString().ToUpper()+" "+lib;
    if(Champ[6].ToString().Length>0)
     dataTmp[0] = Champ[6].ToString();
    if(Champ[8].ToString().Length>0)
     Quarantaine[0] = Champ[8].ToString();
   }
   if(Champ[2].ToString().Length > 0) {
    string lib = Champ[3].ToString().ToLower();
    if(lib.Length>0) lib = lib[0].ToString().ToUpper()+lib.Substring(1);
    data[1] = Champ[2].ToString().ToUpper()+" "+lib;
    if(Champ[7].ToString().Length>0)
     dataTmp[1] = Champ[7].ToString();
    if(Champ[9].ToString().Length>0)
     Quarantaine[1] = Champ[9].ToString();
   }
   if(Champ[4].ToString().Length > 0) {
    string lib = Champ[5].ToString().ToLower();
    if(lib.Length>0) lib = lib[0].ToString().ToUpper()+lib.Substring(1);
    data[2] = Champ[4].ToString().ToUpper()+" "+lib;
   }
   Reftree = dataTmp;
   return data;
  }

  /// <summary>
  /// Pour récupérer la liste
  /// </summary>
  public List<string> GetSousFamille() {
   // On est sur qu'une fois il demande la liste
   if(!_LecteurUneFois) {
    browse.GeneListe();
   }
   // Runs on the UI thread, so DoEvents is what lets the build finish and raise
   // ApresConstructionListe, which ends the loop.
   while(!_LecteurUneFois) {
    System.Threading.Thread.Sleep(10);
    Application.DoEvents();
   }
   // Prend les sous famille cochées à la sortie du browse
   List<string> lesSFamille = new List<string>();
    if(browse.Items.Count > 0) {
     // Only level 3 rows are sub-families; the label in column 1 is returned for each checked row.
     foreach(BListViewItem item in browse.Items.ListTree) {
      if(item.NiveauAbs==3 &&
       item.data[0].Check == CheckState.Checked)
        lesSFamille.Add(item.data[1].Text);
     }
    }
   return lesSFamille;
  }

  /// <summary>
  /// <para>Pour pouvoir préparer le browse et le mettre à jour</para>
  /// </summary>
  public void SetListSousFamille(List<string> SousFamilles) {
   // On est sur qu'une fois il demande la liste
   if(!_LecteurUneFois) {
    browse.DeVeouillage();
    browse.GeneListe();
   }
   while(!_LecteurUneFois) {
    System.Threading.Thread.Sleep(10);
    Application.DoEvents();
   }
   _SousFamille = SousFamilles;
   _ForceRFS();
  }

  void browse_ApresConstructionListe(object sender, EventBrowseArgs e) {
   // Runs before the flag is set, so any waiting caller sees the checks already applied.
   _ForceRFS();
   // On peut prendre les données
   _LecteurUneFois = true;
  }
  /// <summary>
  /// On force les familles : en fonction du raz ou d'une nouvelle génération de la liste, ou d'un filtre automatique
  /// </summary>
  void _ForceRFS() {
   if(browse.Items.Count > 0) {
    // on regarde cche de la liste
    foreach(BListViewItem item in browse.Items.ListTree) {
     if(item.NiveauAbs == 3) {
      // Matching is by label text, so a label missing from the list leaves its row unchecked.
      if(_SousFamille.IndexOf(item.data[1].Text)>=0) {
       item.data[0].Check = CheckState.Checked;
      } else {
       item.data[0].Check = CheckState.Unchecked;
      }
     }
    }
   }
   // Assigns the collection back through the Items setter so the browse receives the changed check
   // states.
   browse.Items = browse.Items;
  }

  /// <summary>
  /// Pour vérifier qu'au moins une sous-famille est cochée
  /// </summary>
  public bool ControlSaisie() {
   if(_VCtrlHotSpot!=null) {
    _VCtrlHotSpot.Close();
    _VCtrlHotSpot = null;
   }
   // Returns true when no sub-family is checked (an input error) and leaves the hotspot shown
   // until the next check or the next call.
   if(GetSousFamille().Count==0) {
     _VCtrlHotSpot = new AvForm.VCtrlHotSpot(this, 150994985);
     return true;
   }
   return false;
  }

  private void browse_EvCheckBoxChange(object sender, EventArgsCheckBox e) {
   if(_VCtrlHotSpot!=null) {
    _VCtrlHotSpot.Close();
    _VCtrlHotSpot = null;
   }
  }

  private void AvRfsListe_Load(object sender, EventArgs e) {
   // Starts the first build when the control loads; it will eventually set the ready flag.
   browse.GeneListe();
}
  #endregion

  protected override void Dispose(bool disposing) {
   if(disposing && (components != null)) {
    components.Dispose();
   }
   base.Dispose(disposing);
  }

  #region Code généré par le Concepteur de composants

  private void InitializeComponent() {
   System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(AvRfsListe));
   this.browseColumnHeader1 = new Browse.BrowseColumnHeader();
   this.browse = new Browse.Browse();
   this.vTooltip1 = new VegaControl.VTooltip();
   this.SuspendLayout();
   // 
   // browseColumnHeader1
   // 
   this.browseColumnHeader1.AutoGt = true;
   this.browseColumnHeader1.AutoTrie = false;
   this.browseColumnHeader1.ChampSQL = "r.code_rayon,r.libelle,f.code_rf,f.libelle,sf.code_rfs,sf.libelle,r.no_rayon,f.no" +
    "_famille,COALESCE(r.quarantaine,0),COALESCE(f.quarantaine,0)";
   this.browseColumnHeader1.CheckBox = true;
   this.browseColumnHeader1.ColFont = new System.Drawing.Font("Microsoft Sans Serif", 8.25F);
   this.browseColumnHeader1.ColForeColor = System.Drawing.Color.Black;
   this.browseColumnHeader1.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
   this.browseColumnHeader1.ForeColor = System.Drawing.SystemColors.ControlText;
   this.browseColumnHeader1.FormatChamp = RepCommon.ColumnCasing.FirstCharCap;
   this.browseColumnHeader1.IconPackImg = null;
   this.browseColumnHeader1.ListView = this.browse;
   this.browseColumnHeader1.MargeColumn = new System.Drawing.Rectangle(0, 0, 0, 0);
   this.browseColumnHeader1.SFont = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
   this.browseColumnHeader1.Text = "Liste Rayons/Familles/Sous-familles";
   this.browseColumnHeader1.Width = 580;
   // 
   // browse
   // 
   this.browse.ActiveLecture = false;
   this.browse.ActiveRechercheActif = false;
   this.browse.BackColor_ligne1 = System.Drawing.Color.FromArgb(((int)(((byte)(220)))), ((int)(((byte)(232)))), ((int)(((byte)(255)))));
   this.browse.BackColor_ligne2 = System.Drawing.SystemColors.Window;
   this.browse.BClone = null;
   this.browse.BCreer = null;
   this.browse.BLien = null;
   this.browse.BModifier = null;
   this.browse.BSelect = null;
   this.browse.BSupprimer = null;
   this.browse.ColorDisable = System.Drawing.SystemColors.GrayText;
   this.browse.ColorFondTotal = System.Drawing.SystemColors.Window;
   this.browse.ColorGrille = System.Drawing.Color.LightGray;
   this.browse.ColorPreSelectFond = System.Drawing.Color.FromArgb(((int)(((byte)(233)))), ((int)(((byte)(242)))), ((int)(((byte)(250)))));
   this.browse.ColorSelectContour = System.Drawing.SystemColors.Highlight;
   this.browse.ColorSelectFond = System.Drawing.Color.FromArgb(((int)(((byte)(189)))), ((int)(((byte)(219)))), ((int)(((byte)(248)))));
   this.browse.ColorTotal = System.Drawing.SystemColors.WindowText;
   this.browse.Columns.AddRange(new Browse.BrowseColumnHeader[] {
   this.browseColumnHeader1});
   this.browse.DesActiveFiltre = true;
   this.browse.Dock = System.Windows.Forms.DockStyle.Fill;
   this.browse.ForeColor_ligne1 = System.Drawing.SystemColors.WindowText;
   this.browse.ForeColor_ligne2 = System.Drawing.SystemColors.WindowText;
   this.browse.GuidBrowse = "{1823D42A-08FF-45B8-9A82-363C03198D9D}";
   this.browse.HeaderCliquable = false;
   this.browse.LinkedTabForms = null;
   this.browse.Location = new System.Drawing.Point(0, 0);
   this.browse.Metro = false;
   this.browse.MonoLecture = true;
   this.browse.Name = "browse";
   this.browse.SauveFiltre = false;
   this.browse.SelectNiveauTree = 0;
   this.browse.Size = new System.Drawing.Size(585, 384);
   this.browse.SqlAddOrder = "r.code_rayon,f.code_rf,sf.code_rfs";
   this.browse.SqlAddTable = resources.GetString("browse.SqlAddTable");
   this.browse.SqlAddWhere = "COALESCE(r.code_rayon,\'null\') != \'\' AND COALESCE(f.code_famille,\'null\') !=\'\' AND" +
    " COALESCE(sf.code_rfs,\'null\') !=\'\'";
   this.browse.SqlChampDeReference = "sf.no_sous_famille";
   this.browse.SQLLien = "";
   this.browse.SupportLocalization = false;
   this.browse.TabIndex = 0;
   this.browse.TailleHeader = 20;
   this.browse.Tailleligne = 18;
   this.browse.TailleSupHeader = 20;
   this.vTooltip1.SetToolTip(this.browse, "");
   this.browse.TreeColumn = this.browseColumnHeader1;
   this.browse.TypeFormSaisie = "";
   this.browse.EventAvantGesliste += new System.EventHandler(this.browse_EventAvantGesliste);
   this.browse.ApresConstructionListe += new Listes.EventBrowse(this.browse_ApresConstructionListe);
   this.browse.EvCheckBoxChange += new System.EventHandler<Listes.EventArgsCheckBox>(this.browse_EvCheckBoxChange);
   // 
   // vTooltip1
   // 
   this.vTooltip1.AutoPopDelay = 5000;
   this.vTooltip1.ToolTipTitle = "";
   // 
   // AvRfsListe
   // 
   this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
   this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
   this.Controls.Add(this.browse);
   this.Name = "AvRfsListe";
   this.Size = new System.Drawing.Size(585, 384);
   this.vTooltip1.SetToolTip(this, "");
   this.Load += new System.EventHandler(this.AvRfsListe_Load);
   this.ResumeLayout(false);

  }

  #endregion

 }
}
