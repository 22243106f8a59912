// Namespaces of product libraries not in this repository that 003's files import without using anything from them.
namespace Declarations { internal static partial class Marqueur { } }
namespace Connection { internal static partial class Marqueur { } }
namespace Serveur { internal static partial class Marqueur { } }
namespace CommonMySql { internal static partial class Marqueur { } }
namespace Commun { internal static partial class Marqueur { } }
namespace UserMessage { internal static partial class Marqueur { } }
namespace AvActions { internal static partial class Marqueur { } }
namespace Maquette { internal static partial class Marqueur { } }
namespace MaquetteToExcel { internal static partial class Marqueur { } }
namespace GbmCommonV3 { internal static partial class Marqueur { } }
namespace Traitements { internal static partial class Marqueur { } }
namespace ModuleCodeBarres { internal static partial class Marqueur { } }
namespace Lib_ToolDaily { internal static partial class Marqueur { } }
namespace InitCompo { internal static partial class Marqueur { } }
namespace AvPortManager { internal static partial class Marqueur { } }
namespace Avalon.Windows.Filters.Operands { internal static partial class Marqueur { } }
namespace ParamsControlWrapper { internal static partial class Marqueur { } }
namespace GestionStock { internal static partial class Marqueur { } }
namespace Factures { internal static partial class Marqueur { } }
namespace Factures.Facturation { internal static partial class Marqueur { } }
namespace EditionsSpec.Etiquettes { internal static partial class Marqueur { } }
namespace EditionsSpec.EditionsPhotos { internal static partial class Marqueur { } }
namespace ZalvarenControl { public partial class VPanel : System.Windows.Forms.Panel { } }
namespace Mouvements { internal static partial class Marqueur { } }
namespace RepGestionBase.Access { internal static partial class Marqueur { } }
namespace RepGestionBase.GestionDonnees { internal static partial class Marqueur { } }
namespace RepGestionBase.Metadonnees { internal static partial class Marqueur { } }
namespace RepGestionBase.Metadonnees.MetaModes { internal static partial class Marqueur { } }
namespace RepGestionBase.MetadonneesViews { internal static partial class Marqueur { } }
namespace RepGestionBase.Objets { internal static partial class Marqueur { } }
namespace RepGestionBase.Objets.PhotosCollection { internal static partial class Marqueur { } }
namespace RepGestionBase.Paginateur { internal static partial class Marqueur { } }
namespace RepCommon.ClassesGenerees { internal static partial class Marqueur { } }
namespace RepCommon.Interfaces { internal static partial class Marqueur { } }
namespace RepCommon.Localisateur { internal static partial class Marqueur { } }
namespace RepDaemon.Definitions { internal static partial class Marqueur { } }
namespace RepDaemon.Definitions.Categories { internal static partial class Marqueur { } }
namespace RepMetier.Metier { internal static partial class Marqueur { } }
namespace RepClient.Factures { internal static partial class Marqueur { } }
namespace LienSGBDM.Access { internal static partial class Marqueur { } }
namespace LienSGBDM.Datacontrol { internal static partial class Marqueur { } }
namespace LienSGBDM.MetaDonnees { internal static partial class Marqueur { } }
namespace TemplateObjet.Donnees { internal static partial class Marqueur { } }
namespace TemplateObjet.Editeurs { internal static partial class Marqueur { } }
namespace TemplateObjet.Filtre { internal static partial class Marqueur { } }
namespace TemplateObjet.Metadonnees { internal static partial class Marqueur { } }
namespace TemplateObjet.Metadonnees.Attributs { internal static partial class Marqueur { } }
namespace TemplateObjet.ModeOwner { internal static partial class Marqueur { } }
namespace norteRo.DataSet { internal static partial class Marqueur { } }
namespace VReport.Graphs { internal static partial class Marqueur { } }
namespace AvForm.FormFlottante.FormTransfert { internal static partial class Marqueur { } }

namespace Browse
{
    /// <summary>Fiche photo : les modèles-critères (code du modèle, libellés), filtrés par FiltrePrincipal ; SelectionChanged à chaque changement de choix.</summary>
    public partial class UFichePhoto : Browse
    {
        public string GUID = "";
        public IOLicence.CSTRights Rights { get; set; }
        public event System.EventHandler SelectionChanged;

        public UFichePhoto()
        {
            SqlAddTable = "critmod cm JOIN modele mod ON mod.no_modele = cm.no_modele";
            SqlChampDeReference = "cm.no_critmod";
            SqlAddOrder = "mod.code_modele, cm.libelle";
            Columns.Add(new BrowseColumnHeader { Text = LoadResources.LoadPack.Translate("Modèle"), ChampSQL = "mod.code_modele", Width = 120 });
            Columns.Add(new BrowseColumnHeader { Text = LoadResources.LoadPack.Translate("Libellé"), ChampSQL = "mod.libelle", Width = 200 });
            Columns.Add(new BrowseColumnHeader { Text = LoadResources.LoadPack.Translate("Critère"), ChampSQL = "cm.libelle", Width = 160 });
            SelectedIndexChanged += delegate { if (SelectionChanged != null) SelectionChanged(this, System.EventArgs.Empty); };
        }

        public bool IsSelect { get { return SelectValide(); } }
        /// <summary>Numéro du modèle-critère de la ligne courante.</summary>
        public long ReturnLastSelect { get { return IsSelect ? System.Convert.ToInt64(GetChampDeReference(Selected)) : 0; } }

        /// <summary>Numéros des modèles-critères choisis (la ligne courante seule sans choix multiple).</summary>
        public long[] NoSelects
        {
            get
            {
                System.Collections.Generic.List<long> l = new System.Collections.Generic.List<long>();
                foreach (Listes.BListViewItem i in GetMultiSelect()) l.Add(System.Convert.ToInt64(GetChampDeReference(i)));
                if (l.Count == 0 && IsSelect) l.Add(ReturnLastSelect);
                return l.ToArray();
            }
        }

        /// <summary>Montre le modèle-critère No_CritMod seul.</summary>
        public void FiltrePrincipal(long No_CritMod) { FiltrePrincipal(new[] { No_CritMod }, null); }

        /// <summary>Montre les modèles-critères donnés (Filtre : condition SQL de plus, facultative).</summary>
        public void FiltrePrincipal(long[] No_CritMods, string Filtre)
        {
            SqlValeurs.Clear();
            SqlAddWhere = "cm.no_critmod IN(" + SqlAddValeurs(No_CritMods) + ")"
                + (string.IsNullOrEmpty(Filtre) ? "" : " AND (" + Filtre + ")");
            GeneListe();
        }

        /// <summary>Montre les modèles-critères que le filtre (XML des filtres de base sur les articles) retient.</summary>
        public void SetFilters(string XMLFilter)
        {
            Filters.FilterComponent f = new Filters.FilterComponent(LienSGBDM.SGBDM.ListeConnexions);
            f.RegisterAllFilters();
            f.XMLFilter = XMLFilter;
            SqlAddWhere = "";
            SqlValeurs.Clear();
            f.FilterQuery(Query);
            SqlAddWhere = f.SQLFilter;
            GeneListe();
        }
    }
}
