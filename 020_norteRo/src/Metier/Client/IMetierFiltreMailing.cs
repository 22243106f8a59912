/*
 * Contract for a mailing filter business object. Callers read the mailing parameters and filter
 * list and edit the list through AddFilters and RemoveFilters. Within a ContexteMetier, the object
 * computes mailing info, checks and saves data, and prepares SMS sending through SendSMS.
 * SupportEnvoie reports whether sending is supported.
 */
using System;
using System.Collections.Generic;
using Filters;
using TemplateObjet.ParamsControl;
using RepMetier;
using RepGestionBase;
using ralrifen_Systeme.Utilitaire;
using static norteRo.Metier.Client.MetierMailing;

namespace norteRo.Metier.Client
{
    public interface IMetierFiltreMailing
    {
        MailingParams GetMailingParams();
        List<MailingFilter> GetMailingFilters();
        void RemoveFilters(MailingFilter MailingFilter);
        void AddFilters(bool Add, FilterComponent FilterComponent, IParamsValues ParamsValues);
        /// <summary>
        /// Recalculation of the selection is off by default, and DateCloture may be omitted.
        /// </summary>
        List<InfoMailing> GetInfoMailing(ContexteMetier ContexteMetier, bool ReCalculSelection = false, DateTime? DateCloture = null);
        bool CheckData(ContexteMetier ContexteMetier, EventHandler<CMetier.CheckDataEventArgs> EvCheckData);
        void InitSMS(ContexteMetier ContexteMetier);
        void Sauvegarde(ContexteMetier ContexteMetier, bool reload = false);
        /// <summary>
        /// Builds a SendSMS.Travail from the message body Corps; EnvoiAuto is false unless given.
        /// </summary>
        SendSMS.Travail SetEnvoiPublicPostage(ContexteMetier ContexteMetier, string Corps, bool EnvoiAuto = false);
        SendSMS SendSMS { get; }
        bool SupportEnvoie { get; }
    }
}
