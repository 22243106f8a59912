/*
 * Builds the grand-total archive row for one sales line when the instruction is pulled. It first
 * resolves or registers magic fields in the operation's shared magic dictionary. It then sums the
 * line's detail amounts per tax rate, reads the previous grandticket row to carry its perpetual
 * totals and version forward, and queues an insert of the new row followed by a signing
 * instruction. The queued sub-instructions are then written, the instruction becomes Push, and its
 * NoReturn is registered.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Text;
using System.Xml.Serialization;

using logger;

using RepCommon;

using RepGestionSQL;

namespace RepGestionBase.Replication
{
	/// <summary>
	/// Insert le grand total d'un ticket 
	/// </summary>
	public class InsGrandTicket : InstructionIU
	{
		/// <summary>
		/// Sous instructions d'insert du grand total.
		/// </summary>
		[XmlArray("InsRev"), XmlArrayItem("InpRev")]
		public Instructions InsRev
		{
			get { return _InsRev; }
		}
		
		/// <summary>
		/// contien les sous instrcutions d'insert du grand total.
		/// </summary>
		protected Instructions _InsRev = new Instructions();
		
		/// <summary>
		/// Contructeur
		/// </summary>
		public InsGrandTicket() { }
		
		/// <summary>
		/// Contructeur
		/// </summary>
		public InsGrandTicket(MagicField Numero)
			: base("grandticket", Numero) { }
		
		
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

			ContexteMetier ContexteMetier = GetContexteMetier(Operation);

			NoReturn noReturnGrandTicket = new NoReturn(this, Table);

			if ( TypeInstruction == TypeInstruction.Pull )
			{
				// Magic fields with an empty or "%nil%" value take their value from _DicMagic,
				// which is shared across the operation space, and a missing entry raises
				// NEL_I_INSTRUCTION_MAGIC_MANQUANTE. Magic fields that already have a value are
				// registered there for later instructions, and only if the id is not yet present.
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
				// Resolved fields are appended after the loop so that _Fields is not changed while
				// it is being enumerated.
				foreach ( Field f in listmagique )
					_Fields.Add(f);
					
				// Read after magic resolution, so no_ligvte may come from a value another
				// instruction produced.
				Int64 no_ligvte = Convert.ToInt64(_Fields.ReturnObject("no_ligvte").Value); 
					
				
				List<Field> listfieldgrandticket = new List<Field>();
				
				decimal gt = 0;
				decimal gtmaxp = 0;
				decimal gtmaxr = 0;
				
				StringBuilder montantpartva = new StringBuilder();
				
				// There is one row per tax rate. For example, rows (rate A, 10.00, 10.00) and
				// (rate B, -3.00, 5.00) give gt = 7.00, gtmaxr = 7.00 and gtmaxp = 15.00, and a
				// '|'-separated list of formatted "rate:amount" pairs.
				ContexteMetier.SQLReader(String.Format("SELECT tv.taxe1, sum(tv.pvtttc), sum(abs(tv.pvtttc)) FROM detvte as tv LEFT JOIN ligvte as l USING(no_ligvte) WHERE tv.no_ligvte = {0} GROUP BY tv.taxe1 ORDER BY tv.taxe1", no_ligvte ), delegate(SQLReaderResult data) 
				                         {
				                         	
				                         	montantpartva.AppendFormat("{0}:{1}|", Signature.FormatNF525DocumentTaxe( data.DataReader.GetDecimal(0)), Signature.FormatNF525DocumentDecimal( data.DataReader.GetDecimal(1) ));
				                         	
 											gt += data.DataReader.GetDecimal(1);
											
											gtmaxp += Math.Abs( data.DataReader.GetDecimal(2) );
											
											gtmaxr += data.DataReader.GetDecimal(1);
				                         });
				
				// The separator left after the last pair is trimmed, and an empty string remains
				// if the line has no detail rows.
				listfieldgrandticket.Add(new Field("montantpartaux", montantpartva.ToString().TrimEnd(new char[]{'|'})));
				listfieldgrandticket.Add(new Field("gt", gt));
				// The closing time is taken in UTC.
				listfieldgrandticket.Add(new Field("heurecloture", RepCommon.StringSQL.FormatSQLDateTime(DateTime.UtcNow) ));
				
				

				
				decimal gtp = 0;
				decimal gtr = 0;
				int version = 0;
				
				// If no previous row matches, the callback never runs, so gtp, gtr and version
				// stay 0.
				ContexteMetier.SQLReader(String.Format("SELECT gtp, gtr, version FROM grandticket WHERE no_ligvte = {0}", no_ligvte-16384),delegate(SQLReaderResult data) 
				                         {
				                         	gtp = data.DataReader.GetDecimal(0);
				                         	gtr = data.DataReader.GetDecimal(1);
				                         	version = data.DataReader.GetInt32(2);
				                         });
				
				// A version 6 predecessor is moved to version 8 only when the count query returns
				// exactly one ligvte for that creation date on this NUR. In that case the old
				// absolute total is logged as a parameter change and both running totals restart
				// at zero.
				if(version == 6)
				{
					long versionnurot8 = (long)ContexteMetier.SQLReader(string.Format("SELECT count(*) FROM ligvte LEFT JOIN entvte USING(no_entvte) WHERE datecreate = (SELECT datecreate FROM ligvte LEFT JOIN entvte USING(no_entvte) WHERE no_ligvte = {0}) and no_entvte & 16383 = {1}", no_ligvte, ContexteMetier.NUR));
					
					if( versionnurot8 == 1)
					{
						version = 8;
						
						ContexteMetier.Logs.NF525.Audit270_ModificationParametre("Reset du compteur 'Cumul grand total perpétuel en valeur absolue' des archives 'Grand total ticket' suite au passage en version 8 sur le NUR " + ContexteMetier.NUR, "L'ancienne valeur était de  " + gtp.ToString(), "0");
						
						gtp = 0;
						gtr = 0;
					}
				}
				else if( version == 0)
				{
					// With no predecessor, or a version 0 row, the new row starts at version 8.
					// Any other version is copied unchanged.
					version = 8;
				}
				
				// The perpetual totals are the previous totals, or zero after a reset, plus this
				// line's amounts.
				gtp += gtmaxp;
				gtr += gtmaxr;
				
				listfieldgrandticket.Add(new Field("gtp", InsArchive.MaxGTP(gtp)));
				listfieldgrandticket.Add(new Field("gtr", InsArchive.MaxGTP(gtr)));
				listfieldgrandticket.Add(new Field("version", version));
				listfieldgrandticket.Add(new Field("no_ligvte", no_ligvte));
				
				// The insert is queued before the signing instruction, and both are only written
				// in the loop below.
				InstInsertToUpdateMagic insert = new InstInsertToUpdateMagic("grandticket", listfieldgrandticket.ToArray());
				insert.NewIdReplicateur();
				_InsRev.Add(insert);
				_InsRev.Add(new InsSignerVente("grandticket", new MagicField("no_ligvte", no_ligvte.ToString(), MagicNumber.CreateMagic())).NewIdReplicateur());
			}

			if ( _InsRev.Count != 0 )
				foreach ( Instruction ins in _InsRev )
					ins._WriteSql(Operation, Version, NoReturns);

			// Set only after the sub-instructions have been written, so a later pass skips the
			// Pull branch.
			TypeInstruction = TypeInstruction.Push;
			
			NoReturns.Add(noReturnGrandTicket);

		}

	}
}
