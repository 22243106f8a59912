/*
 * Edits a theme row, a mot clé that belongs to a groupetheme, with a read-only groupetheme
 * sub-table linked by the Ref_Theme construction handler. New mots clés start from
 * CreateFromGroupeTheme, which reads the group row and attaches it; existing ones are loaded by
 * number through LoadFromMotCle. DeletingData turns parallel arrays of numbers and quarantaine
 * flags into delete instructions and sends them to the replicator in a single call, raising
 * RepException when the copy does not complete.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics.CodeAnalysis;

using LoadResources;
using RepCommon;
using RepCommon.Constantes;
using RepMetier;
using RepGestionBase;
using RepGestionBase.Replication;
using TemplateObjet;
using RepClient;
using LienSGBDM;

namespace norteRo.Metier.BaseSetup
{
    public class MetierMotCle : CMetier
    {
        /// <summary>
        /// Row table created by NewClass; the group row is reached through its "groupetheme"
        /// sub-table.
        /// </summary>
        private TClassTable _Theme;

        internal MetierMotCle(List<PluginMetier> PluginMetiers = null) : base(PluginMetiers)
        {
            TransactionClient = false;
            RepPriorities = RepPriorities.eMotCle;
        }

        protected override TClassTable[] NewClass(TClassTable Parent, ContexteCMetier ContexteCMetier)
        {
            _Theme = new TClassTable(Parent, new Ref_Theme(), ContexteCMetier);

            return new[] { _Theme };
        }

        #region Get - Retovoi la valeur

        public string GetMotCleLibelle()
        {
            return (string)_Theme["libelle"];
        }

        public string GetGroupeMotCleLibelle()
        {
            // Reads the libellé of the attached groupetheme row, so a group sub-table must be
            // present.
            return (string)_Theme.GetTable("groupetheme")["libelle"];
        }

        #endregion

        #region Set - Defini la valeur

        public void SetMotCleLibelle(string Libelle)
        {
            // Trimmed and lowercased like the group libellé in MetierGroupeMotCle.
            _Theme["libelle"] = Libelle.Trim().ToLower(); ;
        }

        private void SetTable(string Table, TClassTable ClassTable)
        {
            _Theme.SetTable(Table, ClassTable);
        }

        #endregion

        #region Static - créer un nouvel enregistrement d'une table fille spécifique

        public static MetierMotCle CreateFromGroupeTheme(ContexteMetier Contexte, string No_GroupeMotCle, List<PluginMetier> PluginMetiers = null)
        {
            MetierMotCle metier = new MetierMotCle(PluginMetiers);

            ContexteCMetier context = new ContexteCMetier();

            // The group read uses a fresh context.
            TClassTable classtable = new TClassTable(new Ref_GroupeTheme(), context);

            long no_groupetheme;
            // A group number that does not parse leaves 0 in the filter.
            long.TryParse(No_GroupeMotCle, out no_groupetheme);

            classtable.Read(Contexte, new ChampWhere("groupetheme", "groupetheme.no_groupetheme = " + no_groupetheme));
            metier.SetTable("groupetheme", classtable);

            return metier;
        }

        #endregion

        #region Static - charge un MotCle spécifique

        public static MetierMotCle LoadFromMotCle(ContexteMetier Contexte, string No_MotCle, List<PluginMetier> PluginMetiers = null)
        {
            MetierMotCle metier = new MetierMotCle(PluginMetiers);

            long no_theme;
            long.TryParse(No_MotCle, out no_theme);

            metier.Load(Contexte, new ChampWhere("theme", "theme.no_theme = " + no_theme));

            return metier;
        }

        #endregion

        #region Static - DeleteData - Suppression des mots clés

        public static void DeletingData(ProgressTraitment DeleteTraitment, object[] reference, object[] Quarantaine)
        {
            Instructions liste_instructions = new Instructions();

            // A default instance is used only to build the instructions and to supply the
            // replication priority.
            MetierMotCle metier = new MetierMotCle();

            // reference and Quarantaine are read at the same index, so Quarantaine needs at least
            // as many entries. Only the text "0" means eSansQuarantaine; anything else, including
            // null, which Convert.ToString turns into "", means eAvecQuarantaine.
            for (int i = 0; i < reference.Length; i++)
                liste_instructions.Add(metier.InstructionDelete(Convert.ToString(reference[i]), Convert.ToString(Quarantaine[i]) == "0" ? TypeQuarantaine.eSansQuarantaine : TypeQuarantaine.eAvecQuarantaine));

            // All instructions go in one message; an empty reference array still sends an empty
            // list.
            RepMessage reponse = SGBDM.SendToReplicateur(DeleteTraitment, metier.GetRepPriorities(), liste_instructions);

            // Any answer other than ccCopyComplete is turned into a RepException that carries the
            // reply.
            if (reponse.AnswerCode != AnswerCodes.ccCopyComplete)
                throw new RepException(reponse);
        }

        #endregion

        #region Theme

        [SuppressMessage("ReSharper", "InconsistentNaming"), SuppressMessage("ReSharper", "UseObjectOrCollectionInitializer")]
        private class Ref_Theme : TRefTable
        {
            public Ref_Theme() : base("theme")
            {
                EvConstruction += delegate(object sender, TRefTable.EventArgsConstruction e)
                {
                    TClassTable TableNewAttribut = new TClassTable(e.Parent, new Ref_GroupeTheme());

                    e.Parent.Comportement.Force(RepCommon.TypeRW.eLecture, "quarantaine");
                };
            }
        }

        #endregion

        #region GroupeTheme

        [SuppressMessage("ReSharper", "InconsistentNaming")]
        private class Ref_GroupeTheme : TRefTable
        {
            public Ref_GroupeTheme() : base("groupetheme")
            {
                // Marks the group table as eLectureSeule; here group rows are only read and
                // attached under a theme.
                TypeRW = RepCommon.TypeRW.eLectureSeule;

                EvConstruction += delegate(object sender, TRefTable.EventArgsConstruction e)
                {
                    e.Parent.Comportement.Force(RepCommon.TypeRW.eLecture, "quarantaine");
                };
            }
        }

        #endregion

        #region Erreur

        [ErreurAttribut("1 : Le libellé du mots clés est vide")]
        public override List<int> ListCheckData(ContexteMetier ContexteMetier)
        {
            List<int> Erreurs = new List<int>();

            // Both an empty and a null libellé give error 1.
            if (GetMotCleLibelle() == "" || GetMotCleLibelle() == null)
                Erreurs.Add(1);

            return Erreurs;
        }

        #endregion
    }
}
