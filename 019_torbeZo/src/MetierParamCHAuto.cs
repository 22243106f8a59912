/*
 * Wraps one automatic-discount configuration row ("paramchauto") and its shop links for the
 * business layer built on CMetier. NewClass builds a table tree: the root row, a collection of
 * paramchautomagasin link rows, and one read-only magasin row under each link. It stores the root
 * in _ParamCHAuto, which every accessor reads. The discount options are kept as XML in the
 * "paramobject" column. The OptionChAuto getter parses them lazily into _OptionChAuto, the
 * after-load handler clears that cache, and the before-save handler and ListCheckData write it
 * back. Static loaders build a fresh instance and load it by id, or first look up the id for a
 * shop and a sale date.
 */
using System;
using System.Collections.Generic;
using ralrifen_CommonsClass._Declaration;
using TemplateObjet;
using RepGestionBase;
using RepMetier;
using RepCommon;
using hCaisse;

namespace torbeZo
{
    public class MetierParamCHAuto : CMetier
    {
        /// <summary>
        /// Root row of the tree made in NewClass; it is null until NewClass runs, so the accessors
        /// below need that to have happened first.
        /// </summary>
        TClassTable _ParamCHAuto;
        /***************************************************************************************************/
        TOptionChAuto _OptionChAuto;
        /***************************************************************************************************/

        public MetierParamCHAuto()
        {
            // After a load the cached options belong to the previous row, so the cache is cleared
            // and the getter is read at once to parse the new XML; the local only exists to
            // trigger that read.
            EvApresLoad += delegate(object sender, CMetier.ContexteMetierForLoadEventArgs e)
            {
                _OptionChAuto = null;
                TOptionChAuto Inutile = OptionChAuto;
            };
            // Before saving, the in-memory options are serialised back into the column, so edits
            // made through OptionChAuto reach the database.
            EvAvantSauvegarde += delegate(object sender, CMetier.ContexteMetierEventArgs e)
            {
                _SauvOptionChAuto();
            };
        }

        /// <summary>
        /// A null cache is written as an empty string, which the getter later reads as "use default
        /// options".
        /// </summary>
        void _SauvOptionChAuto()
        {
            if (_OptionChAuto != null) _ParamCHAuto["paramobject"] = _OptionChAuto.ToXml();
            else _ParamCHAuto["paramobject"] = "";
        }

        [ErreurAttribut(@"1: Le libelle n'est pas définie 
                          2 : Aucun palier est définie
                          3 : Au moin un palier est mal paramétré
                          4 : selon les articles achetés n'est plus supporté")]
        public override List<int> ListCheckData(ContexteMetier ContexteMetier)
        {
            // Serialises first so the checked options and the stored XML agree; the getter is read
            // beforehand so _OptionChAuto is filled even on a record that was never loaded.
            TOptionChAuto Inutile = OptionChAuto;
            _SauvOptionChAuto();
            // Each failing check adds its code, so 3 can appear several times; two paliers whose
            // Seuil is 0 put 3 in the list twice.
            List<int> L = new List<int>();
            if (_ParamCHAuto["libelle"] == null || (string)_ParamCHAuto["libelle"] == "") L.Add(1);
            // Paliers are only checked when a type other than Aucun is chosen; with Aucun only the
            // label can fail.
            if (_OptionChAuto.TypeChAuto != TypeChAuto.Aucun)
            {
                // A zero NbPalier gives code 2 without looking at the list; any other count walks
                // every entry of Paliers, whatever its length.
                if (_OptionChAuto.NbPalier == 0) L.Add(2);
                else
                    foreach (TOptionChAuto.TPaliers T in _OptionChAuto.Paliers)
                        if (T.Remise == 0 || T.Seuil == 0) L.Add(3);
                // SelonArticle still goes through the palier checks but is always also reported as
                // code 4.
                if (_OptionChAuto.TypeChAuto == TypeChAuto.SelonArticle) L.Add(4);
            }
            return L;
        }

        /// <summary>
        /// Describes the root row; on construction it attaches a collection of shop link rows under
        /// it.
        /// </summary>
        class Ref_ParamCHAuto : TRefTable
        {
            public Ref_ParamCHAuto()
                : base("paramchauto")
            {
                EvConstruction += delegate(object sender, EventArgsConstruction e)
                {
                    new TClassTables(e.Parent, new Ref_ParamCHAutoMagasin());
                };
            }
        }

        /// <summary>
        /// Link row between the configuration and a shop; it uses write mode insCopy and builds one
        /// child magasin row.
        /// </summary>
        class Ref_ParamCHAutoMagasin : TRefTable
        {
            public Ref_ParamCHAutoMagasin()
                : base("paramchautomagasin")
            {
                TypeInsWrite = TypeInsWrite.insCopy;
                EvConstruction += delegate(object sender, EventArgsConstruction e)
                {
                    new TClassTable(e.Parent, new Ref_Magasin());
                };
            }
        }

        class Ref_Magasin : TRefTable
        {
            public Ref_Magasin()
                : base("magasin")
            {
                TypeRW = TypeRW.SELECT;
                EvConstruction += delegate(object sender, EventArgsConstruction e)
                {
                    // Every shop field is forced read-only first, then no_magasin alone is
                    // reopened for selection, so these two calls must stay in this order.
                    e.Parent.Comportement.ForceAll(TypeRW.READONLY);
                    e.Parent.Comportement.Force(TypeRW.SELECT, "no_magasin");
                };
            }
        }

        protected override TClassTable[] NewClass(TClassTable Parent, ContexteCMetier ContexteCMetier)
        {
            // Kept in the field because every other member reads this root.
            _ParamCHAuto = new TClassTable(Parent, new Ref_ParamCHAuto(), ContexteCMetier);
            return new TClassTable[] { _ParamCHAuto };
        }

        public static MetierParamCHAuto LoadFromParamCHAuto(ContexteMetier Contexte, string No_ParamCHAuto)
        {
            long Id;
            // A non-numeric id becomes the literal NULL, and in SQL "= NULL" matches no row; for
            // example "12" gives "= 12", while "abc" gives "= NULL".
            string Valeur = long.TryParse(No_ParamCHAuto, out Id) ? Id.ToString() : "NULL";
            MetierParamCHAuto R = new MetierParamCHAuto();
            R.Load(Contexte, new ChampWhere("paramchauto",
                string.Format("paramchauto.no_paramchauto = {0}", Valeur)));
            return R;
        }

        public static MetierParamCHAuto LoadFromParamCHAuto(ContexteMetier Contexte, long No_ParamCHAuto)
        {
            MetierParamCHAuto R = new MetierParamCHAuto();
            R.Load(Contexte, new ChampWhere("paramchauto",
                string.Format("paramchauto.no_paramchauto = {0}", No_ParamCHAuto)));
            return R;
        }

        public static MetierParamCHAuto LoadFromParamCHAuto(ContexteMetier Contexte, long No_Magasin, DateTime Vente)
        {
            long? No_ParamCHAuto = null;
            // Picks a non-quarantined configuration linked to the shop whose date range contains
            // the sale date, a missing start or end counting as open. LIMIT 1 keeps a single id,
            // and the callback stores the id of each row read.
            Contexte.SQLReader(string.Format(@"SELECT ph.no_paramchauto FROM paramchauto as ph LEFT JOIN paramchautomagasin USING(no_paramchauto) WHERE no_magasin = {0} and COALESCE(datedebut ,'0001-01-01'::date) <= '{1}' and COALESCE(datefin ,'9900-01-01'::date) >= '{1}' AND ph.quarantaine = 0 ORDER BY (datefin ,'9900-01-01'::date), ph.no_paramchauto LIMIT 1  ", No_Magasin, StringSQL.FormatSQLDate(Vente)), delegate(RepGestionSQL.SQLReaderResult data)
            {
                No_ParamCHAuto = data.DataReader.GetInt64(0);
            });

            // A match costs a second query, because the full tree is loaded by id through the
            // overload above; no match returns null, so callers must check.
            if (No_ParamCHAuto != null) return MetierParamCHAuto.LoadFromParamCHAuto(Contexte, (long)No_ParamCHAuto);
            return null;
        }
        
        /***************************************************************************************************/

        public TOptionChAuto OptionChAuto
        {
            get
            {
                // Lazy parse: the stored XML is read once, then the cached object is returned, so
                // this getter never returns null.
                if (_OptionChAuto == null)
                {
                    if (_ParamCHAuto["paramobject"] != null && (string)_ParamCHAuto["paramobject"] != "")
                        try
                        {
                            _OptionChAuto = TOptionChAuto.LoadFromXML((string)_ParamCHAuto["paramobject"]);
                        }
                        catch
                        {
                            // Unreadable XML is silently replaced by default options, and the next
                            // save writes those defaults over the column.
                            _OptionChAuto = new TOptionChAuto();
                        }
                    else _OptionChAuto = new TOptionChAuto();
                }
                return _OptionChAuto;
            }
        }

        public string GetParamCHAutoLibelle()
        {
            return ((string)_ParamCHAuto["libelle"]);
        }
        public DateTime? GetDateDebut()
        {
            return ((DateTime?)_ParamCHAuto["datedebut"]);
        }
        public DateTime? GetDateFin()
        {
            return ((DateTime?)_ParamCHAuto["datefin"]);
        }
        public void SetDateDebut(DateTime? DateDebut)
        {
            _ParamCHAuto["datedebut"] = DateDebut;
        }
        public void SetDateFin(DateTime? DateFin)
        {
            _ParamCHAuto["datefin"] = DateFin;
        }
        public void SetParamCHAutoLibelle(string libelle)
        {
            _ParamCHAuto["libelle"] = libelle;
        }
        public long GetParamCHAutoNoParamCHAuto()
        {
            return ((long)_ParamCHAuto["no_paramchauto"]);
        }

        public List<long> GetMagasins()
        {
            List<long> Ms = new List<long>();

            // Only rows listed in A_Afficher are returned, and each must hold a shop number for
            // the cast to long.
            foreach (TClassTable Mag in ((TClassTable)_ParamCHAuto.GetTables("paramchautomagasin")).A_Afficher)
                Ms.Add((long)Mag["no_magasin"]);
            return Ms;
        }

        public List<string> GetSMagasins()
        {
            List<string> Ms = new List<string>();

            foreach (TClassTable Mag in ((TClassTable)_ParamCHAuto.GetTables("paramchautomagasin")).A_Afficher)
                Ms.Add(((long)Mag["no_magasin"]).ToString());
            return Ms;
        }

        public void SetMagasin(List<string> No_Magasins)
        {
            // Convert.ToInt64 throws on text that is not a whole number, before any link row is
            // touched.
            List<long> No_MagasinsL = new List<long>();
            foreach(string No_Magasin in No_Magasins)
                No_MagasinsL.Add(Convert.ToInt64(No_Magasin));
            SetMagasin(No_MagasinsL);
        }

        public void SetMagasin(List<long> No_Magasins)
        {
            // Brings the link rows in line with the wanted list; for example, existing shops {1,
            // 2} and wanted [2, 3] delete row 1, restore row 2 and add a row for 3.
            HashSet<long> MagasinAAjouter = new HashSet<long>();
            HashSet<long> MagasinExists = new HashSet<long>();
            foreach (long Id_Mag in No_Magasins)
                MagasinAAjouter.Add(Id_Mag);

            TClassTables PmM = _ParamCHAuto.GetTables("paramchautomagasin");

            // Rows with no shop or an unwanted one are deleted; kept rows are restored, so a row
            // deleted by an earlier call comes back instead of being added again.
            foreach (TClassTable Pm in (TClassTable)PmM)
                if ((object)Pm["no_magasin"] == null || !MagasinAAjouter.Contains((long)Pm["no_magasin"]))
                    Pm.Delete();
                else
                {
                    Pm.Restore();
                    MagasinExists.Add((long)Pm["no_magasin"]);
                }

            // MagasinExists is not updated in this loop, so an id given twice that had no row gets
            // two new rows.
            foreach (long Id_Mag in No_Magasins)
                if (!MagasinExists.Contains(Id_Mag))
                    PmM.AddNewClassTable()["no_magasin"] = Id_Mag;
        }

        /// <summary>
        /// Walks only the link rows in A_Afficher, like GetMagasins, and skips a row with an empty
        /// shop.
        /// </summary>
        public bool IsMagasin(long No_Magasin)
        {
            foreach (TClassTable Pm in ((TClassTable)_ParamCHAuto.GetTables("paramchautomagasin")).A_Afficher)
                if ((object)Pm["no_magasin"] != null && ((long)Pm["no_magasin"]) == No_Magasin) return true;
            return false;
        }
    }
}
