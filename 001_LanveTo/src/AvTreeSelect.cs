namespace LanveTo {
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Windows.Forms;
using Listes;
using System.Drawing;
using System.Threading;
using VegaControl;
using utilitaires;

/// <summary>
/// Dropdown button that opens a tree window to choose values for the column Column of the Browse;
/// the query comes from the Sql* and column properties.
/// </summary>
public class AvTreeSelect : VUserControl {

  #region CHAMPS
  readonly PopupWindowHelper popupWindowHelper = new PopupWindowHelper();
  string _SqlTable = "";
  string _SqlNoReference = "";
  string _SqlWhere = "";
  string _ChampColonne = "";
  string _TexteColonne = "";
  /// <summary>
  /// Replaced on each click; until the first click UpdateSelection acts on this unshown instance.
  /// </summary>
  AvTreeSelectForm _TreeForm = new AvTreeSelectForm();
  /// <summary>
  /// Rows from the first list built in the popup, reused on later openings so that the query does
  /// not run again.
  /// </summary>
  BListViewItemCollection _CacheCollection = null;
  Browse.BrowseColumnHeader _Column = null;
  Browse.Browse _Browse = null;
  ThreadStart _CalculMax;
  private System.ComponentModel.IContainer components = null;
  private VegaControl.VButtonComboBox vButtonTree;
  /// <summary>
  /// Définit le délégué de calcul transmis au formulaire de sélection
  /// </summary>
  public ThreadStart CalculMax { set { _CalculMax = value; } }

  /// <summary>
  /// Obtient ou définit la colonne du Browse qui contient les données à trier
  /// </summary>
  [Description("Obtient ou définit la colonne du Browse qui contient les données à trier")]
  [Category("Données")]
  [Browsable(true)]
  public Browse.BrowseColumnHeader Column {
   get { return _Column; }
   set { _Column = value; }
  }
  /// <summary>
  /// Obtient ou définit le Browse de la fenêtre à trier
  /// </summary>
  [Description("Obtient ou définit le Browse de la fenêtre à trier")]
  [Category("Données")]
  [Browsable(true)]
  public Browse.Browse Browse {
   get { return _Browse; }
   set { _Browse = value; }
  }
  /// <summary>
  /// Obtient ou définit les tables concernées pour la requête
  /// </summary>
  [Description("Obtient ou définit les tables concernées pour la requête")]
  [Category("Browse")]
  [Browsable(true)]
  public string SqlTable {
   get { return _SqlTable; }
   set { _SqlTable = value; }
  }

  /// <summary>
  /// Obtient ou définit le numéro de référence de la requête
  /// </summary>
  [Description("Obtient ou définit le numéro de référence de la requête")]
  [Category("Browse")]
  [Browsable(true)]
  public string SqlNoReference {
   get { return _SqlNoReference; }
   set { _SqlNoReference = value; }
  }

  /// <summary>
  /// Obtient ou définit la clause Where de la requête
  /// </summary>
  [Description("Obtient ou définit la clause Where de la requête")]
  [Category("Browse")]
  [Browsable(true)]
  public string SqlWhere {
   get { return _SqlWhere; }
   set { _SqlWhere = value; }
  }

  /// <summary>
  /// Obtient ou définit le champ Sql de la colonne
  /// </summary>
  [Description("Obtient ou définit le champ Sql de la colonne")]
  [Category("Browse")]
  [Browsable(true)]
  public string ChampColonne {
   get { return _ChampColonne; }
   set { _ChampColonne = value; }
  }

  /// <summary>
  /// Obtient ou définit le titre de la colonne
  /// </summary>
  [Description("Obtient ou définit le titre de la colonne")]
  [Category("Browse")]
  [Browsable(true)]
  public string TexteColonne {
   get { return _TexteColonne; }
   set { _TexteColonne = value; }
 }
 #endregion
 #region CONSTRUCTEUR
 /// <summary>
 /// Constructeur
 /// </summary>
 public AvTreeSelect():base() {
  InitializeComponent();
  // A non-selectable control does not take focus away from the host form when the button is
  // clicked.
  SetStyle(ControlStyles.Selectable, false);
 }
 #endregion
 #region ÉVÈNEMENTS

 void vButtonTree_Click(object sender, EventArgs e) {
  // A new window is built on each click, so every property change made since the last opening is
  // used.
  _TreeForm = new AvTreeSelectForm();
  _TreeForm.Browse = _Browse;
  _TreeForm.Column = _Column;
  _TreeForm.CalculMax = _CalculMax;

  _TreeForm.MyBrowse.SqlAddTable = _SqlTable;
  _TreeForm.MyBrowse.SqlAddWhere = _SqlWhere;
  _TreeForm.MyBrowse.SqlChampDeReference = _SqlNoReference;
  _TreeForm.browseColumnHeader1.ChampSQL = _ChampColonne;
  _TreeForm.browseColumnHeader1.Text= _TexteColonne;
  // The handler is attached before GeneListe is called, so the first build both fills the cache
  // and applies the current selection.
  _TreeForm.MyBrowse.ApresConstructionListe += browseRef_ApresConstructionListe;
  // When the cache is reused, the list-built event is not raised by this code, so UpdateSelection
  // is called directly on this path.
  if(_CacheCollection != null && _CacheCollection.Count>0) {
   _TreeForm.MyBrowse.Items.Clear();
   _TreeForm.MyBrowse.Items.AddRange(_CacheCollection);
   _TreeForm.ResizeMyself();
   _TreeForm.UpdateSelection();
  } else {
   _TreeForm.MyBrowse.GeneListe();
  }
  // Anchors the popup just under the button in screen coordinates.
  Point pos = this.PointToScreen(new Point(vButtonTree.Left,vButtonTree.Bottom));
  popupWindowHelper.ShowPopup(FindForm(), _TreeForm,pos);
 }
 
 void browseRef_ApresConstructionListe(object sender, EventBrowseArgs e) {
  _CacheCollection = (sender as Browse.Browse).Items;
  _TreeForm.UpdateSelection();
 }
 #endregion
 #region MÉTHODES
 /// <summary>
 /// Met à jour les nouvelles colonnes sélectionnées
 /// </summary>
 public void UpdateSelection() {
  // Acts on the last window that was opened, even once that window is closed.
  _TreeForm.UpdateSelection();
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
  this.vButtonTree = new VegaControl.VButtonComboBox();
  this.SuspendLayout();
  // 
  // vButtonTree
  // 
  this.vButtonTree.Dock = System.Windows.Forms.DockStyle.Fill;
  this.vButtonTree.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
  this.vButtonTree.Location = new System.Drawing.Point(0, 0);
  this.vButtonTree.MultiLineLabel = true;
  this.vButtonTree.Name = "vButtonTree";
  this.vButtonTree.Size = new System.Drawing.Size(21, 21);
  this.vButtonTree.TabIndex = 3;
  this.vButtonTree.TabStop = false;
  this.vButtonTree.Click += new System.EventHandler(this.vButtonTree_Click);
  // 
  // AvTreeSelect
  // 
  this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
  this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
  this.Controls.Add(this.vButtonTree);
  this.Name = "AvTreeSorter";
  this.Size = new System.Drawing.Size(21, 21);
  this.ResumeLayout(false);

 }

 #endregion
 }
}
