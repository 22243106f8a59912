using System;
using System.Collections.Generic;
using System.Data;
using RepGestionBase;
using RepGestionBase.Replication;
using RepMetier;

namespace norteRo.Metier.Mouvement
{
    public partial class MetierMvt
    {
        /// <summary>
        /// Passe en mouvement la quantité Qte du détail No_MvtDet (Qt_Cde : nouvelle quantité commandée, null : inchangée),
        /// dans les opérations du magasin.
        /// </summary>
        private void AddOperationMajVente(long No_Magasin, int Qte, Dictionary<long, Instructions> DicOperation, string No_MvtDet, int? Qt_Cde)
        {
            List<Field> Champs = new List<Field> { new Field("qt_mvt", Qte) };
            if (Qt_Cde != null) Champs.Add(new Field("qt_cde", Qt_Cde.Value));
            DicOperation[No_Magasin].Add(new InsUpdateMagic("mvtdet", Champs.ToArray(), No_MvtDet));
        }

        /// <summary>
        /// Prix des articles après la validation des mouvements magasin : chaque magasin crédité reprend le prix d'achat des
        /// détails dans son PAMP et, sauf ConserverPrix, comme dernier prix d'achat. Retro : le magasin lié d'une sortie
        /// (vente à un autre magasin, rétrocession) reçoit de même le prix de cession.
        /// </summary>
        private void _ReCalCulDesPrix(ContexteMetier ContexteMetier, long No_MvtEnt, Dictionary<long, Instructions> DicOperation, List<TClassTable> MvtMagasins, bool Retro, bool ConserverPrix)
        {
            foreach (TClassTable Mag in MvtMagasins)
            {
                int Sens = Convert.ToInt32(Mag["sens"]);
                object NoMag = Sens > 0 ? Mag["no_magasin"] : Retro && Sens < 0 ? Mag["no_magasinlien"] : null;
                if (Mag["no_mvtmagasin"] == null || NoMag == null) continue;
                long No_Magasin = Convert.ToInt64(NoMag);
                CalculDictionnaire(DicOperation, No_Magasin, 0);
                _LectureParametree(ContexteMetier, "SELECT a.no_critmod, a.no_libtaille, " + (Sens > 0 ? "d.paht" : "d.pvht") + ", d.pcf, abs(d.qt_cde), m.no_monnaies " +
                    "FROM mvtdet AS d JOIN mvtlig AS l USING(no_mvtlig) JOIN article AS a USING(no_article) JOIN magasin AS m ON (m.no_magasin = @p1) " +
                    "WHERE l.no_mvtmagasin = @p0 AND d.qt_cde <> 0", R =>
                    {
                        string No_CritMod = R.GetValue(0).ToString(), No_LibTaille = R.GetValue(1).ToString(), No_Monnaies = R.GetValue(5).ToString();
                        decimal Pa = R.IsDBNull(2) ? 0m : Convert.ToDecimal(R.GetValue(2)), Pcf = R.IsDBNull(3) ? Pa : Convert.ToDecimal(R.GetValue(3));
                        DicOperation[No_Magasin].Add(new InstMajPAMP_M(No_CritMod, No_Magasin.ToString(), No_Monnaies, No_LibTaille, Pa, Convert.ToInt32(R.GetValue(4))));
                        if (!ConserverPrix) DicOperation[No_Magasin].Add(new InstMajPrix_M(No_CritMod, No_Magasin.ToString(), Pcf, Pa, No_Monnaies));
                    }, Convert.ToInt64(Mag["no_mvtmagasin"]), No_Magasin);
            }
        }

        /// <summary>Passe chaque ligne de la requête (valeurs @p0, @p1... en paramètres) au traitement.</summary>
        private static void _LectureParametree(ContexteMetier ContexteMetier, string Sql, Action<IDataReader> Ligne, params object[] Valeurs)
        {
            IDbConnection Cnx = ContexteMetier.Pool.GetConnection(ContexteMetier.ProgressTraitment);
            try
            {
                using (IDbCommand Cmd = Instruction._Command(Cnx, Sql, Valeurs))
                using (IDataReader R = Cmd.ExecuteReader()) while (R.Read()) Ligne(R);
            }
            finally { ContexteMetier.Pool.Delock(Cnx); }
        }
    }
}
