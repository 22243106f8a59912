/*
 * Inserts or reconciles a barcode row in the code table together with its critcode link to a
 * criterion (no_critmod) and size label (no_libtaille). The criterion may arrive as a magic id,
 * resolved at write time from the operation's shared magic dictionary. _WriteSql looks up existing
 * rows with the same barcode and type. Depending on how many match and whether their no_code and
 * criteria agree, it updates the link, deletes conflicting code rows, changes an existing code's
 * value, or falls back to the base insert with a child critcode instruction from _LienCritCode.
 */
using RepCommon;
using RepGestionBase.BaseObjet;
using RepSGBD;
using System;
using System.Collections.Generic;
using System.Xml.Serialization;

namespace RepGestionBase.Replication {
    public class InstGencodMagic : InstructionInsert {
        private string _No_CritMod = "";
        /// <summary>
        /// These values are XML attributes so a pending criterion survives serialization; a
        /// non-zero idCritmod means No_CritMod is still unresolved.
        /// </summary>
        [XmlAttribute("No_CritMod")]
        public string No_CritMod {
            get { return _No_CritMod; }
            set { _No_CritMod = value; }
        }

        private uint _idCritmod;
        [XmlAttribute("idCritmod")]
        public uint idCritmod {
            get { return _idCritmod; }
            set { _idCritmod = value; }
        }


        private string _No_LibTaille = "";
        [XmlAttribute("No_LibTaille")]
        public string No_LibTaille {
            get { return _No_LibTaille; }
            set { _No_LibTaille = value; }
        }

        /// <summary>
        /// XmlSerializer needs this parameterless constructor to rebuild the instruction.
        /// </summary>
        public InstGencodMagic() {

        }

        public InstGencodMagic(Fields fields, MagicField MagicCritMod, long No_LibTaille)
            : base("code", fields){
            // A magic field with a value gives the criterion directly; an empty one keeps only its
            // MagicID for resolution in _WriteSql.
            if (MagicCritMod.Value != "")
                this._No_CritMod = MagicCritMod.Value;
            else
                this.idCritmod = MagicCritMod.MagicID;
            this._No_LibTaille = No_LibTaille.ToString();
        }

        /// <summary>
        /// One row of the duplicate check: an existing no_code with the same barcode and type, plus
        /// the criterion and size from its LEFT JOINed critcode link.
        /// </summary>
        private class _ControlCrit {
            public string No_CritMod = "";
            public string No_LibTaille = "";
            public string No_Code = "";
        }

        protected internal override void _WriteSql(Operation Operation, double Version, NoReturns NoReturns) {
            this._InitEnvironement(Operation);
            NoReturn retour = new NoReturn(this, this._Table);

            _ChangeNumeroKey();
            
            // "%nil%" counts as no no_code.
            string no_code_ = this._Fields.ValeurChamp("no_code");
            if (no_code_ == "%nil%")
                no_code_ = "";
            
            if (this.idCritmod != 0) {
                // Once resolved, idCritmod is cleared so a second write keeps the stored
                // No_CritMod; an unknown id aborts with an undefined-parameter error on
                // no_critmod.
                if (Operation._EspaceOperation._DicMagic.ContainsKey(this.idCritmod)) {
                    this._No_CritMod = Operation._EspaceOperation._DicMagic[this.idCritmod].Valeur;
                    this.idCritmod = 0;
                } else 
                    throw new logger.UEG_Exception((uint)UEG_MSG.MSG_VALPARAM_INDEF, this.Table, "no_critmod");
            }
            // Both identifiers pass through _ReturnRNoInterne with their tables before they are
            // compared with database values or written.
            this._No_CritMod = _ReturnRNoInterne("no_critmod", this._No_CritMod, "critmod", null);
            this._No_LibTaille = _ReturnRNoInterne("no_libtaille", this._No_LibTaille, "libtaille", null);

            TTypeDeCode Type = (TTypeDeCode)Convert.ToInt32(this._Fields.ValeurChamp("type"));
            // Blanks and leading zeros are stripped, so " 000123" and "123" find the same rows; a
            // code made only of zeros becomes empty and is handled as no barcode.
            string code = this._Fields.ValeurChamp("code").Trim().TrimStart('0');
            if (code != "") {
                string sqlverif = string.Format(
                    "SELECT cc.no_critmod, cc.no_libtaille, c.no_code FROM code AS c LEFT JOIN critcode AS cc ON (cc.no_code = c.no_code) WHERE c.code = '{0}' AND c.type = '{1}'", _Litteral(code), (int)Type);
                List<_ControlCrit> ecrasements = new List<_ControlCrit>();
                System.Data.IDbCommand cmd = this._Operation._SqlConnection.CreateCommand();
                cmd.CommandText = sqlverif;
                using (System.Data.IDataReader DR = new DataVega(cmd.ExecuteReader())) {
                    while (DR.Read()) {
                        _ControlCrit controlCrit = new _ControlCrit();
                        controlCrit.No_CritMod = DR.GetString(0);
                        controlCrit.No_LibTaille = DR.GetString(1);
                        controlCrit.No_Code = DR.GetString(2);
                        ecrasements.Add(controlCrit);
                    }
                }
                // No row has this barcode and type, so _InsertToUpdate either inserts or changes
                // the code of an existing no_code.
                if (ecrasements.Count == 0) {
                    _InsertToUpdate(no_code_, code, NoReturns, Version);
                } else if (ecrasements.Count == 1) {
                    _ControlCrit controlCrit = ecrasements[0];
                    // With one match, nothing happens when no_code, criterion and size all agree.
                    if (controlCrit.No_Code != no_code_ || controlCrit.No_CritMod != this._No_CritMod || controlCrit.No_LibTaille != this._No_LibTaille) {
                        // Same no_code with a different criterion or size: the critcode link is
                        // updated, and if no row changed or the update failed, a link is inserted;
                        // errors from both statements are swallowed.
                        if (controlCrit.No_Code == no_code_) {
                            int nbMaj = 0;
                            try {
                                sqlverif = string.Format(
                                    "UPDATE critcode SET no_critmod = '{1}', no_libtaille = '{2}' WHERE no_code = '{0}'",
                                    _Litteral(no_code_), _Litteral(this._No_CritMod), _Litteral(this._No_LibTaille));
                                cmd.CommandText = sqlverif;
                                nbMaj = cmd.ExecuteNonQuery();
                            } catch {

                            }
                            if (nbMaj < 1) {
                                try {
                                    sqlverif = string.Format(
                                        "INSERT INTO critcode (no_critmod, no_libtaille, no_code) VALUES ('{1}', '{2}', '{0}')",
                                        _Litteral(no_code_), _Litteral(this._No_CritMod), _Litteral(this._No_LibTaille));
                                    cmd.CommandText = sqlverif;
                                    cmd.ExecuteNonQuery();
                                } catch {

                                }
                            }
                        } else if (controlCrit.No_CritMod != this._No_CritMod || controlCrit.No_LibTaille != this._No_LibTaille) {
                            sqlverif = string.Format("DELETE FROM code WHERE no_code = '{0}'", _Litteral(controlCrit.No_Code));
                            cmd.CommandText = sqlverif;
                            cmd.ExecuteNonQuery();
                            _InsertToUpdate(no_code_, code, NoReturns, Version);
                        }
                    }
                } else {
                    // Each match whose criterion or size differs is deleted; if any match already
                    // has this criterion and size, verif becomes false and no row is inserted.
                    bool verif = true;
                    foreach (_ControlCrit ecrasement in ecrasements) {
                        if (ecrasement.No_CritMod != this._No_CritMod || ecrasement.No_LibTaille != this._No_LibTaille) {
                            sqlverif = string.Format("DELETE FROM code WHERE no_code = '{0}'", _Litteral(ecrasement.No_Code));
                            cmd.CommandText = sqlverif;
                            cmd.ExecuteNonQuery();
                        } else {
                            verif = false;
                        }
                    }
                    if (verif) {
                        _LienCritCode();
                        base._WriteSql(Operation, Version, NoReturns);
                    }
                }
            } else if (no_code_ == "") {
                _LienCritCode();
                if (this.AutoCalCuls.Count == 0)
                    this.AutoCalCuls.AddRange(
                        new AutoCalCul[] {
                            new AutoCodeBarres("20<id>______<key>", new TTypeDeCode[] { TTypeDeCode.EAN13, TTypeDeCode.UPC })
                        });
                base._WriteSql(Operation, Version, NoReturns);
            } else {
                string sqlverif = string.Format("DELETE FROM code WHERE no_code = '{0}'", _Litteral(no_code_));
                System.Data.IDbCommand cmd = this._Operation._SqlConnection.CreateCommand();
                cmd.CommandText = sqlverif;
                cmd.ExecuteNonQuery();
            }
            // Ending as Update whatever ran also keeps _LienCritCode from adding a link on a later
            // write.
            this.TypeInstruction = TypeInstruction.Update;
        }

        /// <summary>
        /// Adds the critcode child insert only while the instruction is an Insert without children,
        /// so it is added once, with no_code left blank in its fields.
        /// </summary>
        private void _LienCritCode() {
            if (this.TypeInstruction == TypeInstruction.Insert && this._Instructions.Count == 0) {
                Fields fields = new Fields();
                fields.Add(new Field("no_critmod", this._No_CritMod));
                fields.Add(new Field("no_libtaille", this._No_LibTaille));
                fields.Add(new Field("no_code", ""));
                InstInsLien insLien = new InstInsLien(
                    "critcode",
                    fields
                    );
                insLien.NewIdReplicateur();
                this.Instructions.Add(insLien);
            }
        }

        /// <summary>
        /// With an empty no_code, count stays 0 and a new row is inserted; when the no_code exists,
        /// only that row's code value changes and its critcode link is left as is.
        /// </summary>
        private void _InsertToUpdate(string no_code, string code, NoReturns NoReturns, double Version) {
            int count = 0;
            if (no_code != "") {
                string sqlverif = string.Format("SELECT count(*) FROM code WHERE no_code = '{0}'", _Litteral(no_code));
                System.Data.IDbCommand cmd = this._Operation._SqlConnection.CreateCommand();
                cmd.CommandText = sqlverif;
                count = Convert.ToInt32(cmd.ExecuteScalar());

            }
            if (count == 0) {
                _LienCritCode();
                base._WriteSql(this._Operation, Version, NoReturns);
            } else {
                string sqlverif = string.Format("UPDATE code SET code = '{1}' WHERE no_code = '{0}'", _Litteral(no_code), _Litteral(code));
                System.Data.IDbCommand cmd = this._Operation._SqlConnection.CreateCommand();
                cmd.CommandText = sqlverif;
                cmd.ExecuteNonQuery();
            }
        }

        /// <summary>
        /// Doubles single quotes for '...' SQL literals; null stays null.
        /// </summary>
        private static string _Litteral(string valeur) {
            return valeur == null ? null : valeur.Replace("'", "''");
        }
    }
}
