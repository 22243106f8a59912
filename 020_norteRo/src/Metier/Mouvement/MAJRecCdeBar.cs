/*
 * Parses an entry number and a force flag and asks MetierEntrer.MAJBar to apply the "reccde"
 * update for that entry, with no supplier map.
 */
using System;
using IOLicence;
using LoadResources;
using RepGestionBase.Utilitaire;
using TemplateObjet.API;

namespace norteRo.Metier.Mouvement
{
    public class MAJRecCdeBar : MAJGeneric
    {
        private string _NoEntRecBar = "";
        private bool _ForceMaj;

        protected override void SetParams(string Args)
        {
            // The string is not trimmed, so a leading space makes param[0] empty and
            // Convert.ToInt64 throw a FormatException; extra words after "on" do not stop the
            // forced update.
            string[] param = Args.Split(new[] { ' ' });

            if (param.Length > 1 && param[1].ToLower() == "on")
                _ForceMaj = true;
            else
                _ForceMaj = false;

            _NoEntRecBar = Convert.ToString(Convert.ToInt64(param[0]));
        }

        public override CSTRights[] NeedRights()
        {
            return new[] { CSTRights.Entrer_RECBAR };
        }

        public override string GetTraitmentName()
        {
            return LoadPack.Translate("Mise à jour de fichier de réception sur commandes");
        }

        protected override ULogInfo Run()
        {
            return MetierEntrer.MAJBar("reccde", _ContexteReplicateur, Convert.ToInt64(_NoEntRecBar), _ForceMaj, null);
        }
    }
}
