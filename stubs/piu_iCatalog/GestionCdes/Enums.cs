// Replaces the product's piu_iCatalog library (not in this repository): the options of a web site (si_site.flags) and the
// synchronisation that a site asks of its shop (si_site.ips_sync).
using System;

namespace piu_iCatalog.GestionCdes.Enums
{
    /// <summary>Options d'un site, un bit chacune.</summary>
    [Flags]
    public enum FlagsConfigSite
    {
        MAILS = 1, POST_MOD = 2, GIVE_ADVICE = 4, MEDIATION = 8, RETURN_MERCH = 0x80, DNHRESA_MERCH = 0x100, MAILS_SMS = 0x200,
    }

    /// <summary>Synchronisation demandée par un site : rien, tout, ou les articles seulement.</summary>
    public enum SynchroSite { NONE = 0, SYNCALL = 1, SYNCART = 2 }
}
