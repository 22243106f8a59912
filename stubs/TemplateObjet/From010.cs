// Additions for 010 to the replacement of the product's TemplateObjet library: the set of settings that plug-ins declare.
namespace TemplateObjet.ParamsControl
{
    /// <summary>Paramètres déclarés par les plug-ins (SetParamsList).</summary>
    public partial class ParamsSet
    {
    }
}

namespace TemplateObjet
{
    public partial class ProgressStats
    {
        /// <summary>L'étape Index ; l'étape en cours est CurrentStepIndex.</summary>
        public ProgressStep this[int Index] { get { return Steps[Index]; } }
        public int CurrentStepIndex { get { return CurrentStep; } }
    }

    public partial class ProgressStep
    {
        public string Description { get { return SubTitle; } set { SubTitle = value; } }
    }

    public partial class ProgressTraitment
    {
        /// <summary>Donnée passée à la procédure du traitement.</summary>
        public object ContextData;

        /// <summary>Annulation demandée par le programme (et non par l'utilisateur).</summary>
        public void SystemCancel() { UserCancel(); }
    }
}

namespace TemplateObjet
{
    public partial class SerializableJSON<T>
    {
        /// <summary>Objet lu de son texte JSON.</summary>
        public static T LoadFromJSON(string Json)
        {
            using (System.IO.MemoryStream ms = new System.IO.MemoryStream(System.Text.Encoding.UTF8.GetBytes(Json)))
                return (T)new System.Runtime.Serialization.Json.DataContractJsonSerializer(typeof(T)).ReadObject(ms);
        }
    }
}

namespace TemplateObjet
{
    /// <summary>Cache d'objets par classe ; chaque classe a des déclencheurs (avis de changement de tables) qui l'invalident.</summary>
    public partial class UCache
    {
        public delegate void UseClassEventHandler(UCache Source, UseClassEventArgs Args);

        public partial class UseClassEventArgs : System.EventArgs
        {
            public readonly System.Type UsedClass;
            public UseClassEventArgs(System.Type UsedClass) { this.UsedClass = UsedClass; }
        }

        public static readonly UCache GlobalCache = new UCache();

        /// <summary>Une classe entre dans le cache : ses déclencheurs sont à écouter.</summary>
        public event UseClassEventHandler UseClass;

        private readonly System.Collections.Generic.Dictionary<System.Type, object> _Valeurs = new System.Collections.Generic.Dictionary<System.Type, object>();
        private readonly System.Collections.Generic.Dictionary<System.Type, string[]> _Declencheurs = new System.Collections.Generic.Dictionary<System.Type, string[]>();

        public string[] GetInvalidationTriggers(System.Type UsedClass)
        {
            lock (_Valeurs) { string[] d; return _Declencheurs.TryGetValue(UsedClass, out d) ? d : new string[0]; }
        }

        /// <summary>Invalide les classes que Declencheur concerne.</summary>
        public void ExecuteTriggers(string Declencheur)
        {
            lock (_Valeurs)
                foreach (System.Collections.Generic.KeyValuePair<System.Type, string[]> p in _Declencheurs)
                    if (System.Array.IndexOf(p.Value, Declencheur) >= 0) _Valeurs.Remove(p.Key);
        }

        public void InvalidateAll()
        {
            lock (_Valeurs) _Valeurs.Clear();
        }
    }
}
