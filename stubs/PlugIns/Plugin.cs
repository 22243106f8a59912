// Replaces the product's PlugIns library (not in this repository): a plug-in and the entries it offers to the program.
using System;
using System.Collections;
using System.Collections.Generic;
using IOLicence;
using TemplateObjet.ParamsControl;

namespace PlugIns
{
    /// <summary>Classe lancée par une entrée (menu, sélection...).</summary>
    public partial interface IPluggable
    {
        event EventHandler EvPlugIn;
        void RunPlug(PluginEntry Options, object Param);
    }

    /// <summary>Un plug-in : un nom, une priorité, les spécifiques de licence qu'il demande, ses entrées et ses paramètres.</summary>
    public abstract partial class Plugin : IEnumerable<PluginEntry>
    {
        public delegate void MsgActionEndCallback(MsgActionEndCallbackArgs Args);

        public partial class MsgActionEndCallbackArgs : EventArgs
        {
            public readonly bool Success;
            public MsgActionEndCallbackArgs(bool Success) { this.Success = Success; }
        }

        public PluginManager Manager { get; internal set; }
        private PluginEntry[] _Entries;

        protected virtual string GetName() { return GetType().FullName; }
        protected virtual int GetPriority() { return 0; }
        /// <summary>Spécifiques de licence demandés (séparés par des virgules), vide si aucun.</summary>
        protected virtual string GetSpecificsNeed() { return ""; }
        protected abstract PluginEntry[] GetEntries();

        public string PluginName { get { return GetName(); } }
        public int Priority { get { return GetPriority(); } }

        public virtual void SetParamsList(ParamsSet Params) { }
        public virtual void ApplyParams(IParamsValues Options) { }
        public virtual void NewSessionStarted() { }

        /// <summary>Action demandée par un message (args[0] = nom de l'action) ; vrai si le plug-in l'a prise.</summary>
        public virtual bool MsgActionProcess(object msgWindow, string[] args, MsgActionEndCallback endCallback) { return false; }

        /// <summary>Le plug-in est couvert si la licence porte tous ses spécifiques.</summary>
        public bool ControlLicence(IOLicence.IOLicence Licence)
        {
            string need = GetSpecificsNeed() ?? "";
            return need == "" || (Licence != null && Licence.ContainsAllSpecifics(need));
        }

        internal void Init()
        {
            _Entries = GetEntries() ?? new PluginEntry[0];
            foreach (PluginEntry e in _Entries)
                e.ParentPlugin = this;
        }

        public IEnumerator<PluginEntry> GetEnumerator()
        {
            if (_Entries == null) Init();
            return ((IEnumerable<PluginEntry>)_Entries).GetEnumerator();
        }

        IEnumerator IEnumerable.GetEnumerator() { return GetEnumerator(); }
    }

    /// <summary>Une entrée d'un plug-in : un titre (chemin de menu séparé par "|"), la classe lancée, les droits dont un suffit.</summary>
    public abstract partial class PluginEntry
    {
        public delegate void CustomInfosEventHandler(PluginEntry PlugEntry, CustomInfosEventArgs Infos);

        public partial class CustomInfosEventArgs : EventArgs
        {
            public readonly string TextInfos;
            public CustomInfosEventArgs(string TextInfos) { this.TextInfos = TextInfos; }
        }

        /// <summary>Informations affichées sur l'entrée (pastille de la barre d'outils).</summary>
        public event CustomInfosEventHandler CustomInfos;

        public Plugin ParentPlugin { get; internal set; }
        public readonly string Title;
        public readonly Type PlugType;
        public readonly CSTRights[] NeededRights;
        /// <summary>Vrai quand la licence et les droits courants le permettent (Attrib).</summary>
        public bool Enabled { get; private set; }

        protected PluginEntry(string Title, Type PlugType, params CSTRights[] NeededRights)
        {
            this.Title = Title ?? "";
            this.PlugType = PlugType;
            this.NeededRights = NeededRights ?? new CSTRights[0];
        }

        public virtual string GetUniqueIdentifier()
        {
            return GetType().Name + ":" + (PlugType == null ? "" : PlugType.FullName) + ":" + Title;
        }

        public bool ControlLicence(IOLicence.IOLicence Licence)
        {
            return ParentPlugin == null || ParentPlugin.ControlLicence(Licence);
        }

        /// <summary>Sans droit demandé l'entrée est libre ; sinon un des droits suffit.</summary>
        public bool ControlRights(Rights Rights)
        {
            return NeededRights.Length == 0 || (Rights != null && Rights.ContainsAtLeastOne(NeededRights));
        }

        public virtual void Attrib(IOLicence.IOLicence Licence, Rights Rights)
        {
            Enabled = ControlLicence(Licence) && ControlRights(Rights);
        }

        public virtual void RefreshTitle() { }

        /// <summary>Vrai si l'entrée, active, se lance seule (classe IPluggable).</summary>
        public virtual bool IsDirectLaunchable()
        {
            return Enabled && PlugType != null && typeof(IPluggable).IsAssignableFrom(PlugType);
        }

        /// <summary>Crée la classe de l'entrée et la lance avec Param.</summary>
        public virtual object Launch(object Param = null)
        {
            IPluggable plug = (IPluggable)Activator.CreateInstance(PlugType);
            plug.RunPlug(this, Param);
            return plug;
        }

        public override string ToString() { return Title; }
    }

    /// <summary>Tâche planifiée que le service lance (Tache), avec la classe de ses arguments (ArgsType, "Type, Assemblage").</summary>
    public partial class PluginCronTache : PluginEntry
    {
        public readonly string ArgsType;
        public readonly string Categorie;

        public PluginCronTache(string Title, Type Tache, string ArgsType, params CSTRights[] NeededRights) : this(Title, Tache, ArgsType, "", NeededRights) { }

        public PluginCronTache(string Title, Type Tache, string ArgsType, string Categorie, params CSTRights[] NeededRights) : base(Title, Tache, NeededRights)
        {
            this.ArgsType = ArgsType;
            this.Categorie = Categorie;
        }
    }

    /// <summary>Traitement d'un fichier de mise à jour (Name = nom du fichier attendu).</summary>
    public partial class PluginMAJTraitment : PluginEntry
    {
        public PluginMAJTraitment(string Name, Type Traitment, params CSTRights[] NeededRights) : base(Name, Traitment, NeededRights) { }
    }

    /// <summary>Onglet (TabType) ajouté au conteneur ContainerName des fenêtres FormType, placé selon Position.</summary>
    public partial class PluginWindowsAddonTab : PluginEntry
    {
        public readonly string FormType;
        public readonly string ContainerName;
        public readonly string Position;

        public PluginWindowsAddonTab(string FormType, string ContainerName, string Position, Type TabType, params CSTRights[] NeededRights) : this(FormType, ContainerName, Position, "", TabType, NeededRights) { }

        public PluginWindowsAddonTab(string FormType, string ContainerName, string Position, string Title, Type TabType, params CSTRights[] NeededRights) : base(Title, TabType, NeededRights)
        {
            this.FormType = FormType;
            this.ContainerName = ContainerName;
            this.Position = Position;
        }
    }

    /// <summary>Entrée lancée sur une sélection d'une liste ; Param = { TypeParam, valeur }.</summary>
    public abstract partial class PluginSelectList : PluginEntry
    {
        public enum TypeParam { Modele, SelectModele, SelectValue, FilterComponent, ActionChanged, RequeteSelect, ModeEncours, _Retour }

        protected PluginSelectList(string Title, Type PlugType, params CSTRights[] NeededRights) : base(Title, PlugType, NeededRights) { }
    }

    /// <summary>Entrée lancée sur une sélection de modèles.</summary>
    public partial class PluginSelectModele : PluginSelectList
    {
        public PluginSelectModele(string Title, Type PlugType, params CSTRights[] NeededRights) : base(Title, PlugType, NeededRights) { }
    }

    /// <summary>Comportement ajouté à un contrôle (lancé avec un PluginComportementEnvironment).</summary>
    public partial class PluginComportement : PluginEntry
    {
        public PluginComportement(string Title, Type PlugType, params CSTRights[] NeededRights) : base(Title, PlugType, NeededRights) { }
    }
}

namespace PlugIns.Addons.PluginComportement
{
    /// <summary>Contexte d'un comportement : les objets du contrôle (Args) et sa réponse (NoReturns).</summary>
    public partial class PluginComportementEnvironment
    {
        public readonly object[] Args;
        public string NoReturns = "";

        public PluginComportementEnvironment(object[] Args) { this.Args = Args; }
    }
}
