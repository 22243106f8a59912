/*
 * Options for an automatic SMS mailing, serialized as XML, and a cron task that runs
 * SMSAutoMailing.Generer with them. Validation goes from ListCheckData, which turns MailingParams
 * into error codes 3, 4 and 5, to CheckData, which wraps any exception and offers each code to
 * EvCheckData handlers that may force it. The filter methods all act on the Filters list of the
 * single MailingParams instance. SendSMS stays null until InitSMS is called.
 */
using System;
using System.Collections.Generic;
using TemplateObjet;
using logger;

using Filters;
using norteRo.Metier.Client;
using TemplateObjet.ParamsControl;
using RepGestionBase;
using RepMetier;
using ralrifen_Systeme.Utilitaire;
using RepCommon;
using norteRo.Metier;
using RepGestionSQL;
using ralrifen_Systeme;
using static norteRo.Metier.Client.MetierMailing;
using EndUserMessage = RepMetier.CMetier.EndUserMessage;


namespace norteRo.Utilitaire
{
    public class SMSAutoOptions : SerializableXml<SMSAutoOptions>, IMetierFiltreMailing
    {
        /// <summary>
        /// Filter type code stored with the options.
        /// </summary>
        public int TypeFiltre = 1;
		
        public MailingParams MailingParams = new MailingParams();
        public bool GenererMailing = false;

        #region check data

        /// <summary>
        /// Raised once per error code during CheckData; a handler sets ForceValidation to accept
        /// that code.
        /// </summary>
        public event System.EventHandler<RepMetier.CMetier.CheckDataEventArgs> EvCheckData;

        /// <summary>
        /// The codes listed in this attribute are the ones ListCheckData produces.
        /// </summary>
        [ErreurAttribut("3 La Monnais du bon n'est pas définie\r\n                         4 Le montant du bon est incorrecte \r\n                         5 aucune client de sélectionné")]
        public bool CheckData(RepGestionBase.ContexteMetier ContexteMetier, EventHandler<RepMetier.CMetier.CheckDataEventArgs> EvCheckData)
        {
            this.EvCheckData += EvCheckData;
            try
            {
                List<int> LsErreurs = null;
                return this.CheckData(ContexteMetier, out LsErreurs);
            }
            finally
            {
                // The handler is removed in finally, so it is not kept after the call even when
                // validation throws.
                this.EvCheckData -= EvCheckData;
            }


        }

        public bool CheckData(RepGestionBase.ContexteMetier ContexteMetier, out List<int> ListErreur)
        {
            List<int> ls = new List<int>();
            ListErreur = ls;

            try
            {
                ls.AddRange(ListCheckData(ContexteMetier));
            }
            catch (Exception ex)
            {
                // Any failure while listing errors, for example a null Filters list when AllClient
                // is false, surfaces as this wrapped exception.
                throw new UEG_Exception(ex, 0x10000A3, LoadResources.LoadPack.Translate("Donnée incompatible avec l'objet"));
            }

            if (this.EvCheckData != null)
            {
                // With handlers attached, a result is true only if every code was forced; an empty
                // list is also true. For example, with codes [3, 5] and only 3 forced, it falls
                // through to the count check and returns false.
                bool TousForcer = true;
                foreach (int Err in ls)
                {
                    RepMetier.CMetier.CheckDataEventArgs EvArgs = new RepMetier.CMetier.CheckDataEventArgs(Err);
                    this.EvCheckData(this, EvArgs);
                    TousForcer &= EvArgs.ForceValidation;
                }

                // Si l'ensemble des bugs rencontre a été forcer, on considére que c'est ok
                if (TousForcer) return true;
            }

            return ls.Count == 0;
        }

        public List<int> ListCheckData(RepGestionBase.ContexteMetier ContexteMetier)
        {

            List<int> ls = new List<int>();

            // With no MailingParams, no error is reported.
            if (this.GetMailingParams() != null)
            {
                // Voucher checks apply only when vouchers are present and their generation is on:
                // a missing currency gives 3, and a zero amount gives 4.
                if (this.GetMailingParams().Bons != null && this.GetMailingParams().Bons.GenerationBon)
                {
                    if (this.GetMailingParams().Bons.NoMonnaies == null)
                        ls.Add(3);

                    if (this.GetMailingParams().Bons.Montant == 0)
                        ls.Add(4);
                }

                // Unless every client is targeted, at least one filter is required, or code 5 is
                // reported.
                if (!this.GetMailingParams().AllClient)
                {
                    if (this.GetMailingParams().Filters.Count == 0)
                        ls.Add(5);
                }
            }

            return ls;
        }

        public List<InfoMailing> GetInfoMailing(ContexteMetier ContexteMetier, bool ReCalculSelection = false, DateTime? DateCloture = default(DateTime?))
        {

            List<InfoMailing> ls = new List<InfoMailing>();

            return ls;
        }

        #endregion

        #region modele

        public void AddFilters(bool Add, FilterComponent FilterComponent, IParamsValues ParamsValues)
        {
            // Builds one MailingFilter from the component and its parameter values and appends it,
            // marked by Add.
            this.GetMailingParams().Filters.Add(MailingFilter.CreateMailingFilter(Add, FilterComponent, ParamsValues));
        }

        public List<MailingFilter> GetMailingFilters()
        {
            return this.GetMailingParams().Filters;
        }

        public MailingParams GetMailingParams()
        {
            return this.MailingParams;
        }

        public void RemoveFilters(MailingFilter MailingFilter)
        {
            // List.Remove drops the first entry equal to the given filter and does nothing if none
            // is found.
            this.GetMailingParams().Filters.Remove(MailingFilter);
        }

        #endregion

        #region SMS

        public bool SupportEnvoie => false;

        public void InitSMS(ContexteMetier ContexteMetier)
        {
            // Must be called before SendSMS is read, which otherwise returns null.
            this._SendSMS = new SendSMS(ContexteMetier);
        }

        public SendSMS SendSMS
        {
            get
            {
                return this._SendSMS;
            }
        }

        public void Sauvegarde(ContexteMetier ContexteMetier, bool reload = false)
        {
        }

        public SendSMS.Travail SetEnvoiPublicPostage(ContexteMetier ContexteMetier, string Corps, bool EnvoiAuto = false)
        {
            return null;
        }

        private SendSMS _SendSMS;

        #endregion
    }

    /// <summary>
    /// Cron task that hands its configured SMSAutoOptions and the output args to
    /// SMSAutoMailing.Generer.
    /// </summary>
    public class TacheCronSMSAuto : CronTacheWithArgs<SMSAutoOptions>
    {
        protected override void Run(ContexteReplicateur ctx, CronTache.CronTacheRunOutArgs OutArgs)
        {
            // The Progress flag is set on the task before generation starts.
            this.Flags |= CronTabOptions.Progress;
            OutArgs.IsError = false;
           
            SMSAutoMailing.Generer(ctx, _Configuration, OutArgs);
        }
    }
}
