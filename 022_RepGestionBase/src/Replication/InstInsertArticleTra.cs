/*
 * Copies an article's internal number into the instructions that depend on it once that number is
 * known. One override walks the linked instruction ids and the other walks the nested child
 * instructions. For each target, it looks up the table in the base schema and adds the number
 * under no_articlec if that column exists, otherwise under no_article, and otherwise leaves the
 * instruction untouched.
 */
using System;
using System.Xml.Serialization;

namespace RepGestionBase.Replication
{
    public class InstInsertArticleTra : InstArticle
    {
        public InstInsertArticleTra()
            : base()
        {
        }

        public InstInsertArticleTra(Field[] fields)
            : base(fields)
        { }

        public InstInsertArticleTra(Fields fields)
            : base(fields)
        { }

        protected override void _ForceNoInterneLien(String NoInterne)
        {
            if (this.Liens.Count != 0)
            {
                // Any linked id that _RechIdInst cannot resolve is skipped without error.
                foreach (uint Id in this.Liens)
                {
                    RepGestionBase.Replication.Instruction inst = this._RechIdInst(Id);
                    if (inst != null)
                    {
                        RepCommon.InfoTable InfoTable = this._Operation._Environment.Daemon.SqlPool.BaseSchema.ReturnObject(inst.Table);
                        // no_articlec is checked first, so a table that has both columns only
                        // receives no_articlec. The cast requires every matching instruction to be
                        // an InstructionIU and throws otherwise.
                        if (InfoTable.Champs.ReturnObject("no_articlec") != null)
                        {
                            ((RepGestionBase.Replication.InstructionIU)inst).Fields.Add(new RepGestionBase.Replication.Field("no_articlec", NoInterne));
                        }
                        else if (InfoTable.Champs.ReturnObject("no_article") != null)
                        {
                            ((RepGestionBase.Replication.InstructionIU)inst).Fields.Add(new RepGestionBase.Replication.Field("no_article", NoInterne));
                        }
                    }
                }
            }
        }

        protected override void _ForceNoInterneEnfant(String NoInterne)
        {
            if (this.Instructions.Count != 0)
            {
                // Children get the same column choice as linked instructions, but they are used
                // directly, with no lookup or null check.
                foreach (RepGestionBase.Replication.Instruction item in this.Instructions)
                {
                    RepCommon.InfoTable InfoTable = this._Operation._Environment.Daemon.SqlPool.BaseSchema.ReturnObject(item.Table);
                    if (InfoTable.Champs.ReturnObject("no_articlec") != null)
                    {
                        ((RepGestionBase.Replication.InstructionIU)item).Fields.Add(new RepGestionBase.Replication.Field("no_articlec", NoInterne));
                    }
                    else if (InfoTable.Champs.ReturnObject("no_article") != null)
                    {
                        ((RepGestionBase.Replication.InstructionIU)item).Fields.Add(new RepGestionBase.Replication.Field("no_article", NoInterne));
                    }
                }
            }
        }
    }
}
