/*
 * Shows a five-star rating control: each star is a picture box tagged 1 to 5, and a dictionary
 * keyed by those boxes holds each star's state. The mouse handlers change the states and call
 * Display to redraw. Hovering previews stars in Hover. Clicking goes through DefineActive, which
 * sets the Active stars and the stored note, and then raises NoteHasChanged. The NoteSelected
 * property reads and writes the note in steps of 20, and ReadOnly stops all mouse changes.
 */
namespace LanveTo {
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Windows.Forms;
using VegaControl;
using VegaControl.VExt;
using utilitaires;
using System.Drawing.Design;

public class AvNotation : VUserControl {
  #region PRIVÉ

  /// <summary>
  /// Number of selected stars, from 0 to 5, where 0 means no note; NoteSelected exposes it
  /// multiplied by 20.
  /// </summary>
  int _IndexSelected = 0;

  private System.ComponentModel.IContainer components = null;
  private VegaControl.VPictureBox vStar1;
  private VegaControl.VPictureBox vStar2;
  private VegaControl.VPictureBox vStar3;
  private VegaControl.VPictureBox vStar4;
  private VegaControl.VPictureBox vStar5;

  private class StarInfo {
   public StarState StarState;
   public StarInfo(StarState etat) {
    StarState = etat;
   }
  }

  /// <summary>
  /// Dictionnaire des étoiles
  /// </summary>
  Dictionary<VPictureBox, StarInfo> _AllStars;
  /// <summary>
  /// Etat possible des étoiles
  /// </summary>
  enum StarState {
   Active, Inactive, Hover
  };



  /// <summary>
  /// Changing a StarState does not change the image, so every state change must be followed by a
  /// call here.
  /// </summary>
  void Display() {
   foreach(VPictureBox item in _AllStars.Keys) {
    switch(_AllStars[item].StarState) {
     case StarState.Active:
      // Image active
      item.ImageFromIconPack = "Star_col16";
      break;
     case StarState.Inactive:
      // Image inactive
      item.ImageFromIconPack = "Star_nb16";
      break;
     case StarState.Hover:
      // Image hover
      item.ImageFromIconPack = "Star_colh16";
      break;
    }
   } // foreach
  }
 
  void InactiveAll() {
   foreach(VPictureBox item in _AllStars.Keys) {
    _AllStars[item].StarState = StarState.Inactive;
   }
   Display();
  }

  void vStar_MouseEnter(object sender, EventArgs e) {
   if(_ReadOnly) return;
   int sel = System.Convert.ToInt32((sender as VPictureBox).Tag);
   // Hover is previewed only when the star under the mouse is Inactive, and Active stars keep
   // their state, so a preview never removes part of an existing note.
   if(_AllStars[sender as VPictureBox].StarState == StarState.Inactive) {
    foreach(VPictureBox item in _AllStars.Keys) {
     if(System.Convert.ToInt32(item.Tag) <= sel) {
      if(_AllStars[item].StarState != StarState.Active) {
       _AllStars[item].StarState = StarState.Hover;
      }
     }
    }
   }
   Display();
  }

  /// <summary>
  /// Only Hover stars go back to Inactive, so the Active ones making up the note stay lit.
  /// </summary>
  void vStar_MouseLeave(object sender, EventArgs e) {
   if(_ReadOnly) return;
   foreach(VPictureBox item in _AllStars.Keys) {
    if(_AllStars[item].StarState == StarState.Hover) {
     _AllStars[item].StarState = StarState.Inactive;
    }
   }
   Display();
  }

  void vStar_Click(object sender, EventArgs e) {
   if(_ReadOnly) return;
   DefineActive(sender as VPictureBox);
   // Raised only from a click; setting NoteSelected in code does not fire it.
   if(NoteHasChanged != null) NoteHasChanged(this, EventArgs.Empty);
  }

  /// <summary>
  /// With a note of 3: clicking star 4 (Inactive) activates stars 1 to 4 and stores 4; clicking
  /// star 2 (already Active) clears stars 3 to 5 and stores 2; clicking star 3 clears all stars and
  /// stores 0. Def forces the first branch.
  /// </summary>
  void DefineActive(VPictureBox picture, bool Def = false) {
   int sel = System.Convert.ToInt32(picture.Tag);
   if((_AllStars[picture].StarState != StarState.Active)||Def) {
    foreach(VPictureBox item in _AllStars.Keys) {
     if(System.Convert.ToInt32(item.Tag) <= sel) {
      _AllStars[item].StarState = StarState.Active;
     } else {
      _AllStars[item].StarState = StarState.Inactive;
     }
    }
   } else {
    // Déjà validé, on retire la coche
    if(sel == _IndexSelected) {
     foreach(VPictureBox item in _AllStars.Keys) {
      _AllStars[item].StarState = StarState.Inactive;
     }
    } else {// on enlève les celle d'après...
     foreach(VPictureBox item in _AllStars.Keys) {
      if(System.Convert.ToInt32(item.Tag) > sel) {
       _AllStars[item].StarState = StarState.Inactive;
      }
     }
    }
   }
   // Désactiver si la note est la même
   if(sel==_IndexSelected) {
    // When Def is set, sel equals _IndexSelected because the setter stored it first, so the note
    // is kept instead of being toggled off.
    if(!Def) _IndexSelected = 0;
   } else {
    _IndexSelected = sel;
   }
   Display();
  }

  //////////////////////////
  ///////   SETTER    //////
  //////////////////////////
  /// <summary>
  /// Obtient ou définit la note (par pas de 20)
  /// </summary>
  public int NoteSelected {
   set {
    // Integer division: 60 gives 3 stars and 50 gives 2, so the getter then returns 40. A value of
    // 120 or more matches no Tag, so no star changes.
    _IndexSelected = value/20;
    if(_IndexSelected!=0) {
     foreach(VPictureBox item in _AllStars.Keys) {
      if((System.Convert.ToInt32((item as Control).Tag)) == _IndexSelected) {
       DefineActive(item,true);
       break;
      }
     }
    } else {
     InactiveAll();
    }
   }
   get {
    return _IndexSelected*20;
   }
  }

  /// <summary>
  /// <para>Setter fixe/lecture seule</para>
  /// </summary>
  [Description("Définit si le contrôle est en lecture seule.")]
  [Category("Comportement")]
  [Browsable(true)]
  public bool ReadOnly {
   get { return _ReadOnly; }
   set { _ReadOnly = value; }
  }
  /// <summary>
  /// Default is false
  /// </summary>
  bool _ReadOnly = false;

  /// <summary>
  /// Evenement de changement de la note
  /// </summary>
  public event EventHandler NoteHasChanged;
  #endregion

  #region CONSTRUCTEUR
  /// <summary>
  /// Constructeur
  /// </summary>
  public AvNotation() {
   // Every child control is cast to VPictureBox, so the dictionary keys are exactly the five stars
   // added by InitializeComponent.
   InitializeComponent();
   _AllStars = new Dictionary<VPictureBox, StarInfo>();
   foreach(Control item in this.Controls) {
    _AllStars.Add(item as VPictureBox, new StarInfo(StarState.Inactive));
   }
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
   this.vStar1 = new VegaControl.VPictureBox();
   this.vStar2 = new VegaControl.VPictureBox();
   this.vStar3 = new VegaControl.VPictureBox();
   this.vStar4 = new VegaControl.VPictureBox();
   this.vStar5 = new VegaControl.VPictureBox();
   ((System.ComponentModel.ISupportInitialize)(this.vStar1)).BeginInit();
   ((System.ComponentModel.ISupportInitialize)(this.vStar2)).BeginInit();
   ((System.ComponentModel.ISupportInitialize)(this.vStar3)).BeginInit();
   ((System.ComponentModel.ISupportInitialize)(this.vStar4)).BeginInit();
   ((System.ComponentModel.ISupportInitialize)(this.vStar5)).BeginInit();
   this.SuspendLayout();
   // 
   // vStar1
   // 
   this.vStar1.ImageFromIconPack = "Star_nb16";
   this.vStar1.Location = new System.Drawing.Point(0, 0);
   this.vStar1.Name = "vStar1";
   this.vStar1.Size = new System.Drawing.Size(13, 13);
   this.vStar1.TabIndex = 0;
   this.vStar1.TabStop = false;
   this.vStar1.Tag = "1";
   this.vStar1.MouseLeave += new System.EventHandler(this.vStar_MouseLeave);
   this.vStar1.Click += new System.EventHandler(this.vStar_Click);
   this.vStar1.MouseEnter += new System.EventHandler(this.vStar_MouseEnter);
   // 
   // vStar2
   // 
   this.vStar2.ImageFromIconPack = "Star_nb16";
   this.vStar2.Location = new System.Drawing.Point(19, 0);
   this.vStar2.Name = "vStar2";
   this.vStar2.Size = new System.Drawing.Size(13, 13);
   this.vStar2.TabIndex = 1;
   this.vStar2.TabStop = false;
   this.vStar2.Tag = "2";
   this.vStar2.MouseLeave += new System.EventHandler(this.vStar_MouseLeave);
   this.vStar2.Click += new System.EventHandler(this.vStar_Click);
   this.vStar2.MouseEnter += new System.EventHandler(this.vStar_MouseEnter);
   // 
   // vStar3
   // 
   this.vStar3.ImageFromIconPack = "Star_nb16";
   this.vStar3.Location = new System.Drawing.Point(38, 0);
   this.vStar3.Name = "vStar3";
   this.vStar3.Size = new System.Drawing.Size(13, 13);
   this.vStar3.TabIndex = 2;
   this.vStar3.TabStop = false;
   this.vStar3.Tag = "3";
   this.vStar3.MouseLeave += new System.EventHandler(this.vStar_MouseLeave);
   this.vStar3.Click += new System.EventHandler(this.vStar_Click);
   this.vStar3.MouseEnter += new System.EventHandler(this.vStar_MouseEnter);
   // 
   // vStar4
   // 
   this.vStar4.ImageFromIconPack = "Star_nb16";
   this.vStar4.Location = new System.Drawing.Point(57, 0);
   this.vStar4.Name = "vStar4";
   this.vStar4.Size = new System.Drawing.Size(13, 13);
   this.vStar4.TabIndex = 3;
   this.vStar4.TabStop = false;
   this.vStar4.Tag = "4";
   this.vStar4.MouseLeave += new System.EventHandler(this.vStar_MouseLeave);
   this.vStar4.Click += new System.EventHandler(this.vStar_Click);
   this.vStar4.MouseEnter += new System.EventHandler(this.vStar_MouseEnter);
   // 
   // vStar5
   // 
   this.vStar5.ImageFromIconPack = "Star_nb16";
   this.vStar5.Location = new System.Drawing.Point(76, 0);
   this.vStar5.Name = "vStar5";
   this.vStar5.Size = new System.Drawing.Size(13, 13);
   this.vStar5.TabIndex = 4;
   this.vStar5.TabStop = false;
   this.vStar5.Tag = "5";
   this.vStar5.MouseLeave += new System.EventHandler(this.vStar_MouseLeave);
   this.vStar5.Click += new System.EventHandler(this.vStar_Click);
   this.vStar5.MouseEnter += new System.EventHandler(this.vStar_MouseEnter);
   // 
   // AvNotation
   // 
   this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
   this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
   this.BackColor = System.Drawing.SystemColors.Control;
   this.Controls.Add(this.vStar5);
   this.Controls.Add(this.vStar4);
   this.Controls.Add(this.vStar3);
   this.Controls.Add(this.vStar2);
   this.Controls.Add(this.vStar1);
   this.MaximumSize = new System.Drawing.Size(90, 13);
   this.MinimumSize = new System.Drawing.Size(90, 13);
   this.Name = "AvNotation";
   this.Size = new System.Drawing.Size(90, 13);
   ((System.ComponentModel.ISupportInitialize)(this.vStar1)).EndInit();
   ((System.ComponentModel.ISupportInitialize)(this.vStar2)).EndInit();
   ((System.ComponentModel.ISupportInitialize)(this.vStar3)).EndInit();
   ((System.ComponentModel.ISupportInitialize)(this.vStar4)).EndInit();
   ((System.ComponentModel.ISupportInitialize)(this.vStar5)).EndInit();
   this.ResumeLayout(false);

  }

  #endregion
 }
}
