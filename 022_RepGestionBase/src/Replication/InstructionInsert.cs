using System;
using System.Collections.Generic;
using System.Data;
using System.Text;
using System.Xml.Serialization;
using logger;
using RepCommon;

namespace RepGestionBase.Replication
{
    /// <summary>
    /// Spécialisation des instructions de mise à jour de la base de donnÃ©es.
    /// </summary>
    [Serializable]
    public class InstructionInsert : InstructionIU
    {
        /// <summary>Liste des auto-calculs prÃ©sents dans l'instruction.</summary>
        [XmlArrayItem("AutoC"), XmlArray("AutoCs")]
        public AutoCalCuls AutoCalCuls
        {
            get { return _AutoCalCuls; }
        }

        /// <summary>Informations concernant les auto-calculs.</summary>
        protected AutoCalCuls _AutoCalCuls = new AutoCalCuls();

        /// <summary>
        /// Constructeur de {@link InstructionInsert} vide utilisÃ© par la sÃ©rialisation.
        /// </summary>
        public InstructionInsert()
        {
        }

        /// <summary>
        /// Constructeur de {@link InstructionInsert}.
        /// </summary>
        /// <param name="table">Table concernÃ©e.</param>
        /// <param name="fields">Liste des champs concernÃ©e.</param>
        public InstructionInsert(string table, Field[] fields) : base(table, fields)
        {
        }

        /// <summary>
        /// Constructeur de {@link InstructionInsert}.
        /// </summary>
        /// <param name="table">Table concernÃ©e.</param>
        /// <param name="fields">Liste des champs concernÃ©e.</param>
        public InstructionInsert(string table, Fields fields) : base(table, fields)
        {
        }

        /// <summary>
        /// Constructeur de {@link InstructionInsert}.
        /// </summary>
        /// <param name="table">Table concernÃ©e.</param>
        /// <param name="fields">Liste des champs concernÃ©e.</param>
        /// <param name="AutoCalCul">Liste des Lien avec les auto-calculs.</param>
        public InstructionInsert(string table, Field[] fields, params AutoCalCul[] AutoCalCul) : this(table, fields)
        {
            _AutoCalCuls.AddRange(AutoCalCul);
        }

        /// <summary>
        /// Constructeur de {@link InstructionInsert}.
        /// </summary>
        /// <param name="table">Table concernÃ©e.</param>
        /// <param name="fields">Liste des champs concernÃ©e.</param>
        /// <param name="AutoCalCul">Liste des Lien avec les auto-calculs.</param>
        public InstructionInsert(string table, Fields fields, params AutoCalCul[] AutoCalCul) : this(table, fields)
        {
            _AutoCalCuls.AddRange(AutoCalCul);
        }

        /// <summary>
        /// GÃ©nÃ¨re la requete SQL sans la localiser dans le temps.
        /// </summary>
        /// <returns>Instruction SQL brute.</returns>
        protected internal override string _SqlQuery()
        {
            StringBuilder SQL = new StringBuilder();

            SQL.Append("INSERT INTO ");
            SQL.Append(_Table);
            SQL.Append(" (");

            foreach (Field Field in _Fields)
            {
                // Each column is followed by " ,", and the last two characters are cut right
                // after. At least one field is required, since otherwise the cut removes " (" from
                // the prefix.
                SQL.AppendFormat("{0} ,", Field.Champ);
            }
            SQL = SQL.Remove(SQL.Length - 2, 2);
            SQL.Append(") VALUES (");

            foreach (Field Field in _Fields)
            {
                // This check runs only in direct (non-replicated) execution, and before SafeValue
                // renders the field, so the rendered value is the one checked against the table.
                if (Field is AutoIncrementStringField && TypeInstruction == TypeInstruction.Normal)
                {
                    // C'est un autoincrement string qui n'est pas prÃ©sent en replication.
                    // On compare avec SQL avant d'ajouter la valeur comprendre les numÃ©ros
                    // Exemple CreerBon1, CreerBon2 => on met Ã  jour SQL avec le max de la table
                    ((AutoIncrementStringField) Field).AssureUnicity(_Operation._OperationProgressTraitment, _Operation._SqlConnection, Table);
                }

                // Values follow the column order, because both loops walk _Fields.
                SQL.Append(Field.SafeValue(_Operation._Environment, _Operation._SqlConnection, false));
                SQL.Append(", ");
            }
            SQL = SQL.Remove(SQL.Length - 2, 2);
            SQL.Append(")");

            return SQL.ToString();
        }

        /// <summary>
        /// Attribut la requÃªte d'executer, en cas d'erreur, la requette de mise a jour.
        /// </summary>
        /// <param name="Operation">espace de l'oepÃ©ration en cours</param>
        /// <param name="Version">Version actuel de la base (toujours 2.0)</param>
        /// <param name="NoReturns">Ensemble des retours de l'instruction</param>
        protected internal override void _WriteSql(Operation Operation, double Version, NoReturns NoReturns)
        {
            _InitEnvironement(Operation);
            NoReturn Retour = new NoReturn(this, Table);

            if (TypeInstruction == TypeInstruction.Replicateur)
            {
                WriteSqlReplicateur();
            }
            else
            {
                // Auto-calculations run before any internal number is assigned and get _DicMagic,
                // so they can use numbers issued by earlier instructions of the same operation.
                foreach (AutoCalCul AutoCalCul in _AutoCalCuls)
                {
                    AutoCalCul.CalCul(this, NoReturns, Operation._EspaceOperation._DicMagic);
                }

                // An empty internal-number value counts as absent, and only then is a new number
                // issued.
                if (!RechercheNoInterne())
                {
                    Retour.No_Interne = CalNoInterne();
                    MagicField ChampMagic = _Fields.ReturnObjectIfExists(_ChampInterne) as MagicField;

                    if (ChampMagic != null)
                    {
                        uint MagicID = ChampMagic.MagicID;
                        // The first instruction to register a magic ID keeps it, and later ones
                        // with the same ID do not overwrite the mapping. InstructionUpdate
                        // resolves magic numbers through this dictionary.
                        if (!Operation._EspaceOperation._DicMagic.ContainsKey(MagicID))
                        {
                            Operation._EspaceOperation._DicMagic.Add(MagicID, new NoReturns.IDRetour(MagicID, Retour.No_Interne.ToString(), true));
                        }
                    }

                    String NoInterne = Retour.No_Interne.ToString();

                    // The internal field is added once the number is known, so the INSERT carries
                    // it.
                    _Fields.Add(new Field(ChampInterne(), NoInterne));

                    _ForceNoInterne(NoInterne);
                }
                _Execute();
            }
            // Once executed, the instruction switches to replicator mode, so a later replay takes
            // the WriteSqlReplicateur path instead of issuing a new number.
            TypeInstruction = TypeInstruction.Replicateur;

            if (Instructions.Count != 0)
            {
                // Child instructions run after this insert, with the same operation and return
                // list.
                foreach (Instruction Instruction in Instructions)
                {
                    Instruction._WriteSql(Operation, Version, NoReturns);
                }
            }
            // The return is added after the children, so their returns come before this one. In
            // replicator mode No_Interne is left unset.
            NoReturns.Add(Retour);
        }

        /// <summary>
        /// Application d'insertion avec la correction des erreurs et la gÃ©nÃ©ration des mises Ã  jour automatiques.
        /// </summary>
        protected void WriteSqlReplicateur()
        {
            _ChangeNumeroKey();

            // A row already holding this internal number is only logged as a warning, and nothing
            // is written.
            if (!_Exist())
            {
                if (!_ExistChampUnique())
                {
                    _Execute();

                    // On TLR with _ForceUpdateMaster, the insert is followed by an update with a
                    // new replicator ID. UFields and the internal number are left out of it.
                    if (_Operation._Environment.Daemon.IsTLR && _ForceUpdateMaster)
                    {
                        Fields fieldsUpdate = new Fields();

                        foreach (Field Field in _Fields)
                        {
                            if (!(Field is UField) && Field.Champ != _ChampInterne)
                            {
                                fieldsUpdate.Add(Field);
                            }
                        }

                        // An update is queued only when some field other than UFields and the
                        // internal number remains.
                        if (fieldsUpdate.Count > 0)
                        {
                            string Numeros = _ReturnChampUnique(ref fieldsUpdate);

                            InstructionUpdate upd = new InstructionUpdate(_Table, fieldsUpdate, Numeros);
                            upd.NewIdReplicateur();

                            AddUpdate(upd);
                        }
                    }
                }
                else
                {
                    // If another row already uses the unique fields, nothing is inserted. Instead
                    // the incoming number is mapped to that row's number.
                    Fields fieldsUpdate = new Fields();

                    foreach (Field Field in _Fields)
                    {
                        if (!(Field is UField) && Field.Champ != _ChampInterne)
                        {
                            fieldsUpdate.Add(Field);
                        }
                    }

                    if (fieldsUpdate.Count > 0)
                    {
                        string Numeros = _ReturnChampUnique(ref fieldsUpdate);

                        //On guarde l'ancienne valeur du numéro interne
                        string InitNoInterne = this._Fields.ValeurChamp(_ChampInterne);

                        // The mapping is recorded whether or not the daemon is TLR. Only the
                        // follow-up update depends on it.
                        this._GestionMappage(InitNoInterne, Numeros);

                        //Nous avons trouvé un doublon de champs uniques, nous supprimons les information du replicateur avant de le faire entrer en synchro. 
                        if (_Operation._Environment.Daemon.IsTLR)
                        {
                            InstructionUpdate updc = new InstructionUpdate(_Table, fieldsUpdate, Numeros);
                            updc.NewIdReplicateur();

                            AddUpdate(updc);
                        }
                    }
                }
            }
            else
            {
                _Operation._OperationProgressTraitment.Logs.Warning(new UEG_Exception(UEG_Errors.REP_InsertExistInterne, _Table, _Fields.ValeurChamp(_ChampInterne)));
            }
        }

        /// <summary>
        /// VÃ©rifie si il existe un numÃ©ro interne.
        /// </summary>
        /// <returns>VRAI si il existe</returns>
        protected bool RechercheNoInterne()
        {
            return RechercheNoInterne(this.Table);
        }

        /// <summary>
        /// VÃ©rifie si il existe un numÃ©ro interne.
        /// </summary>
        /// <param name="autretable">Table ou l'on recherche le numÃ©ro interne</param>
        /// <returns>VRAI si il existe</returns>
        protected bool RechercheNoInterne(string autretable)
        {
            // An empty value counts as no internal number.
            return (_Fields.ValeurChamp(ChampInterne(autretable)) != "");
        }

        /// <summary>
        /// Incremente le No_Interne pour ne pas avoir le mÃªme No_Interne sur 2 lignes de noms diffÃ©rentes.
        /// </summary>
        /// <param name="NoInterne">No_Interne de depart</param>
        /// <returns>No_Interne suivant</returns>
        public long IncNoInterne(Int64 NoInterne)
        {
            // The low 14 bits (mask 16383) hold the NUR and the bits above hold a counter. The
            // counter part is kept and stepped by one (16384), then the NUR goes back into the low
            // bits. Example: 49157 (3 × 16384 + 5) with NUR 5 gives 49152 + 16384 + 5 = 65541,
            // which is 4 × 16384 + 5. NUR must stay between 0 and 16383, or it spills into the
            // counter bits. The input's own low bits are dropped, so the result always carries
            // this instance's NUR.
            return (NoInterne & ~16383L) + 16384L + NUR;
        }

        /// <summary>
        /// RÃ©cupÃ¨re le numÃ©ro interne maximum Ã  partir de la base pour ce NUR.
        /// </summary>
        /// <param name="SqlConnection">Connection SQl avec la base</param>
        /// <param name="Table">Nom de la table</param>
        /// <param name="NoInterneField">Nom du champ Ã  rechcher dans la base</param>
        /// <param name="LicenceID">Identifiant de la licence</param>
        /// <param name="NUR">NUR</param>
        /// <returns></returns>
        public static long PreLoadMaxNoInterne(IDbConnection SqlConnection, string Table, string NoInterneField, string LicenceID, int NUR)
        {
            // This is the same static lock as CalNoInterne, so a preload cannot interleave with a
            // number being issued. Monitor locks are reentrant, so the nested SetMaxNoInterne call
            // does not block.
            lock (ObjSyncMaxNoInterne)
            {
                IDbCommand Command = SqlConnection.CreateCommand();

                Int64 NoNoInterneBase = 0;
                Int64 NoNoInterneH = 0;
                int S = 0;

                try
                {
                    // The timeout is in seconds: 10 800.
                    Command.CommandTimeout = 60 * 60 * 3;  // 3 hours 

                    // Looks only at rows whose low 14 bits equal this NUR. It takes their highest
                    // counter part and adds NUR back, giving the highest number already used for
                    // this NUR. With no such row the max is null and the result is NUR alone, so
                    // it is 0 only when NUR is 0.
                    Command.CommandText = String.Format("SELECT CASE WHEN max({1} & ~{0}) + {2} is null THEN {2} ELSE max({1} & ~{0})+ {2} END FROM {3} WHERE {1} & {0} = {2}",
                                                           16383L,
                                                           NoInterneField,
                                                           NUR,
                                                           Table);

                    NoNoInterneBase = Convert.ToInt64(Command.ExecuteScalar());

                    // The table name is embedded as a literal, so single quotes are doubled.
                    Command.CommandText = String.Format(@"SELECT max_no_interne FROM maxtable WHERE NomTable = '{0}'", Table.Replace("'", "''"));

                    IDataReader Reader = new DataVega(Command.ExecuteReader());
                    try
                    {
                        // If maxtable holds several rows for the table, the last one read wins. S
                        // counts them.
                        while (Reader.Read())
                        {
                            NoNoInterneH = Reader.GetInt64(0);
                            S++;
                        }
                    }
                    catch (Exception E)
                    {
                        throw new UEG_Exception(E, UEG_Errors.SQL_ExceptionWithDetail, Command.CommandText);
                    }
                    finally
                    {
                        Reader.Close();
                    }
                }
                catch (Exception E)
                {
                    throw new UEG_Exception(E, UEG_Errors.SQL_ExceptionWithDetail, Command.CommandText);
                }

                //NoNoInterneH : valeur du no_interne maximum enregistrée dans maxtable
                //NoNoInterneH & 16383L : permet de récupérer les 14 derniers bits du no_interne, ils correspondent au username replicateur. la valeur doit être 1 pour le serveur données.
                //ce message ce déclenche si la table du la precision des 14 catactères est différent du user replicateur, données = 1
                if ((NoNoInterneH & 16383L) != NUR && NoNoInterneH != 0)
                {
                    // A stored maximum whose low 14 bits name another NUR is refused rather than
                    // merged. A stored value of 0 means no maxtable row was read, and is accepted.
                    throw new UEG_Exception(UEG_Errors.UEG_BADNUR, NUR, NoNoInterneH & 16383L, NoNoInterneH);
                }

                // The larger of the table scan and the stored maximum wins, so a number recorded
                // in maxtable but absent from the table is never issued again.
                if (NoNoInterneBase < NoNoInterneH)
                {
                    NoNoInterneBase = NoNoInterneH;
                }

                // This seeds the cache that CalNoInterne steps from. The key combines table, NUR
                // and licence.
                SetMaxNoInterne(NoNoInterneBase, Table, NUR, LicenceID);

                if (NoNoInterneBase == 0)
                {
                    throw new UEG_Exception(UEG_Errors.SQL_ExceptionWithDetail, "no_interne = 0");
                }

                return NoNoInterneBase;
            }
        }

        /// <summary>
        /// RÃ©cupÃ¨re un numÃ©ro interne dÃ©jÃ  chargÃ© en mÃ©moire ou sinon recherche le numÃ©ro interne maximum Ã  partir de la base pour ce NUR.
        /// Puis on incrÃ©mente le numÃ©ro interne suivant
        /// </summary>
        /// <returns>Le numÃ©ro interne suivant</returns>
        public long CalNoInterne()
        {
            //Il arrivÃ© que plusieurs thread calcule le NoInterne en mÃªme temps
            //Il faut resoudre le probleme recupration, incrementation, sauvegarde atomiquement
            lock (ObjSyncMaxNoInterne)
            {
                IDbCommand Command = _Operation._SqlConnection.CreateCommand();

                // Zero means no cached value for this table, NUR and licence, on first use or
                // after ClearBuffer. Only then is the database read.
                Int64 maximumNoInterne = GetMaxNoInterne();

                if (maximumNoInterne == 0)
                {
                    Int64 NoNoInterneBase = 0;
                    Int64 NoNoInterneH = 0;
                    int S = 0;

                    try
                    {
                        Command.CommandTimeout = 60 * 60 * 3;  // 3 hours 

                        // This is the same query as in PreLoadMaxNoInterne, written with COALESCE.
                        // It returns the highest number already used for this NUR, or NUR alone
                        // when no row matches.
                        Command.CommandText = String.Format("SELECT COALESCE(MAX({1} & ~{0}), 0) + {2} FROM {3} WHERE {1} & {0} = {2}",
                                                               16383L,
                                                               this._ChampInterne,
                                                               NUR,
                                                               this._Table);

                        NoNoInterneBase = Convert.ToInt64(Command.ExecuteScalar());

                        Command.CommandText = String.Format(@"SELECT max_no_interne FROM maxtable WHERE NomTable = '{0}'", this._Table.Replace("'", "''"));

                        IDataReader Reader = new DataVega(Command.ExecuteReader());
                        try
                        {
                            while (Reader.Read())
                            {
                                NoNoInterneH = Reader.GetInt64(0);
                                S++;
                            }
                        }
                        catch (Exception E)
                        {
                            throw new UEG_Exception(E, UEG_Errors.SQL_ExceptionWithDetail, Command.CommandText);
                        }
                        finally
                        {
                            Reader.Close();
                        }
                    }
                    catch (Exception E)
                    {
                        throw new UEG_Exception(E, UEG_Errors.SQL_ExceptionWithDetail, Command.CommandText);
                    }

                    //NoNoInterneH : valeur du no_interne maximum enregistrée dans maxtable
                    //NoNoInterneH & 16383L : permet de récupérer les 14 derniers bits du no_interne, ils correspondent au username replicateur. la valeur doit être 1 pour le serveur données.
                    //ce message ce déclenche si la table du la precision des 14 catactères est différent du user replicateur, données = 1
                    if ((NoNoInterneH & 16383L) != NUR && NoNoInterneH != 0)
                    {
                        throw new UEG_Exception(UEG_Errors.UEG_BADNUR, NUR, NoNoInterneH & 16383L, NoNoInterneH);
                    }

                    if (NoNoInterneBase < NoNoInterneH)
                    {
                        NoNoInterneBase = NoNoInterneH;
                    }

                    maximumNoInterne = NoNoInterneBase;

                    // When no maxtable row exists for the table, the entry is recorded with Insert
                    // = true. The Max assignment further down keeps that flag.
                    if (S == 0)
                    {
                        if (!_Operation._EspaceOperation._DicInfoTableMax.ContainsKey(_Table))
                        {
                            Operation.InfoTableMax info = new Operation.InfoTableMax();
                            info.Insert = true;
                            info.Table = _Table;
                            info.Max = NoNoInterneBase.ToString();
                            _Operation._EspaceOperation._DicInfoTableMax.Add(_Table, info);
                        }
                        else
                        {
                            _Operation._EspaceOperation._DicInfoTableMax[_Table].Max = NoNoInterneBase.ToString();
                        }
                    }
                }


                // The loaded or cached value is the last number already used, so it is stepped
                // before being handed out.
                maximumNoInterne = this.IncNoInterne(maximumNoInterne);

                // The new value is stored back inside the lock, so read, increment and store form
                // one step across threads.
                this.SetMaxNoInterne(maximumNoInterne);

                if (maximumNoInterne == 0)
                {
                    throw new UEG_Exception(UEG_Errors.SQL_ExceptionWithDetail, "maxNoInterne = 0");
                }

                // An entry can be missing here only when a cached value was used or a maxtable row
                // existed, so Insert is false.
                if (!_Operation._EspaceOperation._DicInfoTableMax.ContainsKey(_Table))
                {
                    Operation.InfoTableMax info = new Operation.InfoTableMax();
                    info.Insert = false;
                    info.Table = _Table;
                    info.Max = maximumNoInterne.ToString();
                    _Operation._EspaceOperation._DicInfoTableMax.Add(_Table, info);
                }
                else
                {
                    _Operation._EspaceOperation._DicInfoTableMax[_Table].Max = maximumNoInterne.ToString();
                }

                return maximumNoInterne;
            }
        }

        /// <summary>
        /// Objet de synchronisation du gestionnaire des numéros internes
        /// </summary>
        [NonSerialized, XmlIgnore]
        private static readonly Object ObjSyncMaxNoInterne = new Object();

        /// <summary>
        /// Gestionnaire des numÃ©ros internes utilisÃ©s dans la base de donnÃ©e
        /// </summary>
        [NonSerialized, XmlIgnore]
        static private Dictionary<string, Int64> _ListeH = new Dictionary<string, Int64>();

        /// <summary>
        /// RÃ©cupÃ¨re un numÃ©ro interne dÃ©jÃ  chargÃ© en mÃ©moire ou sinon 0
        /// </summary>
        /// <param name="Table">Nom de la table</param>
        /// <param name="LicenceID">IndentitÃ© de la licence</param>
        /// <param name="NUR">id SGBD</param>
        /// <returns>Le numÃ©ro interne chargÃ© en mÃ©moire</returns>
        public static long GetMaxNoInterne(string Table, string LicenceID, int NUR)
        {
            lock (ObjSyncMaxNoInterne)
            {
                // The key is table, NUR and licence joined by '-'. It must match the format used
                // in SetMaxNoInterne.
                var tableKey = string.Format("{0}-{1}-{2}", Table, NUR, LicenceID);

                if (_ListeH.ContainsKey(tableKey))
                {
                    return _ListeH[tableKey];
                }
                else
                {
                    // Zero doubles as "not loaded", and CalNoInterne relies on it to trigger a
                    // database read.
                    return 0;
                }
            }
        }

        /// <summary>
        /// RÃ©cupÃ¨re un numÃ©ro interne dÃ©jÃ  chargÃ© en mÃ©moire ou sinon 0
        /// </summary>
        /// <returns>Le numÃ©ro interne chargÃ© en mÃ©moire</returns>
        protected virtual long GetMaxNoInterne()
        {
            return GetMaxNoInterne(_Table, _Operation._Environment.Daemon.Licence.LicenceID, NUR);
        }

        /// <summary>
        /// Ajoute un numÃ©ro interne au buffer
        /// </summary>
        /// <param name="value">valeur du numÃ©ro interne</param>
        protected virtual void SetMaxNoInterne(long value)
        {
            SetMaxNoInterne(value, _Table, NUR, _Operation._Environment.Daemon.Licence.LicenceID);
        }

        /// <summary>
        /// Ajoute un numÃ©ro interne au buffer
        /// </summary>
        /// <param name="value">valeur du numÃ©ro interne</param>
        /// <param name="Table">Nom de la table</param>
        /// <param name="NUR">id SGBD</param>
        /// <param name="LicenceID">Identifiant de la licence</param>
        protected static void SetMaxNoInterne(long value, string Table, int NUR, string LicenceID)
        {
            lock (ObjSyncMaxNoInterne)
            {
                string tableKey = string.Format("{0}-{1}-{2}", Table, NUR, LicenceID);

                if (_ListeH.ContainsKey(tableKey))
                {
                    _ListeH[tableKey] = value;
                }
                else
                {
                    _ListeH.Add(tableKey, value);
                }
            }
        }

        public static void ClearBuffer()
        {
            lock (ObjSyncMaxNoInterne)
            {
                // Once cleared, the next CalNoInterne for each key reloads the maximum from the
                // database.
                _ListeH.Clear();
            }
        }
    }
}
