/*
 * Applies a delivered quantity from a stock movement line (detmvt) to its order detail line
 * (detcde), and to the order line (ligcde) that the movement line's ligmvt points to. _WriteSql
 * first resolves the order detail and movement keys, then reads what remains to be delivered on
 * the order detail and what this movement line had already counted as delivered. It rebuilds the
 * delivered figure from those two values. When Reliquat is false, any undelivered remainder is
 * cancelled and a negative GenPlan movement is built for it. The three tables are then updated in
 * turn, and the instruction is marked RepricationCalcul and registered in NoReturns only once
 * every statement has succeeded.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Text;
using RepCommon;
using RepClient;
using System.ComponentModel;
using System.Xml.Serialization;
using RepGestionSQL;

namespace RepGestionBase.Replication
{
    [Obsolete]
	public class InstMajCde : InstructionIU
	{

		/// <summary>
		/// True keeps the undelivered remainder open on the order. False moves it into qt_ann and
		/// builds a negative purchase-plan movement for it. The value is serialized as an XML
		/// attribute and defaults to true.
		/// </summary>
		[DefaultValue(true), XmlAttribute("Reliquat")]
		public bool Reliquat
		{
			get { return _Reliquat; }
			set { _Reliquat = value; }
		}
		private bool _Reliquat = true;

		public InstMajCde()
		{
		}
        /// <summary>
        /// Stores the detail, delivered and modified quantities and the movement number as named
        /// fields on the detcde table. Reliquat is kept apart from the field list.
        /// </summary>
        public InstMajCde(string No_DetCde, int QteLiv, int QteModif, string No_DetMvt, bool Reliquat) : base("detcde", new Field[] { new Field("no_detcde", No_DetCde), new Field("qteliv", QteLiv), new Field("qtemodif", QteModif), new Field("No_DetMvt", No_DetMvt) })
        {
            this._Reliquat = Reliquat;
        }

		/// <summary>
		/// Same as the previous constructor, except that the movement number is carried as a
		/// MagicField with an empty value. _WriteSql later resolves it from the operation's magic
		/// dictionary.
		/// </summary>
		public InstMajCde(string No_DetCde,	int QteLiv,	int QteModif,	uint idno_detmvt,	bool Reliquat) : base("detcde", new Field[] {
							new Field("no_detcde",		No_DetCde			),
							new Field("qteliv",			QteLiv				),
							new Field("qtemodif",		QteModif			),
							new MagicField("No_DetMvt", "",	MagicNumber.CreateMagic(idno_detmvt))
			}
		)
		{	
			
			this._Reliquat = Reliquat;
		}

		protected override internal string _SqlQuery() 
		{
			throw new Exception("The method or operation is not implemented.");
		}

		protected override internal void _WriteSql(Operation Operation, double Version, NoReturns NoReturns) 
		{
			string query = "";
			try
			{
				_InitEnvironement(Operation);
				// Created up front but added to NoReturns only as the last step, so a write that
				// throws registers nothing.
				NoReturn CurrentNoReturn = new NoReturn(this,Table);
				_ChangeNumeroKey();
				string NoDetCde   = _Fields.ValeurChamp("no_detcde");
				// An empty, null or "%nil%" order detail number is normalised to "0". That value
				// skips the detcde read, the cancellation and the detcde update, so only detmvt
				// and ligcde are touched.
				if(NoDetCde == "" || NoDetCde == null || NoDetCde == "%nil%")
				{
					NoDetCde = "0";
				}
				// A movement number built from idno_detmvt has no value yet. Its MagicID is looked
				// up in the operation's _DicMagic, and the resolved value is added as a plain
				// field. An unknown ID aborts the write.
				Field Champ = _Fields.ReturnObject("no_detmvt");
				if(Champ is MagicField)
				{
					uint IdMagicField = (Champ as MagicField).MagicID;
					if(Champ.Value == "" || Champ.Value == "%nil%")
					{
						if(Operation._EspaceOperation._DicMagic.ContainsKey(IdMagicField))
						{
							_Fields.Add(new Field(Champ.Champ, Operation._EspaceOperation._DicMagic[IdMagicField].Valeur));
						}
						else
						{
							throw new logger.UEG_Exception(16777373,new object[]{Table,Champ.Champ});
						}
					}
				}
				string NoDetMvt   = _Fields.ValeurChamp("no_detmvt");
				// Only a non-empty movement number is passed through _ReturnRNoInterne against
				// table detmvt before being used as a key.
				if(NoDetMvt != "")
				{
					NoDetMvt = _ReturnRNoInterne("no_detmvt", NoDetMvt, "detmvt");
				}
				// Convert.ToInt32 turns a null string into 0. A non-numeric value throws and ends
				// up in the catch below.
				int QteLiv   = Convert.ToInt32(_Fields.ValeurChamp("qteliv"));
				int QteModif = Convert.ToInt32(_Fields.ValeurChamp("qtemodif"));
				int QteCde   = 0;
				int QteCdeGlobal = 0;
				decimal pa = 0;
				string No_CritModCde = "";
				IDbCommand sqlCommand = _Operation._SqlConnection.CreateCommand();
				string No_Collection = "";
				string No_Magasin = "";
				string No_LibTaille = "";
				DateTime DateCollection = DateTime.MinValue;
				// QteCde receives what is still open, computed as qt_cde - qt_ann - qt_liv.
				// QteCdeGlobal receives what is already delivered. If no row matches, these stay
				// at 0, empty and DateTime.MinValue.
				if(NoDetCde != "0")
				{
					query = String.Format(@"SELECT d.qt_cde - d.qt_ann - d.qt_liv, d.qt_liv, d.qt_ann, d.pa, l.no_critmod, e.no_collection, e.no_magasin, e.date_ent, a.no_libtaille "
					+"FROM detcde AS d "
					+"LEFT JOIN ligcde AS l ON(l.no_ligcde = d.no_ligcde) "
					+"LEFT JOIN entcde AS e ON(e.no_entcde = l.no_entcde) "
					+"LEFT JOIN article AS a ON(a.no_article = d.no_article) "
					+"WHERE no_detcde = '{0}'",NoDetCde.Replace("'", "''"));
					sqlCommand.CommandText = query;
					using(IDataReader dR = new DataZalvaren(sqlCommand.ExecuteReader()))
					{
						if(dR.Read())
						{
							QteCde = dR.GetInt32(0);
							QteCdeGlobal = dR.GetInt32(1);
							dR.GetInt32(2);
							pa   = dR.GetDecimal(3);
							No_CritModCde = dR.GetString(4);
							No_Collection = dR.GetString(5);
							No_Magasin = dR.GetString(6);
							DateCollection = dR.GetDateTime(7);
							No_LibTaille = dR.GetString(8);
						}
					}
				}
				// qt_lcde is the quantity this movement line had already counted as delivered on
				// the order. metriqueqte is the divisor later used for ligcde.
				query = String.Format(@"SELECT qt_lcde, metriqueqte "
				+"FROM detmvt "
				+"WHERE no_detmvt = '{0}'",NoDetMvt.Replace("'", "''"));
				sqlCommand.CommandText = query;
				int QteLigCde = 0;
				int MetriqueQte = 0;
				using (IDataReader dR = new DataZalvaren(sqlCommand.ExecuteReader()))
				{
					if(dR.Read())
					{
						QteLigCde = dR.GetInt32(0);
						MetriqueQte = dR.GetInt32(1);
					}
				}
				// Caps the earlier contribution at the total delivered on the order, so
				// subtracting it cannot drive qt_liv below zero. For example, with qt_liv 2 and
				// qt_lcde 3, QteLigCde becomes 2.
				if (QteCdeGlobal - QteLigCde < 0)
				{
					QteLigCde = QteCdeGlobal;
				}
				// Adds back this movement's earlier contribution so that QteCde becomes the most
				// this movement may now deliver. For example, open 6 plus previous 3 gives 9.
				QteCde += QteLigCde;
				int QteAnnule = 0;
				GenPlan GPA = null;
				// When the delivery falls short, the delivered figure is capped at QteLiv. For
				// example, with QteCde 9 and QteLiv 5, Reliquat false cancels 4. When QteLiv
				// exceeds QteCde, QteCde is kept and the excess is not recorded as delivered.
				if(QteCde > QteLiv && NoDetCde != "0")
				{
					if(!Reliquat)
					{
						QteAnnule = QteCde - QteLiv;
						if(QteAnnule > 0)
						{
                            var _lNiv = new List<InstPlantAchat.NiveauTaille>();
							InstPlantAchat.NiveauTaille NTA = new InstPlantAchat.NiveauTaille();
							NTA.No_LibTaille = No_LibTaille;
							NTA.Qte = -QteAnnule;
							// The price line is negative, because it is the cancelled quantity
							// times the purchase price. For example, 4 pieces at 12.50 give Qte -4
							// and PA -50.00.
							NTA.PA = NTA.Qte*pa;
							_lNiv.Add(NTA);
							GPA = new GenPlan(new Field[]{
											 new Field("no_magasin",	No_Magasin),  
											 new Field("no_critmod",	No_CritModCde),  
											 new Field("no_collection",	No_Collection),  
											 new Field("date",			DateCollection)  },
											 _lNiv,InstPlantAchat.TypeMouvement.Cde);
							GPA.NewIdReplicateur();
						}
					}
					QteCde = QteLiv;
				}
				if(NoDetCde != "0")
				{
					// Replaces the earlier contribution with the new one. With the example above
					// (previous 3, now 5, cancel 4), qt_liv gains 2 and qt_ann gains 4.
					query = String.Format(@"UPDATE detcde SET qt_liv = qt_liv + {1}, qt_ann = qt_ann + {2} WHERE no_detcde = '{0}'",NoDetCde.Replace("'", "''"),(QteCde - QteLigCde),QteAnnule);
					sqlCommand.CommandText = query;
					sqlCommand.ExecuteNonQuery();
				}
				// Stores the new contribution on the movement line. A later run will then subtract
				// exactly this amount at the step above.
				query = String.Format(@"UPDATE detmvt SET qt_lcde = {1} WHERE no_detmvt = '{0}'",
					NoDetMvt.Replace("'", "''"),
					QteCde
				);
				sqlCommand.CommandText = query;
				sqlCommand.ExecuteNonQuery();	

				// The order line gains the net delivered quantity, QteLiv minus QteModif, divided
				// by the movement line's metriqueqte.
				query = String.Format(@"UPDATE ligcde SET qtreel_liv = qtreel_liv + ({1} / {2}) WHERE no_ligcde IN (SELECT COALESCE(no_ligcde, 0) FROM detmvt LEFT JOIN ligmvt USING(no_ligmvt) WHERE no_detmvt = '{0}')",
					NoDetMvt.Replace("'", "''"),
					(QteLiv - QteModif),
					MetriqueQte
				);
				sqlCommand.CommandText = query;
				sqlCommand.ExecuteNonQuery();

				// The plan movement is written only for a local instruction. After the type change
				// below, a second write of this same object no longer writes it.
				if(GPA != null && TypeInstruction == TypeInstruction.Local)
				{
					GPA._WriteSql(Operation, Version, NoReturns);
				}
				TypeInstruction = TypeInstruction.RepricationCalcul;
				NoReturns.Add(CurrentNoReturn);
			}
			catch(Exception e)
			{
				// Every failure is rethrown as a UEG_Exception carrying the last query text built,
				// which may be empty if the failure happened before any query.
				throw new logger.UEG_Exception(e, 16777293,new object[]{query});
			}
		}	
	}
}
