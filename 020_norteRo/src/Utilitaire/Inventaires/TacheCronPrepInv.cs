/*
 * Scheduled task that prepares an inventory from its Inventaire configuration. It creates a new
 * inventory when NoInvent is empty and loads it otherwise, copies date, label, XML filter and
 * state onto it, then runs the preparation and reports a success message. A recognised user
 * exception found in a failure becomes an error message; any other exception propagates.
 */
using logger;
using RepGestionBase;
using System;
using LoadResources;
using piu_Systeme.Utilitaire;

namespace norteRo.Utilitaire.Inventaires
{
    public class TacheCronPrepInv : CronTacheWithArgs<Inventaire>
    {
        protected override void Run(ContexteReplicateur ctx, CronTacheRunOutArgs OutArgs)
        {
            Flags |= CronTabOptions.DoMagicEmptyObject;

            // IsError starts false and is set true only in the handled user-error branch.
            OutArgs.IsError = false;
            try
            {
                MetierInventaire Invent = null;
                if (this._Configuration.NoInvent == "")
                {
                    Invent = MetierInventaire.CreateInvent();
                }
                else {

                    Invent = MetierInventaire.LoadInvent(ctx, this._Configuration.NoInvent);
                }

                //On met à jour l'en-tête de l'inventaire
                Invent.SetInventDate(this._Configuration.Date);
                Invent.SetInventLibelle(this._Configuration.Name);
                Invent.SetInventFiltreXML(this._Configuration.XMLFilter);
                Invent.SetInventState(this._Configuration.State);
                //On prépare l'inventaire avec les filtesr paramétrés
                Invent.PreparationInventaire(ctx, this._Configuration.UnInvParMagasin, (!this._Configuration.KeepQty));
                OutArgs.Message = LoadPack.StringFormat("La préparation de l'inventaire «{0}» s'est terminée sans erreur !", this._Configuration.Name);
            }
            catch (Exception eX)
            {
                // When no matching user exception is found, the bare throw rethrows the original
                // exception with its stack trace intact.
                UEG_Exception userEx = UEG_Exception.SearchFirstMatchingException(eX, 33554600);
                if (userEx != null)
                {
                    OutArgs.Message = userEx.UError.Titre + "\n\n" + userEx.UError.Cause + "\n\n" + userEx.UError.Solution;
                    OutArgs.IsError = true;
                }
                else
                    throw;
            }
        }
    }

}
