// Additions for 001 to the plain stand-in of the product's licence library: a profile's rights as a set (read, write, merge, save), the tokens' rights (none: no licence), the items of a category explorer.
using System;
using System.Collections.Generic;

namespace IOLicence
{
    /// <summary>Sorte de jeton d'une licence, à laquelle un profil est restreint.</summary>
    public enum TokenKind { Standard = 0, Caisse = 1, Web = 2, TOKEN_COPIE_BASE_CENTRALISEE = 3, TOKEN_SUPERVISEUR_MAGASIN = 4,
        LicProCaisse = 5, LicProCommerce = 6, Manager = 7, tbClient = 8, tbDecisionnaireComptable = 9, CommerceToken = 10, DegustationToken = 11, Client = 12 }

    public partial class Rights
    {
        public bool this[CSTRights Droit]
        {
            get { return _Droits.Contains(Droit); }
            set { if (value) _Droits.Add(Droit); else _Droits.Remove(Droit); }
        }

        /// <summary>Ajoute les droits de Autres.</summary>
        public void LogicalOr(Rights Autres) { _Droits.UnionWith(Autres._Droits); }

        /// <summary>Le texte que lit FromString : les noms des droits, séparés par des virgules.</summary>
        public string SaveToString()
        {
            List<string> noms = new List<string>();
            foreach (CSTRights D in _Droits) noms.Add(D.ToString());
            noms.Sort(StringComparer.Ordinal);
            return string.Join(",", noms);
        }
    }

    /// <summary>Jetons de la licence.</summary>
    public partial class OriginalToken
    {
        /// <summary>Droits que le jeton Kind de la licence permet d'accorder : aucun, il n'y a pas de licence.</summary>
        public static Rights GetMasterRights(IOLicence Licence, TokenKind Kind) { return new Rights(false); }
    }
}

namespace TemplateObjet.Interfaces
{
    /// <summary>Elément rangé dans l'explorateur de catégories (chemin "A/B", titre, image, droits qui l'activent).</summary>
    public partial interface ICategorizableItem
    {
        string Id { get; }
        string Titre { get; set; }
        string Image { get; }
        string CategoryPath { get; set; }
        bool IsEditable { get; }
        bool IsEnabled(IOLicence.Rights CurrentRights);
    }
}
