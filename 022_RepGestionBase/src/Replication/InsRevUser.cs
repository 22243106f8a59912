/*
 * Records a user revision in rev_user for either a seller (vendeur) or a profile (profil) when the
 * instruction is pulled. After resolving magic fields, it picks the seller branch if no_vendeur is
 * present and otherwise requires no_profil. Each branch reads the linked revision and the live
 * row, logs both texts to the NF525 audit, and queues a rev_user insert plus a conditional update
 * linking the source table to it. The Push, TLR follow-up, sub-instruction and NoReturn steps
 * mirror the payment-method revision, including the cascade flag MAJUpdate.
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
	/// Insert une révision d'utilisateur 
	/// </summary>
	public class InsRevUser : InstructionIU, IInstructionCascade
	{
		/// <summary>
		/// Sous instructions d'insert des revisions d'utilisateur.
		/// </summary>
		[XmlArray("InsRev"), XmlArrayItem("InpRev")]
		public Instructions InsRev
		{
			get { return _InsRev; }
		}
		
		/// <summary>
		/// Indique si l'instruction principale (insertion sur la table rev_user) doit être envoyée à la réplique
		/// </summary>
		public bool MAJUpdate = true;
		
		/// <summary>
		/// contien les sous instrcutions de trasfert d'insert des revision .
		/// </summary>
		protected Instructions _InsRev = new Instructions();
		
		/// <summary>
		/// Contructeur
		/// </summary>
		public InsRevUser() { }
		
		/// <summary>
		/// Contructeur
		/// </summary>
		public InsRevUser(Field Numero)
			: base("rev_user", Numero) { }
		
		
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

			GetContexteMetier(Operation);

			NoReturn noReturnGrandTicket = new NoReturn(this, Table);

			if ( TypeInstruction == TypeInstruction.Pull )
			{
				// Empty or "%nil%" magic fields are filled from the shared _DicMagic, or raise
				// NEL_I_INSTRUCTION_MAGIC_MANQUANTE when unknown. Valued ones are registered.
				// Additions are made after the loop.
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

				// A no_vendeur field selects the seller tables. Without it, the no_profil branch
				// runs, and a missing no_profil raises an exception there.
				Field fieldnovendeur = _Fields.ReturnObjectIfExists("no_vendeur");

				if(fieldnovendeur != null)
				{
					// The constant 0 in the fifth column becomes type_user, which marks the row as
					// coming from vendeur.
					string query = "SELECT v.no_vendeur, v.code_vendeur, v.nom, v.prenom, 0 FROM vendeur AS v WHERE ";
	
					// The revision query joins vendeur (v1) to the rev_user row it points to, so
					// the selected values come from that revision while the filter uses v1.
					string querycreate = "SELECT v.no_vendeur, v.code_user, v.nom, v.prenom, 0 FROM vendeur AS v1 LEFT JOIN rev_user as v USING(no_rev_user) WHERE ";
					
					ContexteMetier ContexteMetier = GetContexteMetier(Operation);
						
					query += string.Format("v.no_vendeur = {0}", Convert.ToInt64(fieldnovendeur.Value));
					querycreate += string.Format("v1.no_vendeur = {0}", Convert.ToInt64(fieldnovendeur.Value));
					
					string donneescree = "";
					string donneesold = "";
					
					// The first call keeps only the text of the current revision. The second keeps
					// both the live seller values, which are used to build the new revision, and
					// their audit text.
					CalculRev( ContexteMetier, querycreate, ref donneescree);
					System.Collections.Generic.List<Fields> listrev = CalculRev(ContexteMetier, query, ref donneesold);
					CreateRev( ContexteMetier, listrev, "vendeur");
					
					
					ContexteMetier.Logs.NF525.Audit270_ModificationParametre("vendeur", donneescree, donneesold); 
				}				
				else
				{
					// The field found here is reused under the seller variable's name for the
					// profile number.
					fieldnovendeur = _Fields.ReturnObjectIfExists("no_profil");
					
					// A profil row has no separate code or first name: no_profil fills the
					// code_user column, utilisateur fills nom, an empty string fills prenom, and
					// type_user is 1.
					string query = "SELECT v.no_profil, v.no_profil, v.utilisateur, '', 1 FROM profil AS v WHERE ";
	
					string querycreate = "SELECT v.no_profil, v.code_user, v.nom, v.prenom, 1 FROM profil AS v1 LEFT JOIN rev_user as v USING(no_rev_user) WHERE ";
					
					ContexteMetier ContexteMetier = GetContexteMetier(Operation);
	
					if ( fieldnovendeur == null )
						throw new UEG_Exception(ErreurAppli.NEL_I_INSTRUCTION_MAGIC_MANQUANTE, Table, "Impossible le numero du vendeur");
						
					query += string.Format("v.no_profil = {0}", Convert.ToInt64(fieldnovendeur.Value));
					querycreate += string.Format("v1.no_profil = {0}", Convert.ToInt64(fieldnovendeur.Value));
					
					string donneescree = "";
					string donneesold = "";
					
					CalculRev( ContexteMetier, querycreate, ref donneescree);
					System.Collections.Generic.List<Fields> listrev = CalculRev(ContexteMetier, query, ref donneesold);
					CreateRev( ContexteMetier, listrev, "profil");
					
					
					ContexteMetier.Logs.NF525.Audit270_ModificationParametre("profil", donneescree, donneesold); 
				}
				
			}
			else
			{
				// Only an instruction that is not Pull renumbers its key.
				_ChangeNumeroKey();
			}

			// This is evaluated before the Push assignment below, so a Pull pass never queues this
			// follow-up. Only an instruction received as Push on a TLR daemon does, keyed on its
			// first field.
			if ( _Operation._Environment.Daemon.IsTLR && TypeInstruction == TypeInstruction.Push )
			{
				InsRevUser rev = new InsRevUser(_Fields[0]);
				rev.NewIdReplicateur();
				AddUpdate(rev);
			}
			
			// Setting Push afterwards makes any later call take the else branch.
			TypeInstruction = TypeInstruction.Push;

			if ( _InsRev.Count != 0 )
				foreach ( Instruction ins in _InsRev )
					ins._WriteSql(Operation, Version, NoReturns);

			NoReturns.Add(noReturnGrandTicket);
		}
		
		/// <summary>
		/// Maps each row to rev_user fields and a tab-joined audit text of columns 1 to 4. Unlike
		/// the payment-method version, the last row's text is returned as is, without
		/// FormatAuditNF.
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

				// The key is named from column 0 (no_vendeur or no_profil), matching the "no_" +
				// table lookup in CreateRev.
				fts.Add(new Field(data.DataReader.GetName(0), data.DataReader.GetInt64(index++)));
				
				fts.Add(new Field("code_user", data.DataReader.GetInt64(index++)));
				txt.Append(data.DataReader.GetString(index-1) + "\t");
				
				fts.Add(new Field("nom", data.DataReader.GetString(index++)));
				txt.Append(data.DataReader.GetString(index-1) + "\t");
				
				fts.Add(new Field("prenom", data.DataReader.GetString(index++)));
				txt.Append(data.DataReader.GetString(index-1) + "\t");
				
				// The fifth column is the 0 or 1 constant from the query, so the audit text ends
				// with the user type.
				fts.Add(new Field("type_user", data.DataReader.GetString(index++)));
				txt.Append(data.DataReader.GetString(index-1) + "\t");
				
				string datemodif = RepCommon.StringSQL.FormatSQLDateTime(DateTime.Now);
				fts.Add(new Field("date_modif", datemodif));
				
				// The md5 is taken over the four tab-terminated values, for example
				// "12\tDupont\tJean\t0\t" for a seller.
				donneestxt = txt.ToString();
				fts.Add(new Field("md5", logger.Crypte.BaseMd5(donneestxt)));
				
				listrev.Add(fts);

		    });
		    
			// If the query returns no row, donnees stays empty and no revision is queued.
			donnees = donneestxt;
			
			return listrev;
		}
		/// <summary>
		/// For each row, it adds a new no_rev_user magic field, queues the rev_user insert, and
		/// then queues an update copying that magic value into the vendeur or profil row.
		/// </summary>
		private void CreateRev(ContexteMetier ContexteMetier, System.Collections.Generic.List<Fields> listrev, string table)
		{
			foreach( Fields fts in listrev)
			{
				string md5 = fts.ReturnObject("md5").Value;
				string no_xxx = fts.ReturnObject("no_"+table).Value;
				
				MagicField plmno = new MagicField("no_rev_user");
				
				fts.Add(plmno);
				
				_InsRev.Add(new InstructionInsert("rev_user", fts.ToArray()).NewIdReplicateur());

				
				// The remaining {0} is the placeholder for the no_<table> value in the last array.
				// The update is skipped when a linked rev_user row has a date_modif later than
				// this revision's.
				InsUpdateConditionMagic instsupprev = new InsUpdateConditionMagic( table, 
				                                                                  new Field[]{ plmno }, 
				                                                                  string.Format("no_{0} = {1}  and (SELECT count(*) FROM rev_user as r WHERE r.no_rev_user = {0}.no_rev_user and date_modif > '{2}') = 0", table, "{0}", fts.ReturnObject("date_modif").Value),
				                                                                  new Field[]{ new Field("no_"+table, no_xxx) } );
				// The linking update is queued with MAJUpdate false.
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
			// Makes DoCascade return false from now on.
			MAJUpdate = false;
		}
		
		/// <summary>
		/// Verifie si l'instruction résultat doit cascader l'insertion sur la table rev_user
		/// </summary>
		/// <returns></returns>
		public bool DoCascade()
		{
			// True until StopCascade runs.
			return MAJUpdate;
		}
		
		
		/// <summary>
		/// Affecte le typeinstruction push à cet instruction
		/// </summary>
		public void SetReplicateurInstruction()
		{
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
