using System;
using System.Collections.Generic;
using System.Text;
using System.Xml.Serialization;
using logger;
using TemplateObjet;
using RepCommon;

namespace RepGestionBase.Replication
{
    /// <summary>
    /// Spécialisation des instructions de mise à jour de la base de données.
    /// </summary>
    [Serializable]
    public class InstructionUpdate : InstructionIU, IInstructionCascade
    {
        /// <summary>Numéro interne de la ligne à mettre à jour.</summary>
        [XmlAttribute("Numero")]
        public string Numero
        {
            get { return _Numero; }
            set { _Numero = value; }
        }

        [XmlAttribute("Magic")]
        public uint NumeroMagic
        {
            get { return _NumeroMagic; }
            set { _NumeroMagic = value; }
        }

        /// <summary>
        /// Indique si la mise à jour doit être réplicable.
        /// </summary>
        public bool MAJUpdate = true;

        /// <summary>Numéro interne de la ligne à mettre à jour.</summary>
        protected string _Numero = "";

        protected uint _NumeroMagic = 0;

        /// <summary>
        /// Constructeur de {@link InstructionUpdate} vide utilisé par la sérialisation.
        /// </summary>
        public InstructionUpdate()
        {
        }

        /// <summary>
        /// Constructeur de {@link InstructionUpdate}.
        /// </summary>
        /// <param name="table">Table concernée.</param>
        /// <param name="fields">Liste des champs concernée.</param>
        /// <param name="Numero">Numéro interne de la ligne à mettre à jour.</param>
        public InstructionUpdate(string table, Field[] fields, string Numero) : base(table, fields)
        {
            _Numero = Numero;
        }

        /// <summary>
        /// Constructeur de {@link InstructionUpdate}.
        /// </summary>
        /// <param name="table">Table concernée.</param>
        /// <param name="fields">Liste des champs concernée.</param>
        /// <param name="Numero">Numéro interne de la ligne à mettre à jour.</param>
        public InstructionUpdate(string table, Fields fields, string Numero) : base(table, fields)
        {
            _Numero = Numero;
        }

        public InstructionUpdate(string table, Field[] fields, MagicNumber Numero) : base(table, fields)
        {
            _NumeroMagic = Numero.Magic;
        }

        /// <summary>
        /// Constructeur de {@link InstructionUpdate}.
        /// </summary>
        /// <param name="table">Table concernée.</param>
        /// <param name="fields">Liste des champs concernée.</param>
        /// <param name="Numero">Numéro interne de la ligne à mettre à jour.</param>
        public InstructionUpdate(string table, Fields fields, MagicNumber Numero)
            : base(table, fields)
        {
            _NumeroMagic = Numero.Magic;
        }

        public override bool CompareTo(Instruction Instr)
        {
            // This tests equality, not order: true when AutoObject.StaticCompareTo returns 0.
            return AutoObject.StaticCompareTo(this, Instr) == 0;
        }

        /// <summary>
        /// Génère la requête SQL sans la localiser dans le temps.
        /// </summary>
        /// <returns>Instruction SQL brute.</returns>
        protected internal override string _SqlQuery()
        {
            // With no field to set, an empty statement is returned instead of an UPDATE with
            // nothing after SET.
            if (_Fields.Count == 0)
            {
                return "";
            }

            StringBuilder SQL = new StringBuilder();

            SQL.Append("UPDATE ");
            SQL.Append(_Table);
            SQL.Append(" SET ");
            foreach (Field Field in _Fields)
            {
                Field.SafeValue(SQL, _Operation._Environment, _Operation._SqlConnection, false);
                SQL.Append(", ");
            }

            SQL = SQL.Remove(SQL.Length - 2, 2);

            // The row is chosen by internal number. A null _Numero is treated as empty, and quotes
            // in the literal are doubled.
            SQL.AppendFormat(" WHERE {0} = '{1}'", _ChampInterne, (_Numero ?? "").Replace("'", "''"));

            return SQL.ToString();
        }

        /// <summary>
        /// Attribut la requête d'executer, en cas d'erreur la requete d'insert.
        /// </summary>
        /// <param name="Operation">espace de l'opération en cours</param>
        /// <param name="Version">Version actuel de la base (toujours 2.0)</param>
        /// <param name="NoReturns">Ensemble des retours de l'instruction</param>
        protected internal override void _WriteSql(Operation Operation, double Version, NoReturns NoReturns)
        {
            _InitEnvironement(Operation);
            NoReturn Retour = new NoReturn(this, _Table);

            if (TypeInstruction == TypeInstruction.Replicateur)
            {
                // The internal number is added to the fields before _ChangeNumeroKey, and _Numero
                // is then read back. The WHERE clause therefore uses the value the field holds
                // after the key change, and the number is also part of the SET list.
                _Fields.Add(new Field(ChampInterne(), _Numero));

                _ChangeNumeroKey();
                _Numero = _Fields.ValeurChamp(ChampInterne());

                if (_Exist(_Numero))
                {
                    if (_ExistChampUnique(true))
                    {
                        string Numeros = this._ReturnChampUnique();
                        string NumeroActuel = this._Numero;


                        // When the unique fields point to this same row, a plain update is enough.
                        if (Numeros == NumeroActuel)
                        {
                            _Execute();
                        }
                        else
                        {
                            // When the unique fields belong to another row, the incoming number is
                            // mapped to that row and the update is redirected to it.
                            this._GestionMappage(NumeroActuel, Numeros);
                            this._WarpNoInterne(NumeroActuel, Numeros);
                            _Fields.Add(new Field(this._ChampInterne, Numeros));
                            _Numero = Numeros;
                            _Execute();
                        }
                    }
                    else
                    {
                        _Execute();
                    }

                    // On TLR, unless StopCascade was called, the update is echoed with a new
                    // replicator ID. Only UFields are left out, so the internal number is part of
                    // it.
                    if (_Operation._Environment.Daemon.IsTLR && MAJUpdate)
                    {
                        Fields FieldsU = new Fields();

                        foreach (Field Field in _Fields)
                        {
                            if (!(Field is UField))
                            {
                                FieldsU.Add(Field);
                            }
                        }

                        InstructionUpdate upd = new InstructionUpdate(_Table, FieldsU, _Numero);
                        upd.DNRAM = this.DNRAM;
                        upd.NewIdReplicateur();

                        AddUpdate(upd);
                    }
                }
                else
                {
                    // If the row is missing, only a warning is logged and nothing is written.
                    _Operation._OperationProgressTraitment.Logs.Warning(new UEG_Exception(UEG_Errors.REP_UpdateNotInterne, _Fields.ValeurChamp(_ChampInterne), _Table));
                }
            }
            else
            {
                // A magic number is resolved through _DicMagic, which InstructionInsert fills. The
                // insert carrying that magic ID must have run earlier in the same operation, or
                // REP_MagicError is thrown.
                if (_NumeroMagic != 0)
                {
                    if (Operation._EspaceOperation._DicMagic.ContainsKey(_NumeroMagic))
                    {
                        _Numero = Operation._EspaceOperation._DicMagic[_NumeroMagic].Valeur;
                    }
                    else
                    {
                        throw new UEG_Exception(UEG_Errors.REP_MagicError, Table, ChampInterne());
                    }
                }

                // _Numero must be numeric. An empty number makes Convert.ToInt64 throw before
                // anything runs.
                Retour.No_Interne = Convert.ToInt64(_Numero);

                _Execute();
            }
            // The instruction switches to replicator mode once executed, as InstructionInsert
            // does.
            TypeInstruction = TypeInstruction.Replicateur;

            if (Instructions.Count != 0)
            {
                foreach (Instruction Instruction in Instructions)
                {
                    Instruction._WriteSql(Operation, Version, NoReturns);
                }
            }
            NoReturns.Add(Retour);
        }

        /// <summary>
        /// Permet de savoir si l'instruction doit avoir une mise à jour répliquée.
        /// </summary>
        public void StopCascade()
        {
            // This suppresses the TLR echo update built in _WriteSql.
            MAJUpdate = false;
        }

        /// <summary>
        /// Permet de savoir si l'instruction doit avoir une mise à jour répliquée.
        /// </summary>
        /// <returns>Booléen indiquant si la mise à jour doit être répliquée.</returns>
        public bool DoCascade()
        {
            return MAJUpdate;
        }

        /// <summary>
        /// Indique que l'instruction est en mode réplication.
        /// </summary>
        public void SetReplicateurInstruction()
        {
            TypeInstruction = TypeInstruction.Replicateur;
        }

        /// <summary>
        /// Récupère l'instruction pour l'appel de méthode d'interface.
        /// </summary>
        /// <returns>Instruction.</returns>
        public Instruction GetInstruction()
        {
            return this;
        }
    }
}
