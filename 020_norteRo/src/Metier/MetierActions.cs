/*
 * Handles tables that pair a number column with an "action" flag. Ref_Action sets up these tables.
 * MetierAction<T> loads rows of table T and sets their flags. Ref_Action makes every column
 * read-only, then hides the "no_" + table key and lets "action" be written only when it has a
 * value. MetierAction<T> loads rows by their internal number or by tag, then writes the flag on
 * all loaded rows or on one of them. ActionMvt and ActionCde apply this to Ref_AMvt and Ref_ACde.
 */
using RepMetier;
using RepCommon;
using System;
using System.Collections.Generic;

using RepGestionBase;

namespace norteRo.Metier
{
  

    public abstract class Ref_Action : TRefTable
    {
        readonly private string _Champ = "";

        public Ref_Action(string Table) : base(Table)
        {
            // The key column name is built from the table name, so table "x" gives "no_x". The
            // same name is used for the access rule and for the row mapping below.
            this._Champ = "no_" + Table;
            this.EvConstruction += (object sender, EventArgsConstruction e) =>
            {
                // Order matters here. Everything is made read-only first, then the key and
                // "action" are overridden, so running ForceAll again later would undo those
                // overrides.
                e.Parent.Comportement.ForceAll(TypeRW.T_LECTURE);
                e.Parent.Comportement.Force(TypeRW.T_AUCUN, _Champ);
                e.Parent.Comportement.Force(TypeRW.T_MODIF_IF_NOTNULL, "action");
            };

            this.EvAddNewClassTable += delegate(object sender, EventArgsAddNewClassTable e) {
                // Incoming values are positional: the first field is the key and the second is the
                // action flag.
                e.ClassTable[_Champ] = e.Champs[0];
                e.ClassTable["action"] = e.Champs[1];
            };
        } 
    }

    public class ActionMvt : MetierAction<Ref_AMvt>
    {
        public ActionMvt() : base() { }
    }

    public class ActionCde : MetierAction<Ref_ACde>
    {
        public ActionCde() : base() { }
    }

	

    public abstract class MetierAction<T> : CMetier
        where T : TRefTable, new()
    {
        protected override TClassTable[] NewClass(TClassTable Parent, ContexteCMetier ContexteCMetier)
        {
            return new TClassTable[] { new TClassTables(Parent, new T(), ContexteCMetier) };
        }

        public void Load(ContexteMetier CM, List<string> Nos)
        {
            // Filters the first table on its internal number column through its alias. The list of
            // numbers is rendered by StringSQL.GenerationIN.
            Load(CM, new ChampWhere(ClassTables[0].Comportement.Alias, 
                string.Format("{0}.{1} IN({2})",
                    ClassTables[0].Comportement.Alias, ClassTables[0].Comportement.NomNo_Interne, RepCommon.StringSQL.GenerationIN(Nos))));
        }

        public void Load(ContexteMetier CM, long No) { Load(CM, new List<string> { No.ToString() }); }

        public void LoadTag(ContexteMetier CM, List<string> tags)
        {
            // The tag match ignores case because the column is lowered in SQL and the quoted list
            // is lowered in C#.
            Load(CM, new ChampWhere(ClassTables[0].Comportement.Alias,
                string.Format("LOWER({0}.{1}) IN({2})",
                    ClassTables[0].Comportement.Alias, "tag", RepCommon.StringSQL.GenerationINCote(tags).ToLower())));
        }


        public void SetAction(bool Action)
        {
            // Writes the flag on every row loaded into the first table.
            foreach (TClassTable c in ClassTables[0])
            {
                c["action"] = Action;
            }
        }

        public void SetAction(string no_ent, bool Action)
        {
            foreach (TClassTable c in ClassTables[0])
            {
                // Only the row whose number is no_ent receives the flag.
                ClassTables[0].GetNo(no_ent)["action"] = Action;
            }
        }

        public override List<int> ListCheckData(ContexteMetier ContexteMetier)
        {
            // Returns an empty list, so no data check is ever reported for these objects.
            return new List<int>();
        }
    }
}
