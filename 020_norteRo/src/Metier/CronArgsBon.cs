/*
 * Derives from SerializableXml<CronArgsBon> and holds the options for a scheduled voucher edition:
 * edition parameters, movement type (supplier order by default), report settings and a voucher
 * format string. Each TypeEditionBon value carries a Description label. The constructor builds the
 * report name from the product name and a translated label.
 */
using System.ComponentModel;
using logger;

using Npgsql;
using NpgsqlTypes;
using RepCommon;
using RepGestionBase;
using RepGestionBase.Replication;
using TemplateObjet;
using LoadResources;
using InfosReaders.Maps;
using InfosReaders;
using norteRo.Metier.Mouvement;
using RepGestionBase.Utilitaire.TacheCron;

namespace norteRo.Metier
{
    ///<summary>
    /// Champ d'option pour la CronApreMvt action Edition
    ///</summary>
    public class CronArgsBon : SerializableXml<CronArgsBon>
    {
        public enum TypeEditionBon
        {
            [Description("Bon")]
            Bon = 0,
            [Description("Relance")]
            Reliquats = 1,
            [Description("Annulation")]
            Annulation = 2,
            [Description("Déjà reçu")]
            Reception = 3
        }

        public ParamMvtEdition Options;
        public Mouvement.MetierMvt.TypeRealMvt TypeMvt = Mouvement.MetierMvt.TypeRealMvt.CommandeFournisseur;
        public CronArgsReport ReportOptions = new CronArgsReport();
        public string FormatBon = "";
        public CronArgsBon()
        {
            // The braces after the label are literal text in the name, not format items, because
            // no string.Format is applied to this string here.
            this.ReportOptions.Name = LoadPack.ProductName + "-" + LoadPack.Translate("Bons de mouvement") + "-{y}-{m}-{d}-{h}-{i}";
        }
    }
}
