/*
 * Declares three instructions that write to the shop database during an Operation. DupliqueArticle
 * turns one model number (no_critmod) into InstArticle children for the missing shop/size pairs.
 * InstPrepaInventaire updates or inserts invarticle rows for one inventory. InstructionTache loads
 * a plugin class by name and writes the instructions it returns. Each _WriteSql calls
 * _InitEnvironement first, builds a NoReturn log, runs SQL on _Operation._SqlConnection, and adds
 * the log to NoReturns last. Values are bound through a per-class AjouteParametre helper.
 */
using System;
using System.Collections.Generic;
using System.Text;
using logger;
using RepCommon;

namespace RepGestionBase.Replication
{
    /// <summary>
    /// Writes no article row itself. Its only effect is to queue and write generated InstArticle
    /// children through the inherited Instructions list.
    /// </summary>
    public class DupliqueArticle : InstInsToUpdate
    {

        public DupliqueArticle() { }
        /// <summary>
        /// The single key field no_critmod is what _WriteSql later reads back with
        /// _Fields.ValeurChamp.
        /// </summary>
        public DupliqueArticle(string No_CritMod) : base("article", new Field[] { new Field("no_critmod", No_CritMod) }) { }

        #region Surcharges
        /// <summary>
        /// Generation only happens in Poste mode with GenerationAllArticle or GenerationAllPrix
        /// set. In every other case only the instructions already in Instructions are written.
        /// </summary>
        protected internal override void _WriteSql(Operation Operation, double Version, NoReturns NoReturns)
        {
            _InitEnvironement(Operation);
            NoReturn Logs = new NoReturn(this, _Table);
            
            if (TypeInstruction == TypeInstruction.Replicateur)
            {
                // This runs before no_critmod is read below, so the lookups use the value as left
                // by _ChangeNumeroKey.
                _ChangeNumeroKey();
            }
            string Sql = "";
            System.Data.IDbCommand command = null;
            bool pm = false;
            string No_Critmod = _Fields.ValeurChamp("no_critmod");

            if (TypeInstruction == TypeInstruction.Poste)
            {
                if (Operation._Environment.UserParams.Comportement.GenerationAllArticle || Operation._Environment.UserParams.Comportement.GenerationAllPrix )
                {
                    // ExecuteScalar returns null when no critmod row matches, and
                    // Convert.ToBoolean(null) gives false. pm only changes which query the
                    // GenerationAllPrix branch uses.
                    Sql = " SELECT pm FROM critmod WHERE no_critmod = @no_critmod";
                    command = _Operation._SqlConnection.CreateCommand();
                    command.CommandText = Sql;
                    AjouteParametre(command, "@no_critmod", No_Critmod);
                    pm = Convert.ToBoolean(command.ExecuteScalar());

                    List<_Article> _Articles = new List<_Article>();
                    System.Data.IDataReader reader = null;
                    // The else-if makes GenerationAllArticle win when both flags are set.
                    if (Operation._Environment.UserParams.Comportement.GenerationAllArticle)
                    {
                        // Crosses every shop with every size already used by some article of this
                        // model, keeping pairs that have no article. Example: shops 1 and 2, sizes
                        // S and M, only (1,S) existing gives (1,M), (2,S) and (2,M).
                        Sql = "SELECT m.no_magasin, lt.no_libtaille, a.no_article FROM magasin AS m LEFT JOIN libtaille AS lt ON(lt.no_libtaille IN(SELECT DISTINCT a1.no_libtaille FROM article AS a1 WHERE a1.no_critmod = @no_critmod)) LEFT JOIN article AS a ON(a.no_magasin = m.no_magasin AND a.no_critmod = @no_critmod  and lt.no_libtaille = a.no_libtaille) WHERE a.no_article IS NULL";
                        command = _Operation._SqlConnection.CreateCommand();
                        command.CommandText = Sql;
                        AjouteParametre(command, "@no_critmod", No_Critmod);
                        reader = null;
                        try
                        {
                            // The finally block closes the reader even if Read throws, so the
                            // connection can run the next command.
                            reader = new DataZalvaren(command.ExecuteReader());
                            while (reader.Read())
                            {
                                _Article art = new _Article();
                                art.No_Magasin = reader.GetString(0);
                                art.No_Libtaille = reader.GetString(1);
           
                                _Articles.Add(art);
                            }
                        }
                        finally
                        {
                            if (reader != null)
                                reader.Close();
                            reader = null;
                        }
                    }
                    else if (Operation._Environment.UserParams.Comportement.GenerationAllPrix )
                    {
                        // When pm is false, grouping by shop with MIN keeps one row per shop that
                        // lacks an article. Only the smallest size is generated there. When pm is
                        // true, every missing pair is returned, as in the GenerationAllArticle
                        // query.
                        if (!pm)        // sans taille
                            Sql = "SELECT m.no_magasin, MIN(lt.no_libtaille) FROM magasin AS m LEFT JOIN libtaille AS lt ON(lt.no_libtaille IN(SELECT DISTINCT a1.no_libtaille FROM article AS a1 WHERE a1.no_critmod = @no_critmod)) LEFT JOIN article AS a ON(a.no_magasin = m.no_magasin AND a.no_critmod = @no_critmod and lt.no_libtaille = a.no_libtaille) WHERE a.no_article IS NULL GROUP BY m.no_magasin, a.no_article, m.code_magasin";
                        else
                            Sql = "SELECT m.no_magasin, lt.no_libtaille, a.no_article FROM magasin AS m LEFT JOIN libtaille AS lt ON(lt.no_libtaille IN(SELECT DISTINCT a1.no_libtaille FROM article AS a1 WHERE a1.no_critmod = @no_critmod)) LEFT JOIN article AS a ON(a.no_magasin = m.no_magasin AND a.no_critmod = @no_critmod and lt.no_libtaille = a.no_libtaille) WHERE a.no_article IS NULL";
                        command = _Operation._SqlConnection.CreateCommand();
                        command.CommandText = Sql;
                        AjouteParametre(command, "@no_critmod", No_Critmod);
                        reader = null;
                        try
                        {
                            reader = new DataZalvaren(command.ExecuteReader());
                            while (reader.Read())
                            {
                                _Article art = new _Article();
                                art.No_Magasin = reader.GetString(0);
                                art.No_Libtaille = reader.GetString(1);

                                _Articles.Add(art);
                            }
                        }
                        finally
                        {
                            if (reader != null)
                                reader.Close();
                            reader = null;
                        }
                    }

                    // Rows whose size is null or empty are skipped. Each remaining pair becomes an
                    // InstArticle with a fresh replicator id and GenerationArticle set to false.
                    foreach (_Article art in _Articles)
                    {
                        if (art.No_Libtaille != null && art.No_Libtaille != "")
                        {
                            InstArticle instA = new InstArticle(No_Critmod, art.No_Magasin, art.No_Libtaille);
                            instA.NewIdReplicateur();
                            instA.GenerationArticle = false;
                            Instructions.Add(instA);
                        }
                    }

                }

            }

            // Children, whether generated above or queued earlier, share this Operation, Version
            // and NoReturns. Their logs are therefore added before this instruction's own log.
            if (Instructions.Count != 0)
            {
                foreach (Instruction I in Instructions)
                    I._WriteSql(Operation, Version, NoReturns);
            }



            // After one run the instruction is in Replicateur mode, so a later run takes the
            // _ChangeNumeroKey path and skips generation.
            TypeInstruction = TypeInstruction.Replicateur;
            NoReturns.Add(Logs);
        }

        /// <summary>
        /// One shop/size pair read from the queries. The empty-string defaults fall under the skip
        /// test in the foreach.
        /// </summary>
        private class _Article
        {
            public string No_Magasin = "";
            public string No_Libtaille = "";
        }

        /// <summary>
        /// Null values become DBNull.Value so the provider sends SQL NULL instead of failing on a
        /// missing value.
        /// </summary>
        private static void AjouteParametre(System.Data.IDbCommand command, string nom, object valeur)
        {
            System.Data.IDbDataParameter p = command.CreateParameter();
            p.ParameterName = nom;
            p.Value = valeur ?? DBNull.Value;
            command.Parameters.Add(p);
        }



        #endregion

    }
    /// <summary>
    /// Writes each InstPrepaJob of Arts into invarticle for NoInvent: it tries an UPDATE first and
    /// inserts only when no row was changed.
    /// </summary>
    [ Obsolete ]
    public class InstPrepaInventaire : InstructionInsert
    {
        public string NoMagasin = "";
        public string NoInvent = "";
        public bool ClearQSI = true;

        /// <summary>
        /// One inventory line. NIA is the invarticle number, NA the article number, QS goes into
        /// qsr and qsb, and PAMP goes into pamp. GetNo and ChangeNo let TraitementMasseMappage
        /// renumber NA and NIA by field name.
        /// </summary>
        public class InstPrepaJob : IMasseMappableObject
        {
            public string NIA = "";
            public string NA = "";
            public int QS;
            public decimal PAMP;

            /// <summary>
            /// Any name other than "NA" selects NIA.
            /// </summary>
            public string GetNo(string Champ)
            {
                if (Champ == "NA")
                {
                    return NA;
                }
                else
                {
                    return NIA;
                }
            }

            public void ChangeNo(string Champ, string NewNo )
            {
                if (Champ == "NA")
                {
                    NA = NewNo;
                }
                else 
                {
                    NIA = NewNo;
                }
            }
        }


        /// <summary>
        /// An empty array by default, so the loop in _WriteSql runs zero times when nothing is set.
        /// </summary>
        public InstPrepaJob[] Arts = new InstPrepaJob[] { };


        public InstPrepaInventaire()
        {
            Table = "invarticle";
            
        }
        public InstPrepaInventaire(string NoInvent, string NoMagasin,bool Clear) : this()
        {
            this.NoInvent = NoInvent;
            this.NoMagasin = NoMagasin;
            this.ClearQSI = Clear;
        }



        #region Surcharges
        protected internal override void _WriteSql(Operation Operation,  double Version , NoReturns NoReturns)
        {
            string Sql = "";
            try
            {
                _InitEnvironement(Operation);
                NoReturn Logs = new NoReturn(this, _Table);

                // In Replicateur mode the inventory number and every line's NA and NIA are
                // remapped before any SQL is built.
                if (TypeInstruction == TypeInstruction.Replicateur)
                {
                    NoInvent = _ReturnRNoInterne("no_invent", NoInvent, "invent");
                    TraitementMasseMappage("article", "NA", Arts);
                    TraitementMasseMappage("invarticle", "NIA", Arts);
                }

                foreach (InstPrepaJob Art in this.Arts)
                {
                    string Where;
                    // A line without NIA is matched by inventory and article. A line with NIA is
                    // matched by its own key. Example: NIA "" and NA "A1" match
                    // no_invent=@no_invent AND no_article=@no_article.
                    if (Art.NIA == "" || Art.NIA == null)
                    {
                        Where = "no_invent = @no_invent AND no_article = @no_article";
                    }
                    else
                    {
                        Where = "no_invarticle = @no_invarticle";
                    }


                    System.Data.IDbCommand command = _Operation._SqlConnection.CreateCommand();
                    // Both forms set qsr and qsb to QS and write pamp through
                    // StringSQL.FormatSQLDecimal. ClearQSI also resets qsi to 0.
                    if (ClearQSI)
                    {
                        command.CommandText = string.Format("UPDATE invarticle SET no_invent = @no_invent, no_article = @no_article, qsr = {0}, qsb = {0}, pamp = '{1}', qsi = 0 WHERE " + Where, Art.QS, StringSQL.FormatSQLDecimal(Art.PAMP));
                    }
                    else
                    {
                        command.CommandText = string.Format("UPDATE invarticle SET no_invent = @no_invent, no_article = @no_article, qsr = {0}, qsb = {0}, pamp = '{1}' WHERE  " + Where, Art.QS, StringSQL.FormatSQLDecimal(Art.PAMP));
                    }
                    AjouteParametre(command, "@no_invent", NoInvent);
                    AjouteParametre(command, "@no_article", Art.NA);
                    if (!(Art.NIA == "" || Art.NIA == null))
                        AjouteParametre(command, "@no_invarticle", Art.NIA);
                    // Zero rows updated leads to an insert. If NIA was empty, a new internal
                    // number is computed, stored on the line and in the log, and passed to
                    // _ForceNoInterne before the INSERT uses it. The insert always sets qsi 0 and
                    // decote '0'.
                    if (command.ExecuteNonQuery() == 0)
                    {
                        if (Art.NIA == "" || Art.NIA == null)
                        {
                            Logs.No_Interne = CalNoInterne();
                            Art.NIA = Logs.No_Interne.ToString();
                            _ForceNoInterne(Art.NIA);
                        }
                        command = _Operation._SqlConnection.CreateCommand();
                        command.CommandText = string.Format( "INSERT INTO invarticle (no_invarticle, no_article, no_invent, qsr, qsb, qsi, pamp, decote) VALUES (@no_invarticle,@no_article,@no_invent,{0},{0},0,'{1}','0')", Art.QS, StringSQL.FormatSQLDecimal(Art.PAMP));
                        AjouteParametre(command, "@no_invarticle", Art.NIA);
                        AjouteParametre(command, "@no_article", Art.NA);
                        AjouteParametre(command, "@no_invent", NoInvent);
                        command.ExecuteNonQuery();
                    }

                }
                // Set before child instructions run. Their own writes and logs follow the
                // inventory lines.
                TypeInstruction = TypeInstruction.Replicateur;
                if (Instructions.Count != 0)
                {
                    foreach (Instruction I in Instructions)
                        I._WriteSql(Operation, Version, NoReturns);
                }

                NoReturns.Add(Logs);
            }
            catch (Exception err)
            {
                // Every failure in the block, including those raised by children, is wrapped once
                // more with code 0.
                throw new UEG_Exception(err, 0, new object[] { Sql }) ;
            }
        }

        private static void AjouteParametre(System.Data.IDbCommand command, string nom, object valeur)
        {
            System.Data.IDbDataParameter p = command.CreateParameter();
            p.ParameterName = nom;
            p.Value = valeur ?? DBNull.Value;
            command.Parameters.Add(p);
        }
        #endregion


    }
    /// <summary>
    /// Instruction d'activation d'un plugin sur le magasin.
    /// Le plugin doit être une instance de IInstructionPlugin
    /// </summary>
    public class InstructionTache : Instruction
    {
        /// <summary>
        /// Extra tables written by the plugin. The first table given to InitialisationTable goes to
        /// _Table, not here.
        /// </summary>
        private List<string> _Tables = new List<string>();
        private string _PlugIn = "";
        private object[] _Args;

        /// <summary>
        /// Toute les tables qui seront écrites par le plugIn
        /// </summary>
        public System.Collections.Generic.List<string> Tables
        {
            get { return _Tables; }
        }
        /// <summary>
        /// Le chemin d'accès a la class du plugIn
        /// </summary>
        public string PlugIn
        {
            get { return _PlugIn; }
            set { _PlugIn = value; }
        }
        /// <summary>
        /// Les arguments passé au PlugIn
        /// </summary>
        public Object[] Args
        {
            get { return _Args; }
            set { _Args = value; }
        }
        public InstructionTache() { }

        /// <summary>
        /// Constructeur avec le Plugin
        /// </summary>
        /// <param name="Plugin"></param>
        /// <param name="Args"></param>
        public InstructionTache(string Plugin, params Object[] Args) : this()
        {
            _PlugIn = Plugin;
            _Args = Args;
        }
        public InstructionTache(string Plugin, string[] Tables, params Object[] Args) : this(Plugin, Args)
        {
            InitialisationTable(Tables);
        }

        public void InitialisationTable(params string[] Tables)
        {
            // Example: ("a","b","c") gives _Table "a" and Tables ["b","c"]. An empty array throws
            // at Tables[0].
            _Table = Tables[0];
            foreach (string s in Tables)
                _Tables.Add(s);
            //on enleve la premiere table qui sera _Table
            _Tables.RemoveAt(0);
        }

        #region Surcharges
        protected internal override string _SqlQuery()
        {
            // A plugin instruction has no single query of its own. All its work goes through
            // _WriteSql.
            throw new System.NotSupportedException();
        }
        protected internal override void _WriteSql(Operation Operation, double Version, NoReturns NoReturns)
        {
            _InitEnvironement(Operation);
            NoReturn Logs = new NoReturn(this, "ULogInfo");
            Logs.Tag = null;
            // throwOnError is false and ignoreCase is true, so an unknown name returns null. That
            // case and a type not implementing IInstructionPlugin both raise the same
            // UEG_Exception. A name without an assembly is looked up only in the calling assembly
            // and mscorlib.
            Type T = Type.GetType(this._PlugIn, false, true);
            if (T == null)
            {
                throw new UEG_Exception(16777364, new object[] { });
            }
            // Needs a public parameterless constructor on the plugin type.
            Object o = Activator.CreateInstance(T);

            IInstructionPlugin p = o as IInstructionPlugin;

            if (p == null)
            {
                throw new UEG_Exception(16777364, new object[] { });
            }

            try
            {
                // Each instruction returned by Run is written immediately with the same Operation
                // and NoReturns.
                foreach (Instruction I in p.Run(Operation, this, this._Args))
                    I._WriteSql(Operation, Version, NoReturns);
                // The tag and No_Interne are set only after every returned instruction succeeded.
                // On failure the exception leaves before the log is added.
                Logs.Tag = p.ULogInfo.ToXml();
                Logs.No_Interne = 1;
            }
            catch (System.Exception err)
            {
                throw new UEG_Exception(err, 16777365, new object[] { p.GetTraitmentName() });
            }


            NoReturns.Add(Logs);
        }
        #endregion

    }
}
