// 020's own work of the "SMS et Mailing automatique" task (TacheCronSMSAuto.Run calls it): the day's mailing of the options' selection, its SMS and mobile sendings.
using System;
using RepGestionBase;
using ralrifen_Systeme.Utilitaire;
using norteRo.Metier.Client;
using static norteRo.Metier.Client.MetierMailing;

namespace norteRo.Utilitaire
{
    internal static class SMSAutoMailing
    {
        /// <summary>Avec GenererMailing : le publipostage du jour enregistré avec la sélection des options, puis ses envois SMS et mobiles ; le compte rendu les décrit.</summary>
        internal static void Generer(ContexteReplicateur ctx, SMSAutoOptions Configuration, CronTache.CronTacheRunOutArgs OutArgs)
        {
            if (!Configuration.GenererMailing)
                return;
            MetierMailing Mailing = new MetierMailing();
            Mailing.SetMailingLibelle(LoadResources.LoadPack.StringFormat("SMS automatique du {0:g}", DateTime.Now));
            Mailing.SetMailingDateExp(DateTime.Now);
            MailingParams P = Mailing.GetMailingParams(), O = Configuration.MailingParams;
            P.Filters = O.Filters; P.AllClient = O.AllClient; P.ExludeClient = O.ExludeClient; P.Bons = O.Bons; P.Methods = O.Methods; P.SmsMessage = O.SmsMessage; P.MobileMessage = O.MobileMessage;
            Mailing.Sauvegarde(ctx, true);
            OutArgs.Message = LoadResources.LoadPack.StringFormat("<p>Publipostage {0} ({1})</p>", Mailing.GetMailingLibelle(), Mailing.GetMailingNoMailing());
            if (Array.IndexOf(P.Methods, TypeEnvoi.SMS) >= 0)
            {
                Mailing.InitSMS(ctx);
                SendSMS.Travail Travail = Mailing.SetEnvoiPublicPostage(ctx, P.SmsMessage, true);
                OutArgs.Message += LoadResources.LoadPack.StringFormat("<p>Envoi SMS {0} : {1} SMS</p>", Travail.id_travail, Travail.Nb_Membre);
            }
            if (Array.IndexOf(P.Methods, TypeEnvoi.Mobile) >= 0)
                Mailing.SetEnvoiPublicPostageFidelisa(ctx, P.MobileMessage);
        }
    }
}
