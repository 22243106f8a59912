/*
 * Each instance holds one row of the comptebanque table. The account name is trimmed and
 * lower-cased, while the domiciliation and bank code fields are only trimmed, so they keep their
 * case. The bank number is nullable, so a missing bank can be read and tested without an
 * exception. The construction hook fills the five code fields with empty strings and forces three
 * columns to TypeRW.Read. LoadFromCompteBanque loads a row by number, and ListCheckData reports a
 * missing name or a missing bank.
 */
using System;
using System.Collections.Generic;
using RepCommon;
using RepGestionBase;
using RepMetier;
using LoadResources;
using RepCommon.Constantes;

namespace norteRo.Metier.BaseSetup
{
    public class MetierCompteBanque : CMetier
    {
        TClassTable _CompteBanque;
        public MetierCompteBanque()
            : base()
        {
            this.TransactionClient = false;
            this.RepPriorities = RepPriorities.Admins;
        }

        //Révéler nos tables de gestion
        protected override TClassTable[] NewClass(TClassTable Parent, ContexteCMetier ContexteCMetier)
        {
            _CompteBanque = new TClassTable(Parent, new Ref_CompteBanque(), ContexteCMetier);

            return new TClassTable[] { _CompteBanque };
        }

        public String GetCompteBanqueNom()
        {
            return (String)_CompteBanque["nom"];
        }
        public String GetCompteBanqueDomiciliation()
        {
            return (String)_CompteBanque["domiciliation"];
        }
        public String GetCompteBanqueCodeBanque()
        {
            return (String)_CompteBanque["codebanque"];
        }
        public String GetCompteBanqueCodeGuichet()
        {
            return (String)_CompteBanque["codeguichet"];
        }
        public String GetCompteBanqueNumeroCompte()
        {
            return (String)_CompteBanque["numerocompte"];
        }
        public String GetCompteBanqueCleRib()
        {
            return (String)_CompteBanque["clerib"];
        }
        public long? GetCompteBanqueNoBanque()
        {
            // Unboxing to long? turns a null column into null instead of throwing, which
            // ListCheckData relies on.
            return (long?)_CompteBanque["no_banque"];
        }

        public void SetCompteBanqueNom(String Nom)
        {
            // Only the name is lower-cased: " Compte Pro " becomes "compte pro", while the fields
            // below keep their case.
            _CompteBanque["nom"] = Nom.Trim().ToLower();
        }
        public void SetCompteBanqueDomiciliation(String Domiciliation)
        {
            // Trim only, so the original case is kept; a null argument throws.
            _CompteBanque["domiciliation"] = Domiciliation.Trim();
        }
        public void SetCompteBanqueCodeBanque(String CodeBanque)
        {
            _CompteBanque["codebanque"] = CodeBanque.Trim();
        }
        public void SetCompteBanqueCodeGuichet(String CodeGuichet)
        {
            _CompteBanque["codeguichet"] = CodeGuichet.Trim();
        }
        public void SetCompteBanqueNumeroCompte(String NumeroCompte)
        {
            _CompteBanque["numerocompte"] = NumeroCompte.Trim();
        }
        public void SetCompteBanqueCleRib(String CleRib)
        {
            _CompteBanque["clerib"] = CleRib.Trim();

        }
        public void SetCompteBanqueNoBanque(long No_Banque)
        {
            _CompteBanque["no_banque"] = No_Banque;
        }



        //Charger un compte en banque à partir de la base.C'est LA méthode à appeler pour charger un compte en banque.
        public static MetierCompteBanque LoadFromCompteBanque(ContexteMetier Contexte, String No_CompteBanque)
        {
            var aMetierCompteBanque = new MetierCompteBanque();
            long aNo_CompteBanque;
            // Text that is not a whole number gives 0, so the load filters on no_comptebanque = 0.
            long.TryParse(No_CompteBanque, out aNo_CompteBanque);
            aMetierCompteBanque.Load(Contexte,
                                new ChampWhere("comptebanque", String.Format("comptebanque.no_comptebanque = {0}", aNo_CompteBanque)));
            return aMetierCompteBanque;
        }

        [ErreurAttribut(@"1 : Nom de compte en banque nom défini
                         2 : Banque non définie")]
        public override List<int> ListCheckData(ContexteMetier ContexteMetier)
        {
            var LstErreur = new List<int>();

            // An empty or null name adds code 1.
            if (GetCompteBanqueNom() == "" || GetCompteBanqueNom() == null)
                LstErreur.Add(1);

            // Only null adds code 2; a stored 0 is not reported as missing here.
            if (GetCompteBanqueNoBanque()==null)
                LstErreur.Add(2);

            return LstErreur;
        }


        /// <summary>
        /// Définition de la table comptebanque
        /// </summary>
        private class Ref_CompteBanque : TRefTable
        {
            public Ref_CompteBanque()
                : base("comptebanque")
            {
                //Définition de la structure de "comptebanque"
                EvConstruction += delegate (Object sender, EventArgsConstruction e)
                {
                    e.Parent.Comportement.Force(TypeRW.Read, new String[]{"quarantaine","typebanque","flag"});
                    // These defaults mean that untouched code fields read back as "" rather than
                    // null, and the string getters return them as they are.
                    e.Parent["domiciliation"] = "";
                    e.Parent["codebanque"] = "";
                    e.Parent["codeguichet"] = "";
                    e.Parent["numerocompte"] = "";
                    e.Parent["clerib"] = "";

                };
            }
        }
    }
}
