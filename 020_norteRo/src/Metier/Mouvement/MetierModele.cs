using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using logger;
using RepCommon;
using RepGestionBase;
using RepGestionBase.Replication;
using RepMetier;
using RepGestionSQL;
using LoadResources;
using piu_Systeme.Utilitaire;
using Constantes = RepCommon.Constantes;

namespace norteRo.Metier.Mouvement
{
    /// <summary>
    /// Métier trois niveaux permettant de gèrer les modèles
    /// </summary>
    public class MetierModele : CMetier
    {
        /// <summary>
        /// Dico des sauvegardes des photos devant être modifier afin d'eviter de reppliquer une photo
        /// </summary>
        private Dictionary<uint, long> _SavedPhotos = new Dictionary<uint, long>();

        /// <summary>
        /// Contient les informations si il doit y avoir gencode dans la sauvegarde
        /// </summary>
        private MetierGencod _MetierGencod;

        /// <summary>
        /// Donne la liste des tailles en cours du modèle
        /// </summary>
        public List<Taille> _EncoursListeTaille;

        /// <summary>
        /// Donne la liste des tailles du modèle après une modification de grille de taille
        /// </summary>
        private List<Taille> _NewListeTaille;

        /// <summary>
        /// Le n° de la grille de taille en modification
        /// </summary>
        private long? _NewNo_Grille_Taille;

        /// <summary>
        /// La table modele
        /// </summary>
        private TClassTable _Modele;

        /// <summary>
        /// Les devises des magasins
        /// </summary>
        private Dictionary<long, long> _DicMonnaieMagasin;

        #region Fusion
        /// <summary>
        /// Gestion des fusion
        /// </summary>
        public class Fusion
        {
            /// <summary>
            /// Les couple pour une fusion
            /// </summary>
            protected class CoupleFusion
            {
                /// <summary>
                /// Le n° à conserver
                /// </summary>
                public readonly long no_Conserver;

                /// <summary>
                /// Le n° à fusionner
                /// </summary>
                public readonly long no_AFusionner;

                /// <summary>
                /// Créer un couple de fusion
                /// </summary>
                /// <param name="no_Conserver">Le n° à conserver</param>
                /// <param name="no_AFusionner">Le n° à fusionner</param>
                public CoupleFusion(long no_Conserver, long no_AFusionner)
                {
                    this.no_Conserver = no_Conserver;
                    this.no_AFusionner = no_AFusionner;
                }
            }

            /// <summary>
            /// Fusion de deux niveaux
            /// </summary>
            /// <param name="ContexteMetier">Le context métier</param>
            /// <param name="Niveau">Préciser quel niveau entre 1 et 4</param>
            /// <param name="no_niveauConserver">Le niveau à conserver</param>
            /// <param name="no_niveauAFusionner">Le niveau à fusionner</param>
            /// <returns>Les instructions</returns>
            public Instructions FusionNiveau(ContexteMetier ContexteMetier, int Niveau, long no_niveauConserver, long no_niveauAFusionner)
            {
                // The table and column names are built from the level number. Level 2, for
                // example, gives table "niveau2" and column "no_niveau2".
                var niveau = "niveau" + Niveau.ToString();
                var instr = new Instructions();

                // Merging a level into itself returns an empty instruction set, so nothing is
                // deleted.
                if(no_niveauConserver == no_niveauAFusionner)
                {
                    return instr;
                }

                // References are moved first, then the merged row is deleted, then the mapping is
                // inserted.
                instr.Add(_Update("critmod", "no_" + niveau, no_niveauConserver, no_niveauAFusionner));
                instr.Add(_Update("detplan", "no_" + niveau, no_niveauConserver, no_niveauAFusionner));
                instr.Add(_Update("si_" + niveau, "no_" + niveau, no_niveauConserver, no_niveauAFusionner));
                instr.Add(_Update("ref_" + niveau, "no_" + niveau, no_niveauConserver, no_niveauAFusionner));

                instr.Add(_Delete(niveau, no_niveauAFusionner));
                instr.Add(_InsertMappage(niveau, no_niveauConserver, no_niveauAFusionner));

                return instr;
            }

            /// <summary>
            /// Fusion de deux catégories
            /// </summary>
            /// <param name="ContexteMetier">Le context métier</param>
            /// <param name="Niveau">Préciser quel niveau entre 1 et 4</param>
            /// <param name="no_categorieConserver">Le niveau à conserver</param>
            /// <param name="no_categorieAFusionner">Le niveau à fusionner</param>
            /// <returns>Les instructions</returns>
            public Instructions FusionCategorie(ContexteMetier ContexteMetier, int Niveau, long no_categorieConserver, long no_categorieAFusionner)
            {
                // Category 3, for example, gives table "categorie3" and column "no_categorie3".
                var categorie = "categorie" + Niveau.ToString();
                var instr = new Instructions();

                // An identical pair yields no instruction, so the row to keep is never deleted.
                if(no_categorieConserver == no_categorieAFusionner)
                {
                    return instr;
                }

                instr.Add(_Update("modele", "no_" + categorie, no_categorieConserver, no_categorieAFusionner));

                instr.Add(_Update("historique", "no_" + categorie, no_categorieConserver, no_categorieAFusionner));
                instr.Add(_Update("detplan", "no_" + categorie, no_categorieConserver, no_categorieAFusionner));
                instr.Add(_Update("si_" + categorie, "no_" + categorie, no_categorieConserver, no_categorieAFusionner));
                instr.Add(_Update("ref_" + categorie, "no_" + categorie, no_categorieConserver, no_categorieAFusionner));

                instr.Add(_Delete(categorie, no_categorieAFusionner));
                instr.Add(_InsertMappage(categorie, no_categorieConserver, no_categorieAFusionner));

                return instr;
            }

            /// <summary>
            /// Fusion de deux critères modèles
            /// </summary>
            /// <param name="ContexteMetier">Le context métier</param>
            /// <param name="no_critmodConserver">Le critmod à conserver</param>
            /// <param name="no_critmodAFusionner">Le critmod à fusionner</param>
            /// <returns>Les instructions</returns>
            public Instructions FusionCritmod(ContexteMetier ContexteMetier, long no_critmodConserver, long no_critmodAFusionner)
            {
                List<CoupleFusion> listcouple;

                // This reads one row that pairs the size grid of the kept critmod's model with
                // that of the merged critmod's model. Only the first row is compared.
                listcouple = ReadSQLlisteCoupleFusion(ContexteMetier, string.Format("SELECT c.no_grille_taille, af.no_grille_taille\r\n" +
                    "FROM modele as c LEFT JOIN critmod as cc USING(no_modele)\r\n" +
                    "LEFT JOIN modele AS af ON(true) LEFT JOIN critmod AS afc ON(afc.no_modele = af.no_modele)\r\n" +
                    "WHERE cc.no_critmod = {0} and afc.no_critmod = {1}",
                no_critmodConserver, no_critmodAFusionner));

                // Critmods can only be merged when both models use the same size grid, because
                // articles are later paired by no_libtaille.
                if (listcouple[0].no_Conserver != listcouple[0].no_AFusionner)
                {
                    throw new UEG_Exception((int)ReturnCode.ModifGrilleUse, LoadPack.Translate("Les deux modeles à fusionner doivent être dans la même grille de taille"));
                }

                return _FusionCritmod(ContexteMetier, no_critmodConserver, no_critmodAFusionner);
            }

            private Instructions _FusionCritmod(ContexteMetier ContexteMetier, long no_critmodConserver, long no_critmodAFusionner)
            {
                List<CoupleFusion> listcouple;
                Instructions instr = new Instructions();

                // Without this guard the kept critmod would merge into itself and then be deleted.
                if (no_critmodConserver == no_critmodAFusionner)
                {
                    return instr;
                }

                //Article
                listcouple = ReadSQLlisteCoupleFusion(ContexteMetier, string.Format("SELECT c.no_article, af.no_article\r\n" +
                    "FROM article as c\r\n" +
                    "LEFT JOIN article AS af ON(af.no_libtaille = c.no_libtaille AND af.no_magasin = c.no_magasin)\r\n" +
                    "WHERE c.no_critmod = {0} and af.no_critmod = {1}",
                no_critmodConserver, no_critmodAFusionner));

                // This UPDATE is added before the per-article merges and before critmod references
                // are rewritten, so it still sees both critmods' articles under their own numbers.
                StringBuilder requete = new StringBuilder();
                requete.Append("UPDATE article AS a SET ");
                // Every quantity and amount column is a plain sum. A missing counterpart row adds
                // 0 through COALESCE.
                requete.Append("cde = a.cde + COALESCE(a1.cde, 0), ");
                requete.Append("std = a.std  + COALESCE(a1.std, 0), ");
                requete.Append("qlv = a.qlv + COALESCE(a1.qlv, 0), ");
                requete.Append("qrc  = a.qrc + COALESCE(a1.qrc, 0), ");
                requete.Append("qrd = a.qrd + COALESCE(a1.qrd, 0), ");
                requete.Append("qvt = a.qvt + COALESCE(a1.qvt, 0), ");
                requete.Append("qvs = a.qvs + COALESCE(a1.qvs, 0), ");
                requete.Append("qsm = a.qsm + COALESCE(a1.qsm, 0), ");
                requete.Append("qrev = a.qrev + COALESCE(a1.qrev, 0), ");
                requete.Append("qloc = a.qloc + COALESCE(a1.qloc, 0), ");
                requete.Append("qret = a.qret + COALESCE(a1.qret, 0), ");
                requete.Append("qtraem = a.qtraem + COALESCE(a1.qtraem, 0), ");
                requete.Append("qtrarep = a.qtrarep + COALESCE(a1. qtrarep, 0), ");
                requete.Append("qcim  = a.qcim + COALESCE(a1.qcim , 0), ");
                requete.Append("qcip  = a.qcip + COALESCE(a1.qcip , 0), ");
                requete.Append("canet = a.canet + COALESCE(a1.canet, 0), ");
                requete.Append("paht = a.paht + COALESCE(a1.paht, 0), ");
                requete.Append("catheo = a.catheo + COALESCE(a1.catheo, 0), ");
                // The weighted average purchase price is recomputed from both rows' stock. For
                // example, a pamp of 10 on 4 units and a pamp of 20 on 6 units gives (40 + 120) /
                // 10 = 16. When the other row is missing, COALESCE leaves only a's own terms.
                requete.Append("pamp = SDIV(a.pamp * a.stock + COALESCE(a1.pamp * a1.stock, 0), a.stock + COALESCE(a1.stock, 0)), ");
                // When the other row has no date, COALESCE falls back to a's own date, so least()
                // and greatest() keep a's value instead of turning the result into null.
                requete.Append("premiere_date_vte = least(a.premiere_date_vte, COALESCE(a1.premiere_date_vte, a.premiere_date_vte)), ");
                requete.Append("derniere_date_vte  = greatest(a.derniere_date_vte, COALESCE(a1.derniere_date_vte, a.derniere_date_vte)) ");
                requete.Append("FROM article AS a1 ");
                // Only the rows of the kept critmod ({0}) are updated. Each one adds the
                // values of the merged critmod's ({1}) row for the same store and size, so a pair is
                // matched on no_magasin and no_libtaille together.
                requete.AppendFormat("WHERE a1.no_critmod = {1} AND a1.no_magasin = a.no_magasin AND a1.no_libtaille = a.no_libtaille AND a.no_critmod = {0}", no_critmodConserver, no_critmodAFusionner);

                instr.Add(new InstSQL(requete.ToString()));

                foreach (CoupleFusion couple in listcouple)
                {
                    instr.Add(FusionArticle(ContexteMetier, couple.no_Conserver, couple.no_AFusionner));
                }

                //dispotaille
                foreach (long no_dispotaille in ReadSQLliste(ContexteMetier, string.Format("SELECT af.no_dispotaille\r\n" +
                    "FROM dispotaille as c\r\n" +
                    "LEFT JOIN dispotaille AS af ON(af.no_libtaille = c.no_libtaille)\r\n" +
                    "WHERE c.no_critmod = {0} and af.no_critmod = {1}",
                    no_critmodConserver, no_critmodAFusionner)))
                {
                    instr.Add(_Delete("dispotaille", no_dispotaille));
                }

                // Once duplicates are removed, every remaining reference to the merged critmod is
                // moved to the kept one, and only then is the critmod row deleted.
                instr.Add(_Update("article", "no_critmod", no_critmodConserver, no_critmodAFusionner));
                instr.Add(_Update("dispotaille", "no_critmod", no_critmodConserver, no_critmodAFusionner));
                instr.Add(_Update("ligmvt", "no_critmod", no_critmodConserver, no_critmodAFusionner));
                instr.Add(_Update("ligcde", "no_critmod", no_critmodConserver, no_critmodAFusionner));
                instr.Add(_Update("mvtlig", "no_critmod", no_critmodConserver, no_critmodAFusionner));
                instr.Add(_Update("detvte", "no_critmod", no_critmodConserver, no_critmodAFusionner));
                instr.Add(_Update("critcode", "no_critmod", no_critmodConserver, no_critmodAFusionner));
                instr.Add(_Update("si_ligcdecli", "no_critmod", no_critmodConserver, no_critmodAFusionner));
                instr.Add(_Update("location", "no_critmod", no_critmodConserver, no_critmodAFusionner));
                instr.Add(_Update("modcrit", "no_critmod", no_critmodConserver, no_critmodAFusionner));
                instr.Add(_Update("invcritmod", "no_critmod", no_critmodConserver, no_critmodAFusionner));
                instr.Add(_Update("invnewcritmod", "no_critmod", no_critmodConserver, no_critmodAFusionner));
                instr.Add(_Update("si_critmod", "no_critmod", no_critmodConserver, no_critmodAFusionner));
                instr.Add(_Update("lot", "no_critmod", no_critmodConserver, no_critmodAFusionner));
                instr.Add(_Update("location", "no_critmod", no_critmodConserver, no_critmodAFusionner));
                instr.Add(_Update("lotcomposant", "no_critmod", no_critmodConserver, no_critmodAFusionner));
                instr.Add(_Update("cp_param", "no_critmod", no_critmodConserver, no_critmodAFusionner));
                instr.Add(_Update("prioreappro", "no_critmod", no_critmodConserver, no_critmodAFusionner));
                instr.Add(_Update("re_critmod", "no_critmod", no_critmodConserver, no_critmodAFusionner));
                instr.Add(_Update("ts_params", "no_critmod", no_critmodConserver, no_critmodAFusionner));

                // The delete comes after all updates so that no reference is left pointing at a
                // removed row. A mapping from the old number to the new one is then recorded for
                // replication.
                instr.Add(_Delete("critmod", no_critmodAFusionner));
                instr.Add(_InsertMappage("critmod", no_critmodConserver, no_critmodAFusionner));

                return instr;
            }

            /// <summary>
            /// Fusion de deux articles
            /// </summary>
            /// <param name="ContexteMetier">Le context métier</param>
            /// <param name="no_articleConserver">Le article à conserver</param>
            /// <param name="no_articleAFusionner">Le article à fusionner</param>
            /// <returns>Les instructions</returns>
            public Instructions FusionArticle(ContexteMetier ContexteMetier, long no_articleConserver, long no_articleAFusionner)
            {
                var instr = new Instructions();

                // An identical pair returns nothing, so the kept article is not deleted.
                if (no_articleConserver == no_articleAFusionner)
                {
                    return instr;
                }

                // Every table that points to the merged article is moved to the kept one before
                // the article row is deleted.
                instr.Add(_Update("alerte_article", "no_article", no_articleConserver, no_articleAFusionner));
                instr.Add(_Update("detcde", "no_article", no_articleConserver, no_articleAFusionner));
                instr.Add(_Update("detmvt", "no_article", no_articleConserver, no_articleAFusionner));
                instr.Add(_Update("dettar", "no_article", no_articleConserver, no_articleAFusionner));
                instr.Add(_Update("detvte", "no_article", no_articleConserver, no_articleAFusionner));
                instr.Add(_Update("invarticle", "no_article", no_articleConserver, no_articleAFusionner));
                instr.Add(_Update("invnewarticle", "no_article", no_articleConserver, no_articleAFusionner));
                instr.Add(_Update("lotprix", "no_article", no_articleConserver, no_articleAFusionner));
                instr.Add(_Update("mvtdet", "no_article", no_articleConserver, no_articleAFusionner));
                instr.Add(_Update("pamonnaies", "no_article", no_articleConserver, no_articleAFusionner));
                instr.Add(_Update("si_detcdecli", "no_article", no_articleConserver, no_articleAFusionner));
                instr.Add(_Update("soldeprix", "no_article", no_articleConserver, no_articleAFusionner));

                instr.Add(_Delete("article", no_articleAFusionner));
                instr.Add(_InsertMappage("article", no_articleConserver, no_articleAFusionner));

                return instr;
            }

            /// <summary>
            /// Fusion de deux modèles
            /// </summary>
            /// <param name="ContexteMetier">Le context métier</param>
            /// <param name="no_modeleConserver">Le receveur</param>
            /// <param name="no_modeleAFusionner">Le donneur</param>
            /// <returns>Les instructions</returns>
            public Instructions FusionModele(ContexteMetier ContexteMetier, long no_modeleConserver, long no_modeleAFusionner)
            {
                var instr = new Instructions();
                List<CoupleFusion> listcouple;

                // Merging a model into itself would delete it, so an identical pair returns
                // nothing.
                if (no_modeleConserver == no_modeleAFusionner)
                {
                    return instr;
                }

                //Grille de taille
                listcouple = ReadSQLlisteCoupleFusion(ContexteMetier, string.Format("SELECT c.no_grille_taille, af.no_grille_taille\r\n" +
                    "FROM modele as c\r\n" +
                    "LEFT JOIN modele AS af ON(true)\r\n" +
                    "WHERE c.no_modele = {0} and af.no_modele = {1}",
                no_modeleConserver, no_modeleAFusionner));

                // A model whose grid differs from the kept one stops the whole merge before any
                // instruction is built.
                if (listcouple[0].no_Conserver != listcouple[0].no_AFusionner)
                {
                    throw new UEG_Exception((int)ReturnCode.ModifGrilleUse, LoadPack.Translate("Les deux modeles à fusionner doivent être dans la même grille de taille"));
                }

                //CritMod
                listcouple = ReadSQLlisteCoupleFusion(ContexteMetier, string.Format("SELECT c.no_critmod, af.no_critmod\r\n" +
                    "FROM critmod as c\r\n" +
                    "LEFT JOIN critmod AS af ON(c.no_niveau1 = af.no_niveau1 and c.no_niveau2 = af.no_niveau2 and c.no_niveau3 = af.no_niveau3 and c.no_niveau4 = af.no_niveau4)\r\n" +
                    "WHERE c.no_modele = {0} and af.no_modele = {1}",
                no_modeleConserver, no_modeleAFusionner));

                foreach (CoupleFusion couple in listcouple)
                {
                    instr.Add(_FusionCritmod(ContexteMetier, couple.no_Conserver, couple.no_AFusionner));
                }

                // Critmods that had no match in the kept model are simply moved onto it.
                instr.Add(_Update("critmod", "no_modele", no_modeleConserver, no_modeleAFusionner));

                instr.Add(_Update("historique", "no_modele", no_modeleConserver, no_modeleAFusionner));
                instr.Add(_Update("modcrit", "no_modele", no_modeleConserver, no_modeleAFusionner));
                instr.Add(_Update("si_modele", "no_modele", no_modeleConserver, no_modeleAFusionner));
                instr.Add(_Update("si_userrating", "no_modele", no_modeleConserver, no_modeleAFusionner));
                instr.Add(_Update("thememodele", "no_modele", no_modeleConserver, no_modeleAFusionner));

                // The model row is deleted last, after its critmods and links have been moved.
                instr.Add(_Delete("modele", no_modeleAFusionner));
                instr.Add(_InsertMappage("modele", no_modeleConserver, no_modeleAFusionner));

                return instr;
            }

            /// <summary>
            /// This builds an update that sets the column to the new number wherever it holds the
            /// old one.
            /// </summary>
            private Instruction _Update(string Table, string No_Nom, long NewNo, long OldNo)
            {
                // The condition is a template where {0} is replaced by the field holding the old
                // number.
                var instr = new InstructionUpdateWithCondition(Table, new Field[] { new Field(No_Nom, NewNo) }, No_Nom + " = {0}", new Field(No_Nom, OldNo));
                instr.Erreur = false;
                return instr;
            }

            /// <summary>
            /// This records, for replication, that the old internal number now maps to the new one
            /// for this table.
            /// </summary>
            private Instruction _InsertMappage(string Table, long NewNo, long OldNo)
            {
                return new InstMappage(new Field("vno_interne", OldNo), new Field("rno_interne", NewNo), new Field("nomtable", Table));
            }

            /// <summary>
            /// This deletes a single row by its internal number.
            /// </summary>
            private Instruction _Delete(string Table, long OldNo)
            {
                Instruction instr = new InstructionDelete(Table, OldNo.ToString());
                instr.Erreur = false;
                return instr;
            }

            /// <summary>
            /// This deletes every row whose column holds the old number.
            /// </summary>
            private Instruction _Delete(string Table, string No_Nom, long OldNo)
            {
                Instruction instr = new InstructionDeleteWithCondition(Table, No_Nom + " = {0}", new Field(No_Nom, OldNo));
                instr.Erreur = false;
                return instr;
            }

            /// <summary>
            /// This deletes the rows that hold both the old number and the given reference, which
            /// targets one duplicate.
            /// </summary>
            private Instruction _Delete(string Table, string No_Nom1, string No_Nom2, long OldNo, long Ref)
            {
                Instruction instr = new InstructionDeleteWithCondition(Table, No_Nom1 + " = {0} AND " + No_Nom2 + " = {1}", new Field(No_Nom1, OldNo), new Field(No_Nom2, Ref));
                instr.Erreur = false;
                return instr;
            }

            /// <summary>
            /// For the two parents, this deletes the merged side's rows that would duplicate a
            /// RefKey already present, then repoints the rest to the kept parent.
            /// </summary>
            private Instructions UpdateDouble(ContexteMetier ContexteMetier, string tableDouble, string RefKey, string tableFusion, long no_Conserver, long no_AFusionner)
            {
                var instr = new Instructions();

                // The placeholder words in the query text are replaced by the real table and
                // column names before the numbers are formatted. A RefKey counted more than once
                // across the two parents is a duplicate.
                foreach (long Double in ReadSQLliste(ContexteMetier, string.Format("SELECT RefKey, Count(*) FROM tableDouble WHERE no_tableFusion = {0} or  no_tableFusion = {1} GROUP BY RefKey HAVING Count(*) > 1"
                .Replace("tableFusion", tableFusion).Replace("tableDouble", tableDouble).Replace("RefKey", RefKey), no_Conserver, no_AFusionner)))
                {
                    instr.Add(_Delete(tableDouble, "no_" + tableFusion, RefKey, no_AFusionner, Double));
                }

                instr.Add(_Update(tableDouble, "no_" + tableFusion, no_Conserver, no_AFusionner));

                return instr;
            }

            /// <summary>
            /// This reads the first column of every row as an Int64. It is virtual so a derived
            /// class can supply the rows.
            /// </summary>
            protected virtual List<long> ReadSQLliste(ContexteMetier ContexteMetier, string Query)
            {
                var ret = new List<long>();

                ContexteMetier.SQLReader(Query, (SqlDataResult) =>
                {
                    ret.Add(SqlDataResult.DataReader.GetInt64(0));
                });

                return ret;
            }

            /// <summary>
            /// This reads the first two columns as a pair in the order kept, then merged. The
            /// SELECT must return them in that order.
            /// </summary>
            protected virtual List<CoupleFusion> ReadSQLlisteCoupleFusion(ContexteMetier ContexteMetier, string Query)
            {
                var ret = new List<CoupleFusion>();

                ContexteMetier.SQLReader(Query, (SqlDataResult) =>
                {
                    ret.Add(new CoupleFusion(SqlDataResult.DataReader.GetInt64(0), SqlDataResult.DataReader.GetInt64(1)));
                });

                return ret;
            }
        }
        #endregion

        #region Calcul référence Modele

        /// <summary>
        /// Mutex sur la commande CalculRefModele
        /// </summary>
        private static object _lockobjet = new object();

        /// <summary>
        /// La derniere ref affecté au modele
        /// </summary>
        private static int? _refmodele = null;

        /// <summary>
        /// Calcul des ref modele
        /// </summary>
        /// <param name="ContexteMetier">ContexteMetier</param>
        public static void CalculRefModele(ContexteMetier ContexteMetier)
        {
            // The static lock serialises reference numbering with CalculRefCritMod inside this
            // process, so two calls cannot hand out the same number.
            lock (_lockobjet)
            {
                // The counter is seeded once per process from the database, then kept in memory
                // across calls.
                if (_refmodele == null)
                {
                    // The start value combines the highest coderef already used by a model and the
                    // value stored in maxtable, then Convert.ToInt32 takes the scalar that
                    // SQLReader returns.
                    _refmodele = Convert.ToInt32(ContexteMetier.SQLReader(@"SELECT max(v) FROM (SELECT max(COALESCE(coderef, 0)) AS v FROM modele UNION SELECT max_no_interne::integer FROM maxtable WHERE nomtable = 'coderef') AS t"));
                }

                // Models are numbered in the order of their internal number, so the oldest model
                // without a reference gets the smallest one.
                var listeNP = ContexteMetier.SqlQueryListInt64("SELECT no_modele FROM modele WHERE coderef is null ORDER BY no_modele");

                if (listeNP.Count > 0)
                {
                    var instr = new Instructions();
                    foreach (long modele in listeNP)
                    {
                        // This is pre-increment. If the last value was 41, three new models get
                        // 42, 43 and 44.
                        _refmodele++;

                        instr.Add(new InsUpdateMagic("modele", new Field[] { new Field("coderef", _refmodele) }, modele));
                    }

                    // The last value handed out is stored in maxtable through an upsert, so a
                    // later seed starts from it even when the highest models are gone.
                    instr.Add(new InstSQL(string.Format(@"INSERT INTO maxtable (max_no_interne, nomtable) VALUES ({0}, 'coderef') ON CONFLICT (nomtable) DO  UPDATE SET max_no_interne = {0}", _refmodele)));

                    // The updates and the maxtable write go in one replicated batch, sent only
                    // when at least one model was numbered.
                    ContexteMetier.SendToReplicateur(100, instr, Constantes.RepPriorities.Medium, Constantes.JobTypes.WriteOnly);
                }
            }
        }
        #endregion

        #region Calcul référence CritMod

        /// <summary>
        /// Calcul des ref NP
        /// </summary>
        /// <param name="ContexteMetier">ContexteMetier</param>
        public static void CalculRefCritMod(ContexteMetier ContexteMetier)
        {
            lock (_lockobjet)
            {
                // Numbering restarts for each model. oldmodele starts at 0 so the first row always
                // counts as a model change.
                long oldmodele = 0;
                int refcritmod = 0;

                Instructions instr = new Instructions();

                // The ORDER BY on no_modele is required: a new model is detected only when the
                // number changes from the previous row. The subquery gives the model's highest
                // existing critmod reference.
                ContexteMetier.SQLReader(@"SELECT c.no_critmod, no_modele, (SELECT max(COALESCE(c2.coderef, 0)) FROM critmod as c2 WHERE c2.no_modele = c.no_modele GROUP BY c2.no_modele) FROM critmod as c WHERE c.coderef is null ORDER BY no_modele, no_critmod", (SqlDataResult) =>
                {
                    if (oldmodele != SqlDataResult.DataReader.GetInt64(1))
                    {
                        oldmodele = SqlDataResult.DataReader.GetInt64(1);
                        // On a new model the counter is reset to that model's highest reference.
                        // With a highest value of 3, for example, the two unnumbered critmods get
                        // 4 and 5.
                        refcritmod = SqlDataResult.DataReader.GetInt32(2);
                    }
                    refcritmod++;

                    instr.Add(new InsUpdateMagic("critmod", new Field[] { new Field("coderef", refcritmod) }, SqlDataResult.DataReader.GetInt64(0)));
                });

                // Nothing is sent when every critmod already has a reference.
                if (instr.Count > 0)
                {
                    ContexteMetier.SendToReplicateur(100, instr, Constantes.RepPriorities.Medium, Constantes.JobTypes.WriteOnly);
                }
            }
        }
        #endregion

        #region Gencode
        /// <summary>
        /// Créer un nouveau gencode pour le modele
        /// </summary>
        /// <param name="ContexteMetier">Le context métier</param>
        /// <param name="MoveCode">Si il faut récuperer le code du modele courant</param>
        /// <returns>Le métier du nouveau gencode</returns>
        public MetierGencod AddGencod(ContexteMetier ContexteMetier, bool MoveCode = false)
        {
            // The new gencod business object is loaded before being published under the lock, so
            // other threads never see it half-loaded.
            var metier = MetierGencod.AddGencod(ContexteMetier, this, MoveCode);
            metier.GetGencod();

            lock (this)
            {
                _MetierGencod = metier;
            }
            return metier;
        }

        /// <summary>
        /// Retourne le métier gencod
        /// </summary>
        public MetierGencod MetierGencod
        {
            get
            {
                // This is read under the same lock as the write in AddGencod.
                lock (this)
                {
                    return _MetierGencod;
                }
            }
        }
        #endregion

        #region Photo
        /// <summary>
        /// Créer une sequence et l'affecte à tous les critères (sauf si on en le précise un)
        /// </summary>
        /// <param name="ContexteMetier">Le context métier</param>
        /// <param name="No_SequencePhoto">Le n° de séquence</param>
        /// <param name="MagicNumberCritMod">Si on veut pas changer le n° de séquence</param>
        public void AffecteUnePhotoATousLesCriteres(ContexteMetier ContexteMetier, long? No_SequencePhoto, MagicNumber MagicNumberCritMod = null)
        {
            // A null sequence means nothing to copy, and the method leaves the critmods unchanged.
            if (No_SequencePhoto == null)
            {
                return;
            }

            var SeqMetier = new MetierSequencePhoto(ContexteMetier.UserParams);
            SeqMetier.Load(ContexteMetier, No_SequencePhoto.ToString());

            // In modification mode the given critmod keeps the original sequence itself and is not
            // cloned.
            if (MagicNumberCritMod != null)
            {//Cas d'une modif
                SetCritModNoSequencePhoto(MagicNumberCritMod, No_SequencePhoto);
            }

            foreach (CritMod Critmod in GetCritMods())
            {
                // Every other critmod gets its own clone of the sequence, saved right away, so no
                // two critmods share one photo sequence.
                if (MagicNumberCritMod == null || Critmod.MagicCritMod.Magic != MagicNumberCritMod.Magic)
                {//Mode création
                    MetierSequencePhoto SeqPhotoClone = SeqMetier.Clone();
                    SeqPhotoClone.CloneNew();
                    SeqPhotoClone.Sauvegarde(ContexteMetier, true);

                    // The saved sequence is remembered per critmod, and a second call replaces the
                    // previous entry instead of adding a duplicate key.
                    if (_SavedPhotos.ContainsKey(Critmod.MagicCritMod.Magic))
                    {
                        _SavedPhotos[Critmod.MagicCritMod.Magic] = SeqPhotoClone.GetSequencePhotoNoSequencePhoto();
                    }
                    else
                    {
                        _SavedPhotos.Add(Critmod.MagicCritMod.Magic, SeqPhotoClone.GetSequencePhotoNoSequencePhoto());
                    }

                    SetCritModNoSequencePhoto(Critmod.MagicCritMod, SeqPhotoClone.GetSequencePhotoNoSequencePhoto());
                }
            }
        }
        #endregion

        #region Taille
        /// <summary>
        /// Retourne une taille
        /// </summary>
        /// <param name="no_libtaille">Le n° de libtaille de la taille</param>
        /// <returns>La taille</returns>
        public Taille GetTaille(long no_libtaille)
        {
            // This searches only the cached list. It returns null when no size matches, and throws
            // if GetTailles has not yet filled the cache.
            foreach (Taille taille in _EncoursListeTaille)
            {
                if (taille.No_LibTaille == no_libtaille)
                {
                    return taille;
                }
            }

            return null;
        }

        /// <summary>
        /// Retourne une taille par sont ordonnement
        /// </summary>
        /// <param name="order">L'ordonnement que doit avoir la taille</param>
        /// <returns>La taille</returns>
        public Taille GetTailleOrder(int order)
        {
            foreach (Taille taille in _EncoursListeTaille)
            {
                if (taille.OrdreTaille == order)
                {
                    return taille;
                }
            }

            return null;
        }

        /// <summary>
        /// Classe taille
        /// </summary>
        public class Taille : IMetierData
        {
            /// <summary>
            /// These are immutable once built. The label is trimmed in the constructor.
            /// </summary>
            private string _Libelle;
            private int _Ordre;
            private long? _No_libtaille;
            private bool _Existe;

            /// <summary>
            /// Le libelle de la taille
            /// </summary>
            public string LibTaille
            {
                get
                {
                    return _Libelle;
                }
            }

            /// <summary>
            /// Libelle
            /// </summary>
            public object[] Libelle
            {
                get
                {
                    // The pair is order first, then label.
                    return new object[] { _Ordre, _Libelle };
                }
            }

            /// <summary>
            /// L'ordonnancement de la taille
            /// </summary>
            public int OrdreTaille
            {
                get
                {
                    return _Ordre;
                }
            }

            /// <summary>
            /// Le n° de la taille
            /// </summary>
            public long? No_LibTaille
            {
                get
                {
                    return _No_libtaille;
                }
            }

            /// <summary>
            /// Retourne vrai si la taille contient un libelle
            /// </summary>
            public bool IsLibelle
            {
                get
                {
                    // Labels "", "." and "?" count as no label. The loaders already skip "." and
                    // "?".
                    return LibTaille != "" && LibTaille != "." && LibTaille != "?";
                }
            }

            /// <summary>
            /// Si la taille existe
            /// </summary>
            public bool Existe
            {
                get
                {
                    return _Existe;
                }
            }

            /// <summary>
            /// Existe defaults to false, which is how padding sizes and sizes from another grid are
            /// built.
            /// </summary>
            internal Taille(long? No_LibTaille, int Ordre, string Libelle, bool Existe = false)
            {
                _Libelle = Libelle.Trim();
                _Ordre = Ordre;
                _No_libtaille = No_LibTaille;
                _Existe = Existe;
            }

        }

        /// <summary>
        /// Retourne la liste des tailles actuelles
        /// </summary>
        /// <returns>Liste des tailles</returns>
        public List<Taille> GetTaillesEncours()
        {
            // This never returns null. Before loading, it returns a new empty list that is not
            // cached.
            if (_EncoursListeTaille != null)
            {
                return _EncoursListeTaille;
            }

            return new List<Taille>();
        }

        /// <summary>
        /// Récupère la liste des tailles avec le libellé associé
        /// </summary>
        /// <param name="ContexteMetier">Le context métier</param>
        /// <param name="ForceALLExiste">Donne la liste des tailles sans l'aspect existe - true ignore - false pas ignorer</param>
        /// <param name="AutoComplite">Complete la liste des tailles pour chaque grille taille</param>
        /// <param name="GencodGrille">Créer le gencode des grilles de tailles</param>
        /// <returns>La liste des tailles du modele</returns>
        public List<Taille> GetTailles(ContexteMetier ContexteMetier, bool ForceALLExiste = false, bool AutoComplite = false, bool GencodGrille = false)
        {
            // Once loaded, the list is returned as it is and later arguments are ignored until the
            // cache is cleared.
            if (_EncoursListeTaille != null)
            {
                return _EncoursListeTaille;
            }

            long? no_grille_taille;

            // In completion mode the grid is taken from the value as it was read, not from a
            // pending change, so the current sizes are those of the saved grid.
            if (AutoComplite)
            {
                no_grille_taille = (long?)_Modele.GetOldValue("no_grille_taille");
            }
            else
            {
                no_grille_taille = (long?)_Modele["no_grille_taille"];
            }

            // A model without a size grid has no sizes, and that result is not cached.
            if (no_grille_taille == null)
            {
                return new List<Taille>();
            }

            var liste = new List<Taille>();

            // The fourth column is true for every size when ForceALLExiste is set. Otherwise it is
            // true only when the model has at least one article in that size. Before the first
            // save, the model number falls back to 0.
            ContexteMetier.SQLReader(string.Format("SELECT no_libtaille, ordre, libelle, {1} FROM libtaille WHERE no_grille_taille = {0} and quarantaine = 0  ORDER BY ordre", no_grille_taille.Value, (ForceALLExiste ? "true" : $"(SELECT count(*) FROM article LEFT JOIN critmod USING(no_critmod) WHERE no_modele = {GetModeleNoModele() ?? 0} and article.no_libtaille = libtaille.no_libtaille) > 0")), (data) =>
            {
                // Sizes labelled "." or "?" are left out of the list.
                if (data.DataReader.GetString(2).Trim() != "." && data.DataReader.GetString(2).Trim() != "?")
                {
                    liste.Add(new Taille(data.DataReader.GetInt64(0), data.DataReader.GetInt32(1), data.DataReader.GetString(2), data.DataReader.GetBoolean(3)));
                }
            });

            if (AutoComplite)
            {
                // The list is padded with placeholder sizes up to the local maximum size count.
                // For example, with a maximum of 10 and 7 real sizes, three entries P#0, P#1 and
                // P#2 are added.
                if (liste.Count < ContexteMetier.UserParams.LocalComportement.NombreMaxTaille)
                {
                    int node = ContexteMetier.UserParams.LocalComportement.NombreMaxTaille - liste.Count;

                    for (int i = 0; i < node; i++)
                    {
                        // Placeholders have no libtaille and an order above the configured
                        // maximum, so after the sort they come after the real sizes.
                        liste.Add(new Taille(null, ContexteMetier.UserParams.Comportement.NombreMaxTaille + (i + 1), "P#" + i.ToString()));
                    }
                }
            }

            // The sort runs after padding so the list ends up ordered by OrdreTaille.
            liste.Sort((x, y) => x.OrdreTaille.CompareTo(y.OrdreTaille));

            // The result is cached before the gencod is created, because AddGencod may read the
            // sizes.
            _EncoursListeTaille = liste;

            if (GencodGrille)
            {
                //Gencod de la grille de taille
                AddGencod(ContexteMetier);
            }

            return liste;
        }

        /// <summary>
        /// Récupère la liste des tailles avec le libellé associé pour une grille précis avec la même quantité de def que dans géré modele
        /// </summary>
        /// <param name="ContexteMetier">Le context métier</param>
        /// <param name="No_Grille_Taille">Le no_grille à utiliser</param>
        /// <returns>La liste des tailles du modele</returns>
        public List<Taille> GetTailles(ContexteMetier ContexteMetier, long No_Grille_Taille)
        {
            // The current sizes are needed so the new list can be padded to the same length.
            if (_EncoursListeTaille == null)
            {
                GetTailles(ContexteMetier, false, true);
            }

            // A grid already loaded is served from its cache, including any reordering done by
            // SetOrderNewTailles.
            if (_NewListeTaille != null && No_Grille_Taille == _NewNo_Grille_Taille.Value)
            {
                return _NewListeTaille;
            }

            var liste = new List<Taille>();

            ContexteMetier.SQLReader(string.Format("SELECT no_libtaille, ordre, libelle FROM libtaille WHERE no_grille_taille = {0} and quarantaine = 0 ORDER BY ordre", No_Grille_Taille), (data) =>
            {
                if (data.DataReader.GetString(2).Trim() != "." && data.DataReader.GetString(2).Trim() != "?")
                {
                    liste.Add(new Taille(data.DataReader.GetInt64(0), data.DataReader.GetInt32(1), data.DataReader.GetString(2)));
                }
            });

            // The pending grid number is recorded here, which drives ListCheckData and the grid
            // change on save.
            _NewNo_Grille_Taille = No_Grille_Taille;

            // The new list is padded to the length of the current list, so the two can be paired
            // index by index.
            if (liste.Count < _EncoursListeTaille.Count)
            {
                int node = _EncoursListeTaille.Count - liste.Count;

                for (int i = 0; i < node; i++)
                {
                    liste.Add(new Taille(null, ContexteMetier.UserParams.Comportement.NombreMaxTaille + (i + 1), "P#" + i.ToString()));
                }
            }

            _NewListeTaille = liste;

            return liste;
        }

        /// <summary>
        /// Retourne le no de la grille de taille chargé par getettaille
        /// </summary>
        /// <returns>Le no de la grille de taille si il y en a un</returns>
        public long? GetModeleleNewNo_Grille_Taille()
        {
            return _NewNo_Grille_Taille;
        }

        /// <summary>
        /// Tri des tailles selon un ordre donné
        /// </summary>
        private class TrieTailles : IComparer<Taille>
        {
            /// <summary>
            /// This is the list of OrdreTaille values in the wanted order.
            /// </summary>
            private List<int> _Order;

            public TrieTailles(List<int> Order)
            {
                _Order = Order;
            }

            public int Compare(Taille x, Taille y)
            {
                var ix = _Order.IndexOf(x.OrdreTaille);
                var iy = _Order.IndexOf(y.OrdreTaille);

                // A size whose order is not listed is sorted after every listed size.
                if (ix < 0)
                {
                    ix = int.MaxValue;
                }

                if (iy < 0)
                {
                    iy = int.MaxValue;
                }

                return ix.CompareTo(iy);
            }
        }

        /// <summary>
        /// Réordonner les tailles
        /// </summary>
        /// <param name="Order">Le n° d'ordre</param>
        public void SetOrderNewTailles(List<int> Order)
        {
            // Only the size list of the pending grid can be reordered, and the call does nothing
            // before GetTailles(ContexteMetier, No_Grille_Taille) has run.
            if (_NewListeTaille != null)
            {
                _NewListeTaille.Sort(new TrieTailles(Order));
            }
        }

        /// <summary>
        /// Remmettre a zeros les tailles suite a un changement de grille
        /// </summary>
        public void NewClearTailles()
        {
            // Clearing both fields cancels the pending grid change, so neither the check nor the
            // save applies it.
            _NewListeTaille = null;
            _NewNo_Grille_Taille = null;
        }
        #endregion

        #region Theme
        /// <summary>
        /// Classe theme
        /// </summary>
        public class Theme
        {
            private TClassTable _Lien;

            /// <summary>
            /// No Theme
            /// </summary>
            public long NoTheme
            {
                get
                {
                    // This reads the joined theme row of the link.
                    return (long)_Lien.GetTable("theme")["no_theme"];
                }
            }

            /// <summary>
            /// Libelle
            /// </summary>
            public string Libelle
            {
                get
                {
                    return (string)_Lien.GetTable("theme")["libelle"];
                }
            }

            /// <summary>
            /// Magic du lien
            /// </summary>
            public MagicNumber MagicLien
            {
                get
                {
                    return _Lien.MagicNumber;
                }
            }
            /// <summary>
            /// Constructeur
            /// </summary>
            /// <param name="Lien">Lien modele/theme</param>
            internal Theme(TClassTable Lien)
            {
                _Lien = Lien;
            }
        }

        /// <summary>
        /// Retourne les themes du champ
        /// </summary>
        /// <returns>Les themes</returns>
        public List<Theme> GetThemes()
        {
            var liste = new List<Theme>();

            // Listing themes has a side effect: links to a quarantined theme are deleted from the
            // model.
            foreach (TClassTable Lien in _Modele.GetTables("thememodele").A_Afficher)
            {
                if ((TypeQuarantaine)Lien.GetTable("theme")["quarantaine"] == TypeQuarantaine.Non)
                {
                    liste.Add(new Theme(Lien));
                }
                else
                {
                    Lien.Delete();
                }
            }

            return liste;
        }

        /// <summary>
        /// Rajoute un theme
        /// </summary>
        /// <param name="ContexteMetier">Le context métier</param>
        /// <param name="No_Theme">Le n° du theme</param>
        /// <returns>Le magicnumber du lien</returns>
        public MagicNumber AddThemes(ContexteMetier ContexteMetier, long No_Theme)
        {
            bool deja = false;

            // Every link is scanned, including deleted ones, so a theme that was removed is
            // restored instead of being added twice.
            foreach (TClassTable Lien in _Modele.GetTables("thememodele"))
            {
                if ((long)Lien["no_theme"] == No_Theme)
                {
                    Lien.Restore(Lien.MagicNumber);
                    deja = true;

                    return Lien.MagicNumber;
                }
            }

            if (!deja)
            {
                // The theme is read as a reference row and attached to a new link.
                TClassTable Theme = new TClassTable(new Ref_Theme(TypeRW.Update), _ContexteCMetier);

                Theme.Read(ContexteMetier, new ChampWhere("theme", string.Format("theme.no_theme = {0}", No_Theme)));


                TClassTable Lien = _Modele.GetTables("thememodele").AddNewClassTable();
                Lien.SetTable("theme", Theme);

                return Lien.MagicNumber;
            }

            return null;
        }

        /// <summary>
        /// Supprimer un theme
        /// </summary>
        /// <param name="MagicNumber">Le n° magic du lien themes/modele</param>
        public void DeleteThemes(MagicNumber MagicNumber)
        {
            _Modele.GetTables("thememodele").Delete(MagicNumber);
        }

        /// <summary>
        /// Supprimer un theme
        /// </summary>
        /// <param name="Theme">Le theme à supprimer</param>
        public void DeleteThemes(Theme Theme)
        {
            DeleteThemes(Theme.MagicLien);
        }
        #endregion

        #region Modele
        /// <summary>
        /// Donne le libellé de l'enregistrement modele
        /// </summary>
        /// <returns>Le libellé</returns>
        public string GetModeleLibelle()
        {
            return (string)_Modele["libelle"];
        }

        /// <summary>
        /// Donne le n° interne du modele
        /// </summary>
        /// <returns>Le n° modele</returns>
        public long? GetModeleNoModele()
        {
            return (long?)_Modele["no_modele"];
        }

        /// <summary>
        /// Donne le n° de la catégorie du modele
        /// </summary>
        /// <param name="Numero">Le niveau entre 1 et 4</param>
        /// <returns>Le n° de la catégorie</returns>
        public long? GetModeleNoCategorie(byte Numero)
        {
            // Only categories 1 to 4 exist as columns.
            if (Numero < 1 || Numero > 4)
            {
                throw new UEG_Exception((int)ReturnCode.InvalidLinkValue, LoadPack.Translate("La categorie doit être comprise entre 1 et 4"));
            }

            return (long?)_Modele["no_categorie" + Numero.ToString()];
        }

        /// <summary>
        /// Donne le code article du modele
        /// </summary>
        /// <returns>Le code article</returns>
        public string GetModeleCode_Modele()
        {
            // A null code is returned as an empty string.
            var a = _Modele["code_modele"];

            if (a != null)
            {
                return (string)a;
            }

            return string.Empty;
        }

        /// <summary>
        /// Donne le code douane du modele
        /// </summary>
        /// <returns>Le code douane</returns>
        public string GetModeleCodeDouane()
        {
            var a = _Modele["codedouane"];

            if (a != null)
            {
                return (string)a;
            }

            return string.Empty;
        }

        /// <summary>
        /// Donne la valeur du champ encombrement du modele.
        /// </summary>
        /// <returns>Champ encombrement du modèle</returns>
        public int GetModeleEncombrement()
        {
            return (int)_Modele["encombrement"];
        }

        /// <summary>
        /// Donne la taille en longueur
        /// </summary>
        /// <param name="UniteMettre">Unite de mesure à avoir</param>
        /// <returns>La longueur du modele</returns>
        public int GetModeleLongueur(UniteMettre UniteMettre)
        {
            // Without a volume array every dimension reads as 0.
            if (_Modele["volume"] == null)
            {
                return 0;
            }

            // Index 0 holds the length, index 1 the width and index 2 the height, all stored
            // normalised.
            return ConvertionMetrique.NormalisationValeur(((int[])_Modele["volume"])[0], UniteMettre, 1);
        }

        /// <summary>
        /// Donne la taille en largeur
        /// </summary>
        /// <param name="UniteMettre">Unite de mesure à avoir</param>
        /// <returns>La largeur du modele</returns>
        public int GetModeleLargeur(UniteMettre UniteMettre)
        {
            if (_Modele["volume"] == null)
            {
                return 0;
            }

            return ConvertionMetrique.NormalisationValeur(((int[])_Modele["volume"])[1], UniteMettre, 1);
        }

        /// <summary>
        /// Donne la taille en hauteur
        /// </summary>
        /// <param name="UniteMettre">Unite de mesure à avoir</param>
        /// <returns>La hauteur du modele</returns>
        public int GetModeleHauteur(UniteMettre UniteMettre)
        {
            if (_Modele["volume"] == null)
            {
                return 0;
            }

            return ConvertionMetrique.NormalisationValeur(((int[])_Modele["volume"])[2], UniteMettre, 1);
        }

        /// <summary>
        /// Donne le poids
        /// </summary>
        /// <param name="UnitePoid">Unite de mesure à avoir</param>
        /// <returns>Le poids du modele</returns>
        public int GetModelePoids(UnitePoid UnitePoid)
        {
            // The weight is stored normalised and converted to the requested unit.
            int poids = (int)_Modele["poids"];
            return ConvertionMetrique.NormalisationValeur(poids, UnitePoid);
        }

        /// <summary>
        /// Donne le système métrique
        /// </summary>
        /// <returns>Le système métrique du modele</returns>
        public SystemeMetrique GetModeleUnite()
        {
            return (SystemeMetrique)_Modele["unite"];
        }


        /// <summary>
        /// Donne le nb d'unitemettre en vente mais en float
        /// </summary>
        /// <param name="SystemeMetrique">Le paramétre actuel au magasin ChampPrix.CP_SystemeMetrique</param>
        /// <param name="UniteType">Unite de mesure à avoir</param>
        /// <returns>La tailleenvente</returns>
        public int GetModeleTailleEnVente(SystemeMetrique SystemeMetrique, ConvertionMetrique UniteType = null)
        {
            return _GetTailleEnX("tailleenvente", SystemeMetrique, UniteType);
        }

        /// <summary>
        /// Retourne la tailleenvente
        /// </summary>
        /// <returns>La tailleenvente</returns>
        public int GetModeleTailleEnVente()
        {
            return (int)_Modele["tailleenvente"];
        }

        /// <summary>
        /// Donne le nb d'unitemettre en vente mais en float
        /// </summary>
        /// <param name="SystemeMetrique">Le paramétre actuel au magasin ChampPrix.CP_SystemeMetrique</param>
        /// <param name="UniteType">Unite de mesure à avoir</param>
        /// <returns>La tailleenvente en decimal</returns>
        public decimal GetModeleTailleEnVenteX1000(SystemeMetrique SystemeMetrique, ConvertionMetrique UniteType = null)
        {
            // Sizes are stored multiplied by 1000, so a stored 1500 reads as 1.5.
            return (decimal)_GetTailleEnX("tailleenvente", SystemeMetrique, UniteType) / 1000;
        }

        /// <summary>
        /// Donne le nb d'unitemettre en achat mais en float
        /// </summary>
        /// <param name="SystemeMetrique">Le paramétre actuel au magasin ChampPrix.CP_SystemeMetrique</param>
        /// <param name="UniteType">Unite de mesure à avoir</param>
        /// <returns>La tailleenachat</returns>
        public int GetModeleTailleEnAchat(SystemeMetrique SystemeMetrique, ConvertionMetrique UniteType = null)
        {
            return _GetTailleEnX("tailleenachat", SystemeMetrique, UniteType);
        }

        /// <summary>
        /// Retourne la tailleenachat
        /// </summary>
        /// <returns>La tailleenachat</returns>
        public int GetModeleTailleEnAchat()
        {
            return (int)_Modele["tailleenachat"];
        }

        /// <summary>
        /// Donne le nb d'unitemettre en achat mais en float
        /// </summary>
        /// <param name="SystemeMetrique">Le paramétre actuel au magasin ChampPrix.CP_SystemeMetrique</param>
        /// <param name="UniteType">Unite de mesure à avoir</param>
        /// <returns>La tailleenachat en decimal</returns>
        public decimal GetModeleTailleEnAchatX1000(SystemeMetrique SystemeMetrique, ConvertionMetrique UniteType = null)
        {
            // This is the same scale by 1000 as the sale size.
            return (decimal)_GetTailleEnX("tailleenachat", SystemeMetrique, UniteType) / 1000;
        }

        /// <summary>
        /// Donne une taille (vente ou achat) normalisée selon le système métrique
        /// </summary>
        /// <param name="variable">Le champ à lire</param>
        /// <param name="SystemeMetrique">Le système métrique</param>
        /// <param name="UniteType">Unite de mesure à avoir</param>
        /// <returns>La taille normalisée</returns>
        private int _GetTailleEnX(string variable, SystemeMetrique SystemeMetrique, ConvertionMetrique UniteType)
        {
            // The exponent passed for length is 1, for area 2 and for volume by cube 3, so a unit
            // change is applied once per dimension.
            switch (SystemeMetrique)
            {
                case SystemeMetrique.Longueur:
                    return ConvertionMetrique.NormalisationValeur((int)_Modele[variable], _UniteMettre(UniteType), 1);
                case SystemeMetrique.Surface:
                    return ConvertionMetrique.NormalisationValeur((int)_Modele[variable], _UniteMettre(UniteType), 2);
                case SystemeMetrique.Cubage:
                    return ConvertionMetrique.NormalisationValeur((int)_Modele[variable], _UniteMettre(UniteType), 3);
                case SystemeMetrique.Poids:
                    return ConvertionMetrique.NormalisationValeur((int)_Modele[variable], _UnitePoid(UniteType));
                case SystemeMetrique.Volume:
                    return ConvertionMetrique.NormalisationValeur((int)_Modele[variable], _UniteVolume(UniteType));
                default:
                    // An undefined metric system returns the raw 1000, which reads as 1 unit once
                    // divided by 1000.
                    return 1000;
            }
        }

        /// <summary>
        /// Donne l'unité de longueur à utiliser
        /// </summary>
        private static UniteMettre _UniteMettre(ConvertionMetrique UniteType)
        {
            // With no explicit unit, millimetres are used.
            if (UniteType != null && UniteType.UniteMettre != UniteMettre.Undefined)
            {
                return UniteType.UniteMettre;
            }

            return UniteMettre.Millimetre;
        }

        /// <summary>
        /// Donne l'unité de poids à utiliser
        /// </summary>
        private static UnitePoid _UnitePoid(ConvertionMetrique UniteType)
        {
            // With no explicit unit, grams are used.
            if (UniteType != null && UniteType.UnitePoid != UnitePoid.Undefined)
            {
                return UniteType.UnitePoid;
            }

            return UnitePoid.Gramme;
        }

        /// <summary>
        /// Donne l'unité de volume à utiliser
        /// </summary>
        private static UniteVolume _UniteVolume(ConvertionMetrique UniteType)
        {
            // With no explicit unit, millilitres are used.
            if (UniteType != null && UniteType.UniteVolume != UniteVolume.Undefined)
            {
                return UniteType.UniteVolume;
            }

            return UniteVolume.Millilitre;
        }

        /// <summary>
        /// Donne le n° de la marque
        /// </summary>
        /// <returns>Le n° de la marque</returns>
        public long? GetModeleMarque()
        {
            if (_Modele["no_marque"] != null)
            {
                return (long?)_Modele["no_marque"];
            }

            return null;
        }

        /// <summary>
        /// Donne le n° du pays
        /// </summary>
        /// <returns>Le n° du pays</returns>
        public long? GetModelePays()
        {
            return (long?)_Modele["no_pays"];
        }

        /// <summary>
        /// Donne le n° de la sous famille
        /// </summary>
        /// <returns>Le n° de la sous famille</returns>
        public long? GetModeleSous_Famille()
        {
            if (_Modele["no_sous_famille"] != null)
            {
                return (long?)_Modele["no_sous_famille"];
            }

            return null;
        }

        /// <summary>
        /// Donne le n° de la grille de taille
        /// </summary>
        /// <returns>Le n° de la grille de taille</returns>
        public long? GetModeleGrilleTaille()
        {
            if (_Modele["no_grille_taille"] != null)
            {
                return (long?)_Modele["no_grille_taille"];
            }

            return null;
        }

        /// <summary>
        /// Donne le n° du groupe taxe
        /// </summary>
        /// <returns>Le n° du groupe taxe</returns>
        public long? GetModeleGroupeTaxe()
        {
            if (_Modele["no_groupe_taxe"] != null)
            {
                return (long)_Modele["no_groupe_taxe"];
            }

            return null;
        }

        /// <summary>
        /// Donne le n° du helios etiquette
        /// </summary>
        /// <returns>Le n° du helios etiquette</returns>
        public long? GetModeleEtiquette()
        {
            if (_Modele["no_etiquette"] != null)
            {
                return (long)_Modele["no_etiquette"];
            }

            return null;
        }

        /// <summary>
        /// Donne le type de modele
        /// </summary>
        /// <returns>le type contenu dans la table modele</returns>
        public TypeModeles GetModeleTypeModeles()
        {
            // The model type lives in the low 4 bits of flag. For example, a flag of 0x35 gives
            // type 5.
            return (TypeModeles)((int)_Modele["flag"] & 0xf);
        }

        /// <summary>
        /// Retourne l'EcoTaxe actuel du modèle
        /// </summary>
        /// <returns>l'ecotaxe HT</returns>
        public decimal GetModeleEcoTaxe()
        {
            if (_Modele["ecotaxeht"] != null)
            {
                return (decimal)_Modele["ecotaxeht"];
            }
            else
            {
                return 0;
            }
        }

        /// <summary>
        /// Met à jour le libelle du modele
        /// </summary>
        /// <param name="Libelle">Le nouveau libelle</param>
        public void SetModeleLibelle(string Libelle)
        {
            // Labels are stored lowercased and trimmed.
            _Modele["libelle"] = Libelle.ToLower().Trim();
        }

        /// <summary>
        /// Met à jour les catégories
        /// </summary>
        /// <param name="Numero">Préciser quelle catégorie 1, 2, 3 ou 4</param>
        /// <param name="No_Interne">Le n° interne de la catégorie si connu (null si libelle)</param>
        /// <param name="Libelle">libelle de la catégorie (si existe pas nécessaire de préciser)</param>
        public void SetModeleCategorie(byte Numero, long? No_Interne = default, string Libelle = "")
        {
            if (Numero < 1 || Numero > 4)
            {
                throw new UEG_Exception((int)ReturnCode.InvalidLinkValue, LoadPack.Translate("La categorie doit être comprise entre 1 et 4"));
            }

            Libelle = Libelle.ToLower().Trim();
            TClassTable tabcategorie = _Modele.GetTable("categorie" + Numero.ToString());

            // A known number, which must not be 0 or null, links the model to an existing category
            // and only updates it.
            if (No_Interne != 0 && No_Interne != null)
            {//Categorie connu au modèle
                _Modele["no_categorie" + Numero.ToString()] = No_Interne;
                tabcategorie["libelle"] = Libelle;
                tabcategorie.LectureON(TypeRW.Update);
            }
            else if (Libelle != "")
            {
                _Modele["no_categorie" + Numero.ToString()] = null;
                tabcategorie.LectureON(TypeRW.All);
                tabcategorie["libelle"] = Libelle;
                tabcategorie.SetCreation();
            }
            else
            {
                // With neither a number nor a label, the category falls back to 16384, the same
                // default set when the table is built.
                _Modele["no_categorie" + Numero.ToString()] = 16384L;
                tabcategorie.LectureON(TypeRW.Update);
            }

        }

        /// <summary>
        /// Met à jour le code article du modele
        /// </summary>
        /// <param name="Code_Modele">Le nouveau code article</param>
        public void SetModeleCode_Modele(string Code_Modele)
        {
            // The model code is stored lowercased, so a lookup on code_modele must also be
            // lowercase.
            _Modele["code_modele"] = Code_Modele.ToLower();
        }

        /// <summary>
        /// Met à jour le code douane du modele
        /// </summary>
        /// <param name="CodeDouane">Le nouveau code article</param>
        public void SetModeleCodeDouane(string CodeDouane)
        {
            _Modele["codedouane"] = CodeDouane.ToLower();
        }

        /// <summary>
        /// Met à jour la valeur du champ encombrement du modèle.
        /// </summary>
        /// <param name="Encombrement">Le nouvel encombrement</param>
        public void SetModeleEncombrement(int Encombrement)
        {
            _Modele["encombrement"] = Encombrement;
        }

        /// <summary>
        /// Met à jour la longueur
        /// </summary>
        /// <param name="Longueur">La longueur</param>
        /// <param name="UniteMettre">L'unité de mesure</param>
        public void SetModeleLongueur(int Longueur, UniteMettre UniteMettre)
        {
            // A zero dimension on a model without a volume array does not create one, so a model
            // with no dimensions keeps a null volume.
            if (_Modele["volume"] == null)
            {
                if (Longueur != 0)
                {
                    _Modele["volume"] = new int[3];
                }
                else
                {
                    return;
                }
            }

            ((int[])_Modele["volume"])[0] = ConvertionMetrique.NormalisationValeur(Longueur, UniteMettre, 1);
            // The array is changed in place, so the field has to be flagged as modified
            // explicitly.
            _Modele.SetModifDonnee("volume");
        }

        /// <summary>
        /// Met à jour la largeur
        /// </summary>
        /// <param name="Largeur">La largeur</param>
        /// <param name="UniteMettre">L'unité de mesure</param>
        public void SetModeleLargeur(int Largeur, UniteMettre UniteMettre)
        {
            if (_Modele["volume"] == null)
            {
                if (Largeur != 0)
                {
                    _Modele["volume"] = new int[3];
                }
                else
                {
                    return;
                }
            }

            ((int[])_Modele["volume"])[1] = ConvertionMetrique.NormalisationValeur(Largeur, UniteMettre, 1);
            _Modele.SetModifDonnee("volume");
        }

        /// <summary>
        /// Met à jour la hauteur
        /// </summary>
        /// <param name="Hauteur">La hauteur</param>
        /// <param name="UniteMettre">L'unité de mesure</param>
        public void SetModeleHauteur(int Hauteur, UniteMettre UniteMettre)
        {
            if (_Modele["volume"] == null)
            {
                if (Hauteur != 0)
                {
                    _Modele["volume"] = new int[3];
                }
                else
                {
                    return;
                }
            }

            ((int[])_Modele["volume"])[2] = ConvertionMetrique.NormalisationValeur(Hauteur, UniteMettre, 1);
            _Modele.SetModifDonnee("volume");
        }

        /// <summary>
        /// Met à jour l'unité utilisée
        /// </summary>
        /// <param name="SystemeMetrique">Le système métrique</param>
        public void SetModeleUnite(SystemeMetrique SystemeMetrique)
        {
            _Modele["unite"] = (int)SystemeMetrique;
        }

        /// <summary>
        /// Met à jour la tailleenvente
        /// </summary>
        /// <param name="TailleEnVente">Le nouveau TailleEnVente</param>
        /// <param name="SystemeMetrique">Le paramétre actuel au magasin ChampPrix.CP_SystemeMetrique (TypeParam.GetModeleTailleEnVente(CP_SystemeMetrique ParamSystemeMetrique, ConvertionMetrique UniteType = null))</param>
        /// <param name="UniteType">Unite de mesure à avoir</param>
        public void SetModeleTailleEnVente(int TailleEnVente, SystemeMetrique SystemeMetrique, ConvertionMetrique UniteType = null)
        {
            _SetTailleEnX("tailleenvente", TailleEnVente, SystemeMetrique, UniteType);
        }

        /// <summary>
        /// Met à jour la tailleenvente
        /// </summary>
        /// <param name="TailleEnVente">Le nouveau TailleEnVente</param>
        /// <param name="SystemeMetrique">Le paramétre actuel au magasin ChampPrix.CP_SystemeMetrique (TypeParam.GetModeleTailleEnVenteX1000(CP_SystemeMetrique ParamSystemeMetrique, ConvertionMetrique UniteType = null))</param>
        /// <param name="UniteType">Unite de mesure à avoir</param>
        public void SetModeleTailleEnVenteX1000(decimal TailleEnVente, SystemeMetrique SystemeMetrique, ConvertionMetrique UniteType = null)
        {
            // The decimal is scaled by 1000 and truncated, not rounded. For example, 1.2345
            // becomes 1234.
            _SetTailleEnX("tailleenvente", (int)Math.Truncate(TailleEnVente * 1000), SystemeMetrique, UniteType);
        }

        /// <summary>
        /// Met à jour la tailleenachat
        /// </summary>
        /// <param name="TailleEnAchat">Le nouveau TailleEnAchat</param>
        /// <param name="SystemeMetrique">Le paramétre actuel au magasin ChampPrix.CP_SystemeMetrique (TypeParam.GetModeleTailleEnAchat(CP_SystemeMetrique ParamSystemeMetrique, ConvertionMetrique UniteType = null))</param>
        /// <param name="UniteType">Unite de mesure à avoir</param>
        public void SetModeleTailleEnAchat(int TailleEnAchat, SystemeMetrique SystemeMetrique, ConvertionMetrique UniteType = null)
        {
            _SetTailleEnX("tailleenachat", TailleEnAchat, SystemeMetrique, UniteType);
        }

        /// <summary>
        /// Met à jour la tailleenachat
        /// </summary>
        /// <param name="TailleEnAchat">Le nouveau TailleEnAchat</param>
        /// <param name="SystemeMetrique">Le paramétre actuel au magasin ChampPrix.CP_SystemeMetrique (TypeParam.GetModeleTailleEnAchatX1000(CP_SystemeMetrique ParamSystemeMetrique, ConvertionMetrique UniteType = null))</param>
        /// <param name="UniteType">Unite de mesure à avoir</param>
        public void SetModeleTailleEnAchatX1000(decimal TailleEnAchat, SystemeMetrique SystemeMetrique, ConvertionMetrique UniteType = null)
        {
            // This truncates the same way as the sale size.
            _SetTailleEnX("tailleenachat", (int)Math.Truncate(TailleEnAchat * 1000), SystemeMetrique, UniteType);
        }

        /// <summary>
        /// Met à jour une taille (vente ou achat) normalisée selon le système métrique
        /// </summary>
        /// <param name="variable">Le champ à mettre à jour</param>
        /// <param name="TailleEnX">La nouvelle taille</param>
        /// <param name="SystemeMetrique">Le système métrique</param>
        /// <param name="UniteType">Unite de mesure fournie</param>
        private void _SetTailleEnX(string variable, int TailleEnX, SystemeMetrique SystemeMetrique, ConvertionMetrique UniteType)
        {
            switch (SystemeMetrique)
            {
                // An undefined metric system forces the value to 1 and ignores the argument.
                case SystemeMetrique.Undefined:
                    _Modele[variable] = 1;
                    break;
                case SystemeMetrique.Longueur:
                    _Modele[variable] = ConvertionMetrique.NormalisationValeur(TailleEnX, _UniteMettre(UniteType), 1);
                    break;
                case SystemeMetrique.Surface:
                    _Modele[variable] = ConvertionMetrique.NormalisationValeur(TailleEnX, _UniteMettre(UniteType), 2);
                    break;
                case SystemeMetrique.Cubage:
                    _Modele[variable] = ConvertionMetrique.NormalisationValeur(TailleEnX, _UniteMettre(UniteType), 3);
                    break;
                case SystemeMetrique.Poids:
                    _Modele[variable] = ConvertionMetrique.NormalisationValeur(TailleEnX, _UnitePoid(UniteType));
                    break;
                case SystemeMetrique.Volume:
                    _Modele[variable] = ConvertionMetrique.NormalisationValeur(TailleEnX, _UniteVolume(UniteType));
                    break;
            }
        }

        /// <summary>
        /// Met à jour le poids
        /// </summary>
        /// <param name="Poids">Le poids</param>
        /// <param name="UnitePoid">L'unité de poids</param>
        public void SetModelePoids(int Poids, UnitePoid UnitePoid)
        {
            _Modele["poids"] = ConvertionMetrique.NormalisationValeur(Poids, UnitePoid);
        }

        /// <summary>
        /// Met à jour le n° de la marque
        /// </summary>
        /// <param name="No_Marque">Le n° de la marque</param>
        public void SetModeleMarque(long? No_Marque)
        {
            _Modele["no_marque"] = No_Marque;
        }

        /// <summary>
        /// Met à jour le n° du pays
        /// </summary>
        /// <param name="No_Pays">Le n° du pays</param>
        public void SetModelePays(long? No_Pays)
        {
            _Modele["no_pays"] = No_Pays;
        }

        /// <summary>
        /// Met à jour le n° de la sous famille
        /// </summary>
        /// <param name="No_Sous_Famille">Le n° de la sous famille</param>
        public void SetModeleSous_Famille(long? No_Sous_Famille)
        {
            _Modele["no_sous_famille"] = No_Sous_Famille;
        }

        /// <summary>
        /// Met à jour le n° de la grille de taille
        /// </summary>
        /// <param name="No_Grille_Taille">Le n° de la grille de taille</param>
        public void SetModeleGrilleTaille(long? No_Grille_Taille)
        {
            // The cached sizes are dropped only when the grid really changes and is not the
            // pending grid being applied. A model being created also loses its articles, whose
            // sizes belong to the old grid.
            if ((long?)_Modele["no_grille_taille"] != No_Grille_Taille && _NewNo_Grille_Taille != No_Grille_Taille)
            {
                _EncoursListeTaille = null;
                if (IsCreation())
                {
                    foreach (TClassTable critmod in _Modele.GetTables("critmod"))
                    {
                        critmod.GetTables("article").RemoveAll();
                    }
                }
            }

            // The value is written even when unchanged.
            _Modele["no_grille_taille"] = No_Grille_Taille;
        }

        /// <summary>
        /// Met à jour le n° du groupe taxe
        /// </summary>
        /// <param name="No_Groupe_Taxe">Le n° du groupe taxe</param>
        public void SetModeleGroupeTaxe(long? No_Groupe_Taxe)
        {
            _Modele["no_groupe_taxe"] = No_Groupe_Taxe;
        }

        /// <summary>
        /// Met à jour le n° du helios etiquette
        /// </summary>
        /// <param name="No_Etiquette">Le n° du helios etiquette</param>
        public void SetModeleEtiquette(long? No_Etiquette)
        {
            _Modele["no_etiquette"] = No_Etiquette;
        }

        /// <summary>
        /// Met à jour le typemodeles
        /// </summary>
        /// <param name="TypeModeles">Le nouveau typemodeles</param>
        public void SetModeleTypeModeles(TypeModeles TypeModeles)
        {
            // The & -16 keeps every bit except the low 4, and the type then fills those bits. For
            // example, 0x35 with type 2 becomes 0x32.
            _Modele["flag"] = ((int)_Modele["flag"] & -16) + (int)(TypeModeles);
        }

        /// <summary>
        /// Met à jour le n°EcoTaxe du modèle
        /// </summary>
        /// <param name="EcoTaxe">L'ecotaxe en HT</param>
        public void SetModeleEcoTaxe(decimal EcoTaxe)
        {
            _Modele["ecotaxeht"] = EcoTaxe;
        }

        /// <summary>
        /// Met à jour le champ "coderef" du modèle
        /// </summary>
        /// <param name="CodeRef">Coderef à inscrire dans la DB</param>
        public void SetModeleCodeRef(int? CodeRef)
        {
            _Modele["coderef"] = CodeRef;
        }

        /// <summary>
        /// Retourne champ "coderef" du modèle
        /// </summary>
        /// <returns>Le CodeRef du modèle</returns>
        public int? GetModeleCodeRef()
        {
            return (int?)_Modele["coderef"];
        }

        #region Lecture sur source différente

        /// <summary>
        /// Charge la fiche à partir du code article
        /// </summary>
        /// <param name="Contexte">Context métier</param>
        /// <param name="No_Modele">Numéro de modele</param>
        /// <param name="SansQuarantaine">Retourner qu'il n'y est pas de quarantaine</param>
        /// <param name="PluginMetiers">Plugin</param>
        /// <returns>Le MetierModele</returns>
        public static MetierModele LoadFromModele(ContexteMetier Contexte, string No_Modele, bool SansQuarantaine = false, List<PluginMetier> PluginMetiers = null)
        {
            return LoadFromModele(Contexte, Convert.ToInt64(No_Modele), SansQuarantaine, PluginMetiers);
        }

        /// <summary>
        /// Charge la fiche à partir du code article
        /// </summary>
        /// <param name="Contexte">Context métier</param>
        /// <param name="No_Modele">Numéro de modele</param>
        /// <param name="SansQuarantaine">Retourner qu'il n'y est pas de quarantaine</param>
        /// <param name="PluginMetiers">Plugin</param>
        /// <returns>Le MetierModele</returns>
        public static MetierModele LoadFromModele(ContexteMetier Contexte, long No_Modele, bool SansQuarantaine = false, List<PluginMetier> PluginMetiers = null)
        {
            List<ChampWhere> Wheres = new List<ChampWhere>();

            // The quarantine filter applies only to critmods. The model itself is always loaded.
            if (SansQuarantaine)
            {
                Wheres.Add(new ChampWhere("critmod", "critmod.quarantaine = false"));
            }

            Wheres.Add(new ChampWhere("modele", "modele.no_modele = " + No_Modele));

            MetierModele metierModele = new MetierModele(PluginMetiers);
            metierModele.Load(Contexte, Wheres.ToArray());

            return metierModele;
        }

        /// <summary>
        /// Charge dans un objet CFicheModele la fiche à partir du code article avec seulement le modele
        /// </summary>
        /// <param name="Contexte">Context métier</param>
        /// <param name="No_Modele">Numéro de modele</param>
        /// <param name="SansQuarantaine">Retourner qu'il n'y est pas de quarantaine</param>
        /// <param name="PluginMetiers">Plugin</param>
        /// <returns>Le MetierModele</returns>
        public static MetierModele LoadFromModeleOnly(ContexteMetier Contexte, long No_Modele, bool SansQuarantaine = false, List<PluginMetier> PluginMetiers = null)
        {
            List<ChampWhere> Wheres = new List<ChampWhere>();
            // The filter on no_critmod = 0 limits the critmod rows that are loaded alongside the
            // model.
            Wheres.Add(new ChampWhere("critmod", "critmod.no_critmod = 0"));
            Wheres.Add(new ChampWhere("modele", "modele.no_modele = " + No_Modele));

            MetierModele metierModele = new MetierModele(PluginMetiers);
            metierModele.Load(Contexte, Wheres.ToArray());

            return metierModele;
        }

        /// <summary>
        /// Charge dans un objet CFicheModele la fiche à partir du code article avec seulement le modele
        /// </summary>
        /// <param name="Contexte">Context métier</param>
        /// <param name="CodeModele">Le code du modele</param>
        /// <param name="SansQuarantaine">Retourner qu'il n'y est pas de quarantaine</param>
        /// <param name="PluginMetiers">Plugin</param>
        /// <returns>Le MetierModele</returns>
        public static MetierModele LoadFromModeleOnly(ContexteMetier Contexte, string CodeModele, bool SansQuarantaine = false, List<PluginMetier> PluginMetiers = null)
        {
            List<ChampWhere> Wheres = new List<ChampWhere>();
            Wheres.Add(new ChampWhere("critmod", "critmod.no_critmod = 0"));
            // Single quotes are doubled to embed the code as an SQL literal. A null code searches
            // for an empty code.
            Wheres.Add(new ChampWhere("modele", "modele.code_modele = '" + (CodeModele ?? "").Replace("'", "''") + "'"));

            MetierModele metierModele = new MetierModele(PluginMetiers);
            metierModele.Load(Contexte, Wheres.ToArray());

            return metierModele;
        }

        /// <summary>
        /// Charge un modele à partir du critère
        /// </summary>
        /// <param name="Contexte">Context métier</param>
        /// <param name="No_CritMod">Le No_CritMod</param>
        /// <param name="PluginMetiers">Plugin</param>
        /// <returns>Le MetierModele</returns>
        public static MetierModele LoadFromCritMod(ContexteMetier Contexte, string No_CritMod, List<PluginMetier> PluginMetiers = null)
        {
            return LoadFromCritMod(Contexte, Convert.ToInt64(No_CritMod), PluginMetiers);
        }

        /// <summary>
        /// Charge un modele à partir du critère
        /// </summary>
        /// <param name="Contexte">Context métier</param>
        /// <param name="No_CritMod">Le No_CritMod</param>
        /// <param name="PluginMetiers">Plugin</param>
        /// <returns>Le MetierModele</returns>
        public static MetierModele LoadFromCritMod(ContexteMetier Contexte, long No_CritMod, List<PluginMetier> PluginMetiers = null)
        {
            MetierModele metierModele = new MetierModele(PluginMetiers);
            // Both the model and its critmods are filtered, so only this one critmod is loaded.
            metierModele.Load(Contexte, new ChampWhere("modele", "modele.no_modele IN(SELECT no_modele FROM critmod WHERE no_critmod = " + No_CritMod + ")"),
                                        new ChampWhere("critmod", "no_critmod = " + No_CritMod));

            return metierModele;
        }

        /// <summary>
        /// Charge un modele à partir du critère
        /// </summary>
        /// <param name="Contexte">Context métier</param>
        /// <param name="No_CritMod">Le No_CritMod</param>
        /// <param name="PluginMetiers">Plugin</param>
        /// <returns>La fiche avec toutes les catégories</returns>
        public static MetierModele LoadFromCritModAll(ContexteMetier Contexte, long No_CritMod, List<PluginMetier> PluginMetiers = null)
        {
            MetierModele metierModele = new MetierModele(PluginMetiers);
            // Only the model is filtered, so all its critmods are loaded.
            metierModele.Load(Contexte, new ChampWhere("modele", "modele.no_modele IN(SELECT no_modele FROM critmod WHERE no_critmod = " + No_CritMod + ")"));

            return metierModele;
        }

        /// <summary>
        /// Charge un modele à partir du critère
        /// </summary>
        /// <param name="Contexte">Context métier</param>
        /// <param name="No_CritMod">Le No_CritMod</param>
        /// <param name="PluginMetiers">Plugin</param>
        /// <returns>MetierModele avec toutes les catégories</returns>
        public static MetierModele LoadFromCritModAll(ContexteMetier Contexte, string No_CritMod, List<PluginMetier> PluginMetiers = null)
        {
            return LoadFromCritModAll(Contexte, Convert.ToInt64(No_CritMod), PluginMetiers);
        }
        #endregion

        #endregion

        #region CritMode
        /// <summary>
        /// Le métier critère modèle
        /// </summary>
        public class CritMod : MetierData
        {
            internal TClassTable _CritMod;
            private MetierModele _MetierModele;

            /// <summary>
            /// Les magasins en prix HT
            /// </summary>
            private HashSet<long> _MagHt;

            //*** METHODES PUBLIQUES ***//

            /// <summary>
            /// Retourne le libelle
            /// </summary>
            public string Libelle
            {
                get
                {
                    return (string)_CritMod["libelle"];
                }
            }

            /// <summary>
            /// Retourne le niveau 1
            /// </summary>
            public string Niveau1
            {
                get
                {
                    return (string)_CritMod.GetTable("niveau1")["libelle"];
                }
            }

            /// <summary>
            /// Retourne le niveau 2
            /// </summary>
            public string Niveau2
            {
                get
                {
                    return (string)_CritMod.GetTable("niveau2")["libelle"];
                }
            }

            /// <summary>
            /// Retourne le niveau 3
            /// </summary>
            public string Niveau3
            {
                get
                {
                    return (string)_CritMod.GetTable("niveau3")["libelle"];
                }
            }

            /// <summary>
            /// Retourne le niveau 4
            /// </summary>
            public string Niveau4
            {
                get
                {
                    return (string)_CritMod.GetTable("niveau4")["libelle"];
                }
            }

            /// <summary>
            /// Retourne la saison
            /// </summary>
            public string Saison
            {
                get
                {
                    return (string)_CritMod.GetTable("saison")["libelle"];
                }
            }

            /// <summary>
            /// Retourne le n° niveau 1
            /// </summary>
            public long? No_Niveau1
            {
                get
                {
                    return (long?)_CritMod["no_niveau1"];
                }
            }

            /// <summary>
            /// Retourne le n° niveau 2
            /// </summary>
            public long? No_Niveau2
            {
                get
                {
                    return (long?)_CritMod["no_niveau2"];
                }
            }

            /// <summary>
            /// Retourne le n° niveau 3
            /// </summary>
            public long? No_Niveau3
            {
                get
                {
                    return (long?)_CritMod["no_niveau3"];
                }
            }

            /// <summary>
            /// Retourne le n° niveau 4
            /// </summary>
            public long? No_Niveau4
            {
                get
                {
                    return (long?)_CritMod["no_niveau4"];
                }
            }

            /// <summary>
            /// Retourne le n° saison
            /// </summary>
            public long? No_Saison
            {
                get
                {
                    return (long?)_CritMod["no_saison"];
                }
            }

            /// <summary>
            /// Retourne le n° collection
            /// </summary>
            public long? No_Collection
            {
                get
                {
                    return (long?)_CritMod["no_collection"];
                }
            }

            /// <summary>
            /// Retourne le n° sequence affecté
            /// </summary>
            public long? No_SequencePhoto
            {
                get
                {
                    return (long?)_CritMod["no_sequencephoto"];
                }
            }

            /// <summary>
            /// Retourne le n° critmod
            /// </summary>
            public long? No_CritMod
            {
                get
                {
                    return (long?)_CritMod["no_critmod"];
                }
            }

            /// <summary>
            /// Retourne vrai si le CritMod est disponible à la vente
            /// </summary>
            public bool Dispo
            {
                get
                {
                    return (bool)_CritMod["t_dispo"];
                }
            }

            /// <summary>
            /// Retourne le n° ColisGrille
            /// </summary>
            public long? No_ColisGrille
            {
                get
                {
                    return (long?)_CritMod["no_colisgrille"];
                }
            }

            /// <summary>
            /// Retourne vrai si il s'agit d'un produit vrac qui gére le poids
            /// </summary>
            public bool Vrac
            {
                get
                {
                    return (bool)_CritMod["vrac"];
                }
            }

            /// <summary>
            /// Retourne le tag du critmod, il doit être unique sur l'ensemble des bases
            /// </summary>
            public string Tag
            {
                get
                {
                    // Convert.ToString turns a null tag into an empty string.
                    return Convert.ToString(_CritMod["tag"]);
                }
            }

            /// <summary>
            /// Donne un niveau
            /// </summary>
            /// <param name="Numero">Préciser quel niveau entre 1 et 4</param>
            /// <returns>Tableau avec le libelle et le n° de la categorie</returns>
            public object[] GetNiveau(byte Numero)
            {
                if (Numero < 1 || Numero > 4)
                {
                    throw new UEG_Exception((int)ReturnCode.InvalidLinkValue, LoadPack.Translate("Le niveau doit être comprise entre 1 et 4"));
                }

                TClassTable table = _CritMod.GetTable("niveau" + Numero.ToString());

                object ret1 = table["libelle"];
                // A missing label or number comes back as "", so the pair always has two strings.
                if (ret1 == null)
                {
                    ret1 = "";
                }

                object ret2 = table["no_niveau" + Numero.ToString()];

                if (ret2 == null)
                {
                    ret2 = "";
                }

                return new object[] { ret1, Convert.ToString(ret2) };
            }

            /// <summary>
            /// Retourne tableau pour les saison
            /// </summary>
            /// <returns>Tableau avec le libelle et le n° de la saison</returns>
            public object[] GetSaison()
            {
                TClassTable table = _CritMod.GetTable("saison");

                object ret1 = table["libelle"];
                if (ret1 == null)
                {
                    ret1 = "";
                }

                object ret2 = table["no_saison"];

                if (ret2 == null)
                {
                    ret2 = "";
                }

                return new object[] { ret1, Convert.ToString(ret2) };
            }

            /// <summary>
            /// Retourne tableau pour les collection
            /// </summary>
            /// <returns>Tableau avec le libelle et le n° de la collection</returns>
            public object[] GetCollection()
            {
                TClassTable table = _CritMod.GetTable("collection");

                object ret1 = table["libelle"];
                if (ret1 == null)
                {
                    ret1 = "";
                }

                object ret2 = table["no_collection"];

                if (ret2 == null)
                {
                    ret2 = "";
                }

                return new object[] { ret1, Convert.ToString(ret2) };
            }

            /// <summary>
            /// Retourne à que date il y a eu la première livraison
            /// </summary>
            public DateTime? Premiere_Date_Liv
            {
                get
                {
                    return (DateTime?)_CritMod["premiere_date_liv"];
                }
            }

            /// <summary>
            /// Retourne à que date il y a eu la dernière livraison
            /// </summary>
            public DateTime? Derniere_Date_Liv
            {
                get
                {
                    return (DateTime?)_CritMod["derniere_date_liv"];
                }
            }

            /// <summary>
            /// Retourne la premiere date de vente
            /// </summary>
            public DateTime? PerDateVte
            {
                get
                {
                    return (DateTime?)_CritMod["perdatevte"];
                }
            }

            /// <summary>
            /// Retourne la dernière date de vente
            /// </summary>
            public DateTime? DerDateVte
            {
                get
                {
                    return (DateTime?)_CritMod["derdatevte"];
                }
            }

            /// <summary>
            /// Retourne ou défini la reference
            /// </summary>
            public int? CodeRef
            {
                get
                {
                    return (int?)_CritMod["coderef"];
                }
                set
                {
                    _CritMod["coderef"] = value;
                }
            }

            /// <summary>
            /// Retourne si le critmod utilise des prix différant dans les magasins
            /// </summary>
            public bool Pm
            {
                get
                {
                    return (bool)_CritMod["pm"];
                }
            }

            /// <summary>
            /// Retourne sa quarantaine
            /// </summary>
            public TypeQuarantaine Quarantaine
            {
                get
                {
                    return (TypeQuarantaine)_CritMod["quarantaine"];
                }
            }

            /// <summary>
            /// Retourne le magic number savoir si le critmod est de type création
            /// </summary>
            public MagicNumber MagicCritMod
            {
                get
                {
                    return _CritMod.MagicNumber;
                }
            }

            /// <summary>
            /// Retourne le magic number du n° du critmod
            /// </summary>
            internal MagicField MagicField
            {
                get
                {
                    return _CritMod.GetMagicField("no_critmod");
                }
            }


            /// <summary>
            /// Supprime le critmod
            /// </summary>
            internal void Delete()
            {
                _CritMod.Delete();
            }

            internal CritMod(TClassTable CritMod, MetierModele MetierModele) : base(CritMod)
            {
                _CritMod = CritMod;
                _MetierModele = MetierModele;
            }

            /// <summary>
            /// Met à jour la collection
            /// </summary>
            /// <param name="No_Collection">Le n° de la collection</param>
            /// <param name="Libelle">Le libelle (nécessaire si le n° est à null)</param>
            public void SetCollection(long? No_Collection, string Libelle = "")
            {
                _MetierModele.SetCritModCollection(MagicCritMod, No_Collection, Libelle);
            }

            /// <summary>
            /// Met à jour le champ saison
            /// </summary>
            /// <param name="No_Saison">Le n° interne de la saison</param>
            /// <param name="Libelle">Le libellé (nécessaire si le n° est null)</param>
            public void SetSaison(long? No_Saison, string Libelle = "")
            {
                _MetierModele.SetCritModSaison(MagicCritMod, No_Saison, Libelle);
            }

            /// <summary>
            /// Met à jour la quarantaine
            /// </summary>
            /// <param name="Quarantaine">La quarantaine</param>
            public void SetQuarantaine(TypeQuarantaine Quarantaine)
            {
                _MetierModele.SetCritModQuarantaine(MagicCritMod, Quarantaine);
            }

            /// <summary>
            /// Met à jour le n° de sequencephoto
            /// </summary>
            /// <param name="No_SequencePhoto">Le n°</param>
            public void SetNoSequencePhoto(long? No_SequencePhoto)
            {
                _MetierModele.SetCritModNoSequencePhoto(MagicCritMod, No_SequencePhoto);
            }

            /// <summary>
            /// Met à jour l'utilisation de PM
            /// </summary>
            /// <param name="PM">Mettre à jour le prix des magasins</param>
            public void SetPrixDif(bool PM)
            {
                _MetierModele.SetCritModPrixDif(MagicCritMod, PM);
            }

            /// <summary>
            /// Met à jour le champ vrac
            /// </summary>
            /// <param name="Vrac">Produit vrac</param>
            public void SetVrac(bool Vrac)
            {
                _MetierModele.SetCritModVrac(MagicCritMod, Vrac);
            }

            /// <summary>
            /// Met à jour le champ ColisGrille
            /// </summary>
            /// <param name="NoColisGrille">Quel colis est composé par ce critmod</param>
            public void SetNoColisGrille(long? NoColisGrille)
            {
                _MetierModele.SetCritModNoColisGrille(MagicCritMod, NoColisGrille);
            }

            /// <summary>
            /// Met à jour le libelle du critmod
            /// </summary>
            /// <param name="Libelle">Le nouveau libelle</param>
            public void SetLibelle(string Libelle)
            {
                _MetierModele.SetCritModLibelle(MagicCritMod, Libelle.ToLower().Trim());
            }

            /// <summary>
            /// Met à jour un niveau
            /// </summary>
            /// <param name="Numero">Préciser quel niveau entre 1 et 4</param>
            /// <param name="No_Interne">Le n° interne de la catégorie si connu (null si libelle)</param>
            /// <param name="Libelle">libelle de la catégorie (si existe pas nécessaire de préciser)</param>
            public void SetNiveau(byte Numero, long? No_Interne = 16384L, string Libelle = "")
            {
                _MetierModele.SetCritModNiveau(MagicCritMod, Numero, No_Interne, Libelle);
            }

            /// <summary>
            /// Met à jour un niveau
            /// </summary>
            /// <param name="Numero">Préciser quel niveau entre 1 et 4</param>
            /// <param name="No_Interne">Le n° interne de la catégorie si connu ("" si libelle)</param>
            /// <param name="Libelle">libelle de la catégorie (si existe pas nécessaire de préciser)</param>
            public void SetNiveau(byte Numero, string No_Interne = "16384", string Libelle = "")
            {
                SetNiveau(Numero, (No_Interne == "0" || No_Interne == "" ? null : (long?)Convert.ToInt64(No_Interne)), Libelle);
            }

            /// <summary>
            /// Met à jour le tag du critmod, il doit être unique sur l'ensemble des bases
            /// </summary>
            /// <param name="Tag">Le nouveau tag</param>
            public void SetTag(string Tag)
            {
                _MetierModele.SetCritModTag(MagicCritMod, Tag.Trim());
            }

            /// <summary>
            /// Vrai si le MetierCritMod contient la clef primaire
            /// </summary>
            public bool IsPrimaryKey
            {
                get
                {
                    return _CritMod.IsPrimaryKey;
                }
            }

            /// <summary>
            /// Rajoute un article au critmod
            /// </summary>
            /// <param name="ContexteMetier">Le context métier</param>
            /// <param name="No_Magasin">Le n° interne du magasin</param>
            /// <param name="No_Libtaille">Le n° interne de la libtaille</param>
            /// <param name="PCF">Le PCF</param>
            /// <param name="PA">Le PA</param>
            /// <param name="PVTTC">Le PVTTC</param>
            /// <param name="PVTH">Le PVTHnull sera calculé dans le columResolver</param>
            /// <returns>Le article associé</returns>
            /// <remarks>Les prix pas fourni sonr chargé, pour utilisé la methode de prix vous devez avoir préalablement chargé les prix en faisant loadArticle</remarks>
            public TClassTable AddArticle(ContexteMetier ContexteMetier, long No_Magasin, long No_Libtaille, decimal? PCF = default, decimal? PA = default, decimal? PVTTC = default, decimal? PVTH = default)
            {
                // Store currencies are read once per model object and shared by all its critmods.
                if (_MetierModele._DicMonnaieMagasin == null)
                {
                    _MetierModele._DicMonnaieMagasin = ContexteMetier.SqlQueryMap<long, long>(@"SELECT no_magasin, no_monnaies FROM magasin", 0, 1);
                }

                TClassTables Articles = _CritMod.GetTables("article");

                // An article that already exists for the store and size is returned unchanged, and
                // the given prices are ignored.
                foreach (TClassTable Art in Articles)
                {
                    if ((long?)Art["no_magasin"] == No_Magasin)
                    {
                        if ((long?)Art["no_libtaille"] == No_Libtaille)
                        {
                            return Art;
                        }
                    }
                }

                //Calcul des prix pour le doublon
                //Permet nottament de calculer les prix par rapport au tarifBase du magasin sinon pour un ecommerce le prix serait à 0
                if (_MagHt == null)
                {
                    _MagHt = new HashSet<long>();

                    ContexteMetier.SQLReader("SELECT distinct no_magasin FROM magasin WHERE enpvht = true", (data) =>
                    {
                        _MagHt.Add(data.DataReader.GetInt64(0));
                    });
                }

                // An excluding-tax store keeps only PVTH and drops the including-tax price, and
                // every other store does the reverse, so one article never gets both prices from
                // the arguments.
                if (_MagHt.Contains(No_Magasin))
                {
                    PVTTC = null;
                }
                else
                {
                    PVTH = null;
                }

                TClassTable Art1 = Articles.AddNewClassTable();
                Art1["no_magasin"] = No_Magasin;
                Art1["no_critmod"] = No_CritMod;
                Art1["no_libtaille"] = No_Libtaille;

                // A critmod not yet saved has no number, so estimated prices are skipped and the
                // row keeps its defaults of 0.
                if (No_CritMod != null)
                {
                    int Decimal = ContexteMetier.UserParams.LocalComportement.TailleDecimal;
                    // A model sold by measure uses 4 decimals whatever the local setting is.
                    if (_MetierModele.GetModeleUnite() != SystemeMetrique.Undefined)
                    {
                        Decimal = 4;
                    }

                    InstArticle.GuessPrice guess = new InstArticle.GuessPrice();
                    guess.FindPrice(ContexteMetier, Pm, No_CritMod.ToString(), No_Magasin.ToString(), No_Libtaille.ToString(), _MetierModele._DicMonnaieMagasin[No_Magasin].ToString(), ContexteMetier.UserParams.LocalComportement.MonnaieDefaut, Decimal);

                    Art1["pa_hc"] = guess.PCF;
                    Art1["pa"] = guess.PA;
                    Art1["pva"] = guess.PVA;
                    Art1["pvb"] = guess.PVB;
                    Art1["pvc"] = guess.PVC;
                    Art1["pvd"] = guess.PVD;
                    Art1["pve"] = guess.PVE;
                    Art1["pvf"] = guess.PVF;
                    Art1["pamp"] = guess.Pamp;
                }

                // Explicit prices are written after the estimates and override them.
                if (PCF.HasValue)
                {
                    Art1["pa_hc"] = PCF;
                }

                if (PA.HasValue)
                {
                    Art1["pa"] = PA;
                }

                if (PVTTC.HasValue)
                {
                    Art1["pva"] = PVTTC;
                }

                if (PVTH.HasValue)
                {
                    Art1["pvaht"] = PVTH;
                }

                return Art1;
            }

            /// <summary>
            /// Supprimer un article au critmod
            /// </summary>
            /// <param name="Article">L'article à supprimer</param>
            internal void DeleteArticle(TClassTable Article)
            {
                //On recupère un article provisoire que l'on supprime à posteriori
                if (!Article.IsPrimaryKey)
                {
                    TClassTables Articles = _CritMod.GetTables("article");
                    TClassTable DelOld = null;

                    foreach (TClassTable Art in Articles)
                    {
                        if ((object)Art["no_libtaille"] == (object)Article["no_libtaille"] &&
                            (object)Art["no_magasin"] == (object)Article["no_magasin"] &&
                            (object)Art["no_critmod"] == (object)Article["no_critmod"])
                        {
                            // If the first match already has a primary key, nothing is deleted.
                            if (Art.IsPrimaryKey)
                            {
                                break;
                            }

                            DelOld = Art;
                            break;
                        }
                    }

                    if (DelOld != null)
                    {
                        DelOld.Delete();
                    }
                }
            }
        }

        /// <summary>
        /// Retourne la liste de toutes les definitions
        /// </summary>
        /// <returns>Liste des définitions critères modèles</returns>
        public List<CritMod> GetCritMods()
        {
            var liste = new List<CritMod>();

            // Quarantined critmods are deleted from the model while the list is built, not just
            // skipped.
            foreach (TClassTable CritMod in _Modele.GetTables("critmod").A_Afficher)
            {
                if ((TypeQuarantaine)CritMod["quarantaine"] == TypeQuarantaine.Non)
                {
                    liste.Add(new CritMod(CritMod, this));
                }
                else
                {
                    CritMod.Delete();
                }
            }

            return liste;
        }

        /// <summary>
        /// Données un CritMod en fonction du n° magic de CritMod
        /// </summary>
        /// <param name="MagicCritMod">Le n° magic de CritMod</param>
        /// <returns>Le métier CritMod</returns>
        public CritMod GetCritMod(MagicNumber MagicCritMod)
        {
            // An unknown magic number is not checked here and is passed on to the indexer as it
            // is.
            return new CritMod(_Modele.GetTables("critmod")[MagicCritMod], this);
        }

        /// <summary>
        /// Données un CritMod en fonction du n° de CritMod
        /// </summary>
        /// <param name="No_CritMod">Le n° de CritMod</param>
        /// <returns>Le métier CritMod</returns>
        public CritMod GetCritMod(long No_CritMod)
        {
            return new CritMod(_Modele.GetTables("critmod").GetNo(No_CritMod), this);
        }

        /// <summary>
        /// Retourne la première critmod
        /// </summary>
        /// <returns>Le critmod</returns>
        public CritMod GetCritMod()
        {
            // This has the same side effect as GetCritMods: quarantined critmods met before the
            // first valid one are deleted.
            foreach (TClassTable CritMod in _Modele.GetTables("critmod").A_Afficher)
            {
                if ((TypeQuarantaine)CritMod["quarantaine"] == TypeQuarantaine.Non)
                {
                    return new CritMod(CritMod, this);
                }
                else
                {
                    CritMod.Delete();
                }
            }

            return null;
        }

        /// <summary>
        /// Retourne vrai si le CritMod est de type création
        /// </summary>
        /// <param name="MagicCritmod">Le n° de magic</param>
        /// <returns>Vrai si création</returns>
        public bool GetCritModIsCreation(MagicNumber MagicCritmod)
        {
            return _Modele.GetTables("critmod")[MagicCritmod].IsCreation;
        }

        /// <summary>
        /// Retourne vrai si le CritMod existe
        /// </summary>
        /// <param name="MagicCritmod">Le n° de magic</param>
        /// <returns>Vrai si existe</returns>
        public bool GetCritModExist(MagicNumber MagicCritmod)
        {
            return _Modele.GetTables("critmod")[MagicCritmod] != null;
        }

        /// <summary>
        /// Retourne le n°interne de la saison
        /// </summary>
        /// <param name="MagicCritmod">Le magic du critmod</param>
        /// <returns>le n°interne de la saison</returns>
        public string GetCritModNoSaison(MagicNumber MagicCritmod)
        {
            object retour = _Modele.GetTables("critmod")[MagicCritmod]["no_saison"];

            if (retour == null)
            {
                return "";
            }

            return Convert.ToString(retour);
        }

        /// <summary>
        /// Retourne le n°interne de la colisgrille
        /// </summary>
        /// <param name="MagicCritmod">Le magic du critmod</param>
        /// <returns>le n°interne de la colisgrille</returns>
        public string GetCritModNoColisGrille(MagicNumber MagicCritmod)
        {
            object retour = _Modele.GetTables("critmod")[MagicCritmod]["no_colisgrille"];

            if (retour == null)
            {
                return "";
            }

            return Convert.ToString(retour);
        }

        /// <summary>
        /// Retourne le n°interne de la collection
        /// </summary>
        /// <param name="MagicCritmod">Le magic du critmod</param>
        /// <returns>le n°interne de la collection</returns>
        public string GetCritModNoCollection(MagicNumber MagicCritmod)
        {
            object retour = _Modele.GetTables("critmod")[MagicCritmod]["no_collection"];

            if (retour == null)
            {
                return "";
            }

            return Convert.ToString(retour);
        }

        /// <summary>
        /// Retourne le champ vrac
        /// </summary>
        /// <param name="MagicCritmod">Le magic du critmod</param>
        /// <returns>Le champ vrac</returns>
        public bool GetCritModVrac(MagicNumber MagicCritmod)
        {
            return (bool)_Modele.GetTables("critmod")[MagicCritmod]["vrac"];
        }

        /// <summary>
        /// Retourne la valeur du flag du type de produit en quarantaine ou pas
        /// </summary> 
        /// <param name="MagicCritmod">Le magic du critmod</param>
        /// <returns>Nombre de quantité du de flag</returns>
        public TypeQuarantaine GetCritModQuarantaine(MagicNumber MagicCritmod)
        {
            object Quarantaine = _Modele.GetTables("critmod")[MagicCritmod]["quarantaine"];

            // A missing value counts as not quarantined.
            if (Quarantaine == null)
            {
                return TypeQuarantaine.Non;
            }

            return (TypeQuarantaine)Quarantaine;
        }

        /// <summary>
        /// Met à jour le tag du critmod, il doit être unique sur l'ensemble des bases
        /// </summary>
        /// <param name="MagicCritmod">Le magic du critmod</param>
        /// <param name="Tag">Le nouveau tag</param>
        public void SetCritModTag(MagicNumber MagicCritmod, string Tag)
        {
            // Tags are stored lowercased and trimmed.
            _Modele.GetTables("critmod")[MagicCritmod]["tag"] = Tag.ToLower().Trim();
        }

        /// <summary>
        /// Met à jour le libelle du critmod
        /// </summary>
        /// <param name="MagicCritmod">Le magic du critmod</param>
        /// <param name="Libelle">Le nouveau libelle</param>
        public void SetCritModLibelle(MagicNumber MagicCritmod, string Libelle)
        {
            _Modele.GetTables("critmod")[MagicCritmod]["libelle"] = Libelle.ToLower().Trim();
        }

        /// <summary>
        /// Met à jour un niveau
        /// </summary>
        /// <param name="MagicCritmod">Le magic du critmod</param>
        /// <param name="Numero">Préciser quel niveau entre 1 et 4</param>
        /// <param name="No_Interne">Le n° interne de la catégorie si connu (null si libelle)</param>
        /// <param name="Libelle">libelle de la catégorie (si existe pas nécessaire de préciser)</param>
        public void SetCritModNiveau(MagicNumber MagicCritmod, byte Numero, long? No_Interne = 16384L, string Libelle = "")
        {
            if (Numero < 1 || Numero > 4)
            {
                throw new UEG_Exception((int)ReturnCode.InvalidLinkValue, LoadPack.Translate("Le niveau doit être comprise entre 1 et 4"));
            }

            // A null label is accepted and skips normalisation, and the null then falls through to
            // the branches below.
            if (Libelle != null)
            {
                Libelle = Libelle.ToLower().Trim();
            }

            TClassTable Niveau = new TClassTable(new Ref_Niveau(Numero), _ContexteCMetier);

            // An empty label resets the level to 16384 whatever number is given, so clearing the
            // label clears the level.
            if (Libelle == "")
            {
                Niveau["no_niveau" + Numero.ToString()] = 16384L;
                Niveau["libelle"] = "";
                Niveau.LectureON(TypeRW.Update);
            }
            else if (No_Interne != 0 && No_Interne != null)
            {//Categorie connu au modèle
                Niveau["no_niveau" + Numero.ToString()] = No_Interne;
                Niveau["libelle"] = Libelle;
                Niveau.LectureON(TypeRW.Update);
            }
            else if (Libelle != "")
            {
                // A label without a number creates a new level on save.
                Niveau["no_niveau" + Numero.ToString()] = null;
                Niveau.LectureON(TypeRW.All);
                Niveau["libelle"] = Libelle;
                Niveau.SetCreation();
            }
            else
            {//Suppression
                Niveau["no_niveau" + Numero.ToString()] = 16384L;
                Niveau["libelle"] = "";
                Niveau.LectureON(TypeRW.Update);
            }

            _Modele.GetTables("critmod")[MagicCritmod].SetTableCategorie("niveau" + Numero.ToString(), Niveau);
        }

        /// <summary>
        /// Met à jour le champ saison
        /// </summary>
        /// <param name="MagicCritmod">Le magic du critmod</param>
        /// <param name="No_Saison">Le n° interne de la saison</param>
        /// <param name="Libelle">Le libellé (nécessaire si le n° est null)</param>
        public void SetCritModSaison(MagicNumber MagicCritmod, long? No_Saison, string Libelle = "")
        {
            TClassTable Saison = new TClassTable(new Ref_Saison(), _ContexteCMetier);
            Saison["no_saison"] = No_Saison;
            Saison["libelle"] = Libelle.ToLower().Trim();

            _Modele.GetTables("critmod")[MagicCritmod].SetTableCategorie("saison", Saison);
        }

        /// <summary>
        /// Met à jour le champ colisgrille
        /// </summary>
        /// <param name="MagicCritmod">Le magic du critmod</param>
        /// <param name="No_ColisGrille">Le n° ColisGrille</param>
        public void SetCritModNoColisGrille(MagicNumber MagicCritmod, long? No_ColisGrille)
        {
            _Modele.GetTables("critmod")[MagicCritmod]["no_colisgrille"] = No_ColisGrille;
        }

        /// <summary>
        /// Met à jour le champ vrac
        /// </summary>
        /// <param name="MagicCritmod">Le magic du critmod</param>
        /// <param name="Vrac">Produit vrac</param>
        public void SetCritModVrac(MagicNumber MagicCritmod, bool Vrac)
        {
            _Modele.GetTables("critmod")[MagicCritmod]["vrac"] = Vrac;
        }

        /// <summary>
        /// Met à jour le champ PM
        /// </summary>
        /// <param name="MagicCritmod">Le magic du critmod</param>
        /// <param name="PM">Mettre à jour le prix des magasins</param>
        public void SetCritModPrixDif(MagicNumber MagicCritmod, bool PM)
        {
            _Modele.GetTables("critmod")[MagicCritmod]["pm"] = PM;
        }

        /// <summary>
        /// Met à jour le champ collection
        /// </summary>
        /// <param name="MagicCritmod">Le magic du critmod</param>
        /// <param name="No_Collection">Le n° interne de la collection</param>
        /// <param name="Libelle">Le libellé (nécessaire si le n° est null)</param>
        public void SetCritModCollection(MagicNumber MagicCritmod, long? No_Collection, string Libelle = "")
        {
            TClassTable Saison = new TClassTable(new Ref_Collection(), _ContexteCMetier);
            Saison["no_collection"] = No_Collection;
            Saison["libelle"] = Libelle.ToLower().Trim();

            _Modele.GetTables("critmod")[MagicCritmod].SetTableCategorie("collection", Saison);
        }

        /// <summary>
        /// Met à jour le champ quarantaine
        /// </summary>
        /// <param name="MagicCritmod">Le magic du critmod</param>
        /// <param name="Quarantaine">La quarantaine</param>
        public void SetCritModQuarantaine(MagicNumber MagicCritmod, TypeQuarantaine Quarantaine)
        {
            _Modele.GetTables("critmod")[MagicCritmod]["quarantaine"] = (int)Quarantaine;
        }

        /// <summary>
        /// Met à jour le champ sequencePhoto
        /// </summary>
        /// <param name="MagicCritmod">Le magic du critmod</param>
        /// <param name="No_SequencePhoto">Le n°</param>
        public void SetCritModNoSequencePhoto(MagicNumber MagicCritmod, long? No_SequencePhoto)
        {
            // 0 stands for no sequence and is stored as null.
            if (No_SequencePhoto == 0)
            {//Cas du nil
                _Modele.GetTables("critmod")[MagicCritmod]["no_sequencephoto"] = null;
            }
            else
            {
                _Modele.GetTables("critmod")[MagicCritmod]["no_sequencephoto"] = No_SequencePhoto;
            }
        }

        /// <summary>
        /// Met à jour le champ sequencePhoto à partir de la chaine associé
        /// </summary>
        /// <param name="MagicCritmod">Le magic du critmod</param>
        /// <param name="No_SequencePhoto">Le n° sous mode chaine</param>
        public void SetCritModNoSequencePhoto(MagicNumber MagicCritmod, string No_SequencePhoto)
        {
            // An empty string or "%nil%" clears the sequence by going through the value 0.
            if (No_SequencePhoto == "" || No_SequencePhoto == "%nil%")
            {//Mode nil
                No_SequencePhoto = "0";
            }

            SetCritModNoSequencePhoto(MagicCritmod, Convert.ToInt64(No_SequencePhoto));
        }

        /// <summary>
        /// Ajouter une nouvelle critère modele
        /// </summary>
        /// <returns>Le magicnumber du critère estimé si création</returns>
        public MagicNumber AddCritMod()
        {
            return _Modele.GetTables("critmod").AddNewClassTable().MagicNumber;
        }

        /// <summary>
        /// Supprimer un critmod
        /// </summary>
        /// <param name="MagicCritMod">Le n° magic du critmod</param>
        public void DeleteCritMod(MagicNumber MagicCritMod)
        {
            // The saved photo entry of a deleted critmod is dropped too.
            _Modele.GetTables("critmod").Delete(MagicCritMod);

            if (_SavedPhotos.ContainsKey(MagicCritMod.Magic))
            {
                _SavedPhotos.Remove(MagicCritMod.Magic);
            }
        }

        /// <summary>
        /// Tout supprimer
        /// </summary>
        public void DeleteCritMod()
        {
            // Removing every critmod also forgets every saved photo.
            _Modele.GetTables("critmod").RemoveAll();
            _SavedPhotos.Clear();
        }
        #endregion

        /// <summary>
        /// Constructeur
        /// </summary>
        public MetierModele()
            : this(null)
        {
        }

        /// <summary>
        /// Constructeur
        /// </summary>
        /// <param name="PluginMetiers">Liste des plugins</param>
        public MetierModele(List<PluginMetier> PluginMetiers)
            : base(PluginMetiers)
        {
            // Before the variables are updated, a pending grid is copied into no_grille_taille.
            EvMiseAjourVariable += (object sender, MetierEventArgs e) =>
            {
                if (_NewNo_Grille_Taille != null)
                {
                    SetModeleGrilleTaille(_NewNo_Grille_Taille);
                }
            };

            // Inside the save transaction and before commit, articles and related rows are moved
            // to the new sizes in blocks of 1000 instructions, but only for a model that already
            // has a number.
            EvApresSauvegardeAvantCommit += (object sender, ContexteMetierNoReturnsEnTransactionEventArgs e) =>
            {
                if (_NewNo_Grille_Taille != null)
                {
                    if (GetModeleNoModele() != null)
                    {//Update par block
                        SauvegardeParBlock(1000, _ModificationGrille(e.ContexteMetier, _NewNo_Grille_Taille.Value, GetModeleNoModele().Value));
                    }
                }

                if (_MetierGencod != null)
                {
                    // The gencod is saved only when its own checks report no error.
                    if (_MetierGencod.ListCheckData(e.ContexteMetier).Count == 0)
                    {
                        _MetierGencod.Sauvegarde(e.ContexteMetier, true);
                    }
                }
            };
        }

        #region 'Core' de l'objet
        /// <summary>Instructions de replication propre à ce métier modèle pour l'utilisation de modification de grille de taille</summary>
        /// <param name="ContexteMetier">Le context métier en cours</param>
        /// <param name="NewNo_Grille_Taille">La grille de taille à redéfinir</param>
        /// <param name="NoModele">Le n° du modele</param>
        /// <returns>Donnes les instructions</returns>
        private Instructions _ModificationGrille(ContexteMetier ContexteMetier, long NewNo_Grille_Taille, long NoModele)
        {
            var metier = this;

            //Si le modele n'est pas en cours on charge les tailles
            if (GetModeleNoModele() != NoModele)
            {
                metier = LoadFromModele(ContexteMetier, NoModele);
                metier.GetTailles(ContexteMetier, false, true);
            }

            Instructions instructions = new Instructions();

            // Sizes are mapped by position: the current size at index i becomes the new size at
            // index i. Only sizes that have articles are moved. ListCheckData makes sure every
            // such index has a real new size.
            for (int i = 0; i < metier._EncoursListeTaille.Count; i++)
            {
                if (metier._EncoursListeTaille[i].Existe)
                {//libtaille
                    // The update is limited to the critmods of this model, so other models on the
                    // same grid keep their sizes.
                    InstructionUpdateWithCondition InsTaille = new InstructionUpdateWithCondition("article", new Field[] { new Field("no_libtaille", _NewListeTaille[i].No_LibTaille.Value) }, "no_libtaille = {0} AND no_critmod IN(SELECT no_critmod FROM critmod WHERE no_modele = {1})", new Field("no_libtaille", metier._EncoursListeTaille[i].No_LibTaille.Value), new Field("no_modele", NoModele));
                    InsTaille.ForceUpdateMaster = true;
                    InsTaille.Erreur = false;//On ne peut pas finaliser la transaction (Ticket184999)
                    instructions.Add(InsTaille);

                    InstructionUpdateWithCondition InsCrit = new InstructionUpdateWithCondition("critcode", new Field[] { new Field("no_libtaille", _NewListeTaille[i].No_LibTaille.Value) }, "no_libtaille = {0} AND no_critmod IN(SELECT no_critmod FROM critmod WHERE no_modele = {1})", new Field("no_libtaille", metier._EncoursListeTaille[i].No_LibTaille.Value), new Field("no_modele", NoModele));
                    InsCrit.ForceUpdateMaster = true;
                    InsCrit.Erreur = false;
                    instructions.Add(InsCrit);

                    InstructionUpdateWithCondition InsLot = new InstructionUpdateWithCondition("lotcomposanttaille", new Field[] { new Field("no_libtaille", _NewListeTaille[i].No_LibTaille.Value) }, "no_libtaille = {0} AND no_lotcomposant IN(SELECT no_lotcomposant FROM critmod LEFT JOIN lotcomposant USING(no_critmod)  WHERE no_modele = {1})", new Field("no_libtaille", metier._EncoursListeTaille[i].No_LibTaille.Value), new Field("no_modele", NoModele));
                    InsLot.ForceUpdateMaster = true;
                    InsLot.Erreur = false;
                    instructions.Add(InsLot);

                    InstructionUpdateWithCondition InsTailleLot = new InstructionUpdateWithCondition("lottaille", new Field[] { new Field("no_libtaille", _NewListeTaille[i].No_LibTaille.Value) }, "no_libtaille = {0} AND no_lot IN(SELECT no_lot FROM critmod LEFT JOIN lot USING(no_critmod) WHERE no_modele = {1})", new Field("no_libtaille", metier._EncoursListeTaille[i].No_LibTaille.Value), new Field("no_modele", NoModele));
                    InsTailleLot.ForceUpdateMaster = true;
                    InsTailleLot.Erreur = false;
                    instructions.Add(InsTailleLot);

                    InstructionUpdateWithCondition InsDispo = new InstructionUpdateWithCondition("dispotaille", new Field[] { new Field("no_libtaille", _NewListeTaille[i].No_LibTaille.Value) }, "no_libtaille = {0} AND no_critmod IN(SELECT no_critmod FROM critmod WHERE no_modele = {1})", new Field("no_libtaille", metier._EncoursListeTaille[i].No_LibTaille.Value), new Field("no_modele", NoModele));
                    InsDispo.ForceUpdateMaster = true;
                    InsDispo.Erreur = false;
                    instructions.Add(InsDispo);
                }
            }

            return instructions;
        }

        /// <summary>Instructions de replication propre à ce métier modèle pour l'utilisation de modification de grille de taille</summary>
        /// <param name="ContexteMetier">Le context métier en cours</param>
        /// <param name="NewNo_Grille_Taille">La grille de taille à redéfinir</param>
        /// <param name="NoModele">Le n° du modele</param>
        /// <returns>Donnes les instructions</returns>
        public Instructions ModificationGrille(ContexteMetier ContexteMetier, long NewNo_Grille_Taille, long NoModele)
        {
            Instructions instructions = new Instructions();

            //Construction des instructions de modification de grille de taille
            instructions.Add(_ModificationGrille(ContexteMetier, _NewNo_Grille_Taille.Value, NoModele));

            if (instructions.Count > 0)
            {
                // For a model other than the one loaded here, the grid column is updated directly,
                // because no save of this object will write it.
                if (GetModeleNoModele() != NoModele)//Excécuté que si un libtaille existe
                {//Le modele n'est pas en cours d'utilisation dans l'utilisateur courant on update donc directement la table
                    instructions.Add(new InstructionUpdate("modele", new Field[] { new Field("no_grille_taille", NewNo_Grille_Taille) }, NoModele.ToString()));
                }
            }

            return instructions;
        }

        /// <summary>
        /// Methode appellé en fin de Clone
        /// </summary>
        public override void CloneNew()
        {
            base.CloneNew();

            // A clone keeps its critmods but never its articles, which the copy has to get again.
            foreach (TClassTable CritMod in _Modele.GetTables("critmod"))
            {
                CritMod.GetTables("article").RemoveAll();
            }
        }

        /// <summary>
        /// Création des tables dans l'objet TClassTable
        /// </summary>
        /// <param name="Parent">Parent</param>
        /// <param name="ContexteCMetier">Le ContexteCMetier</param>
        /// <returns>Table dans l'ordre modele, categorie, critmod</returns>
        protected override TClassTable[] NewClass(TClassTable Parent, ContexteCMetier ContexteCMetier)
        {
            // The model table is the root. Its child tables come from Ref_Modele's construction
            // event.
            _Modele = new TClassTable(Parent, new Ref_Modele(), ContexteCMetier);

            return new TClassTable[] { _Modele };
        }
        #endregion

        #region Structures
        /// <summary>
        /// Ref_Modele
        /// </summary>
        private class Ref_Modele : TRefTable
        {
            public Ref_Modele() : base("modele")
            {
                EvConstruction += (sender, e) =>
                {
                    new TClassTables(e.Parent, new Ref_CritMod());
                    new TClassTables(e.Parent, new Ref_ThemeModele());

                    new TClassTable(e.Parent, new Ref_Categorie(1));
                    new TClassTable(e.Parent, new Ref_Categorie(2));
                    new TClassTable(e.Parent, new Ref_Categorie(3));
                    new TClassTable(e.Parent, new Ref_Categorie(4));

                    new TClassTable(e.Parent, new Ref_GrilleTaille());

                    // decalage is read only and is never written from this object.
                    e.Parent.Comportement.Force(TypeRW.Read, "decalage");

                    e.Parent.SetLecture("flag", 0);
                    // Unset categories default to 16384, the same value used when a category is
                    // cleared.
                    e.Parent.SetLecture("no_categorie1", 16384L);
                    e.Parent.SetLecture("no_categorie2", 16384L);
                    e.Parent.SetLecture("no_categorie3", 16384L);
                    e.Parent.SetLecture("no_categorie4", 16384L);
                    e.Parent.SetLecture("libelle", "");
                    e.Parent.SetLecture("quarantaine", 0);

                    e.Parent["ecotaxeht"] = 0.0M;


                    e.Parent.SetLecture("unite", 0);
                    e.Parent.SetLecture("tailleenvente", 1);
                    e.Parent.SetLecture("tailleenachat", 1);
                    e.Parent.SetLecture("poids", 0);
                    e.Parent.SetLecture("encombrement", 0);
                };
            }
        }

        /// <summary>
        /// Ref_Categorie
        /// </summary>
        private class Ref_Categorie : TRefTable
        {
            public Ref_Categorie(byte no)
                : base("categorie" + no)
            {
                // A category row is inserted only when there is data to insert.
                base.TypeInsWrite = TypeInsWrite.OnlyIfTheirIsSomethingToInsert;

                EvConstruction += (sender, e) =>
                {
                    e.Parent.SetLecture(e.Parent.Comportement.NomNo_Interne, 16384L);
                    e.Parent.SetLecture("libelle", "");

                    e.Parent.Comportement.Force(TypeRW.Read, "quarantaine");
                };
            }
        }

        /// <summary>
        /// Ref_ThemeModele
        /// </summary>
        private class Ref_ThemeModele : TRefTable
        {
            public Ref_ThemeModele() : base("thememodele")
            {
                // Every link line is inserted.
                base.TypeInsWrite = TypeInsWrite.AllLinesInserted;

                EvConstruction += (sender, e) =>
                {
                    new TClassTable(e.Parent, new Ref_Theme(TypeRW.Update));
                };
            }
        }

        /// <summary>
        /// Ref_Theme
        /// </summary>
        private class Ref_Theme : TRefTable
        {
            public Ref_Theme(TypeRW TypeRW) : base("theme", TypeRW)
            { }

            public Ref_Theme() : base("theme")
            {
                EvConstruction += (sender, e) =>
                {
                    e.Parent.SetLecture("quarantaine", 0);
                };
            }
        }

        /// <summary>
        /// Ref_CritMod
        /// </summary>
        private class Ref_CritMod : TRefTable
        {
            public Ref_CritMod() : base("critmod")
            {
                EvConstruction += (sender, e) =>
                {
                    new TClassTable(e.Parent, new Ref_Niveau(1));
                    new TClassTable(e.Parent, new Ref_Niveau(2));
                    new TClassTable(e.Parent, new Ref_Niveau(3));
                    new TClassTable(e.Parent, new Ref_Niveau(4));
                    new TClassTable(e.Parent, new Ref_Collection());
                    new TClassTable(e.Parent, new Ref_Saison());
                    new TClassTables(e.Parent, new Ref_Article());

                    // These dates and counters are read only.
                    e.Parent.Comportement.Force(TypeRW.Read, "premiere_date_liv", "derniere_date_liv", "t_n_artenstock", "t_n_artencde", "t_n_artenalerte", "t_n_artavecstockmin", "t_updaterecherche");

                    e.Parent.SetLecture("libelle", "");
                    e.Parent.SetLecture("pm", false);
                    e.Parent.SetLecture("quarantaine", 0);
                    e.Parent.SetLecture("no_niveau1", 16384L);
                    e.Parent.SetLecture("no_niveau2", 16384L);
                    e.Parent.SetLecture("no_niveau3", 16384L);
                    e.Parent.SetLecture("no_niveau4", 16384L);
                    // New critmods default to bulk and not available.
                    e.Parent.SetLecture("vrac", true);
                    e.Parent.SetLecture("t_dispo", false);
                };
            }
        }

        /// <summary>
        /// Ref_Niveau
        /// </summary>
        private class Ref_Niveau : TRefTable
        {
            public Ref_Niveau(byte no)
                : base("niveau" + no)
            {
                base.TypeInsWrite = TypeInsWrite.OnlyIfTheirIsSomethingToInsert;

                EvConstruction += (sender, e) =>
                {
                    e.Parent.SetLecture(e.Parent.Comportement.NomNo_Interne, 16384L);
                    e.Parent.SetLecture("libelle", "");

                    e.Parent.Comportement.Force(TypeRW.Read, "quarantaine");
                };
            }
        }

        /// <summary>
        /// Ref_Collection
        /// </summary>
        private class Ref_Collection : TRefTable
        {
            public Ref_Collection() : base("collection", TypeRW.Update)
            {
                EvConstruction += (sender, e) =>
                {
                    e.Parent.Comportement.ForceAll(TypeRW.Read);
                    e.Parent.Comportement.Force(TypeRW.Update, "no_collection", "libelle");
                };
            }
        }

        /// <summary>
        /// Ref_Saison
        /// </summary>
        private class Ref_Saison : TRefTable
        {
            public Ref_Saison() : base("saison", TypeRW.Update)
            {
                EvConstruction += (sender, e) =>
                {
                    e.Parent.Comportement.ForceAll(TypeRW.Read);
                    e.Parent.Comportement.Force(TypeRW.Update, "no_saison", "libelle");
                };
            }
        }

        /// <summary>
        /// Ref_LibTaille
        /// </summary>
        private class Ref_LibTaille : TRefTable
        {
            public Ref_LibTaille() : base("libtaille", TypeRW.Update)
            {
                EvConstruction += (sender, e) =>
                {
                };
            }
        }

        /// <summary>
        /// Ref_GrilleTaille
        /// </summary>
        private class Ref_GrilleTaille : TRefTable
        {
            public Ref_GrilleTaille() : base("grille_taille", TypeRW.Update)
            {
                EvConstruction += (sender, e) =>
                {
                    new TClassTables(e.Parent, new Ref_LibTaille());
                };
            }
        }

        /// <summary>
        /// Ref_Article
        /// </summary>
        internal class Ref_Article : TRefTable
        {
            public Ref_Article() : base("article", TypeRW.Update)
            {
                // Articles are read and written. Stock quantities can be updated but not inserted,
                // and prices default to 0.
                TypeRW = TypeRW.All;
                base.TypeInsWrite = TypeInsWrite.AllLinesInsertedOrUpdated;

                EvConstruction += (sender, e) =>
                {
                    e.Parent.Comportement.ForceAll(TypeRW.Read);
                    e.Parent.Comportement.Force(TypeRW.All, "no_article", "no_critmod", "no_libtaille", "no_magasin", "pa", "pa_hc", "pva", "pvb", "pvc", "pvd", "pve", "pvf", "pamp", "pvaht");
                    e.Parent.Comportement.Force(TypeRW.Update, "stock", "cde", "qlv", "qrc", "qrd", "qtraem", "qtrarep", "qvt", "qcim", "qcip", "qrev");

                    e.Parent["pa"] = 0.0M;
                    e.Parent["pa_hc"] = 0.0M;
                    e.Parent["pva"] = 0.0M;
                    e.Parent["pvb"] = 0.0M;
                    e.Parent["pvc"] = 0.0M;
                    e.Parent["pvd"] = 0.0M;
                    e.Parent["pve"] = 0.0M;
                    e.Parent["pvf"] = 0.0M;
                    e.Parent["pamp"] = 0.0M;
                    e.Parent["pvaht"] = 0.0M;
                    e.Parent.SetLecture("stock", 0);
                    e.Parent.SetLecture("cde", 0);
                    e.Parent.SetLecture("qlv", 0);
                    e.Parent.SetLecture("qrc", 0);
                    e.Parent.SetLecture("qrd", 0);
                    e.Parent.SetLecture("qtraem", 0);
                    e.Parent.SetLecture("qtrarep", 0);
                    e.Parent.SetLecture("qvt", 0);
                    e.Parent.SetLecture("qcim", 0);
                    e.Parent.SetLecture("qcip", 0);
                    e.Parent.SetLecture("qrev", 0);
                };
            }

            public override Instruction OnCreateInstructionForManual(TClassTable obj, string table, Fields fields)
            {
                // Manual instructions for articles are built as InstArticle.
                return new InstArticle(fields);
            }
        }
        #endregion

        /// <summary>
        /// Check des données
        /// </summary>
        /// <param name="ContexteMetier">Le context métier</param>
        /// <returns>Donne les erreurs</returns>
        [ErreurAttribut(@"10 : Modification de grille de taille impossible
                         11 : Erreur sur le paramétrages de modification de grille de taille
                         12 : Des codes sont des doublons
                         13 : Les codes sont déjà utilisé, seulement si MoveCode = false")]
        public override List<int> ListCheckData(ContexteMetier ContexteMetier)
        {
            var erreur = new List<int>();

            if (_NewNo_Grille_Taille != null)
            {
                // A pending grid needs both size lists, so GetTailles has to run for the current
                // and the new grid first.
                if (_EncoursListeTaille == null || _NewListeTaille == null)
                {
                    erreur.Add(11);
                }
                else
                {
                    int maxCrit = 0;
                    foreach (Taille taille in _EncoursListeTaille)
                    {
                        // maxCrit is the position counted from 1. A current size that has articles
                        // must have a real size at the same index in the new list. For example, a
                        // third used size with only two new sizes gives error 10.
                        maxCrit++;

                        if (taille.Existe)
                        {
                            if (maxCrit > _NewListeTaille.Count)
                            {
                                erreur.Add(10);
                                break;
                            }
                            else if (_NewListeTaille[maxCrit - 1].No_LibTaille == null)
                            {
                                erreur.Add(10);
                                break;
                            }
                        }
                    }
                }
            }

            if (_MetierGencod != null)
            {
                foreach (int err in _MetierGencod.ListCheckData(ContexteMetier))
                {
                    if (err != (int)ReturnCode.OK)
                    {
                        // Gencod errors are shifted by 10 into this object's range, which gives 12
                        // and 13 in the attribute above.
                        erreur.Add(10 + err);
                    }
                }
            }

            return erreur;
        }

        /// <summary>
        /// Rapatrie le no_critmod dans le n°interne de l'instance de la classe Table
        /// </summary>
        /// <returns>Retourne 'No_CritMod'</returns>
        public override string RetourRef()
        {
            // This returns the number of the first critmod.
            return ((object)_Modele.GetTables("critmod")[0]["no_critmod"]).ToString();
        }

        /// <summary>
        /// Instruction pour supprimer le critmod
        /// </summary>
        /// <param name="No_Metier">N° interne du critmod à supprimer</param>
        /// <param name="Quarantaine">La quarantaine à appliquer</param>
        /// <returns>Instruction</returns>
        public override Instructions InstructionDelete(string No_Metier, TypeQuarantaine Quarantaine)
        {
            Instructions instr = new Instructions();
            instr.Add(new InstructionQuarantaine("critmod", No_Metier, Quarantaine));

            // When the quarantine is lifted, the parent model is lifted with it. Any other
            // quarantine leaves the model as it is.
            if (Quarantaine == TypeQuarantaine.Non)
            {
                instr.Add(new InstQuanrantaineWithCondition("modele", "modele.no_modele = (SELECT no_modele FROM critmod WHERE no_critmod = {0})", Quarantaine, new Field("no_critmod", No_Metier)));
            }

            return instr;
        }
    }
}
