/*
 * Computes and stores the signature of a sales-related row during replication: a sale line,
 * duplicate, large ticket, daily grand total, invoice, or period or fiscal-period grand total. On
 * an insert, magic fields are first resolved through the operation's shared magic dictionary. The
 * matching Signature.GetChaine... call then builds the signature, which is written with an UPDATE
 * and copied into the instruction's own fields. The instruction then switches itself to Update, so
 * a later write takes the default branch, which only writes back the signature already held in its
 * fields.
 */
using logger;
using RepCommon;
using RepGestionBase.BaseObjet;
using RepSGBD;
using System;
using System.Collections.Generic;
using System.Xml.Serialization;

namespace RepGestionBase.Replication {
    /// <summary>
    /// Table should be one of the seven names handled in _WriteSql; for any other name, the insert
    /// branch signs nothing and stores an empty signature.
    /// </summary>
    public class InsSignerVente : InstructionIU {
        public InsSignerVente() : base() { }
        public InsSignerVente(string Table, MagicField Numero) : base(Table, Numero) { }

        protected internal override string _SqlQuery() {
            throw new Exception("The method or operation is not implemented.");
        }

        /// <summary>
        /// Operation supplies the business context and the magic dictionary shared by the
        /// operation's instructions; NoReturns receives this table's NoReturn at the end, whichever
        /// branch ran, and Version is not read here.
        /// </summary>
        protected internal override void _WriteSql(Operation Operation, double Version, NoReturns NoReturns) {
            this._InitEnvironement(Operation);
            ContexteMetier cm = this.GetContexteMetier(Operation);
            NoReturn retour = new NoReturn(this, this.Table);
            switch (this.TypeInstruction) {
                case TypeInstruction.Insert:
                    // The whole insert branch runs inside the "Archivages" log scope, which is
                    // disposed when the break below leaves the using block.
                    using (cm.UseLog("Archivages", true)) {
                        List<Field> listeSup = new List<Field>();
                        foreach (Field field in this._Fields) {
                            if (field is MagicField) {
                                uint MagicID = (field as MagicField).MagicID;
                                // An empty or "%nil%" magic field is filled from the shared
                                // dictionary by its MagicID; a missing entry aborts the write with
                                // an undefined-parameter error naming the table and column.
                                if (field.Value == "" || field.Value == "%nil%") {
                                    if (Operation._EspaceOperation._DicMagic.ContainsKey(MagicID))
                                        listeSup.Add(new Field(field.Champ, Operation._EspaceOperation._DicMagic[MagicID].Valeur));
                                    else {
                                        throw new UEG_Exception((uint)UEG_MSG.MSG_VALPARAM_INDEF, this.Table, field.Champ);
                                    }
                                } else {
                                    // A field that already has a value registers it under its
                                    // MagicID so later instructions of the operation can resolve
                                    // that id; an existing entry is never overwritten.
                                    if (!Operation._EspaceOperation._DicMagic.ContainsKey(MagicID))
                                        Operation._EspaceOperation._DicMagic.Add(MagicID, new NoReturns.IDRetour(MagicID, field.Value, true));
                                }
                            }
                        }

                        // Resolved fields are appended only after the loop, so _Fields is not
                        // changed while it is being enumerated; each is added as a plain Field
                        // next to the original magic field.
                        foreach (Field f in listeSup) {
                            this._Fields.Add(f);
                        }

                        // Signature_dv_result stays empty except for the two period tables, and
                        // that decides below whether a signature_dv field is added.
                        string SNo = "";
                        DateTime date = DateTime.Now;
                        string Signature_result = "";
                        string Signature_dv_result = "";
                        
                        switch (this.Table) {
                            case "ligvte":// Création d'une ligne de ventes
                                // The key goes through Convert.ToInt64 for the signature call but
                                // is put unquoted into the UPDATE; a non-numeric value throws
                                // FormatException before any SQL runs.
                                SNo = this._Fields.ReturnObject("no_ligvte").Value;
                                Signature_result = Signature.GetChaineVente(cm, Convert.ToInt64(SNo));
                                this._Execute(string.Format("UPDATE ligvte SET signature = '{0}' WHERE no_ligvte = {1}", _Litteral(Signature_result), SNo));
                                break;
                            case "duplicata":// Création d'un duplicata
                                string SNo_duplicata = this._Fields.ReturnObject("no_duplicata").Value;
                                Signature_result = Signature.GetChaineDuplicata(cm, Convert.ToInt64(SNo_duplicata));
                                this._Execute(string.Format("UPDATE duplicata SET signature = '{0}' WHERE no_duplicata = {1}", _Litteral(Signature_result), SNo_duplicata));
                                break;
                            case "grandticket":// Création d'une ligne de ventes "grand ticket format standard"
                                SNo = this._Fields.ReturnObject("no_ligvte").Value;
                                Signature_result = Signature.GetChaineGrandTicket(cm, Convert.ToInt64(SNo));
                                this._Execute(string.Format("UPDATE grandticket SET signature = '{0}' WHERE no_ligvte = {1}", _Litteral(Signature_result), SNo));
                                break;
                            case "grandtotal":// Création d'une grandtotal
                                SNo = this._Fields.ReturnObject("code_grandtotal").Value;
                                // The first eight characters of code_grandtotal are read as year,
                                // month and day, and a shorter code throws from Substring. The
                                // WHERE key is rebuilt from that date as yyyyMMdd followed by
                                // cm.NUR rather than taken from the field.
                                date = new DateTime(Convert.ToInt32(SNo.Substring(0, 4)), Convert.ToInt32(SNo.Substring(4, 2)), Convert.ToInt32(SNo.Substring(6, 2)));
                                Signature_result = Signature.GetChaineGrandTotalJournalier(cm, date, cm.NUR);
                                this._Execute(string.Format("UPDATE grandtotal SET signature = '{0}' WHERE code_grandtotal = {1}", _Litteral(Signature_result), string.Format("{0:yyyyMMdd}{1}", date, cm.NUR)));
                                break;
                            case "facture":// Création d'une facture
                                string SNo_Facture = this._Fields.ReturnObject("no_facture").Value;
                                //signature normale
                                Signature_result = Signature.GetChaineFacture(cm, Convert.ToInt64(SNo_Facture));
                                this._Execute(string.Format("UPDATE facture SET signature = '{0}' WHERE no_facture = {1}", _Litteral(Signature_result), SNo_Facture));
                                break;
                            case "grandtotalperiode":// Création d'une grandtotalperiode
                                SNo = this._Fields.ReturnObject("code_grandtotalperiode").Value;
                                // Only year and month are read (six characters), with the day
                                // fixed to 1, and the key is rebuilt as yyyyMM plus cm.NUR. The
                                // flag false gives the normal signature and true the DV one, and
                                // one UPDATE writes both.
                                date = new DateTime(Convert.ToInt32(SNo.Substring(0, 4)), Convert.ToInt32(SNo.Substring(4, 2)), 1);
                                //Calcul de la signature normale
                                Signature_result = Signature.GetChaineGrandTotalPeriode(cm, date, cm.NUR, false);
                                //Calcul de la signature des DV
                                Signature_dv_result = Signature.GetChaineGrandTotalPeriode(cm, date, cm.NUR, true);
                                this._Execute(string.Format("UPDATE grandtotalperiode SET signature = '{0}', signature_dv = '{2}' WHERE code_grandtotalperiode = {1}",
                                    _Litteral(Signature_result), string.Format("{0:yyyyMM}{1}", date, cm.NUR), _Litteral(Signature_dv_result)));
                                break;
                            case "grandtotalperiodeexercice":// Création d'une grandtotalperiodeexercice
                                SNo = this._Fields.ReturnObject("code_grandtotalperiodeexercice").Value;
                                // Same layout and key rebuilding as grandtotalperiode, using the
                                // fiscal-period signature calls.
                                date = new DateTime(Convert.ToInt32(SNo.Substring(0, 4)), Convert.ToInt32(SNo.Substring(4, 2)), 1);
                                //Calcul de la signature normale
                                Signature_result = Signature.GetChaineGrandTotalPeriodeExercice(cm, date, cm.NUR, false);
                                //Calcul de la signature des DV
                                Signature_dv_result = Signature.GetChaineGrandTotalPeriodeExercice(cm, date, cm.NUR, true);
                                this._Execute(string.Format("UPDATE grandtotalperiodeexercice SET signature = '{0}', signature_dv = '{2}' WHERE code_grandtotalperiodeexercice = {1}",
                                    _Litteral(Signature_result), string.Format("{0:yyyyMM}{1}", date, cm.NUR), _Litteral(Signature_dv_result)));
                                break;
                        }
                        // The default branch later reads this "signature" field back; with an
                        // unknown table an empty one is stored.
                        this._Fields.Add(new Field("signature", Signature_result));
                        if (Signature_dv_result != "")
                            this._Fields.Add(new Field("signature_dv", Signature_dv_result));

                        break;
                    }
                default:
                    // Nothing is recomputed here: the key column is chosen per table, grandticket
                    // is keyed by no_ligvte like ligvte, and the key value is quoted as a string
                    // literal.
                    string Champ_Cle = "";
                    string Value_Cle = "";

                    switch (this.Table) {
                        case "ligvte":
                            Champ_Cle = "no_ligvte";
                            Value_Cle = this._Fields.ReturnObject("no_ligvte").Value;
                            break;
                        case "duplicata":
                            Champ_Cle = "no_duplicata";
                            Value_Cle = this._Fields.ReturnObject("no_duplicata").Value;
                            break;
                        case "grandticket":
                            Champ_Cle = "no_ligvte";
                            Value_Cle = this._Fields.ReturnObject("no_ligvte").Value;
                            break;
                        case "grandtotal":
                            Champ_Cle = "code_grandtotal";
                            Value_Cle = this._Fields.ReturnObject("code_grandtotal").Value;
                            break;
                        case "facture":
                            Champ_Cle = "no_facture";
                            Value_Cle = this._Fields.ReturnObject("no_facture").Value;
                            break;
                        case "grandtotalperiode":
                            Champ_Cle = "code_grandtotalperiode";
                            Value_Cle = this._Fields.ReturnObject("code_grandtotalperiode").Value;
                            break;
                        case "grandtotalperiodeexercice":
                            Champ_Cle = "code_grandtotalperiodeexercice";
                            Value_Cle = this._Fields.ReturnObject("code_grandtotalperiodeexercice").Value;
                            break;
                    }

                    // This reads the "signature" field the insert branch leaves in the fields;
                    // signature_dv is not rewritten here.
                    this._Execute(string.Format("UPDATE {0} SET signature = '{1}' WHERE {2} = '{3}'",
                   Table,
                   _Litteral(this._Fields.ReturnObject("signature").Value),
                   Champ_Cle,
                    _Litteral(Value_Cle)
                   ));
                    break;
            }
            // After either branch, any further _WriteSql on this instance rewrites the stored
            // signature instead of signing again.
            this.TypeInstruction = TypeInstruction.Update;
            NoReturns.Add(retour);
        }

        /// <summary>
        /// Doubles each single quote so the value fits inside a '...' SQL literal, e.g. l'article
        /// becomes l''article; null stays null, which string.Format prints as empty text.
        /// </summary>
        private static string _Litteral(string valeur) {
            return valeur == null ? null : valeur.Replace("'", "''");
        }
    }
}
