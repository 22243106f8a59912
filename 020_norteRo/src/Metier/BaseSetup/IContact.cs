/*
 * Read-only contract for a contact record: name, three address lines, postal location, three phone
 * numbers, fax and two mail addresses, plus a quarantine state and a replication reference.
 */
using RepCommon;
using Filters;
using RepGestionBase;
using TemplateObjet.ParamsControl;
using RepMetier;

namespace norteRo.Metier.BaseSetup
{
   public interface IContact
    {
        string Nom { get; }
        string Prenom { get; }
        string Adresse1 { get; }
        string Adresse2 { get; }
        string Adresse3 { get; }
        string Code_Postal { get; }
        string Ville { get; }
        string Pays { get; }
        string Province { get; }
        string Tel1 { get; }
        string Tel2 { get; }
        string Tel3 { get; }
        string Fax { get; }
        string Mail1 { get; }
        string Mail2 { get; }
        TypeQuarantaine Quarantaine { get; }
        /// <summary>
        /// The type is fully qualified from the RepGestionBase replication namespace.
        /// </summary>
        RepGestionBase.Replication.MagicNumber MagicRef { get; }
    }
}
