// Additions for 018 to the replacement of the product's TemplateObjet library (not in this repository): the settings tree shown by the settings editor, and the bounds of the rounding rules.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;

namespace TemplateObjet.ParamsControl
{
    public partial class ParamCategory
    {
        public string IconName { get { return Image ?? ""; } }
    }

    public partial class Param
    {
        public ParamLocation SaveMethod { get { return Location; } }
        public object DefaultValue { get { return Defaut; } }
    }

    public partial class ParamsSet
    {
        /// <summary>Les paramètres dans leur ordre d'affichage.</summary>
        public IEnumerable<Param> Ordered { get { return Params.OrderBy(p => p.Order); } }

        /// <summary>Arbre des rubriques ; un paramètre d'une rubrique inconnue va dans la rubrique DefaultCategory.</summary>
        public CategoryTreeItem[] BuildCategoryTree(string DefaultCategory)
        {
            Dictionary<string, CategoryTreeItem> Items = new Dictionary<string, CategoryTreeItem>();
            foreach (ParamCategory C in Categories)
                if (!Items.ContainsKey(C.Name)) Items.Add(C.Name, new CategoryTreeItem(C));
            foreach (Param P in Params)
            {
                CategoryTreeItem I;
                if (Items.TryGetValue(P.Category, out I) || Items.TryGetValue(DefaultCategory, out I)) I._Params.Add(P);
            }
            List<CategoryTreeItem> Roots = new List<CategoryTreeItem>();
            foreach (CategoryTreeItem I in Items.Values)
            {
                CategoryTreeItem Parent;
                if (I.Category.Parent != "" && I.Category.Parent != I.Category.Name && Items.TryGetValue(I.Category.Parent, out Parent)) Parent._Sub.Add(I);
                else Roots.Add(I);
            }
            return Roots.OrderBy(r => r.Category.Order).ToArray();
        }
    }

    /// <summary>Une rubrique de l'arbre : ses paramètres directs et ses sous-rubriques.</summary>
    public partial class CategoryTreeItem : IEnumerable<CategoryTreeItem>
    {
        public readonly ParamCategory Category;
        internal readonly List<Param> _Params = new List<Param>();
        internal readonly List<CategoryTreeItem> _Sub = new List<CategoryTreeItem>();

        public CategoryTreeItem(ParamCategory Category) { this.Category = Category; }

        public Param[] Params { get { return _Params.ToArray(); } }
        public IEnumerable<Param> ParamOrdered { get { return _Params.OrderBy(p => p.Order); } }
        public IEnumerable<CategoryTreeItem> Ordered { get { return _Sub.OrderBy(c => c.Category.Order); } }
        public IEnumerable<CategoryTreeItem> IOrdered { get { return Ordered; } }

        /// <summary>Les paramètres de la rubrique et de toutes ses sous-rubriques.</summary>
        public Param[] AllParams { get { return _Params.Concat(_Sub.SelectMany(s => s.AllParams)).ToArray(); } }

        public CategoryTreeItem CloneWithoutSubCategories()
        {
            CategoryTreeItem C = new CategoryTreeItem(Category);
            C._Params.AddRange(_Params);
            return C;
        }

        public IEnumerator<CategoryTreeItem> GetEnumerator() { return Ordered.GetEnumerator(); }
        IEnumerator IEnumerable.GetEnumerator() { return GetEnumerator(); }
    }
}

namespace TemplateObjet.ParamsControl.TypeParametre
{
    public partial class Arrondi
    {
        /// <summary>Les bornes, triées par BorneInferieur.</summary>
        public List<BorneArrondi> BorneArrondis = new List<BorneArrondi>();
    }

    /// <summary>A partir de BorneInferieur, les prix s'arrondissent (TArrondi) aux niveaux ArrondireAs.</summary>
    public partial class BorneArrondi : IComparable<BorneArrondi>
    {
        public enum TypeArrondi { Inferieur, Superieur, PlusProche }

        public decimal BorneInferieur;
        public TypeArrondi TArrondi;
        public List<ArrondireA> ArrondireAs = new List<ArrondireA>();

        public int CompareTo(BorneArrondi Autre) { return BorneInferieur.CompareTo(Autre.BorneInferieur); }
    }

    /// <summary>Un niveau d'arrondi : position de la virgule (une puissance de 10, l'unité par défaut), et les chiffres par lesquels le prix doit finir si Terminer.</summary>
    public partial class ArrondireA
    {
        public decimal PositionVirgule = 1;
        public bool Terminer;
        public decimal FinirPar;
    }
}

namespace TemplateObjet.ParamsControl
{
    public partial class Param
    {
        /// <summary>Valeurs proposées (Choix) : les choix d'une liste, les entrées de menu de la barre d'outils...</summary>
        public object[] Configuration { get { return Choix as object[] ?? new object[0]; } }
    }

    public partial class ParamsSet : IEnumerable<Param>
    {
        public Param this[string Name] { get { return Params.Find(p => p.Name == Name); } }

        /// <summary>Rubrique racine de la rubrique du paramètre (celle-ci si elle est à la racine ; une rubrique parente non déclarée est prise sous son nom), null si inconnue.</summary>
        public ParamCategory GetTopRootCategory(Param Param)
        {
            ParamCategory C = Categories.Find(c => c.Name == Param.Category);
            for (int i = 0; C != null && C.Parent != "" && C.Parent != C.Name && i <= Categories.Count; i++)
                C = Categories.Find(c => c.Name == C.Parent) ?? new ParamCategory("", C.Parent, C.Parent, "");
            return C;
        }

        public IEnumerator<Param> GetEnumerator() { return Params.GetEnumerator(); }
        IEnumerator IEnumerable.GetEnumerator() { return GetEnumerator(); }
    }
}

namespace TemplateObjet
{
    /// <summary>Convertit un objet SerializableXml en son texte XML et inversement (export et import des paramètres).</summary>
    public partial class TypeConverterXml<T> : System.ComponentModel.TypeConverter where T : SerializableXml<T>
    {
        public override bool CanConvertFrom(System.ComponentModel.ITypeDescriptorContext Context, System.Type SourceType) { return SourceType == typeof(string) || base.CanConvertFrom(Context, SourceType); }
        public override bool CanConvertTo(System.ComponentModel.ITypeDescriptorContext Context, System.Type DestinationType) { return DestinationType == typeof(string) || base.CanConvertTo(Context, DestinationType); }

        public override object ConvertFrom(System.ComponentModel.ITypeDescriptorContext Context, System.Globalization.CultureInfo Culture, object Value)
        {
            return Value is string ? SerializableXml<T>.LoadFromXML((string)Value) : base.ConvertFrom(Context, Culture, Value);
        }

        public override object ConvertTo(System.ComponentModel.ITypeDescriptorContext Context, System.Globalization.CultureInfo Culture, object Value, System.Type DestinationType)
        {
            return DestinationType == typeof(string) && Value is T ? ((T)Value).ToXml() : base.ConvertTo(Context, Culture, Value, DestinationType);
        }
    }
}

namespace TemplateObjet.ParamsControl
{
    /// <summary>Les valeurs d'un jeu de paramètres.</summary>
    public partial class ParamsValues : ParamsSet { }
}

namespace TemplateObjet
{
    /// <summary>Type de l'option (classe construite sans argument) qui va avec une valeur d'énumération.</summary>
    [System.AttributeUsage(System.AttributeTargets.Field)]
    public partial class OptionAttribut : System.Attribute
    {
        public readonly System.Type Option;
        public OptionAttribut(System.Type Option) { this.Option = Option; }
    }
}

namespace TemplateObjet.API
{
    public static partial class Power10
    {
        /// <summary>Exposant de la puissance de dix la plus proche par défaut de Valeur (0,05 : -2 ; 250 : 2 ; 0 si Valeur n'est pas positive).</summary>
        public static int FindPower10(double Valeur) { return Valeur > 0 ? (int)Math.Floor(Math.Log10(Valeur) + 1e-9) : 0; }
    }
}

namespace TemplateObjet.ParamsControl
{
    /// <summary>Choix par défaut d'une recherche quand aucune valeur n'est donnée.</summary>
    public static partial class SearchPluginsAv
    {
        /// <summary>Toujours : l'enregistrement par défaut (numéro 1 du premier réplicateur, 16384).</summary>
        public enum TypeDefaultChoice { Toujours = 16384 }
    }
}

// Namespace that the service configuration window imports; it uses none of its types.
namespace TemplateObjet.Data.Enums { internal static partial class Marqueur { } }

// In TemplateObjet (not TemplateObjet.API) so that 003's files, which import TemplateObjet alone, find it too; one copy for every caller.
namespace TemplateObjet
{
    public static partial class StringStyle
    {
        /// <summary>Le libellé mis en forme pour l'affichage : sans espaces autour, première lettre en majuscule.</summary>
        public static string Style(this string Texte)
        {
            string T = (Texte ?? "").Trim();
            return T.Length == 0 ? T : char.ToUpper(T[0]) + T.Substring(1);
        }
    }
}
