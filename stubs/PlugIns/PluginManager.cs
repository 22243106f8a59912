// Replaces the product's PlugIns library (not in this repository): finds the plug-ins in the assemblies beside the program, their entries, filtered by licence and rights.
using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using System.Reflection;
using IOLicence;
using logger;
using TemplateObjet.ParamsControl;

namespace PlugIns
{
    /// <summary>Les plug-ins chargés et leurs entrées (menus, onglets, tâches planifiées...).</summary>
    public partial class PluginManager : IEnumerable<Plugin>
    {
        public static readonly PluginManager DefaultManager = new PluginManager();

        public delegate void LoadedPluginEventHandler(PluginManager Manager, string Filename);

        private readonly List<Plugin> _Plugins = new List<Plugin>();
        private readonly HashSet<string> _Assemblies = new HashSet<string>();

        /// <summary>Licence et droits appliqués en dernier (Attrib).</summary>
        public IOLicence.IOLicence CurrentLicence { get; private set; }
        public Rights CurrentRights { get; private set; }

        /// <summary>
        /// Charge les fichiers Pattern de Directory (sauf ceux qui commencent par un des Excludes) et y prend chaque
        /// classe Plugin. Clear vide d'abord la liste ; IgnoreErrors journalise un fichier illisible au lieu de lever.
        /// </summary>
        public void LookForPlugins(string Directory, string Pattern, bool Clear, LoadedPluginEventHandler Loaded, bool IgnoreErrors, params string[] Excludes)
        {
            if (Clear)
            {
                _Plugins.Clear();
                _Assemblies.Clear();
            }
            string[] files = System.IO.Directory.GetFiles(Directory, Pattern);
            Array.Sort(files, StringComparer.OrdinalIgnoreCase);
            foreach (string file in files)
            {
                string name = Path.GetFileName(file);
                if (Array.Exists(Excludes, e => name.StartsWith(e, StringComparison.OrdinalIgnoreCase)))
                    continue;
                try
                {
                    Assembly a = Assembly.LoadFrom(file);
                    if (!_Assemblies.Add(a.FullName))
                        continue;
                    AddPlugins(a);
                    if (Loaded != null) Loaded(this, file);
                }
                catch (Exception e)
                {
                    if (!IgnoreErrors) throw;
                    ULog.AppLog.Warning(e, "Plug-in {0} non chargé", name);
                }
            }
            _Plugins.Sort((p1, p2) => p1.Priority.CompareTo(p2.Priority));
        }

        /// <summary>Ajoute une instance de chaque classe Plugin concrète de l'assemblage.</summary>
        public void AddPlugins(Assembly Assembly)
        {
            Type[] types;
            try { types = Assembly.GetTypes(); }
            catch (ReflectionTypeLoadException e) { types = e.Types; }
            foreach (Type t in types)
                if (t != null && !t.IsAbstract && typeof(Plugin).IsAssignableFrom(t) && t.GetConstructor(Type.EmptyTypes) != null)
                {
                    Plugin p = (Plugin)Activator.CreateInstance(t);
                    p.Manager = this;
                    _Plugins.Add(p);
                }
        }

        /// <summary>Lit les entrées de chaque plug-in.</summary>
        public void InitPlugins()
        {
            foreach (Plugin p in _Plugins)
                p.Init();
        }

        public List<PluginEntry> GetAllEntries()
        {
            List<PluginEntry> l = new List<PluginEntry>();
            foreach (Plugin p in _Plugins)
                l.AddRange(p);
            return l;
        }

        /// <summary>Entrées du type donné (ou d'un type dérivé) que la licence couvre.</summary>
        public List<PluginEntry> GetEntriesByType(Type EntryType, IOLicence.IOLicence Licence)
        {
            return GetAllEntries().FindAll(e => EntryType.IsInstanceOfType(e) && e.ControlLicence(Licence));
        }

        public PluginEntry GetPluginEntry(string UniqueIdentifier)
        {
            return GetAllEntries().Find(e => e.GetUniqueIdentifier() == UniqueIdentifier);
        }

        public PluginEntry GetPluginEntry(Type PlugType)
        {
            return GetAllEntries().Find(e => e.PlugType == PlugType);
        }

        /// <summary>Chaque plug-in déclare ses paramètres.</summary>
        public void SetParamsList(ParamsSet Params)
        {
            foreach (Plugin p in _Plugins)
                p.SetParamsList(Params);
        }

        /// <summary>Chaque plug-in lit les valeurs des paramètres.</summary>
        public void ApplyOptions(IParamsValues Options)
        {
            foreach (Plugin p in _Plugins)
                p.ApplyParams(Options);
        }

        /// <summary>Active les entrées que la licence et les droits donnés permettent (aucune sans droits).</summary>
        public void Attrib(IOLicence.IOLicence Licence, Rights Rights)
        {
            CurrentLicence = Licence;
            CurrentRights = Rights;
            foreach (PluginEntry e in GetAllEntries())
                e.Attrib(Licence, Rights);
        }

        public void RefreshTitles()
        {
            foreach (PluginEntry e in GetAllEntries())
                e.RefreshTitle();
        }

        public void NewSessionStarted()
        {
            foreach (Plugin p in _Plugins)
                p.NewSessionStarted();
        }

        /// <summary>Vrai si la valeur du droit porte un attribut PluginName (droit propre à un plug-in).</summary>
        public bool HavePluginNameAttribute(CSTRights Right)
        {
            return _PluginNameOf(Right) != null;
        }

        public Plugin GetPluginByPluginNameAttribute(CSTRights Right)
        {
            string name = _PluginNameOf(Right);
            return _Plugins.Find(p => p.PluginName == name);
        }

        private static string _PluginNameOf(CSTRights Right)
        {
            FieldInfo f = typeof(CSTRights).GetField(Right.ToString());
            if (f != null)
                foreach (object a in f.GetCustomAttributes(false))
                    if (a.GetType().Name == "PluginNameAttribute")
                        return Convert.ToString(a.GetType().GetProperty("Name").GetValue(a, null));
            return null;
        }

        public IEnumerator<Plugin> GetEnumerator() { return _Plugins.GetEnumerator(); }
        IEnumerator IEnumerable.GetEnumerator() { return GetEnumerator(); }
    }
}
