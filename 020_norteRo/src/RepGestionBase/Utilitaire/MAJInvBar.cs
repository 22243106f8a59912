/*
 * Parses a space-separated argument string into an entry number and two flags, then hands them
 * with the replicator context to MetierInventaire.MAJInvBar and returns its log info. Run reads
 * the fields that SetParams fills, so without that call it passes an empty number and false flags.
 */
using System;
using utils_norteRo = norteRo.Utilitaire;

namespace RepGestionBase.Utilitaire
{
    public class MAJInvBar : MAJGeneric
    {
        private const int _CodeBarreMaxParBlocInstructions = 50;

        private Boolean _ForceMaj;
        private Boolean _Nur;
        private String _NoEntInvBar = "";

        protected override void SetParams(string Args)
        {
            string[] vars;
            vars = Args.Split(' ');

            // Args needs at least two tokens. Only "on", in any case, turns on forcing.
            if (vars[1].ToLower() == "on")
            {
                _ForceMaj = true;
            }
            else
            {
                _ForceMaj = false;
            }

            // The third token is optional. "nur", in any case, sets _Nur; any other value or no
            // token clears it.
            if (vars.Length > 2)
            {
                if (vars[2].ToLower() == "nur")
                {
                    _Nur = true;
                }
                else
                {
                    _Nur = false;
                }
            }
            else
            {
                _Nur = false;
            }

             // The round trip through Int64 normalizes the number, so "00042 on nur" gives "42",
             // forced and nur. Non-numeric text throws a FormatException.
             _NoEntInvBar = Convert.ToString(Convert.ToInt64(vars[0]));
        }

        public override IOLicence.CSTRights[] NeedRights()
        {
            return new IOLicence.CSTRights[] { IOLicence.CSTRights.Inventaire_Command };
        }

        public override string GetTraitmentName()
        {
            return LoadResources.LoadPack.Translate("Mise à jour de fichier d'inventaire");
        }

        protected override TemplateObjet.API.ULogInfo Run()
        {
            return utils_norteRo.Inventaires.MetierInventaire.MAJInvBar(_ContexteReplicateur, _NoEntInvBar, _ForceMaj, _Nur);
        }

    }
}
