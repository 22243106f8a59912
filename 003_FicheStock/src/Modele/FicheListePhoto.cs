/*
 * Shows one photo tile for each criterion of a MetierModele in a flow panel, with a toolbar that
 * resizes the tiles and copies photos between them. CalculListePhoto keeps _Dic, keyed by
 * MagicNumber, in step with the model's criteria by creating, relabelling or removing BlockPhoto
 * tiles. The tiles share _ListeSelect with this control, and the click and key handlers set their
 * MultiFocus flags to form a multi-selection. Both toolbar buttons start DesignProgress jobs that
 * walk _Dic under _MutexDic and call ClonePhoto on tiles. TabFormPhoto hosts one ListePhoto and
 * refreshes it from a ParamModeleModif context control; two enums carry display labels in
 * Description attributes.
 */
using System;
using System.ComponentModel;

using System.Windows.Forms;

using System.Drawing;

using Type = System.Type;
using String = System.String;

using RepGestionBase;

using RepGestionBase.Objets;
using RepGestionBase.Objets.PhotosCollection;

using RepCommon;
using norteRo.DataSet;
using norteRo.Metier.Mouvement;
using RepClient.Factures;

using LoadResources;
using System.Threading;
using System.Collections.Generic;
using RepGestionBase.Replication;

namespace FicheStock.Modele
{
  /// <summary>
  /// CalculListePhoto(MetierModele) must run first: until then _MetierModele is null and _Dic is
  /// empty, so the single-criterion overload and both clone buttons have nothing to act on.
  /// </summary>
  public class ListePhoto : VegaControl.VUserControl
  {
    private MetierModele           _MetierModele          = null;
    /// <summary>
    /// Size given to each new tile and, through NewTaille, to each existing one; the default
    /// 200x150 matches the "200 4/3" text the constructor puts in the combo box (200 * 3 / 4 =
    /// 150).
    /// </summary>
    private System.Drawing.Size    _Size                  = new System.Drawing.Size(200,150);
    /// <summary>
    /// One entry per displayed criterion, keyed by its MagicCritMod; the entry's tile is also a
    /// child of vFlowLayoutPanel1, so adding or removing a tile must update both.
    /// </summary>
    private Dictionary<MagicNumber, _InfoGraph> _Dic      = new Dictionary<MagicNumber, _InfoGraph>();
    /// <summary>
    /// Held around each walk of _Dic in CalculListePhoto(MetierModele) and in the clone job
    /// delegates.
    /// </summary>
    private readonly object        _MutexDic              = new object();

    private ToolStripContainer toolStripContainer1;
    private ToolStrip toolStrip1;
    private ToolStripComboBox toolStripComboBox1;
    private ToolStripLabel toolStripLabel1;
    private VegaControl.VFlowLayoutPanel vFlowLayoutPanel1;
    private ToolStripButton vToolRep;
    private ToolStripButton vToolAll;

    /// <summary> 
    /// Variable nécessaire au concepteur.
    /// </summary>
    private System.ComponentModel.IContainer components = null;

    /// <summary>
    /// Handed to every BlockPhoto at creation, so the tiles share it with this control; code here
    /// only reads it, using its last element as the anchor for Ctrl and Shift clicks and as the
    /// tile to focus.
    /// </summary>
    private List<BlockPhoto> _ListeSelect = new List<BlockPhoto>();





    public ListePhoto()
    {
      // Cet appel est requis par le Concepteur Windows Forms
      this.InitializeComponent();
      this.toolStripComboBox1.Text = "200 4/3";
    }

    /// <summary>
    /// Recalcul la liste dans l'ordre voulu
    /// </summary>
    public void CalculListePhoto(MetierModele MetierModele)
    {
      _MetierModele = MetierModele;

      Control c = this.vFlowLayoutPanel1;
      // Layout stays suspended for the whole batch of adds and removes and is resumed in finally
      // without forcing a layout pass.
      this.SuspendLayout();
      try
      {
        List<MagicNumber>       listSupp = new List<MagicNumber>();

        lock (_MutexDic)
        {
          // First pass only collects keys whose criterion no longer exists or is quarantined as
          // Exclue; removal waits for the second loop because _Dic cannot change while its Keys
          // are enumerated.
          foreach (MagicNumber k in _Dic.Keys)
            if (MetierModele.GetCritModExist(k) == false)
              listSupp.Add(k);
            else if (MetierModele.GetCritModQuarantaine(k) == TypeQuarantaine.Exclue)
              listSupp.Add(k);

          foreach (MagicNumber k in listSupp)
          {
            // Each removed tile is closed, unhooked from the click handler and taken off the panel
            // before its entry is dropped.
            _Dic[k].BlocPhoto.Close();
            _Dic[k].BlocPhoto.EvMouseClique -= new EventHandler(BlocPhoto_EvMouseClique);
            c.Controls.Remove(_Dic[k].BlocPhoto);
            _Dic.Remove(k);
          }

          // Tracks sequence numbers among kept criteria; meeting a number a second time means two
          // criteria share one photo sequence. Example: No_SequencePhoto values 5, 7, 5 set
          // UnRepresentant at the third criterion, while 5, 7, null leave it false because null is
          // skipped.
          Dictionary<long?, bool>   dicSequence = new Dictionary<long?,bool>();
          bool   UnRepresentant = false;
          foreach (MetierModele.CritMod Crit in MetierModele.GetCritMods())
          {
            if (Crit.Quarantaine == TypeQuarantaine.Exclue)
              continue;

            if (Crit.No_SequencePhoto.HasValue)
            {
              if (dicSequence.ContainsKey(Crit.No_SequencePhoto))
              {
                if (Crit.No_SequencePhoto.HasValue)
                  UnRepresentant = true;
              }
              else
                dicSequence.Add(Crit.No_SequencePhoto, true);
            }

            // Only criteria without a tile get one, sized to the current _Size; existing tiles are
            // reused and just get their label and sequence refreshed below.
            if (_Dic.ContainsKey(Crit.MagicCritMod) == false)
            {
              _InfoGraph graph = new _InfoGraph();
              graph.CritMod = Crit;
              graph.BlocPhoto = new BlockPhoto(_ListeSelect, Crit, _MetierModele);
              graph.BlocPhoto.EvMouseClique += new EventHandler(BlocPhoto_EvMouseClique);
              graph.BlocPhoto.Size = _Size;
              _Dic.Add(Crit.MagicCritMod, graph);
              c.Controls.Add(graph.BlocPhoto);
            }
            _Dic[Crit.MagicCritMod].BlocPhoto.Libelle              = this._FormatLibelle(Crit);
            _Dic[Crit.MagicCritMod].BlocPhoto.No_SequencePhoto     = Crit.No_SequencePhoto;
          }
          // vToolRep appears only when some sequence is shared, and vToolAll is usable only when
          // none is.
          this.vToolRep.Visible = UnRepresentant;
          this.vToolAll.Enabled = UnRepresentant == false;
        }
      }
      finally  { this.ResumeLayout(false); }
    }
    /// <summary>
    /// Refreshes one tile after a single criterion changes; unknown keys are ignored, so a new
    /// criterion needs the MetierModele overload to get a tile, and existence and quarantine are
    /// not rechecked here.
    /// </summary>
    public void CalculListePhoto(MagicNumber MagicCritMod)
    {
      if (_Dic.ContainsKey(MagicCritMod))
      {
        MetierModele.CritMod      crit = _MetierModele.GetCritMod(MagicCritMod);
        _Dic[MagicCritMod].BlocPhoto.Libelle              = this._FormatLibelle(crit);
        _Dic[MagicCritMod].BlocPhoto.No_SequencePhoto     = crit.No_SequencePhoto;
      }
    }
    /// <summary>
    /// Builds the label from the four Niveau values, each passed through StylePrenom and combined
    /// by SansChaineVide, then appends " [Libelle]" when Libelle is not empty.
    /// </summary>
    private string _FormatLibelle(MetierModele.CritMod CritMod)
    {
      string    Lab = TemplateObjet.API.FormatString.SansChaineVide(
            TemplateObjet.API.FormatString.StylePrenom(CritMod.Niveau1),
            TemplateObjet.API.FormatString.StylePrenom(CritMod.Niveau2),
            TemplateObjet.API.FormatString.StylePrenom(CritMod.Niveau3),
            TemplateObjet.API.FormatString.StylePrenom(CritMod.Niveau4));
      if (CritMod.Libelle != "") Lab += string.Format(" [{0}]",TemplateObjet.API.FormatString.StylePrenom(CritMod.Libelle));
      return Lab;
    }

    private void toolStripComboBox1_SelectedIndexChanged(object sender, EventArgs e)
    {
      // Picking from the list and typing both go through NewTaille, which ignores text it cannot
      // parse.
      this.NewTaille(toolStripComboBox1.Text);
    }
    /// <summary>
    /// Accepts "W" for a square, "W 4/3", "W 16/9" or "W H", with each typed number in 10..20000;
    /// ratio heights use integer division. Examples: "300 16/9" gives 300x168 (2700 / 16 = 168.75
    /// truncated), "250" gives 250x250, and "5 4/3" or "200 abc" leaves the size unchanged.
    /// </summary>
    private void NewTaille(string Ref)
    {
      string[]   spl = Ref.Split(' ');
      // Three or more parts are rejected, such as "200 4 3", or "200  4/3" with a double space,
      // which splits into "200", "" and "4/3".
      if (spl.Length > 2) return;

      int        w = 0;
      try
      {
        // Convert.ToInt32 throws on empty, non-numeric or overflowing text, and the catch turns
        // that into keeping the current size.
        w = Convert.ToInt32(spl[0]);
        if (w > 20000 || w < 10) return;
      }
      catch { return; }
      if (spl.Length == 1)
      {
        _Size.Width = w; _Size.Height = w;
      }
      else if (spl[1] == "4/3")
      {
        _Size.Width = w; _Size.Height = (w * 3) / 4;
      }
      else if (spl[1] == "16/9")
      {
        _Size.Width = w; _Size.Height = (w * 9) / 16;
      }
      else
      {
        int        h = 0;
        try
        {
          h = Convert.ToInt32(spl[1]);
          if (h > 20000 || h < 10) return;
        }
        catch { return; }

        _Size.Width = w; _Size.Height = h;
      }

      // The new size goes to every panel child at once; tiles created later take _Size in
      // CalculListePhoto.
      this.SuspendLayout();
      try
      {
        foreach (Control c in this.vFlowLayoutPanel1.Controls)
          c.Size = _Size;
      }
      finally { this.ResumeLayout(false); }
    }

    private void toolStripComboBox1_TextUpdate(object sender, EventArgs e)
    {
      this.NewTaille(toolStripComboBox1.Text);
    }
    #region Code pour la sélection
    protected override bool ProcessCmdKey(ref Message msg, Keys keyData)
    {
      switch (keyData)
      {
        case Keys.Tab:
        case Keys.Shift | Keys.Tab:
          if (this.ContainsFocus) this._AnnuleAllSelect();
          break;
        case Keys.Control | Keys.A:
          this._SelectAll();
          // Ctrl+A also works when focus is outside; the last tile in _ListeSelect is then focused
          // so later keys reach the tiles.
          if (!this.ContainsFocus && this._ListeSelect.Count > 0)
          {
            _ListeSelect[_ListeSelect.Count - 1].Select();
            _ListeSelect[_ListeSelect.Count - 1].Invalidate();
          }
          return true;
        case Keys.Control | Keys.I:
          this._InverceAll();
          // After inverting, focus goes to the last tile in _ListeSelect or, when it is empty, to
          // the first tile, which is also marked.
          if (this._ListeSelect.Count > 0)
          {
            _ListeSelect[_ListeSelect.Count - 1].Select();
            _ListeSelect[_ListeSelect.Count - 1].Invalidate();
          }
          else if (this.vFlowLayoutPanel1.Controls.Count > 0)
          {
            this.vFlowLayoutPanel1.Controls[0].Select();
            this.vFlowLayoutPanel1.Controls[0].Invalidate();
            ((BlockPhoto)this.vFlowLayoutPanel1.Controls[0]).MultiFocus = true;
          }
          return true;
      }
      return base.ProcessCmdKey(ref msg, keyData);
    }
    private void BlocPhoto_EvMouseClique(object sender, EventArgs e)
    {
      Control       current = (Control)sender;

      // ModifierKeys must match exactly, so combinations such as Alt+Ctrl fall through to the
      // default single selection, as does any modified click while focus is outside this control.
      switch (ModifierKeys)
      {
        case Keys.Control:
          if (this.ContainsFocus)
          {
            // The previous anchor is marked so a Ctrl-click never drops it from the
            // multi-selection.
            Control ClickPrec = this._GetLastFocus();
            if (ClickPrec != null && ClickPrec != current)
              ((BlockPhoto)ClickPrec).MultiFocus = true;
            ((BlockPhoto)current).MultiFocus = !((BlockPhoto)current).MultiFocus;
            // A newly marked tile takes focus; unmarking the focused tile sends focus back to the
            // last tile in _ListeSelect.
            if (((BlockPhoto)current).MultiFocus)
            {
              current.Select();
              current.Invalidate();
            }
            else if (current.ContainsFocus)
            {
              current.Invalidate();
              if (this._ListeSelect.Count > 0)
              {
                _ListeSelect[_ListeSelect.Count - 1].Select();
                _ListeSelect[_ListeSelect.Count - 1].Invalidate();
              }
              else
              {
                ((BlockPhoto)ClickPrec).MultiFocus = true;
              }
            }
            return;
          }
          break;

        case Keys.Shift:
          if (this.ContainsFocus)
          {
            Control       dernierClick = _GetLastFocus();
            if (dernierClick == null) return;

            bool       AncienFocus = false;
            // AncienFocus flips when passing the anchor and when passing the clicked tile, so it
            // is true from the first of the two up to just before the second, in panel order.
            // Example: tiles T1..T5, anchor T2, click T4: T2 and T3 are marked, T1, T4 and T5
            // unmarked, and T4 is marked after the loop.
            foreach (Control c in this.vFlowLayoutPanel1.Controls)
            {
              if (c is BlockPhoto == false)
                continue;
              if (c == dernierClick)
                AncienFocus = !AncienFocus;
              if (c == current)
                AncienFocus = !AncienFocus;
              if (((BlockPhoto)c).MultiFocus != AncienFocus)
              {
                ((BlockPhoto)c).MultiFocus = AncienFocus;
                c.Invalidate();
              }
            }

            ((BlockPhoto)current).MultiFocus = true;
            current.Invalidate();
            ((BlockPhoto)dernierClick).ForceSelectEnd();
            return;
          }
          break;
        case Keys.Control | Keys.Shift:
          if (this.ContainsFocus)
          {
            Control       dernierClick = _GetLastFocus();
            if (dernierClick == null) return;

            bool       AncienFocus = false;
            foreach (Control c in this.vFlowLayoutPanel1.Controls)
            {
              if (c is BlockPhoto == false)
                continue;
              if (c == dernierClick)
                AncienFocus = !AncienFocus;
              if (c == current)
                AncienFocus = !AncienFocus;
              // Unlike plain Shift, this pass only adds marks; tiles outside the range keep their
              // state.
              if (((BlockPhoto)c).MultiFocus == false && AncienFocus)
              {
                ((BlockPhoto)c).MultiFocus = true;
                c.Invalidate();
              }
            }

            ((BlockPhoto)current).MultiFocus = true;
            current.Invalidate();
            ((BlockPhoto)dernierClick).ForceSelectEnd();
            return;
          }
          break;
      }

      //  Traitement par défaut
      this._AnnuleAllSelect();
      ((BlockPhoto)current).MultiFocus = true;
      current.Select();
      current.Invalidate();

    }
    /// <summary>
    /// Non-tile children are skipped, and only tiles whose flag changes are repainted.
    /// </summary>
    private void _AnnuleAllSelect()
    {
      foreach (Control c in this.vFlowLayoutPanel1.Controls)
      {
        if (c is BlockPhoto == false)
          continue;
        if (((BlockPhoto)c).MultiFocus)
          if (((BlockPhoto)c).MultiFocus)
          {
            ((BlockPhoto)c).MultiFocus = false;
            c.Invalidate();
          }
      }
    }
    /// <summary>
    /// Marks every tile, repainting only those that were unmarked.
    /// </summary>
    private void _SelectAll()
    {
      foreach (Control c in this.vFlowLayoutPanel1.Controls)
      {
        if (((BlockPhoto)c).MultiFocus == false)
        {
          ((BlockPhoto)c).MultiFocus = true;
          c.Invalidate();
        }
      }
    }
    /// <summary>
    /// Flips each tile's mark and repaints all tiles; with nothing marked this selects everything.
    /// </summary>
    private void _InverceAll()
    {
      foreach (Control c in this.vFlowLayoutPanel1.Controls)
      {
        if (c is BlockPhoto)
        {
          ((BlockPhoto)c).MultiFocus = !((BlockPhoto)c).MultiFocus;
          c.Invalidate();
        }
      }
    }
    /// <summary>
    /// Anchor for Ctrl and Shift clicks; null when _ListeSelect is empty, which makes Shift clicks
    /// return without change.
    /// </summary>
    private Control _GetLastFocus()
    {
      if (this._ListeSelect.Count > 0)
        return this._ListeSelect[_ListeSelect.Count - 1];
      return null;
    }

    /// <summary>
    /// Returns the first panel child that has keyboard focus itself or in a descendant;
    /// vToolAll_Click uses it as the reference tile.
    /// </summary>
    private Control _GetFocus()
    {
      foreach (Control c in this.vFlowLayoutPanel1.Controls)
      {
        if (c.ContainsFocus || c.Focused)
          return c;
      }
      return null;
    }

    #endregion





    /// <summary>
    /// Links a criterion to its tile; Clone is read and set only by vToolRep_Click, on a sequence
    /// representative.
    /// </summary>
    private class _InfoGraph
    {
      public MetierModele.CritMod      CritMod;
      public BlockPhoto BlocPhoto;
      public bool       Clone;
    }

    /// <summary>
    /// For each No_SequencePhoto, the first tile met in _Dic order becomes the representative. In
    /// the job, each other tile with that sequence calls ClonePhoto with the representative, and
    /// for the first such tile the representative also calls ClonePhoto with that tile, once per
    /// sequence.
    /// </summary>
    private void vToolRep_Click(object sender, EventArgs e)
    {
      DesignProgress.Traitment   traitment = new DesignProgress.Traitment();
      // Filled under the lock before the job starts and captured by the job delegate.
      Dictionary<long?, _InfoGraph>     dicSequence = new Dictionary<long?, _InfoGraph>();
      lock (_MutexDic)
      {
        foreach (_InfoGraph graph in _Dic.Values)
        {
          long? Sequence = graph.CritMod.No_SequencePhoto;
          if (Sequence.HasValue && dicSequence.ContainsKey(Sequence) == false)
            dicSequence.Add(Sequence, graph);
        }
      }

      //  Clonage des photos
      traitment.TraitmentProc += new DesignProgress.Traitment.TraitmentEventHandler(

        delegate (DesignProgress.Traitment Source, TemplateObjet.ProgressStats Stats)
        {
          lock (_MutexDic)
          {
            foreach (_InfoGraph graph in _Dic.Values)
            {
              long? SequenceKey = graph.CritMod.No_SequencePhoto;
              if (SequenceKey.HasValue == false || dicSequence.ContainsKey(SequenceKey) == false)
                continue;
              BlockPhoto  Ref = dicSequence[SequenceKey].BlocPhoto;
              if (graph.BlocPhoto == Ref)
                continue;
              //  Clonage des representant
              graph.BlocPhoto.ClonePhoto(Source, Ref);
              // Clone is stored on the representative's own _InfoGraph in _Dic, so it stays set
              // after this job ends.
              if (dicSequence[SequenceKey].Clone == false)
              {
                //  Clonage du représentant
                Ref.ClonePhoto(Source, graph.BlocPhoto);
                dicSequence[SequenceKey].Clone = true;
              }
            }
          }
        }
        );
      traitment.TraitmentComplete += new DesignProgress.Traitment.TraitmentCompleteEventHandler(

        delegate (DesignProgress.Traitment Source, System.Exception Error, ref bool ExceptionHandled)
          {
            // On success vToolRep hides and vToolAll becomes usable; on error both keep their
            // state.
            if (Error == null)
            {
              this.vToolRep.Visible = false;
              this.vToolAll.Enabled = true;
            }
          }
        );
      traitment.BeginExecute(this.FindForm());

      System.Threading.Thread.Sleep(300);
    }
    /// <summary>
    /// Copies the focused tile's photos to the other selected tiles when more than one is selected,
    /// and to every tile when one is selected. With none selected it only warns.
    /// </summary>
    private void vToolAll_Click(object sender, EventArgs e)
    {
      if (this._ListeSelect.Count == 0)
      {
        MessageBox.Show(this.FindForm(), LoadPack.Translate("Aucune image de référence n'est sélectionnée!"), LoadPack.Translate("Aucune sélection"), MessageBoxButtons.OK, MessageBoxIcon.Warning);
        return;
      }
      DesignProgress.Traitment   traitment = new DesignProgress.Traitment();

      // Without a focused tile there is no reference to copy from.
      BlockPhoto  bref = (BlockPhoto)this._GetFocus();
      if (bref == null) return;

      //  Clonage des photos
      if (this._ListeSelect.Count > 1)
        traitment.TraitmentProc += new DesignProgress.Traitment.TraitmentEventHandler(

          delegate (DesignProgress.Traitment Source, TemplateObjet.ProgressStats Stats)
          {
            lock (_MutexDic)
            {
              foreach (_InfoGraph graph in _Dic.Values)
              {
                // The reference tile is skipped so it never clones onto itself, and only marked
                // tiles receive the copy.
                if (graph.BlocPhoto != bref && graph.BlocPhoto.MultiFocus)
                  graph.BlocPhoto.ClonePhoto(Source, bref);
              }
            }
          }
          );
      else
        traitment.TraitmentProc += new DesignProgress.Traitment.TraitmentEventHandler(

          delegate (DesignProgress.Traitment Source, TemplateObjet.ProgressStats Stats)
          {
            lock (_MutexDic)
            {
              foreach (_InfoGraph graph in _Dic.Values)
              {
                if (graph.BlocPhoto != bref)
                  graph.BlocPhoto.ClonePhoto(Source, bref);
              }
            }
          }
          );
      traitment.TraitmentComplete += new DesignProgress.Traitment.TraitmentCompleteEventHandler(

        delegate (DesignProgress.Traitment Source, System.Exception Error, ref bool ExceptionHandled)
          {
            // Only vToolRep is hidden here; vToolAll keeps its enabled state.
            if (Error == null)
              this.vToolRep.Visible = false;
          }
        );
      traitment.BeginExecute(this.FindForm());

      System.Threading.Thread.Sleep(300);
    }
    #region Composants manipulés par le Concepteur Windows Forms

    /// <summary> 
    /// Nettoyage des ressources utilisées.
    /// </summary>
    protected override void Dispose(bool disposing)
    {
      if (disposing && (components != null))
      {
        components.Dispose();
      }
      base.Dispose(disposing);
    }

    #region Code généré par le Concepteur de composants

    /// <summary> 
    /// Méthode requise pour la prise en charge du concepteur - ne modifiez pas
    /// le contenu de cette méthode avec l'éditeur de code.
    /// </summary>
    private void InitializeComponent()
    {
      System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(ListePhoto));
      this.vFlowLayoutPanel1 = new VegaControl.VFlowLayoutPanel();
      this.toolStripContainer1 = new System.Windows.Forms.ToolStripContainer();
      this.toolStrip1 = new System.Windows.Forms.ToolStrip();
      this.toolStripLabel1 = new System.Windows.Forms.ToolStripLabel();
      this.toolStripComboBox1 = new System.Windows.Forms.ToolStripComboBox();
      this.vToolRep = new System.Windows.Forms.ToolStripButton();
      this.vToolAll = new System.Windows.Forms.ToolStripButton();
      this.toolStripContainer1.ContentPanel.SuspendLayout();
      this.toolStripContainer1.TopToolStripPanel.SuspendLayout();
      this.toolStripContainer1.SuspendLayout();
      this.toolStrip1.SuspendLayout();
      this.SuspendLayout();
      // 
      // vFlowLayoutPanel1
      // 
      this.vFlowLayoutPanel1.AutoScroll = true;
      this.vFlowLayoutPanel1.AutoSize = true;
      this.vFlowLayoutPanel1.BackColor = System.Drawing.SystemColors.Control;
      this.vFlowLayoutPanel1.Dock = System.Windows.Forms.DockStyle.Fill;
      this.vFlowLayoutPanel1.Location = new System.Drawing.Point(0, 0);
      this.vFlowLayoutPanel1.Name = "vFlowLayoutPanel1";
      this.vFlowLayoutPanel1.Size = new System.Drawing.Size(740, 270);
      this.vFlowLayoutPanel1.TabIndex = 0;
      // 
      // toolStripContainer1
      // 
      // 
      // toolStripContainer1.ContentPanel
      // 
      this.toolStripContainer1.ContentPanel.Controls.Add(this.vFlowLayoutPanel1);
      this.toolStripContainer1.ContentPanel.Size = new System.Drawing.Size(740, 270);
      this.toolStripContainer1.Dock = System.Windows.Forms.DockStyle.Fill;
      this.toolStripContainer1.Location = new System.Drawing.Point(0, 0);
      this.toolStripContainer1.Name = "toolStripContainer1";
      this.toolStripContainer1.Size = new System.Drawing.Size(740, 295);
      this.toolStripContainer1.TabIndex = 1;
      this.toolStripContainer1.Text = "toolStripContainer1";
      // 
      // toolStripContainer1.TopToolStripPanel
      // 
      this.toolStripContainer1.TopToolStripPanel.Controls.Add(this.toolStrip1);
      this.toolStripContainer1.TopToolStripPanel.RenderMode = System.Windows.Forms.ToolStripRenderMode.System;
      // 
      // toolStrip1
      // 
      this.toolStrip1.BackColor = System.Drawing.SystemColors.Control;
      this.toolStrip1.Dock = System.Windows.Forms.DockStyle.None;
      this.toolStrip1.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.toolStripLabel1,
            this.toolStripComboBox1,
            this.vToolRep,
            this.vToolAll});
      this.toolStrip1.Location = new System.Drawing.Point(3, 0);
      this.toolStrip1.Name = "toolStrip1";
      this.toolStrip1.Size = new System.Drawing.Size(613, 25);
      this.toolStrip1.TabIndex = 0;
      // 
      // toolStripLabel1
      // 
      this.toolStripLabel1.Name = "toolStripLabel1";
      this.toolStripLabel1.Size = new System.Drawing.Size(96, 22);
      this.toolStripLabel1.Text = "Taille des photos";
      // 
      // toolStripComboBox1
      // 
      this.toolStripComboBox1.Items.AddRange(new object[] {
            "100 4/3",
            "200 4/3",
            "300 4/3",
            "400 4/3",
            "500 4/3",
            "600 4/3",
            "100 16/9",
            "200 16/9",
            "300 16/9",
            "400 16/9",
            "500 16/9",
            "600 16/9"});
      this.toolStripComboBox1.Name = "toolStripComboBox1";
      this.toolStripComboBox1.Size = new System.Drawing.Size(121, 25);
      this.toolStripComboBox1.ToolTipText = "Tailles des photos";
      this.toolStripComboBox1.SelectedIndexChanged += new System.EventHandler(this.toolStripComboBox1_SelectedIndexChanged);
      this.toolStripComboBox1.TextUpdate += new System.EventHandler(this.toolStripComboBox1_TextUpdate);
      // 
      // vToolRep
      // 
      this.vToolRep.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Text;
      this.vToolRep.Image = ((System.Drawing.Image)(resources.GetObject("vToolRep.Image")));
      this.vToolRep.ImageTransparentColor = System.Drawing.Color.Magenta;
      this.vToolRep.Name = "vToolRep";
      this.vToolRep.Size = new System.Drawing.Size(141, 22);
      this.vToolRep.Text = "Une séquence par critère";
      this.vToolRep.Click += new System.EventHandler(this.vToolRep_Click);
      // 
      // vToolAll
      // 
      this.vToolAll.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Text;
      this.vToolAll.Image = ((System.Drawing.Image)(resources.GetObject("vToolAll.Image")));
      this.vToolAll.ImageTransparentColor = System.Drawing.Color.Magenta;
      this.vToolAll.Name = "vToolAll";
      this.vToolAll.Size = new System.Drawing.Size(210, 22);
      this.vToolAll.Text = "Même séquence pour tous les critères";
      this.vToolAll.Click += new System.EventHandler(this.vToolAll_Click);
      // 
      // ListePhoto
      // 
      this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
      this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
      this.Controls.Add(this.toolStripContainer1);
      this.Name = "ListePhoto";
      this.Size = new System.Drawing.Size(740, 295);
      this.toolStripContainer1.ContentPanel.ResumeLayout(false);
      this.toolStripContainer1.ContentPanel.PerformLayout();
      this.toolStripContainer1.TopToolStripPanel.ResumeLayout(false);
      this.toolStripContainer1.TopToolStripPanel.PerformLayout();
      this.toolStripContainer1.ResumeLayout(false);
      this.toolStripContainer1.PerformLayout();
      this.toolStrip1.ResumeLayout(false);
      this.toolStrip1.PerformLayout();
      this.ResumeLayout(false);

    }

    #endregion
    #endregion
  }

  /// <summary>
  /// Tab page holding a single ListePhoto that follows a ParamModeleModif context control.
  /// </summary>
  public class TabFormPhoto : AvForm.FormFlottante.TabForm
  {
    public TabFormPhoto()
    {
      InitializeComponent();
    }

    private ParamModeleModif   _ParamModeleModif       = null;
    /// <summary>
    /// The first ParamModeleModif received is stored and subscribed once; a later one is not
    /// stored, yet each call recalculates from the stored one. Change events that carry a
    /// MagicCritMod refresh one tile, and the others rebuild the whole list.
    /// </summary>
    public override void ReturnControl(Control ContextControl)
    {
      if (ContextControl is ParamModeleModif)
      {
        if (_ParamModeleModif == null)
        {
          _ParamModeleModif = (ParamModeleModif)ContextControl;
          _ParamModeleModif.EvCritModModification += delegate(object sender, ParamModeleModif.EventArgsCritModModification e)
              {
                if (e.MagicCritMod != null)
                  listePhoto1.CalculListePhoto(e.MagicCritMod);
                else
                  listePhoto1.CalculListePhoto(_ParamModeleModif._MetierModele);
              };
        }
        listePhoto1.CalculListePhoto(_ParamModeleModif._MetierModele);
      }
      base.ContextControlChanged(ContextControl, this.IsVisible);
    }
    /// <summary>
    /// Every context change rebuilds the list from the stored model, whatever control is passed in.
    /// </summary>
    public override void ContextControlChanged(Control ContextControl, bool IsVisible)
    {
      if (_ParamModeleModif != null)
        listePhoto1.CalculListePhoto(_ParamModeleModif._MetierModele);
      base.ContextControlChanged(ContextControl, IsVisible);
    }

    #region Composants manipulés par le Concepteur Windows Forms

    /// <summary> 
    /// Variable nécessaire au concepteur.
    /// </summary>
    private System.ComponentModel.IContainer components = null;

    /// <summary> 
    /// Nettoyage des ressources utilisées.
    /// </summary>
    protected override void Dispose(bool disposing)
    {
      if (disposing)
      {
        if (components != null)
        {
          components.Dispose();
        }
      }
      base.Dispose(disposing);
    }

    #region Code généré par le Concepteur de composants

    /// <summary> 
    /// Méthode requise pour la prise en charge du concepteur - ne modifiez pas 
    /// le contenu de cette méthode avec l'éditeur de code.
    /// </summary>
    private void InitializeComponent()
    {
      this.listePhoto1 = new FicheStock.Modele.ListePhoto();
      this.SuspendLayout();
      // 
      // listePhoto1
      // 
      this.listePhoto1.Dock = System.Windows.Forms.DockStyle.Fill;
      this.listePhoto1.Location = new System.Drawing.Point(0, 0);
      this.listePhoto1.Name = "listePhoto1";
      this.listePhoto1.Size = new System.Drawing.Size(573, 345);
      this.listePhoto1.TabIndex = 0;
      this.vToolTip.SetToolTip(this.listePhoto1, "");
      // 
      // TabFormPhoto
      // 
      this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
      this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
      this.Controls.Add(this.listePhoto1);
      this.Name = "TabFormPhoto";
      this.NomDeSauveGarde = "tabPhoto";
      this.Size = new System.Drawing.Size(573, 345);
      this.Titre = "Photos";
      this.vToolTip.SetToolTip(this, "");
      this.ResumeLayout(false);

    }

    #endregion
    #endregion
    private ListePhoto listePhoto1;
  }
}

namespace FicheStock
{
  /// <summary>
  /// Each member's display label sits in its Description attribute.
  /// </summary>
  public enum ModeleSuivi
  {
    [Description("Vie totale du produit")]
    VieTotal,
    [Description("Vie depuis la collection")]
    VieCollection,
    [Description("Vie depuis la 1ière date de réception")]
    VieDateLivraison
  }
  /// <summary>
  /// Each member's display label sits in its Description attribute.
  /// </summary>
  public enum TypeAdd
  {
    [Description("Commande interne ou préparation de transfert")]
    CI,
    [Description("Transfert")]
    Tra,
    [Description("Vente en gros")]
    VG
  }
}
