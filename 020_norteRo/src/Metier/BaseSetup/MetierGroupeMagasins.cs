/*
 * Each instance holds one groupe_magasins row, which has a label and a set of child magasin_groupe
 * rows, each linking to one store number. The construction hooks build this tree: each group row
 * gets a child collection of link rows, and each link row gets a nested magasin row in which only
 * no_magasin is writable. SetMagasin synchronises the child rows with a target list by deleting
 * the links that are not in the list and adding the numbers that are missing. Unlike the other
 * setup objects, this one turns off SegmentationMagasin and uses RepPriorities.AllUsers.
 */
using System;
using System.Collections.Generic;
using RepCommon;
using RepGestionBase;
using RepGestionBase.Replication;
using RepMetier;
using LoadResources;
using RepCommon.Constantes;

namespace norteRo.Metier.BaseSetup
{
    public class MetierGroupeMagasins : CMetier
    {
        TClassTable _GroupeMagasins;

        public MetierGroupeMagasins()
            : base()
        {
            this.TransactionClient = false;
            this.SegmentationMagasin = false;
            this.RepPriorities = RepPriorities.AllUsers;
        }

        //Révéler nos tables de gestion
        protected override TClassTable[] NewClass(TClassTable Parent, ContexteCMetier ContexteCMetier)
        {
            _GroupeMagasins = new TClassTable(Parent, new Ref_GroupeMagasins(),ContexteCMetier);
            return new TClassTable[] { _GroupeMagasins };
        }

        public long? GetNoGroupeMagasins()
        {
            return (long?)_GroupeMagasins["no_groupe_magasins"];
        }

        public string GetGroupeMagasinsLibelle()
        {
            return (string)_GroupeMagasins["libelle"];
        }

        public List<long> GetMagasin()
        {
            List<long> LMagasin = new List<long>();
            // Walks the child link rows and skips any whose no_magasin is null, so the list holds
            // only real store numbers.
            foreach (TClassTable aMagasinGroupe in _GroupeMagasins.GetTables("magasin_groupe"))
                if (aMagasinGroupe["no_magasin"] != null)
                {
                    LMagasin.Add((long)aMagasinGroupe["no_magasin"]);
                }
            return LMagasin;
        }

        public List<string> GetMagasinS()
        {
            List<string> LMagasin = new List<string>();
            // Builds on GetMagasin, so the same null rows are left out of the string list.
            foreach (var a in GetMagasin())
                {
                    LMagasin.Add(a.ToString());
                }
            return LMagasin;
        }

        public void SetGroupeMagasinsLibelle(string Libelle)
        {
            _GroupeMagasins["libelle"] = Libelle.Trim().ToLower();
        }


        public void SetMagasin(List<String> No_Magasins)
        {
            List<long> LNo_Magasins = new List<long>();
            foreach (var aNo_Magasin in No_Magasins)
                LNo_Magasins.Add(Convert.ToInt64(aNo_Magasin));
            SetMagasin(LNo_Magasins);
        }

        public void SetMagasin(List<long> No_Magasins)
        {
            // The target numbers go into a set for fast lookup, and HNo_MagasinsOld collects the
            // existing numbers that are kept.
            HashSet <long> HNo_Magasins  = new HashSet<long>();
            HashSet <long> HNo_MagasinsOld  = new HashSet<long>();
            foreach (var aNo_Magasin in No_Magasins)
                HNo_Magasins.Add(aNo_Magasin);

            TClassTables MagasinGroupes = _GroupeMagasins.GetTables("magasin_groupe");
            // First pass: link rows with a null number or a number that is not in the target are
            // deleted, and all others are recorded as kept. For example, existing 3, 5, 9 with
            // target 5, 7 deletes 3 and 9 and keeps 5.
            foreach (TClassTable aMagasinGroupe in MagasinGroupes)
                if (aMagasinGroupe["no_magasin"] == null || !HNo_Magasins.Contains((long)aMagasinGroupe["no_magasin"]))
                    aMagasinGroupe.Delete();
                else
                    HNo_MagasinsOld.Add((long)aMagasinGroupe["no_magasin"]);

            // Second pass: a new link row is added for each target number that is not already
            // kept, so 7 is added in the example. The loop runs over the input list and does not
            // update HNo_MagasinsOld, so a number that appears twice and is not yet linked gets
            // two rows.
            foreach (var aNo_Magasin in No_Magasins)
                if (!HNo_MagasinsOld.Contains(aNo_Magasin))
                    MagasinGroupes.AddNewClassTable()["no_magasin"] = aNo_Magasin;
            return;
        }

        public void DeleteMagasinGroupe(MagicNumber MagicMagasinGroupe)
        {
            // Removes a single link row, identified by its MagicNumber, without touching the
            // others.
            _GroupeMagasins.GetTables("magasin_groupe").Delete(MagicMagasinGroupe);
            return;
        }


        //Charger un groupe de magasins à partir de la base.C'est LA méthode à appeler pour charger un groupe de magasins.
        public static MetierGroupeMagasins LoadFromGroupeMagasins(ContexteMetier Contexte, String No_Groupe_Magasins)
        {
            var aMetierGroupeMagasins = new MetierGroupeMagasins();
            long aNo_Groupe_Magasins;
            long.TryParse(No_Groupe_Magasins, out aNo_Groupe_Magasins);
            aMetierGroupeMagasins.Load(Contexte,
                                new ChampWhere("groupe_magasins", String.Format("groupe_magasins.no_groupe_magasins = {0}", aNo_Groupe_Magasins)));
            return aMetierGroupeMagasins;
        }

        [ErreurAttribut(@"1 : Nom du groupe de magasin non défini
                         2 : Aucun magasin de défini")]
        public override List<int> ListCheckData(ContexteMetier ContexteMetier)
        {
            var LstErreur = new List<int>();

            if (GetGroupeMagasinsLibelle() == ""||GetGroupeMagasinsLibelle()==null)
                LstErreur.Add(1);

            // Counts only link rows with a non-null store, so a group whose links all lack a
            // number still gets code 2.
            if (GetMagasinS().Count<1)
                LstErreur.Add(2);

            return LstErreur;
        }

        /// <summary>
        /// Définition de la table groupe_magasins
        /// </summary>
        private class Ref_GroupeMagasins : TRefTable
        {
            public Ref_GroupeMagasins()
                : base("groupe_magasins")
            {
                //Définition de la structure de "groupe_magasins"
                EvConstruction += delegate (Object sender, EventArgsConstruction e)
                {
                    // The child collection is created with e.Parent as its owner; the rest of the
                    // class reaches these rows by name through GetTables rather than through this
                    // local.
                    TClassTables Magasins = new TClassTables(e.Parent, new Ref_MagasinGroupe()); 
                    e.Parent.Comportement.Force(TypeRW.Read, new String[]{"quarantaine"});
                };
            }
        }



        /// <summary>
        /// Définition de la table magasin_groupe
        /// </summary>
        private class Ref_MagasinGroupe : TRefTable
        {
            public Ref_MagasinGroupe()
                : base("magasin_groupe")
            {
                TypeInsWrite = TypeInsWrite.Update;

                //Définition de la structure de "magasin_groupe"
                EvConstruction += delegate (Object sender, EventArgsConstruction e)
                {
                    // Each link row gets a nested magasin row built from Ref_Magasin, with
                    // e.Parent as its owner.
                    TClassTable Magasin = new TClassTable(e.Parent, new Ref_Magasin()); 
                };
            }
        }



        /// <summary>
        /// Définition de la table magasin
        /// </summary>
        private class Ref_Magasin : TRefTable
        {
            public Ref_Magasin()
                : base("magasin")
            {
                TypeRW = TypeRW.ReadWrite;
                //Définition de la structure de "magasin"
                EvConstruction += delegate (Object sender, EventArgsConstruction e)
                {
                    // ForceAll runs first, so the ReadWrite exception for no_magasin on the next
                    // line is not reset by it.
                    e.Parent.Comportement.ForceAll(TypeRW.Read);
                    e.Parent.Comportement.Force(TypeRW.ReadWrite, new String[]{"no_magasin"});
                };
            }
        }

    }
}
