/*
 * Handles the "mvt" update for one entry: SetParams reads an entry number, a force flag and an
 * optional comma list of order/supplier pairs, and Run passes them to MetierEntrer.MAJBar.
 */
using System;
using System.Collections.Generic;
using IOLicence;
using LoadResources;
using RepGestionBase.Utilitaire;
using TemplateObjet.API;

namespace norteRo.Metier.Mouvement
{
    public class MAJRetBar : MAJGeneric
    {
        private string _NoEntRetBar = "";
        private bool _ForceMaj;
        private Dictionary<string, string> _ListNo_Fournisseurs = new Dictionary<string, string>();

        protected override void SetParams(string Args)
        {
            string[] arg = Args.Trim().Split(new[] { ' ' });

            if (arg.Length > 1 && arg[1].ToLower() == "on")
                _ForceMaj = true;
            else
                _ForceMaj = false;

            // Converting through Int64 normalises the number, so "0042" is stored as "42", and a
            // non-numeric first word throws a FormatException before the supplier list is read.
            _NoEntRetBar = Convert.ToString(Convert.ToInt64(arg[0]));

            if (arg.Length > 2)
            {
                string[] arg2 = arg[2].Split(new[] { ',' });

                for (int i = 0; i < arg2.Length / 2; i++)
                {
                    string vcKeyCde = arg2[i * 2];
                    string vcKeyNoFrs = arg2[(i * 2) + 1];

                    try
                    {
                        // Pairs are read from the flat list at positions 2i and 2i+1; a duplicate
                        // order key throws inside Add and is ignored, keeping the first supplier.
                        _ListNo_Fournisseurs.Add(vcKeyCde, vcKeyNoFrs);
                    }
                    catch { }
                }
            }
        }

        public override CSTRights[] NeedRights()
        {
            return new[] { CSTRights.Entrer_RETBAR };
        }

        public override string GetTraitmentName()
        {
            return LoadPack.Translate("Mise à jour de fichier de retour fournisseur");
        }

        protected override ULogInfo Run()
        {
            return MetierEntrer.MAJBar("mvt", _ContexteReplicateur, Convert.ToInt64(_NoEntRetBar), _ForceMaj, _ListNo_Fournisseurs);
        }
    }
}
