/*
 * Parses an argument string into an entry number and a force flag, then hands both to
 * MetierEntrer.MAJBar with the kind "prix" and no supplier map.
 */
using System;
using IOLicence;
using LoadResources;
using RepGestionBase.Utilitaire;
using TemplateObjet.API;

namespace norteRo.Metier.Mouvement
{
    public class MAJChgPrixBar : MAJGeneric
    {
        private string _NoEntPrixBar = "";
        private bool _ForceMaj;

        protected override void SetParams(string Args)
        {
            // Splitting into at most two parts leaves everything after the first space in
            // param[1], so "42 on x" gives "on x" and the update is not forced.
            string[] param = Args.Split(new[] { ' ' }, 2);

            if (param.Length > 1 && param[1].ToLower() == "on")
                _ForceMaj = true;
            else
                _ForceMaj = false;

            _NoEntPrixBar = Convert.ToString(Convert.ToInt64(param[0]));
        }

        public override CSTRights[] NeedRights()
        {
            return new[] { CSTRights.Entrer_CHGPRIXBAR };
        }

        public override string GetTraitmentName()
        {
            return LoadPack.Translate("Mise à jour de fichier de changement de prix");
        }

        protected override ULogInfo Run()
        {
            return MetierEntrer.MAJBar("prix", _ContexteReplicateur, Convert.ToInt64(_NoEntPrixBar), _ForceMaj, null);
        }
    }
}
