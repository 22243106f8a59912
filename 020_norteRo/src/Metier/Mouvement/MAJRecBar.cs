/*
 * Parses "number on|off pairs" arguments into an entry number, a force flag and an
 * order-to-supplier map, and passes all three to MetierEntrer.MAJBar with the kind "rec"; Run
 * reads only what SetParams stored.
 */
using System;
using System.Collections.Generic;
using IOLicence;
using LoadResources;
using RepGestionBase.Utilitaire;
using TemplateObjet.API;

namespace norteRo.Metier.Mouvement
{
    public class MAJRecBar : MAJGeneric
    {
        private string _NoEntRecBar = "";
        private bool _ForceMaj;
        private Dictionary<string, string> _ListNo_Fournisseurs = new Dictionary<string, string>();

        protected override void SetParams(string Args)
        {
            // Expected form: "number on|off order,supplier,order,supplier".
            string[] arg = Args.Trim().Split(new[] { ' ' });

            if (arg.Length > 1 && arg[1].ToLower() == "on")
                _ForceMaj = true;
            else
                _ForceMaj = false;

            _NoEntRecBar = Convert.ToString(Convert.ToInt64(arg[0]));

            if (arg.Length > 2)
            {
                string[] arg2 = arg[2].Split(new[] { ',' });

                // Halving rounds down, so an odd list like "A,1,B" yields only the pair A→1 and
                // drops B.
                for (int i = 0; i < arg2.Length / 2; i++)
                {
                    string vcKeyCde = arg2[i * 2];
                    string vcKeyNoFrs = arg2[(i * 2) + 1];

                    try
                    {
                        _ListNo_Fournisseurs.Add(vcKeyCde, vcKeyNoFrs);
                    }
                    catch { }
                }
            }
        }

        public override CSTRights[] NeedRights()
        {
            return new[] { CSTRights.Entrer_RECBAR };
        }

        public override string GetTraitmentName()
        {
            return LoadPack.Translate("Mise à jour de fichier de réception");
        }

        protected override ULogInfo Run()
        {
            return MetierEntrer.MAJBar("rec", _ContexteReplicateur, Convert.ToInt64(_NoEntRecBar), _ForceMaj, _ListNo_Fournisseurs);
        }
    }
}
