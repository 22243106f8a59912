/*
 * Records a revision of a payment-method (reglement) row when the instruction is pulled. After
 * resolving magic fields, it reads the revision currently linked to the reglement and the
 * reglement's current values, and the two tab-joined texts are sent to the NF525 parameter-change
 * audit. For each current row, CreateRev queues an insert into rev_reglement and a conditional
 * update that points reglement at the new revision. On a TLR daemon, an instruction that arrives
 * already as Push queues a fresh InsRevReglement update. The class also implements the cascade
 * interface through MAJUpdate.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Xml.Serialization;

using logger;

using RepCommon;

using RepGestionSQL;

namespace RepGestionBase.Replication
{
	/// <summary>
	/// Insert un régler de facturation 
	/// </summary>
	public class InsRevReglement : InstructionIU, IInstructionCascade
	{
		/// <summary>
		/// Sous instructions d'insert du revision de facturation.
		/// </summary>
		[XmlArray("InsRev"), XmlArrayItem("InpRev")]
		public Instructions InsRev
		{
			get { return _InsRev; }
		}
		
		/// <summary>
		/// Indique si l'instruction principale (insertion sur la table reglement) doit être envoyée à la réplique
		/// </summary>
		public bool MAJUpdate = true;
		
		/// <summary>
		/// contien les sous instrcutions de trasfert d'insert des revision .
		/// </summary>
		protected Instructions _InsRev = new Instructions();
		
		/// <summary>
		/// Contructeur
		/// </summary>
		public InsRevReglement() { }
		
		/// <summary>
		/// Contructeur
		/// </summary>
		public InsRevReglement(Field Numero)
			: base("rev_reglement", Numero) { }
		
		
		protected internal override string _SqlQuery()
		{
			throw new Exception("The method or operation is not implemented.");
		}
		
		/// <summary>
		/// Récriture du sql de l'instruction
		/// </summary>
		/// <param name="Operation">Opération mère</param>
		/// <param name="Version">Version du sql a écrire</param>
		/// <param name="NoReturns">Control des effets de bord sur l'opération</param>
		internal protected override void _WriteSql(Operation Operation, double Version, NoReturns NoReturns)
		{
			_InitEnvironement(Operation);

			ContexteMetier cm = GetContexteMetier(Operation);

			NoReturn noReturnGrandTicket = new NoReturn(this, Table);

			if ( TypeInstruction == TypeInstruction.Pull )
			{
				// Magic fields with an empty or "%nil%" value are filled from the shared _DicMagic
				// or raise an error. Those with a value are registered for later instructions.
				// Resolved fields are appended after the loop.
				List<Field> listmagique = new List<Field>();
				foreach ( Field rf in _Fields )
				{
					if ( rf is MagicField )
					{
						UInt32 _magicID = ( rf as MagicField ).MagicID;
						if ( rf.Value == "" || rf.Value == "%nil%" )
						{
							if ( Operation._EspaceOperation._DicMagic.ContainsKey(_magicID) )
								listmagique.Add(new Field(rf.Champ, Operation._EspaceOperation._DicMagic[_magicID].Valeur));
							else
								throw new UEG_Exception(ErreurAppli.NEL_I_INSTRUCTION_MAGIC_MANQUANTE, Table, rf.Champ);
						}
						else
						{
							if ( Operation._EspaceOperation._DicMagic.ContainsKey(_magicID) == false )
								Operation._EspaceOperation._DicMagic.Add(_magicID, new NoReturns.IDRetour(_magicID, rf.Value, true)); //Le 3è param à true pour éviter un SELECT inutile
						}
					}
				}
				foreach ( Field f in listmagique )
					_Fields.Add(f);

				string query = "SELECT v.no_reglement, v.libelle, v.libellecourt, v.type_reg, v.flag, v.no_monnaies, m.nom FROM reglement AS v LEFT JOIN monnaies as m USING(no_monnaies) WHERE ";

				string querycreate = "SELECT v.no_reglement, v.libelle, v.libellecourt, v.type_reg, v.flag, v.no_monnaies, v.libelledevise FROM rev_reglement AS v INNER JOIN reglement USING(no_rev_reglement) WHERE ";
				
				// The pulled instruction must carry no_reglement, and its value is embedded as an
				// Int64 in both queries.
				Field fieldnoreglement = _Fields.ReturnObjectIfExists("no_reglement");
				ContexteMetier ContexteMetier = GetContexteMetier(Operation);

				if ( fieldnoreglement == null )
					throw new UEG_Exception(ErreurAppli.NEL_I_INSTRUCTION_MAGIC_MANQUANTE, Table, "Impossible le numero du reglement");
					
				query += string.Format("v.no_reglement = {0}", Convert.ToInt64(fieldnoreglement.Value));
				querycreate += string.Format("v.no_reglement = {0}", Convert.ToInt64(fieldnoreglement.Value));
				
				string donneescree = "";
				string donneesold = "";
				
				// The first call reads the revision reglement now points to, and only its audit
				// text is kept. The second call reads the live reglement with its currency name,
				// and both its rows and its audit text are kept.
				CalculRev( ContexteMetier, querycreate, ref donneescree);
				System.Collections.Generic.List<Fields> listrev = CalculRev(ContexteMetier, query, ref donneesold);
				CreateRev( ContexteMetier, listrev, "reglement");
				
				
				// The revision-side text is passed first and the live-row text second.
				ContexteMetier.Logs.NF525.Audit270_ModificationParametre("reglement", donneescree, donneesold);
			}
			else
			{
				// Only an instruction that is not Pull has its key renumbered.
				_ChangeNumeroKey();
			}

			// This runs before TypeInstruction is forced to Push, so only an instruction that was
			// already Push when it arrived queues the follow-up revision on a TLR daemon. The
			// follow-up uses the first field as its key.
			if ( _Operation._Environment.Daemon.IsTLR && TypeInstruction == TypeInstruction.Push )
			{
				InsRevReglement rev = new InsRevReglement(_Fields[0]);
				rev.NewIdReplicateur();
				AddUpdate(rev);
			}
			
			TypeInstruction = TypeInstruction.Push;

			// The queued inserts and updates are written after this instruction's own processing.
			if ( _InsRev.Count != 0 )
				foreach ( Instruction ins in _InsRev )
					ins._WriteSql(Operation, Version, NoReturns);

			NoReturns.Add(noReturnGrandTicket);
		}
		
		/// <summary>
		/// Runs the query and turns each row into a Fields set ready for rev_reglement, plus a
		/// tab-joined audit text. Only the last row's text survives in donneestxt, and it is passed
		/// through FormatAuditNF before being returned through donnees.
		/// </summary>
		private System.Collections.Generic.List<Fields> CalculRev(ContexteMetier ContexteMetier, String query, ref string donnees)
		{
			System.Collections.Generic.List<Fields> listrev = new System.Collections.Generic.List<Fields>();
			string donneestxt = "";
			ContexteMetier.SQLReader(query, delegate(SQLReaderResult data) 
		    {	
			    Fields fts = new Fields();
				System.Text.StringBuilder txt = new System.Text.StringBuilder();
				
		    	int index = 0;

				// The key field is named after column 0 (no_reglement in both queries), which is
				// the name CreateRev later looks up as "no_" + table.
				fts.Add(new Field(data.DataReader.GetName(0), data.DataReader.GetInt64(index++)));
						
				fts.Add(new Field("libelle", data.DataReader.GetString(index++)));
				txt.Append(data.DataReader.GetString(index-1) + "\t");
				
				fts.Add(new Field("libellecourt", data.DataReader.GetString(index++)));
				txt.Append(data.DataReader.GetString(index-1) + "\t");
				
				fts.Add(new Field("type_reg", data.DataReader.GetString(index++)));
				txt.Append(data.DataReader.GetString(index-1) + "\t");
				
				fts.Add(new Field("flag", data.DataReader.GetInt64(index++)));
				txt.Append(data.DataReader.GetString(index-1) + "\t");
				
				// The index is incremented inside the IsDBNull call, so a null currency column is
				// skipped without shifting later columns. Column 6 is the currency name in one
				// query and libelledevise in the other, and both are stored as libelledevise.
				if ( !data.DataReader.IsDBNull(index++) )
				{
					fts.Add(new Field("no_monnaies", data.DataReader.GetInt64(index-1)));
					txt.Append(data.DataReader.GetString(index-1) + "\t");
				}
				
				if ( !data.DataReader.IsDBNull(index++) )
				{
					fts.Add(new Field("libelledevise", data.DataReader.GetString(index-1)));	
					txt.Append(data.DataReader.GetString(index-1) + "\t");
				}
				
				string datemodif = RepCommon.StringSQL.FormatSQLDateTime(DateTime.Now);
				fts.Add(new Field("date_modif", datemodif));
				
				// The md5 is computed over the same tab-joined text that feeds the audit, so
				// identical values give the same hash.
				donneestxt = txt.ToString();
				fts.Add(new Field("md5", logger.Crypte.BaseMd5(donneestxt)));
				
				listrev.Add(fts);

		    });
		    
			// If the query returns no row, donnees is the formatted empty string and the list is
			// empty.
			donnees = logger.StringAudit.FormatAuditNF(donneestxt);
			
			return listrev;
		}
		/// <summary>
		/// For each revision row, it adds a new magic field no_rev_reglement and queues the
		/// rev_reglement insert. It then queues an update of the source table that copies the same
		/// magic value into that table's no_rev_reglement column.
		/// </summary>
		private void CreateRev(ContexteMetier ContexteMetier, System.Collections.Generic.List<Fields> listrev, string table)
		{
			foreach( Fields fts in listrev)
			{
				string md5 = fts.ReturnObject("md5").Value;
				string no_xxx = fts.ReturnObject("no_"+table).Value;
				
				MagicField plmno = new MagicField("no_rev_reglement");
				
				fts.Add(plmno);
				
				_InsRev.Add(new InstructionInsert("rev_reglement", fts.ToArray()).NewIdReplicateur());

				
				// The outer Format leaves a literal {0} for the no_<table> value passed in the
				// last array. The update applies only if no rev_reglement row already linked from
				// that record has a date_modif later than this revision's.
				InsUpdateConditionMagic instsupprev = new InsUpdateConditionMagic( table, 
				                                                                  new Field[]{ plmno }, 
				                                                                  string.Format("no_{0} = {1} and (SELECT count(*) FROM rev_reglement as r WHERE r.no_rev_reglement = {0}.no_rev_reglement and date_modif > '{2}') = 0", table, "{0}", fts.ReturnObject("date_modif").Value),
				                                                                  new Field[]{ new Field("no_"+table, no_xxx) } );
				// The linking update gets MAJUpdate set to false, unlike this instruction's
				// default of true.
				instsupprev.MAJUpdate = false;
				instsupprev.NewIdReplicateur();
				_InsRev.Add(instsupprev);
			}
		}
		
		
		/// <summary>
		/// Arréte la cascade de l'instruction resultat
		/// </summary>
		public void StopCascade()
		{
			// After this call, DoCascade returns false.
			MAJUpdate = false;
		}
		
		/// <summary>
		/// Verifie si l'instruction résultat doit cascader l'insertion sur la table réglement
		/// </summary>
		/// <returns></returns>
		public bool DoCascade()
		{
			// Returns true until StopCascade is called.
			return MAJUpdate;
		}
		
		
		/// <summary>
		/// Affecte le typeinstruction push à cet instruction
		/// </summary>
		public void SetReplicateurInstruction()
		{
			// Forces Push, so a later _WriteSql call skips the Pull branch.
			TypeInstruction = RepCommon.TypeInstruction.Push;
		}
		
		/// <summary>
		/// Retourne l'instruction courante
		/// </summary>
		/// <returns>instruction courante</returns>
		public Instruction GetInstruction()
		{
			return this;
		}
	}
}
