/*
 * Defines instructions that carry data for generation but write no SQL of their own.
 * GenerationInst's overrides throw, so subclasses must override them. GenPlan always targets
 * critmod and carries a movement type and size levels. When its type is Dis and the user's
 * PlanAchatTempReel setting is on, its _WriteSql queues a deferred InstPlantAchat built from the
 * same fields. It then switches its own type to Critmod.
 */
using System;
using RepCommon;
using System.Xml.Serialization;
using System.Collections.Generic;

namespace RepGestionBase.Replication
{
    public class GenerationInst : InstructionIU
	{
		public GenerationInst()
			: base()
		{

		}
		public GenerationInst(String Table, Field[] Field)
			: base(Table, Field)
		{

		}

		public GenerationInst(String Table, Fields Fields)
			: base(Table, Fields)
		{

		}

		protected internal override String _SqlQuery()
		{
			// Both overrides throw, so a subclass that doesn't override them fails as soon as it
			// is asked for SQL.
			throw new Exception("The method or operation is not implemented.");
		}
		protected internal override void _WriteSql(Operation Operation, Double Version, NoReturns NoReturns)
		{
            throw new Exception("The method or operation is not implemented.");
		}


	}
    public class GenPlan : GenerationInst
    {
        InstPlantAchat.TypeMouvement _TMvt;
        public InstPlantAchat.TypeMouvement TMvt
        {
			get { return _TMvt; }
			set { _TMvt = value; }
		}
        public List<InstPlantAchat.NiveauTaille> NTailles
		{
			get { return _NTailles; }
		}
		List<InstPlantAchat.NiveauTaille> _NTailles = new List<InstPlantAchat.NiveauTaille>();
		


		public GenPlan()
			: base()
		{

		}
		public GenPlan(Field[] Field, List<InstPlantAchat.NiveauTaille> NTailles, InstPlantAchat.TypeMouvement TMvt)
			: base("critmod", Field)
		{
            // Keeps the caller's list instance rather than the list created by the field
            // initializer.
            _NTailles = NTailles;
            _TMvt= TMvt;
        }

		public GenPlan(Fields Fields, List<InstPlantAchat.NiveauTaille> NTailles, InstPlantAchat.TypeMouvement TMvt)
			: base("critmod", Fields)
		{
            _NTailles = NTailles;
            _TMvt = TMvt;
        }

		protected internal override String _SqlQuery()
		{
			throw new Exception("The method or operation is not implemented.");
		}
        protected internal override void _WriteSql(Operation Operation, double Version, NoReturns NoReturns)
        {
            _Operation = Operation;
            // The deferred plan is only queued when both conditions hold; otherwise nothing is
            // added.
            if (TypeInstruction == TypeInstruction.Dis && Operation._Environment.UserParams.Comportement.PlanAchatTempReel)
            {
               
                // The new InstPlantAchat reuses this instruction's Fields, size levels and
                // movement type, and gets its own replicator id.
                var _anprov = new InstPlantAchat(Fields, _NTailles, _TMvt).NewIdReplicateur();
                AddDifferer(TagOperation.PlanAchat, _anprov,"", false, 30);

            }

            //Ne traiter que la convergence critère
            TypeInstruction = TypeInstruction.Critmod;
        }
    }
}
