/*
 * Edits a famille row that is tied to a rayon, through a CMetier whose NewClass creates the row
 * from Ref_Famille; that reference links a rayon sub-table whose columns are read-only. A new
 * famille starts from CreateFromRayon, which reads the rayon row and attaches it before any code
 * is set, because SetFamilleCodeFamille builds code_rf from the rayon's code_rayon.
 * LoadFromFamille loads an existing row by number, and ListCheckData returns error codes 1 and 2
 * for an empty libellé or code_rf.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics.CodeAnalysis;

using LoadResources;
using RepCommon.Constantes;
using RepGestionBase;
using RepMetier;

namespace norteRo.Metier.BaseSetup
{
    public class MetierFamille : CMetier
    {
        /// <summary>
        /// Row table created by NewClass; the rayon row is reached through its "rayon" sub-table.
        /// </summary>
        private TClassTable _Famille;

        /// <summary>
        /// Internal, so code outside this assembly obtains instances through the static Create and
        /// Load methods.
        /// </summary>
        internal MetierFamille(List<PluginMetier> PluginMetiers = null) : base(PluginMetiers)
        {
            TransactionClient = false;
            RepPriorities = RepPriorities.eFamille;
        }

        protected override TClassTable[] NewClass(TClassTable Parent, ContexteCMetier ContexteCMetier)
        {
            _Famille = new TClassTable(Parent, new Ref_Famille(), ContexteCMetier);

            return new[] { _Famille };
        }

        #region Get - Retovoi la valeur

        public string GetFamilleLibelle()
        {
            return (string)_Famille["libelle"];
        }
        public string GetFamilleHSCode()
        {
            return (string)_Famille["hscode"];
        }
        public string GetFamilleCodeRF()
        {
            return (string)_Famille["code_rf"];
        }
        public string GetFamilleCodeFamille()
        {
            return (string)_Famille["code_famille"];
        }
        public long GetFamilleNoFamille()
        {
            return (long)_Famille["no_famille"];
        }
        public long GetFamilleNoRayon()
        {
            return (long)_Famille["no_rayon"];
        }

        /// <summary>
        /// Reads from the "rayon" sub-table, so a rayon table must be attached, as CreateFromRayon
        /// does.
        /// </summary>
        public string GetRayonCodeRayon()
        {
            return (string)_Famille.GetTable("rayon")["code_rayon"];
        }
        public string GetRayonLibelle()
        {
            return (string)_Famille.GetTable("rayon")["libelle"];
        }

        public string GetFamilleCodeRFConstruit()
        {
            // Concatenates the stored columns as they are; with code_rayon "b" and code_famille
            // stored as "a " this yields "ba ", which keeps the padding that SetFamilleCodeFamille
            // adds.
            return (string)_Famille.GetTable("rayon")["code_rayon"] + (string)_Famille["code_famille"];
        }

        #endregion

        #region Set - Defini la valeur

        public void SetFamilleCodeFamille(char Code_Famille)
        {
            SetFamilleCodeFamille(Code_Famille.ToString());
        }
        public void SetFamilleCodeFamille(string Code_Famille)
        {
            // Only a single non-blank character is accepted after trimming; "a" or " a " pass,
            // while "ab" or "" throw UEG_Exception.
            if (Code_Famille.Trim().Length != 1)
                throw new logger.UEG_Exception(0x10000a2, LoadPack.Translate("Le Sous_Famille doit être de 1 caractaire"));

            // Stores the letter lowercased and right-padded to two characters, so "A" becomes "a
            // ".
            _Famille["code_famille"] = Code_Famille.Trim().ToLower().PadRight(2);
            // code_rf is the rayon code followed by the lowercased letter, padded to two
            // characters only when shorter; rayon "b" with letter "A" gives "ba". The rayon must
            // already be attached, which is why CreateFromRayon sets it up first.
            _Famille["code_rf"] = (GetRayonCodeRayon() + Code_Famille.Trim().ToLower()).PadRight(2);
        }

        public void SetFamilleLibelle(string Libelle)
        {
            _Famille["libelle"] = Libelle.Trim().ToLower();
        }
        public void SetFamilleHSCode(string HSCode)
        {
            _Famille["hscode"] = HSCode.Trim().ToLower();
        }

        /// <summary>
        /// Private, so only the static factory methods can attach a sub-table.
        /// </summary>
        private void SetTable(string Table, TClassTable ClassTable)
        {
            _Famille.SetTable(Table, ClassTable);
        }

        #endregion

        #region Static - créer un nouvel enregistrement d'une Rayon spécifique

        public static MetierFamille CreateFromRayon(ContexteMetier Contexte, string No_Rayon, List<PluginMetier> PluginMetiers = null)
        {
            // Convert.ToInt64 throws FormatException on a non-numeric string and turns null into
            // 0, unlike the TryParse that LoadFromFamille uses.
            return CreateFromRayon(Contexte, Convert.ToInt64(No_Rayon), PluginMetiers);
        }

        public static MetierFamille CreateFromRayon(ContexteMetier Contexte, long No_Rayon, List<PluginMetier> PluginMetiers = null)
        {
            MetierFamille metier = new MetierFamille(PluginMetiers);

            // The rayon read uses a fresh context, not one that belongs to the new instance.
            ContexteCMetier context = new ContexteCMetier();

            TClassTable classtable = new TClassTable(new Ref_Rayon(), context);

            // Reads the rayon row and attaches it under "rayon" so GetRayonCodeRayon and
            // SetFamilleCodeFamille have a code_rayon to use.
            classtable.Read(Contexte, new ChampWhere("rayon", "rayon.no_rayon = " + No_Rayon));
            metier.SetTable("rayon", classtable);

            return metier;
        }

        #endregion

        #region Static - génèration d'une famille pour suppression

        /// <summary>
        /// Returns an instance with no plugin list and without reading any rayon row.
        /// </summary>
        public static MetierFamille CreateFromDelete()
        {
            return new MetierFamille(null);
        }

        #endregion

        #region Static - charge une famille spécifique

        public static MetierFamille LoadFromFamille(ContexteMetier Contexte, string No_Famille, List<PluginMetier> PluginMetiers)
        {
            MetierFamille metier = new MetierFamille(PluginMetiers);

            long no_famille;
            // A string that does not parse leaves 0 in the filter.
            long.TryParse(No_Famille, out no_famille);

            metier.Load(Contexte, new ChampWhere("famille", "famille.no_famille = " + no_famille));

            return metier;
        }

        #endregion

        #region Ref_Famille

        [SuppressMessage("ReSharper", "InconsistentNaming"), SuppressMessage("ReSharper", "UseObjectOrCollectionInitializer")]
        private class Ref_Famille : TRefTable
        {
            public Ref_Famille() : base("famille")
            {
                EvConstruction += delegate(object sender, TRefTable.EventArgsConstruction e)
                {
                    // Links a rayon table as a child of each new famille table.
                    TClassTable TableNewAttribut = new TClassTable(e.Parent, new Ref_Rayon());

                    e.Parent.Comportement.Force(RepCommon.TypeRW.eLecture, "quarantaine");
                };
            }
        }

        #endregion

        #region Rayon

        [SuppressMessage("ReSharper", "InconsistentNaming"), SuppressMessage("ReSharper", "UseObjectOrCollectionInitializer"), SuppressMessage("ReSharper", "RedundantArgumentDefaultValue")]
        private class Ref_Rayon : TRefTable
        {
            public Ref_Rayon() : base("rayon")
            {
                TypeRW = RepCommon.TypeRW.eLectureSeule;

                EvConstruction += delegate(object sender, TRefTable.EventArgsConstruction e)
                {
                    // Every rayon column is set to eLecture first, and then no_rayon, code_rayon
                    // and libelle are set to eLectureSeule; the specific call comes second so that
                    // it is the last setting applied to those three columns.
                    e.Parent.Comportement.ForceAll(RepCommon.TypeRW.eLecture);
                    e.Parent.Comportement.Force(RepCommon.TypeRW.eLectureSeule, "no_rayon", "code_rayon", "libelle");
                };
            }
        }

        #endregion

        #region Erreur

        [ErreurAttribut("1 : Le libellé de la famille est vide\r\n" +
                        "                         2 : Le code RF est vide")]
        public override List<int> ListCheckData(ContexteMetier ContexteMetier)
        {
            List<int> Erreurs = new List<int>();

            // Both an empty and a null libellé give error 1; the setter cannot store null, because
            // Trim would throw first.
            if (GetFamilleLibelle() == "" || GetFamilleLibelle() == null)
                Erreurs.Add(1);
            if (GetFamilleCodeRF() == "" || GetFamilleCodeRF() == null)
                Erreurs.Add(2);

            return Erreurs;
        }

        #endregion
    }
}
