// Replaces the product's TemplateRecord library (not in this repository): record windows made of blocks (FormBlock), each block editing a part of one business object of RepMetier.
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Windows.Forms;
using AvForm;
using DesignProgress;
using LienSGBDM;
using Listes;
using LoadResources;
using RepGestionBase;
using RepMetier;
using TemplateObjet;

namespace TemplateRecord.Block
{
    /// <summary>Boutons que la fenêtre offre pour le bloc montré.</summary>
    public enum BoutonAction { ValiderFermer, UniquementValider, nunchageable }

    public partial class EventArgBoutonAction : EventArgs
    {
        public BoutonAction BoutonAction = BoutonAction.ValiderFermer;
    }

    /// <summary>Données d'ouverture de la fenêtre (contexte donné par la liste).</summary>
    public partial class EventArgData : EventArgs
    {
        public readonly object Data;
        public EventArgData(object Data) { this.Data = Data; }
    }

    /// <summary>Fiche stock qui suit les modèles choisis dans une liste (FicheStock.TabFicheStock).</summary>
    public partial interface ITabFicheStock
    {
        Browse.Browse BrowseCritmod { get; set; }
        /// <summary>Colonne de SqlAddColSelect qui donne le numéro du modèle-critère d'une ligne (-1 : le champ de référence).</summary>
        int PosCustomNoCritmods { get; set; }
    }

    /// <summary>Un bloc de saisie : ses contrôles et les étapes de l'enregistrement du métier.</summary>
    public partial interface IBlockSaisie
    {
        bool CheckData();
        bool AvantEnregistrement(out object[] Options);
        bool ActionEnregistrement(ProgressTraitment ProgressTraitment, object[] Options);
        bool ApresEnregistrement(object[] Options);
        void AddBlockControl(BlockSaisies Parent, Control Control);
    }

    /// <summary>Bloc de saisie sur un métier de type T.</summary>
    public partial interface IBlockSaisie<T> : IBlockSaisie where T : CMetier
    {
        T Metier { get; }
    }

    /// <summary>Le métier ouvert par une fenêtre à blocs, partagé par ses blocs.</summary>
    public partial class CRecordBlock
    {
        internal readonly FormBlockBase _Form;
        internal CRecordBlock(FormBlockBase Form) { _Form = Form; }

        public CMetier Metier { get { return _Form._Metier; } }
        /// <summary>Panneau des choix de blocs ouvert ou fermé.</summary>
        public bool PanelOnOff { get { return _Form.PanelOnOff; } set { _Form.PanelOnOff = value; } }
        /// <summary>Numéro de l'enregistrement écrit (la liste le sélectionne à sa relecture).</summary>
        public void SetNo(long No) { _Form._SetNo(No); }
    }

    /// <summary>Contenant des blocs montrés.</summary>
    public partial class BlockSaisies : Panel
    {
        private readonly CRecordBlock _Metier;
        public BlockSaisies(CRecordBlock Metier) { _Metier = Metier; AutoScroll = true; }
        public CRecordBlock GetMetier() { return _Metier; }
    }

    /// <summary>Bloc : contrôle montré par une fenêtre à blocs, tenu au courant de son métier.</summary>
    public partial class Block : VegaControl.VUserControl, IBlockSaisie
    {
        internal CRecordBlock _Record;
        /// <summary>Le métier de la fenêtre vient d'être (re)chargé : le bloc montre ses valeurs.</summary>
        public event EventHandler EvReAffectation;
        /// <summary>Le bloc reçoit les données d'ouverture de la fenêtre (à la première ouverture du métier).</summary>
        public event EventHandler<EventArgData> EvMetierInit;
        /// <summary>La fenêtre demande quels boutons offrir quand le bloc est montré.</summary>
        public event EventHandler<EventArgBoutonAction> EvBoutonAction;

        protected CRecordBlock _GetMetier { get { return _Record; } }
        public CMetier Metier { get { return _Record == null ? null : _Record.Metier; } }
        protected UserConfort UserConfort { get { return _Record == null ? new UserConfort() : _Record._Form.UserConfort; } }

        public virtual bool CheckData() { return true; }
        public virtual bool AvantEnregistrement(out object[] Options) { Options = new object[0]; return true; }
        public virtual bool ActionEnregistrement(ProgressTraitment ProgressTraitment, object[] Options) { return true; }
        public virtual bool ApresEnregistrement(object[] Options) { return true; }
        /// <summary>Touche reçue par la fenêtre quand le bloc est montré (vrai : traitée).</summary>
        public virtual bool OnProcessCmdKeyInterne(ref Message msg, Keys keyData) { return false; }

        public virtual void AddBlockControl(BlockSaisies Parent, Control Control)
        {
            Control.Dock = DockStyle.Top;
            Parent.Controls.Add(Control);
            Parent.Controls.SetChildIndex(Control, 0);
        }

        /// <summary>Montre ces blocs (et leurs options) dans la fenêtre.</summary>
        protected void ForcePanneaux(Block.BlockParametre.ParametreIBlock[] Blocks)
        {
            if (_Record != null) _Record._Form.Montre(Blocks);
        }

        internal void OnMetierInit(object Data) { if (EvMetierInit != null) EvMetierInit(this, new EventArgData(Data)); }
        internal void OnReAffectation() { if (EvReAffectation != null) EvReAffectation(this, EventArgs.Empty); }
        internal BoutonAction OnBoutonAction()
        {
            EventArgBoutonAction e = new EventArgBoutonAction();
            if (EvBoutonAction != null) EvBoutonAction(this, e);
            return e.BoutonAction;
        }

        /// <summary>Paramètres d'une fenêtre à blocs (les blocs le voient sous ce nom).</summary>
        public partial class BlockParametre
        {
            public string TitreEnCreation = "";
            public string TytreEnModification = "";
            public string TitreAction = "";
            /// <summary>Aide de la fenêtre : ressource "Nom, Assemblage".</summary>
            public string DocumentDAide = "";
            /// <summary>Blocs proposés (chacun avec ses blocs d'options).</summary>
            public readonly List<ParametreIBlock> ListBlock = new List<ParametreIBlock>();
            /// <summary>Liste montrée à côté des blocs.</summary>
            public ParametreIBlock BlockListe = new global::TemplateRecord.Block.BlockParametre.ParametreIBlock();

            /// <summary>Un bloc proposé, son titre de bouton, son explication, son icône, et ses blocs d'options.</summary>
            public partial class ParametreIBlock
            {
                public Block Block;
                public string TitreBouton = "";
                public string Explication = "";
                public string Image = "";
                public int IconSize;
                /// <summary>Montré dès l'ouverture.</summary>
                public bool Ouvert;
                public bool EnCreation = true;
                public bool EnModification = true;
                /// <summary>Ses blocs d'options se montrent avec lui.</summary>
                public bool AvecOptions = true;
                public readonly List<ParametreIBlock> OptionBlock = new List<ParametreIBlock>();
                /// <summary>Liste montrée avec ce bloc (à la place de celle de la fenêtre).</summary>
                public ParametreIBlock BlockListe;

                public ParametreIBlock() { }
                public ParametreIBlock(IBlockSaisie Block, string TitreBouton, string Explication, string Image, int IconSize, bool Ouvert, bool EnCreation, bool EnModification, bool AvecOptions)
                {
                    this.Block = (Block)Block;
                    this.TitreBouton = TitreBouton;
                    this.Explication = Explication;
                    this.Image = Image;
                    this.IconSize = IconSize;
                    this.Ouvert = Ouvert;
                    this.EnCreation = EnCreation;
                    this.EnModification = EnModification;
                    this.AvecOptions = AvecOptions;
                }
            }
        }
    }

    /// <summary>Bloc de saisie (contrôles sur le métier).</summary>
    public partial class VBlockSaisie : Block { }

    /// <summary>Bloc liste : une liste (browseListe) des lignes du métier.</summary>
    public partial class BlockListe : Block
    {
        public Browse.Browse browseListe = new Browse.Browse { Name = "browseListe", Dock = DockStyle.Fill };
        public BlockListe() { Controls.Add(browseListe); }
    }

    /// <summary>Arguments des évènements de métier d'une fenêtre à blocs.</summary>
    public partial class EventArgsMetier<T> : EventArgs where T : CMetier
    {
        public T Metier;
        public readonly ContexteMetier ContexteMetier;
        public readonly string No_Reference;
        public EventArgsMetier(ContexteMetier ContexteMetier, string No_Reference) { this.ContexteMetier = ContexteMetier; this.No_Reference = No_Reference; }
    }

    /// <summary>
    /// Fenêtre à blocs : à gauche les boutons des blocs (BlockParametre.ListBlock), au centre le bloc choisi et ses
    /// options, à droite la liste et vSplitContainerInfo.Panel2 ; Valider passe les étapes d'enregistrement des
    /// blocs montrés (sur un fil à part pour ActionEnregistrement), puis sauvegarde le métier s'il est à créer.
    /// </summary>
    public abstract partial class FormBlockBase : VForm, IBrowseRecordFormTemplate
    {
        internal CMetier _Metier;
        internal readonly CRecordBlock _Record;
        private BlockParametre.BlockParametre _Parametre;
        private readonly Panel _Choix = new Panel { Dock = DockStyle.Left, Width = 190, AutoScroll = true };
        private readonly BlockSaisies _Saisies;
        private readonly Panel _Boutons = new Panel { Dock = DockStyle.Bottom, Height = 36 };
        private readonly VegaControl.VButton _Valider = new VegaControl.VButton { Text = LoadPack.Translate("&Valider"), Anchor = AnchorStyles.Right | AnchorStyles.Bottom, Width = 90 };
        private readonly VegaControl.VButton _Fermer = new VegaControl.VButton { Text = LoadPack.Translate("&Fermer"), Anchor = AnchorStyles.Right | AnchorStyles.Bottom, Width = 90, DialogResult = DialogResult.Cancel };
        private Block.BlockParametre.ParametreIBlock[] _Montres = new Block.BlockParametre.ParametreIBlock[0];
        private readonly List<Block> _Blocks = new List<Block>();
        private readonly UserConfort _UserConfort = new UserConfort();
        private bool _Validated, _Again, _Init;
        protected object _No_Reference;

        /// <summary>Les informations (fiche stock...) à droite des blocs.</summary>
        public readonly VegaControl.VSplitContainer vSplitContainerInfo = new VegaControl.VSplitContainer { Dock = DockStyle.Fill };
        /// <summary>Contexte donné par la liste qui a ouvert la fenêtre.</summary>
        public object Data { get; private set; }
        public UserConfort UserConfort { get { return _UserConfort; } }
        public bool PanelOnOff { get { return _Choix.Visible; } set { _Choix.Visible = value; } }

        protected FormBlockBase()
        {
            _Record = new CRecordBlock(this);
            _Saisies = new BlockSaisies(_Record) { Dock = DockStyle.Fill };
            Size = new Size(1000, 680);
            vSplitContainerInfo.Panel1.Controls.Add(_Saisies);
            _Valider.Location = new Point(_Boutons.Width - 200, 6);
            _Fermer.Location = new Point(_Boutons.Width - 100, 6);
            _Boutons.Controls.Add(_Valider);
            _Boutons.Controls.Add(_Fermer);
            Controls.Add(vSplitContainerInfo);
            Controls.Add(_Choix);
            Controls.Add(_Boutons);
            CancelButton = _Fermer;
            _Fermer.Click += delegate { Close(); };
            _Valider.Click += delegate { Valider(); };
        }

        /// <summary>Blocs de la fenêtre, donnés par le constructeur de la fenêtre.</summary>
        protected void SetBlockParametre(BlockParametre.BlockParametre Parametre)
        {
            _Parametre = Parametre;
            _Choix.Controls.Clear();
            _Blocks.Clear();
            List<Block.BlockParametre.ParametreIBlock> tous = new List<Block.BlockParametre.ParametreIBlock>();
            _Tous(Parametre.ListBlock, tous);
            if (Parametre.BlockListe != null && Parametre.BlockListe.Block != null) tous.Add(Parametre.BlockListe);
            foreach (Block.BlockParametre.ParametreIBlock p in tous)
                if (p.Block != null && !_Blocks.Contains(p.Block)) { p.Block._Record = _Record; _Blocks.Add(p.Block); }
            for (int i = Parametre.ListBlock.Count - 1; i >= 0; i--) _AjouteBouton(Parametre.ListBlock[i]);
            if (Parametre.BlockListe != null && Parametre.BlockListe.Block != null) _AjouteBouton(Parametre.BlockListe);
        }

        private static void _Tous(List<Block.BlockParametre.ParametreIBlock> Liste, List<Block.BlockParametre.ParametreIBlock> Tous)
        {
            foreach (Block.BlockParametre.ParametreIBlock p in Liste)
            {
                if (Tous.Contains(p)) continue;
                Tous.Add(p);
                _Tous(p.OptionBlock, Tous);
                if (p.BlockListe != null) _Tous(new List<Block.BlockParametre.ParametreIBlock> { p.BlockListe }, Tous);
            }
        }

        private void _AjouteBouton(Block.BlockParametre.ParametreIBlock P)
        {
            VegaControl.VButton b = new VegaControl.VButton { Text = P.TitreBouton.Replace("&", ""), Dock = DockStyle.Top, Height = 48, TextAlign = ContentAlignment.MiddleLeft };
            vToolTip.SetToolTip(b, P.Explication);
            b.Click += delegate { Montre(new[] { P }); };
            _Choix.Controls.Add(b);
        }

        /// <summary>Blocs montrés à l'ouverture (à la place de ceux marqués Ouvert).</summary>
        protected void SetDefaultBlock(params Block.BlockParametre.ParametreIBlock[] Blocks) { _Montres = Blocks; }

        /// <summary>Montre ces blocs et leur liste.</summary>
        internal void Montre(Block.BlockParametre.ParametreIBlock[] Blocks)
        {
            _Montres = Blocks;
            _Saisies.SuspendLayout();
            _Saisies.Controls.Clear();
            List<Block> vus = new List<Block>();
            Block.BlockParametre.ParametreIBlock liste = null;
            foreach (Block.BlockParametre.ParametreIBlock p in Blocks)
            {
                _Ajoute(p, vus);
                if (p.BlockListe != null) liste = p.BlockListe;
            }
            if (liste != null) _Ajoute(liste, vus);
            if (vus.Count > 0) vus[vus.Count - 1].Dock = DockStyle.Fill;
            _Saisies.ResumeLayout();
            BoutonAction action = BoutonAction.ValiderFermer;
            foreach (Block b in vus)
            {
                BoutonAction a = b.OnBoutonAction();
                if (a > action) action = a;
            }
            _Valider.Enabled = action != BoutonAction.nunchageable;
        }

        private void _Ajoute(Block.BlockParametre.ParametreIBlock P, List<Block> Vus)
        {
            if (P.Block == null || Vus.Contains(P.Block)) return;
            if (_Metier != null && !(_Metier.IsCreation() ? P.EnCreation : P.EnModification)) return;
            Vus.Add(P.Block);
            P.Block.AddBlockControl(_Saisies, P.Block);
        }

        private List<Block> _BlocsMontres()
        {
            List<Block> l = new List<Block>();
            foreach (Control c in _Saisies.Controls) if (c is Block) l.Add((Block)c);
            l.Reverse();
            return l;
        }

        protected override bool ProcessCmdKey(ref Message msg, Keys keyData)
        {
            foreach (Block b in _BlocsMontres())
                if (b.OnProcessCmdKeyInterne(ref msg, keyData)) return true;
            return base.ProcessCmdKey(ref msg, keyData);
        }

        internal void _SetNo(long No) { _No_Reference = No; }

        /// <summary>Métier à créer (dans un contexte, sur un fil à part).</summary>
        protected abstract CMetier CreationMetier(ContexteMetier Contexte);
        /// <summary>Métier de l'enregistrement No_Reference (sur un fil à part).</summary>
        protected abstract CMetier LoadMetier(ContexteMetier Contexte, string No_Reference);

        /// <summary>Le métier est montré par les blocs.</summary>
        private void _Affecte(CMetier Metier)
        {
            _Metier = Metier;
            Text = Metier.IsCreation() ? _Parametre.TitreEnCreation : _Parametre.TytreEnModification;
            if (!_Init)
            {
                _Init = true;
                foreach (Block b in _Blocks) b.OnMetierInit(Data);
            }
            foreach (Block b in _Blocks) b.OnReAffectation();
            if (_Montres.Length == 0)
            {
                List<Block.BlockParametre.ParametreIBlock> ouverts = _Parametre.ListBlock.FindAll(p => p.Ouvert);
                if (ouverts.Count == 0 && _Parametre.ListBlock.Count > 0) ouverts.Add(_Parametre.ListBlock[0]);
                _Montres = ouverts.ToArray();
            }
            Montre(_Montres);
        }

        /// <summary>Lit (ou crée) le métier sur un fil à part, puis le donne aux blocs.</summary>
        private void _Charge(string No)
        {
            CMetier m = null;
            SGBDM.Action(this, delegate (ContexteFrontEnd c) { m = No == null ? CreationMetier(c) : LoadMetier(c, No); },
                delegate { _Affecte(m); },
                delegate (Exception e) { logger.ULog.AppLog.Error(e); MessageBox.Show(this, e.Message, LoadPack.Translate("Lecture impossible"), MessageBoxButtons.OK, MessageBoxIcon.Error); },
                LoadPack.Translate("Lecture"));
        }

        /// <summary>Enregistre : contrôle, étapes des blocs montrés, puis relit le métier enregistré.</summary>
        public void Valider()
        {
            List<Block> blocs = _BlocsMontres();
            foreach (Block b in blocs) if (!b.CheckData()) return;
            List<object[]> options = new List<object[]>();
            foreach (Block b in blocs)
            {
                object[] o;
                if (!b.AvantEnregistrement(out o)) return;
                options.Add(o);
            }
            Enabled = false;
            Traitment t = new Traitment(_Parametre.TitreAction);
            t.TraitmentProc += delegate (Traitment Source, ProgressStats Stats)
            {
                for (int i = 0; i < blocs.Count; i++)
                    if (!blocs[i].ActionEnregistrement(Source, options[i])) return;
                if (_Metier.IsCreation())
                {
                    _Metier.Sauvegarde(new ContexteFrontEnd(Source));
                    TClassTable l = _Metier.ClassTables.Length > 0 ? _Metier.ClassTables[0] : null;
                    if (l != null && l[l.Comportement.NomNo_Interne] != null) _SetNo(Convert.ToInt64(l[l.Comportement.NomNo_Interne]));
                }
            };
            t.TraitmentComplete += delegate (Traitment Source, Exception Error, ref bool ExceptionHandled)
            {
                Enabled = true;
                if (Error != null)
                {
                    ExceptionHandled = true;
                    logger.ULog.AppLog.Error(Error);
                    MessageBox.Show(this, Error.Message, LoadPack.Translate("Enregistrement impossible"), MessageBoxButtons.OK, MessageBoxIcon.Error);
                    return;
                }
                _Validated = true;
                for (int i = 0; i < blocs.Count; i++) blocs[i].ApresEnregistrement(options[i]);
                if (_No_Reference != null) _Charge(Convert.ToString(_No_Reference));
            };
            t.BeginExecute(this);
        }

        #region IBrowseRecordFormTemplate
        public virtual VForm CreateRecordWindow(Form Parent)
        {
            if (Parent != null && !Parent.IsMdiContainer) Owner = Parent;
            return this;
        }
        public VForm GetWindow() { return this; }
        public object GetActiveReference() { return _No_Reference; }
        public bool GetIfRecordValidated() { return _Validated; }
        public bool GetIfWantToBeRecalled() { return _Again; }
        public void SetAgainFlag(bool Value) { _Again = Value; }
        public virtual void SetBrowseContext(object Data) { this.Data = Data; }

        public void LoadData(object Reference, bool Clone = false, string NamePluginsAddons = "")
        {
            _No_Reference = Reference;
            if (!Visible) Show();
            _Charge(Reference == null ? null : Convert.ToString(Reference));
        }

        public void DeleteRecord(object[] reference, object[] Quarantaine, EventHandler WhenFinishCall)
        {
            if (reference == null || reference.Length == 0) return;
            if (MessageBox.Show(Owner, LoadPack.Translate("Supprimer les enregistrements choisis ?"), LoadPack.Translate("Suppression"), MessageBoxButtons.YesNo, MessageBoxIcon.Question) != DialogResult.Yes)
                return;
            SGBDM.Action(Owner, delegate (ContexteFrontEnd c)
            {
                foreach (object r in reference)
                {
                    CMetier m = LoadMetier(c, Convert.ToString(r));
                    c.SendToReplicateur(m.InstructionDelete(Convert.ToString(r), RepCommon.TypeQuarantaine.Quarantaine));
                }
            }, delegate { if (WhenFinishCall != null) WhenFinishCall(this, EventArgs.Empty); });
        }
        #endregion
    }

    /// <summary>Fenêtre à blocs sur un métier de type T, créé ou lu par ses évènements.</summary>
    public partial class FormBlock<T> : FormBlockBase where T : CMetier
    {
        /// <summary>Métier à créer, dans un contexte (sur un fil à part).</summary>
        public event EventHandler<EventArgsMetier<T>> EvCreationMetierTraitement;
        /// <summary>Métier à créer sans contexte (quand EvCreationMetierTraitement n'en donne pas).</summary>
        public event EventHandler<EventArgsMetier<T>> EvCreationMetierDirect;
        /// <summary>Métier de l'enregistrement e.No_Reference (sur un fil à part).</summary>
        public event EventHandler<EventArgsMetier<T>> EvLoadMetier;

        public T Metier { get { return (T)_Metier; } }

        protected override CMetier CreationMetier(ContexteMetier Contexte)
        {
            EventArgsMetier<T> e = new EventArgsMetier<T>(Contexte, null);
            if (EvCreationMetierTraitement != null) EvCreationMetierTraitement(this, e);
            if (e.Metier == null && EvCreationMetierDirect != null) EvCreationMetierDirect(this, e);
            return e.Metier;
        }

        protected override CMetier LoadMetier(ContexteMetier Contexte, string No_Reference)
        {
            EventArgsMetier<T> e = new EventArgsMetier<T>(Contexte, No_Reference);
            if (EvLoadMetier != null) EvLoadMetier(this, e);
            return e.Metier;
        }
    }
}

namespace TemplateRecord.Block.BlockParametre
{
    /// <summary>Paramètres d'une fenêtre à blocs : titres, blocs proposés, liste.</summary>
    public partial class BlockParametre : Block.BlockParametre { }

    /// <summary>Un bloc proposé par une fenêtre à blocs.</summary>
    public partial class ParametreIBlock : Block.BlockParametre.ParametreIBlock
    {
        public ParametreIBlock() { }
        public ParametreIBlock(IBlockSaisie Block, string TitreBouton, string Explication, string Image, int IconSize, bool Ouvert, bool EnCreation, bool EnModification, bool AvecOptions)
            : base(Block, TitreBouton, Explication, Image, IconSize, Ouvert, EnCreation, EnModification, AvecOptions) { }
    }
}
