/*
 * Each instance holds one row of the cpt_journal table, an accounting journal that is attached
 * either to a store or to a company. The two owner setters keep these mutually exclusive by
 * clearing the other owner column, and the company setter also clears the register. The register
 * number must lie between -1 and 1000, and IsCaisse treats -1 or null as no register. The journal
 * type is stored as an int and converted back to the JournauxCompta enum when read. ListCheckData
 * requires a code and at least one non-zero owner.
 */
using System;
using System.Collections.Generic;
using RepCommon;
using RepGestionBase;
using RepMetier;
using LoadResources;
using RepCommon.Constantes;
using logger;

namespace norteRo.Metier.BaseSetup
{
    public class MetierCptJournal : CMetier
    {
        TClassTable _CptJournal;
        public MetierCptJournal()
            : base()
        {
            this.TransactionClient = false;
            this.RepPriorities = RepPriorities.Admins;
        }

        //Révéler nos tables de gestion
        protected override TClassTable[] NewClass(TClassTable Parent, ContexteCMetier ContexteCMetier)
        {
            _CptJournal = new TClassTable(Parent, new Ref_CptJournal(),ContexteCMetier);

            return new TClassTable[] { _CptJournal };
        }

        public String GetCptJournalCodeJournal()
        {
            return (String)_CptJournal["codejournal"];
        }
        public Object GetCptJournalNoMagasin()
        {
            return _CptJournal["no_magasin"];
        }
        public Object GetCptJournalNoSociete()
        {
            return _CptJournal["no_societe"];
        }
        public int GetCptJournalCaisse()
        {
            // Unboxing throws if caisse is null, which is the case after SetCptJournalNoSociete,
            // so IsCaisse should be checked first.
            return (int)_CptJournal["caisse"];
        }
        public JournauxCompta GetCptJournalType()
        {
            // The stored int is converted back to the enum; an int with no named member becomes an
            // unnamed enum value without an error.
            return (JournauxCompta)(Int32)_CptJournal["type"];
        }

        public void SetCptJournalCodeJournal(String CodeJournal)
        {
            // Trimmed and lower-cased, so " VTE " is stored as "vte".
            _CptJournal["codejournal"] = CodeJournal.Trim().ToLower();
        }

        /// <summary>
        /// Setting a store clears no_societe, so the row keeps at most one owner; caisse is left as
        /// it was.
        /// </summary>
        public void SetCptJournalNoMagasin(long No_Magasin)
        {
            _CptJournal["no_magasin"] = No_Magasin;
            _CptJournal["no_societe"] = null;
        }
        /// <summary>
        /// Switching to company level also clears caisse, so no register number remains from an
        /// earlier store.
        /// </summary>
        public void SetCptJournalNoSociete(long No_Societe)
        {
            _CptJournal["no_societe"] = No_Societe;
            _CptJournal["no_magasin"] = null;
            _CptJournal["caisse"] = null;
        }

        public void SetCptJournalCaisse(int Caisse)
        {
            // Inclusive range: -1 and 1000 are accepted, while 1001 or -2 throw and leave caisse
            // unchanged.
            if (Caisse >= -1 && Caisse <= 1000)
                _CptJournal["caisse"] = Caisse;
            else
                throw new UEG_Exception(16777378, LoadPack.Translate("La valeur de Caisse ne peut être comprise qu'entre -1 et 1000"));
        }

        public void SetCptJournalType(JournauxCompta JournauxCompta)
        {
            // Stored as its int value, which GetCptJournalType casts back.
            _CptJournal["type"] = (int)JournauxCompta;
        }
        public bool IsMagasin()
        {
            return (_CptJournal["no_magasin"] != null);
        }

        public bool IsSociete()
        {
            return (_CptJournal["no_societe"] != null);
        }

        public bool IsCaisse()
        {
            // A null caisse, which is what SetCptJournalNoSociete leaves behind, counts as no register.
            return (_CptJournal["caisse"] != null && (int)_CptJournal["caisse"] != -1);
        }

        //Charger un journal comptable à partir de la base.C'est LA méthode à appeler pour charger un journal comptable.
        public static MetierCptJournal LoadFromMetierCptJournal(ContexteMetier Contexte, String No_Cpt_Journal)
        {
            var aMetierCptJournal = new MetierCptJournal();
            long aNo_Cpt_Journal;
            // Non-numeric text gives 0, and the load then filters on no_cpt_journal = 0.
            long.TryParse(No_Cpt_Journal, out aNo_Cpt_Journal);
            aMetierCptJournal.Load(Contexte,
                                new ChampWhere("cpt_journal", String.Format("cpt_journal.no_cpt_journal = {0}", aNo_Cpt_Journal)));
            return aMetierCptJournal;
        }

        [ErreurAttribut(@"1 : Le libellé du mots clés est vide     
                         2 : Aucun magasin ou de société de sélectionné")]
        public override List<int> ListCheckData(ContexteMetier ContexteMetier)
        {
            var LstErreur = new List<int>();
            if (GetCptJournalCodeJournal() == "" || GetCptJournalCodeJournal() == null)
                LstErreur.Add(1);
            // Code 2 is added only when both owners are null or 0. For example, store 0 with
            // company 12 passes. Each cast runs only after its own null test.
            if (GetCptJournalNoMagasin() == null || (long)GetCptJournalNoMagasin()==0)
                if (GetCptJournalNoSociete() == null || (long)GetCptJournalNoSociete() == 0)
                    LstErreur.Add(2);
            return LstErreur;
        }

        /// <summary>
        /// Définition de la table cpt_journal
        /// </summary>
        private class Ref_CptJournal : TRefTable
        {
            public Ref_CptJournal()
                : base("cpt_journal")
            {
                //Définition de la structure de "cpt_journal"
                EvConstruction += delegate (Object sender, EventArgsConstruction e)
                {
                    e.Parent.Comportement.Force(TypeRW.Read, new String[]{"quarantaine"});
                };
            }
        }
    }
}
