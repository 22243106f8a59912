/*
 * Replicates one row of the article table from incoming fields, and for a new critmod or size
 * first queues the code rows and critcode links that the article depends on. _WriteSql drives the
 * work: on insertion it fills blank magic fields from the operation's magic dictionary. It then
 * creates or reuses code instructions per critmod and size, and either writes a new article with
 * prices guessed by GuessPrice or points the row at an article that already exists. Every cache
 * lives in Operation._EspaceOperation and is keyed by hyphen-joined strings, so all article
 * instructions of one operation share what earlier ones loaded or created. Child instructions are
 * written after the article itself, and the instruction then switches to Update.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Linq;
using System.Text;
using logger;
using RepGestionSQL;
using RepCommon;
using TemplateObjet;

namespace RepGestionBase.Replication
{
    /// <summary>
    /// Instruction for the "article" table; its _WriteSql handles insertions and updates
    /// differently and leaves the instance in Update mode afterwards.
    /// </summary>
    public class InstArticle : InstInsToUpdate
    {
        /// <summary>
        /// When false, the first insertion seen for a critmod does not queue a DupliqueArticle,
        /// even if the user settings ask for full article or price generation; defaults to true.
        /// </summary>
        private bool _GenerationArticle = true;
        public bool GenerationArticle
        {
            get { return _GenerationArticle; }
            set { _GenerationArticle = value; }
        }

        public InstArticle() : base() { }
        /// <summary>
        /// Every field-based constructor fixes the target table to "article".
        /// </summary>
        public InstArticle(params Field[] fields) :
            base("article", fields) { }
        public InstArticle(Fields fields)
            : base("article", fields) { }
        public InstArticle(string[] Keys, Field[] fields) :
            base("article", Keys, fields)
        { }
        public InstArticle(string[] Keys, Fields fields)
            : base("article", Keys, fields)
        { }
        /// <summary>
        /// Builds the three fields that _WriteSql reads by name to form all of its cache keys; no
        /// key columns are passed to the base class.
        /// </summary>
        public InstArticle(string No_CritMod, string No_Magasin, string No_LibTaille) :
            this(new Field[] { 
                new Field("no_critmod", No_CritMod), 
                new Field("no_magasin", No_Magasin),
                new Field("no_libtaille", No_LibTaille) 
            })
        { }

        #region WriteSql
        /// <summary>
        /// For store M1, critmod C7 and size S3, the cache keys used below are "C7" for the pm
        /// flag, "C7-S3" for code existence, "M1-C7" for whether articles were loaded, and
        /// "M1-C7-S3" for the article number. On insertion it fills unresolved magic fields, makes
        /// sure each needed code row exists, then writes or reuses the article. Queued child
        /// instructions are written last, and the internal number is reported through NoReturns.
        /// </summary>
        protected internal override void _WriteSql(Operation Operation, double Version, NoReturns NoReturns)
        {
            _InitEnvironement(Operation);
            // Set only when the blank magic field is this table's internal-number column; its
            // MagicID is registered in _DicMagic once the article number is known, either new or
            // reused.
            MagicField f_InternalMagic = null;
            // Magic resolution runs only for insertions; updates go through _ChangeNumeroKey
            // instead.
            if (TypeInstruction == TypeInstruction.Update)
            {
                _ChangeNumeroKey();
            }
            else
            {
                // Resolved fields are collected here and appended after the loop, so _Fields is
                // not changed while it is being enumerated.
                List<Field> ListResult = new List<Field>();
                foreach (Field f in _Fields)
                {
                    // Only blank or "%nil%" fields are examined. A magic field whose ID is already
                    // known is resolved, and a blank internal-number field is deferred. Any other
                    // blank magic field throws, while "%nil%" and blank non-magic fields are left
                    // as they are.
                    if (f.Value == "" || f.Value == "%nil%")
                    {
                        if (f is MagicField)
                        {
                            uint key = (f as MagicField).MagicID;
                            if (Operation._EspaceOperation._DicMagic.ContainsKey(key))
                            {
                                // The resolved value is added as a new field under the same column
                                // name; the blank original stays in _Fields.
                                ListResult.Add(new Field(f.Champ, Operation._EspaceOperation._DicMagic[key].Valeur));
                            }
                            else if (ChampInterne() == f.Champ)
                            {
                                f_InternalMagic = f as MagicField;
                            }
                            else if (f.Value != "%nil%")
                            {
                                // A blank magic field that is neither known nor the
                                // internal-number column cannot be filled later in this method, so
                                // the instruction is rejected with the table and column names.
                                throw new UEG_Exception(16777373, Table, f.Champ);
                            }
                        }
                    }
                }
                foreach (var item in ListResult)
                {
                    _Fields.Add(item);
                }
            }

            // These three values come from _Fields after magic resolution, so a key column
            // supplied as a magic ID has its resolved entry present by this point.
            string No_Magasin = _Fields.ValeurChamp("no_magasin");
            string No_CritMod = _Fields.ValeurChamp("no_critmod");
            string No_LibTaille = _Fields.ValeurChamp("no_libtaille");

            #region GestionArticle
            // _DicCritmod doubles as a marker that a critmod has already been loaded in this
            // operation. Only the first insertion for a critmod runs these queries and may queue
            // the DupliqueArticle.
            if (TypeInstruction == RepCommon.TypeInstruction.Insertion)
            {
                if (!_Operation._EspaceOperation._DicCritmod.ContainsKey(No_CritMod))
                {
                    // Caches the critmod's pm flag, which AddArticle later reads to decide whether
                    // prices are per size.
                    _Execute(string.Format("SELECT pm FROM critmod WHERE no_critmod = '{0}'", StringSQL.AddSlash(No_CritMod)),
                        (Reader, SqlDataResult) =>
                        {
                            SqlDataResult.DataReader.Read();
                            _Operation._EspaceOperation._DicCritmod.Add(No_CritMod, SqlDataResult.DataReader.GetBoolean(0));
                        });
                    // The type goes into {0} and the critmod into {1}. Each size already linked to
                    // a type-0 code is recorded as "critmod-size", so no second code is queued for
                    // it below.
                    _Execute(string.Format("SELECT DISTINCT cc.no_libtaille FROM critcode AS cc LEFT JOIN code AS c ON(cc.no_code = c.no_code) WHERE cc.no_critmod = '{1}' AND c.type = {0}", 0, StringSQL.AddSlash(No_CritMod)),
                        (Reader, SqlDataResult) =>
                        {
                            while (SqlDataResult.DataReader.Read())
                            {
                                string key = string.Format("{0}-{1}", No_CritMod, SqlDataResult.DataReader.GetString(0));
                                _Operation._EspaceOperation._DicCountTaille.Add(key, true);
                            }
                        });
                    // The same preload is done for type-1 codes, but only when gencod generation
                    // is on, because only then is _DicCountTailleGencod consulted.
                    if (Operation._Environment.UserParams.Comportement.GenerationGencod)
                    {
                        _Execute(string.Format("SELECT DISTINCT cc.no_libtaille FROM critcode AS cc LEFT JOIN code AS c ON(cc.no_code = c.no_code) WHERE cc.no_critmod = '{1}' AND c.type = {0}", 1, StringSQL.AddSlash(No_CritMod)),
                            (Reader, SqlDataResult) =>
                            {
                                while (SqlDataResult.DataReader.Read())
                                {
                                    string key = string.Format("{0}-{1}", No_CritMod, SqlDataResult.DataReader.GetString(0));
                                    _Operation._EspaceOperation._DicCountTailleGencod.Add(key, true);
                                }
                            });
                    }
                    // This goes into Operation.Instructions, not this.Instructions, so it is not
                    // written by the child loop at the end of this method.
                    if (Operation._Environment.UserParams.Comportement.GenerationAllArticle || Operation._Environment.UserParams.Comportement.GenerationAllPrix)
                    {
                        if (_GenerationArticle)
                        {
                            Operation.Instructions.Add(new Replication.DupliqueArticle(No_CritMod).NewIdReplicateur());
                        }
                    }
                }
                // For example, critmod C7 and size S3 give "C7-S3"; this key is checked against
                // all three code caches.
                string sKey = string.Format("{0}-{1}", No_CritMod, No_LibTaille);
                // The key is marked before the code is queued, so a later article with the same
                // critmod and size in this operation does not queue a second type-0 code.
                if (!_Operation._EspaceOperation._DicCountTaille.ContainsKey(sKey))
                {
                    _Operation._EspaceOperation._DicCountTaille.Add(sKey, true);
                    InstructionInsert instCode = new InstructionInsert("code",
                        new Fields { new Field("code", ""),
                                    new Field("no_code", ""),
                                    new Field("type", 0) });
                    instCode.NewIdReplicateur();
                    // The code value is produced by an AutoCodeBarres calculation from its mask,
                    // with the critmod part listed before the size part.
                    instCode.AutoCalCuls.AddRange(new AutoCalCul[] { new AutoCodeBarres("00<id>______<key>", new TTypeDeCode[] { TTypeDeCode.Critmod, TTypeDeCode.Taille }) });
                    // The critcode link carries a blank no_code and is nested under the code
                    // instruction rather than added to this article's list.
                    InstInsLien instLien = new InstInsLien("critcode", new Fields { new Field("no_critmod", No_CritMod), new Field("no_libtaille", No_LibTaille), new Field("no_code", "") });
                    instLien.NewIdReplicateur();
                    instCode.Instructions.Add(instLien);
                    this.Instructions.Add(instCode);
                }
                // Type-1 codes are handled the same way, guarded by their own cache and by the
                // GenerationGencod setting.
                if (Operation._Environment.UserParams.Comportement.GenerationGencod && !_Operation._EspaceOperation._DicCountTailleGencod.ContainsKey(sKey))
                {
                    _Operation._EspaceOperation._DicCountTailleGencod.Add(sKey, true);
                    InstructionInsert instCode = new InstructionInsert("code",
                        new Fields { new Field("code", ""),
                                    new Field("no_code", ""),
                                    new Field("type", 1) });
                    instCode.NewIdReplicateur();
                    // An empty mask is replaced by a default and stored back into the shared
                    // settings object, so every later article in the operation uses the same mask.
                    if (Operation._Environment.UserParams.Comportement.MaskGencod == "")
                    {
                        Operation._Environment.UserParams.Comportement.MaskGencod = "20<id>______<key>";
                    }
                    // The code types here are listed size first and critmod second, the reverse of
                    // the type-0 code.
                    instCode.AutoCalCuls.AddRange(new AutoCalCul[] { new AutoCodeBarres(Operation._Environment.UserParams.Comportement.MaskGencod, new TTypeDeCode[] { TTypeDeCode.Taille, TTypeDeCode.Critmod }) });
                    InstInsLien instLien = new InstInsLien("critcode", new Fields { new Field("no_critmod", No_CritMod), new Field("no_libtaille", No_LibTaille), new Field("no_code", "") });
                    instLien.NewIdReplicateur();
                    instCode.Instructions.Add(instLien);
                    this.Instructions.Add(instCode);
                }
                
                // Script gencods are evaluated once per critmod and size. Each configured entry
                // with a non-empty mask may add one more type-1 code.
                if (Operation._Environment.UserParams.Comportement.GenerationScriptGencod && !_Operation._EspaceOperation._DicCountTailleScriptGencod.ContainsKey(sKey))
                {
                    _Operation._EspaceOperation._DicCountTailleScriptGencod.Add(sKey, true);

                    foreach (var item in Operation._Environment.UserParams.Comportement.GenerationScriptGencodParams.ScriptGencods)
                    {
                        if (item.MaskGencod != "")
                        {
                            // Filtre is a SQL scalar query formatted with {0} for the critmod and
                            // {1} for the size. It must return a boolean, because the result is
                            // cast to bool.
                            if (item.Filtre != "")
                            {
                                // With FiltreALaTaille the filter runs again for every size.
                                // Otherwise it runs once per filter text and the cached result is
                                // reused through the else branch. Only the first result for a
                                // given filter text is cached.
                                if (item.FiltreALaTaille || !_Operation._EspaceOperation._DicCountTailleScriptGencodTaille.ContainsKey(item.Filtre))
                                {
                                    bool existe = false;
                                    SQLDirectReader sdr = new
                                        SQLDirectReader(_Operation._SqlConnection, TypeQuery.Scalar, string.Format(item.Filtre, No_CritMod, No_LibTaille));
                                    sdr.DatasTraitment += (Reader, SqlDataResult) =>
                                    {
                                        existe = (bool)SqlDataResult.ScalarResult;
                                    };
                                    sdr.Execute(_Operation._OperationProgressTraitment);
                                    if (!_Operation._EspaceOperation._DicCountTailleScriptGencodTaille.ContainsKey(item.Filtre))
                                    {
                                        _Operation._EspaceOperation._DicCountTailleScriptGencodTaille.Add(item.Filtre, existe);
                                    }

                                    if (!existe)
                                    {
                                        // A false filter skips this entry only; the loop goes on
                                        // with the next configured mask.
                                        continue;
                                    }
                                }
                                else if (!item.FiltreALaTaille && !_Operation._EspaceOperation._DicCountTailleScriptGencodTaille[item.Filtre])
                                {
                                    continue;
                                }
                            }

                            // Before queueing, it checks whether this critmod and size already has
                            // exactly one type-1 code matching the mask.
                            bool existe2 = false;
                            // Turns the mask into a LIKE pattern of the same length. For example,
                            // "20<id>______<key>" becomes "20" followed by 4, then 6, then 1
                            // underscores, so it matches any 13-character trimmed code that starts
                            // with "20".
                            var correctgencod = item.MaskGencod.ToLower().Replace("<key>", "_").Replace("<id>", "____");
                            SQLDirectReader sdr2 =
                                new SQLDirectReader(
                                    _Operation._SqlConnection, TypeQuery.Scalar,
                                    string.Format("SELECT count(*) = 1 FROM code AS c LEFT JOIN critcode AS cc ON(cc.no_code = c.no_code) WHERE cc.no_critmod = '{0}' AND cc.no_libtaille = '{1}' AND c.type = 1 AND trim(both ' ' from code) like '{2}'",
                                        StringSQL.AddSlash(No_CritMod), StringSQL.AddSlash(No_LibTaille), correctgencod));
                            sdr2.DatasTraitment += (Reader, SqlDataResult) =>
                            {
                                existe2 = (bool)SqlDataResult.ScalarResult;
                            };
                            sdr2.Execute(_Operation._OperationProgressTraitment);
                            
                            // The code is queued only when no single matching code exists. This
                            // check reads the database, not the operation caches, so codes queued
                            // earlier in the same operation are not seen here.
                            if (!existe2)
                            {
                                InstructionInsert instCode = new InstructionInsert("code",
                                    new Fields { new Field("code", ""),
                                                new Field("no_code", ""),
                                                new Field("type", 1) });
                                instCode.NewIdReplicateur();
                                instCode.AutoCalCuls.AddRange(new AutoCalCul[] { new AutoCodeBarres(item.MaskGencod, new TTypeDeCode[] { TTypeDeCode.Taille, TTypeDeCode.Critmod }) });
                                InstInsLien instLien = new InstInsLien("critcode", new Fields { new Field("no_critmod", No_CritMod), new Field("no_libtaille", No_LibTaille), new Field("no_code", "") });
                                instLien.NewIdReplicateur();
                                instCode.Instructions.Add(instLien);
                                this.Instructions.Add(instCode);
                            }
                        }
                    }
                }
            }

            // Carries this article's internal number to NoReturns; it is added only after the
            // child instructions have been written.
            NoReturn r = new NoReturn(this, _Table);
            string sKeyArtDict = string.Format("{0}-{1}", No_Magasin, No_CritMod);
            // Existing articles are loaded once per store and critmod. All of that pair's sizes
            // are cached together as "store-critmod-size" mapped to no_article.
            if (!Operation._EspaceOperation._DicLectureArt.ContainsKey(sKeyArtDict))
            {
                Operation._EspaceOperation._DicLectureArt.Add(sKeyArtDict, true);
                _Execute(string.Format("SELECT DISTINCT a.no_libtaille, a.no_article FROM article AS a WHERE a.no_magasin = '{0}' AND a.no_critmod = '{1}'", StringSQL.AddSlash(No_Magasin), StringSQL.AddSlash(No_CritMod)),
                    (Reader, SqlDataResult) =>
                    {
                        while (SqlDataResult.DataReader.Read())
                        {
                            string Key_dico = string.Format("{0}-{1}-{2}", No_Magasin, No_CritMod, SqlDataResult.DataReader.GetString(0));
                            _Operation._EspaceOperation._DicExistArt.Add(Key_dico, SqlDataResult.DataReader.GetString(1));
                        }
                    });
            }

            // This key decides whether the incoming row becomes a new article or is folded into
            // one already in the database or already written in this operation.
            string KeyLibtailleDict = string.Format("{0}-{1}-{2}", No_Magasin, No_CritMod, No_LibTaille);
            if (!_Operation._EspaceOperation._DicExistArt.ContainsKey(KeyLibtailleDict))
            {
                if (TypeInstruction == TypeInstruction.Update)
                {
                    // On update the internal number comes from the incoming field; Convert.ToInt64
                    // throws if that value is not an integer string.
                    r.No_Interne = Convert.ToInt64(_Fields.ValeurChamp(_ChampInterne));
                }
                else
                {
                    // New number for the insertion. Registering it under the deferred MagicID lets
                    // later instructions in the operation resolve that ID through the lookup at
                    // the top of this method.
                    r.No_Interne = CalNoInterne();
                    if (f_InternalMagic != null)
                    {
                        Operation._EspaceOperation._DicMagic.Add(f_InternalMagic.MagicID,
                            new NoReturns.IDRetour(f_InternalMagic.MagicID, r.No_Interne.ToString(), true));
                    }
                    _Fields.Add(new Field(ChampInterne(), r.No_Interne));
                    _ForceNoInterne(r.No_Interne.ToString());


                    // Prices are only computed for a new article that is being inserted, never for
                    // updates or reused articles.
                    AddArticle(No_CritMod, No_Magasin, No_LibTaille);
                }
                _Execute();
                // Recording the number after the write makes a later row with the same store,
                // critmod and size reuse this article instead of inserting another.
                _Operation._EspaceOperation._DicExistArt.Add(KeyLibtailleDict, r.No_Interne.ToString());
                if (TypeInstruction == TypeInstruction.Insertion)
                {
                    // Each inserted article schedules an InsAddSolde for its critmod under the
                    // Solde tag.
                    AddDifferer(TagOperation.Solde, new Replication.InsAddSolde(No_CritMod).NewIdReplicateur(), No_CritMod, true, 30);
                }
            }
            else
            {
                // No _Execute happens in this branch: the row is not written again, and the
                // instruction is only pointed at the existing article number.
                if (TypeInstruction == TypeInstruction.Update)
                {
                    string sTempArtNoInterne = _Fields.ValeurChamp(_ChampInterne);
                    // An update carrying a different internal number than the cached article is
                    // mapped from its own number to the existing one before the fields are
                    // redirected.
                    if (_Operation._EspaceOperation._DicExistArt[KeyLibtailleDict] != sTempArtNoInterne)
                    {
                        _GestionMappage(sTempArtNoInterne, _Operation._EspaceOperation._DicExistArt[KeyLibtailleDict]);
                        _Fields.Add(new Field(ChampInterne(), _Operation._EspaceOperation._DicExistArt[KeyLibtailleDict]));
                        r.No_Interne = Convert.ToInt64(_Operation._EspaceOperation._DicExistArt[KeyLibtailleDict]);
                        _ForceNoInterne(_Operation._EspaceOperation._DicExistArt[KeyLibtailleDict]);
                    }
                }
                else
                {
                    // An insertion for an article that already exists reuses its number, including
                    // for the deferred magic ID, so later references resolve to the existing row.
                    if (f_InternalMagic != null)
                    {
                        Operation._EspaceOperation._DicMagic.Add(f_InternalMagic.MagicID,
                            new NoReturns.IDRetour(f_InternalMagic.MagicID, _Operation._EspaceOperation._DicExistArt[KeyLibtailleDict], true));
                    }
                    _Fields.Add(new Field(ChampInterne(), _Operation._EspaceOperation._DicExistArt[KeyLibtailleDict]));
                    r.No_Interne = Convert.ToInt64(_Operation._EspaceOperation._DicExistArt[KeyLibtailleDict]);
                    _ForceNoInterne(_Operation._EspaceOperation._DicExistArt[KeyLibtailleDict]);
                }
            }

            #endregion
            // Queued code instructions, each with its critcode link, are written after the article
            // in either branch.
            if (this.Instructions.Count != 0)
            {
                foreach (Instruction item in this.Instructions)
                {
                    item._WriteSql(Operation, Version, NoReturns);
                }
            }
            TypeInstruction = TypeInstruction.Update;//on change apres au cas ou il y a un intruction code avec un code instert
            // Added last, so NoReturns from the child instructions come before this article's own
            // entry.
            NoReturns.Add(r);
        }

        /// <summary>
        /// Adds every price column to the fields of a new article. Values given in the incoming
        /// fields are used; otherwise a GuessPrice cached per critmod and store, or per critmod,
        /// store and size, supplies them.
        /// </summary>
        protected virtual void AddArticle(string No_CritMod, string No_Magasin, string No_LibTaille)
        {
            // Repeats the lazy pm-flag load from _WriteSql, so this virtual method does not rely
            // on that step having run first.
            if (!_Operation._EspaceOperation._DicCritmod.ContainsKey(No_CritMod))
            {
                _Execute(string.Format("SELECT pm FROM critmod WHERE no_critmod = '{0}'", StringSQL.AddSlash(No_CritMod)),
                    (Reader, SqlDataResult) =>
                    {
                        SqlDataResult.DataReader.Read();
                        _Operation._EspaceOperation._DicCritmod.Add(No_CritMod, SqlDataResult.DataReader.GetBoolean(0));
                    });
            }

            bool Prix_Multi = _Operation._EspaceOperation._DicCritmod[No_CritMod];

            // The store's currency is loaded once per store and passed to FindPrice to limit the
            // stores and documents searched.
            if (!_Operation._EspaceOperation._DicMonnaiesMagasin.ContainsKey(No_Magasin))
            {
                _Execute(string.Format("SELECT no_monnaies FROM magasin WHERE no_magasin = '{0}'", StringSQL.AddSlash(No_Magasin)),
                    (Reader, SqlDataResult) =>
                    {
                        SqlDataResult.DataReader.Read();
                        _Operation._EspaceOperation._DicMonnaiesMagasin.Add(No_Magasin, SqlDataResult.DataReader.GetString(0));
                    });
            }

            string No_MonnaieMagasin = _Operation._EspaceOperation._DicMonnaiesMagasin[No_Magasin];
            string KeyGuessPrice = "";
            // Without pm, one guessed price serves every size of the critmod in that store (for
            // example "C7-M1"); with pm it is per size ("C7-M1-S3").
            if (!Prix_Multi)
            {
                KeyGuessPrice = string.Format("{0}-{1}", No_CritMod, No_Magasin);
            }
            else
            {
                KeyGuessPrice = string.Format("{0}-{1}-{2}", No_CritMod, No_Magasin, No_LibTaille);
            }

            // The cached GuessPrice is shared, and GetPrix writes each resolved price back into it
            // by ref. If one article gives pva 12.50, the next article with the same key that has
            // no pva receives 12.50.
            GuessPrice guessPrice = null;
            if (!_Operation._EspaceOperation._DicGuessPrices.ContainsKey(KeyGuessPrice))
            {
                guessPrice = new GuessPrice();
                guessPrice.FindPrice(GetContexteMetier(_Operation), Prix_Multi, No_CritMod, No_Magasin, No_LibTaille, No_MonnaieMagasin,
                    _Operation._Environment.UserParams.Comportement.MonnaieDefaut, _Operation._Environment.UserParams.Comportement.TailleDecimal);
                _Operation._EspaceOperation._DicGuessPrices.Add(KeyGuessPrice, guessPrice);
            }
            else
            {
                guessPrice = _Operation._EspaceOperation._DicGuessPrices[KeyGuessPrice];
            }
            //Pas Prix c'est important que cela soit toujours créé même marchandise net tiers
            guessPrice.PCF = GetPrix("pa_hc", guessPrice.PCF, ref guessPrice.PCF);

            this.Fields.Add(new Field("pa_hc", guessPrice.PCF));
            // With CreationPrixCatalogue, pa and pamp are forced to the resolved PCF, and any
            // incoming pa or pamp values are ignored.
            if(_Operation._Environment.UserParams.Comportement.CreationPrixCatalogue)
            {
                this.Fields.Add(new Field("pa", guessPrice.PCF));
                this.Fields.Add(new Field("pamp", guessPrice.PCF));
            }
            else
            {
                // Default2 is PCF here: a pa or pamp that resolves to zero takes the PCF value
                // instead.
                this.Fields.Add(new Field("pa", GetPrix("pa", guessPrice.PA, ref guessPrice.PA, guessPrice.PCF)));
                this.Fields.Add(new Field("pamp", GetPrix("pamp", guessPrice.Pamp, ref guessPrice.Pamp, guessPrice.PCF)));
            }

            this.Fields.Add(new Field("pva", GetPrix("pva", guessPrice.PVA, ref guessPrice.PVA)));
            this.Fields.Add(new Field("pvaht", GetPrix("pvaht", guessPrice.PVAHT, ref guessPrice.PVAHT)));
            this.Fields.Add(new Field("pvb", GetPrix("pvb", guessPrice.PVB, ref guessPrice.PVB)));
            this.Fields.Add(new Field("pvc", GetPrix("pvc", guessPrice.PVC, ref guessPrice.PVC)));
            this.Fields.Add(new Field("pvd", GetPrix("pvd", guessPrice.PVD, ref guessPrice.PVD)));
            this.Fields.Add(new Field("pve", GetPrix("pve", guessPrice.PVE, ref guessPrice.PVE)));
            this.Fields.Add(new Field("pvf", GetPrix("pvf", guessPrice.PVF, ref guessPrice.PVF)));
        }

        /// <summary>
        /// Returns, and also stores in prix, the numeric value of the named field if present;
        /// otherwise it uses Default, and a zero result becomes Default2. For example, field "pa" =
        /// "0", Default 8, Default2 10 gives 10; no field and Default 8 gives 8. Default is passed
        /// by value before prix is overwritten, so the same variable can be passed for both.
        /// </summary>
        private decimal GetPrix(string Champ, decimal Default, ref decimal prix, decimal Default2 = 0)
        {
            Field f = this.Fields.ReturnObject(Champ);
            prix = Default;

            if(f != null)
            if (f.Champ != "")
                if (TemplateObjet.API.FormatString.IsNumeric(f.Value))
                    prix = StringSQL.SQLToDecimal(f.Value);

            if (prix == decimal.Zero)
                prix = Default2;

            return prix;
        }


        /// <summary>
        /// Result fields are public and filled only by AffectBonPrix after a query row gives a
        /// non-zero PCF, or zeroed by Clear when every query fails. The _temp_ fields are staging
        /// values written by lecture.
        /// </summary>
        public class GuessPrice
        {
            public decimal PA;
            public decimal PCF;
            public decimal PVA;
            public decimal PVAHT;
            public decimal PVB;
            public decimal PVC;
            public decimal PVD;
            public decimal PVE;
            public decimal PVF;

            public decimal Pamp;

            /// <summary>
            /// Staging values from the latest query; they are copied to the public fields only if
            /// _temp_PCF is non-zero.
            /// </summary>
            private decimal _temp_PA;
            private decimal _temp_PCF;
            private decimal _temp_Pamp;
            private decimal _temp_PVA;
            private decimal _temp_PVAHT;
            private decimal _temp_PVB;
            private decimal _temp_PVC;
            private decimal _temp_PVD;
            private decimal _temp_PVE;
            private decimal _temp_PVF;

            /// <summary>
            /// Reads today's rate and flag for two currencies from parites. Each defaults to rate 1
            /// and flag 0 when no row is valid today; when several rows match, the last one read
            /// wins. CancelCheck runs on each row, so the read can be cancelled.
            /// </summary>
            private TemplateObjet.API.Parite RecuperationParite(ProgressTraitment saveTraitment, ISqlConnectionsPool sqlPool, string no_monnaieE, string no_monnaieR)
            {
                Decimal PariteE = 1;
                int FlagE = 0;
                Decimal PariteR = 1;
                int FlagR = 0;

                string cde = string.Format("SELECT p.parite, p.flag FROM parites AS p WHERE p.no_monnaies = '{0}' AND date_debut <= '{1}' AND date_fin >= '{1}'", no_monnaieE, StringSQL.FormatSQLDate(DateTime.Now));
                SQLDirectReader Select = new SQLDirectReader(sqlPool, cde);
                Select.DatasTraitment += (sender, e) =>
                {
                    while (e.DataReader.Read())
                    {
                        (sender as ProgressTraitment).CancelCheck();
                        PariteE = e.DataReader.GetDecimal(0);
                        FlagE = e.DataReader.GetInt32(1);
                    }
                };
                Select.Execute(saveTraitment);

                cde = string.Format("SELECT p.parite, p.flag FROM parites AS p WHERE p.no_monnaies = '{0}' AND date_debut <= '{1}' AND date_fin >= '{1}'", no_monnaieR, StringSQL.FormatSQLDate(DateTime.Now));
                Select = new SQLDirectReader(sqlPool, cde);
                Select.DatasTraitment += (sender, e) =>
                {
                    while (e.DataReader.Read())
                    {
                        (sender as ProgressTraitment).CancelCheck();
                        PariteR = e.DataReader.GetDecimal(0);
                        FlagR = e.DataReader.GetInt32(1);
                    }
                };
                Select.Execute(saveTraitment);
                return new TemplateObjet.API.Parite(PariteE, FlagE, PariteR, FlagR);
            }

            /// <summary>
            /// Runs a cascade of queries and stops at the first that yields a non-zero pa_hc,
            /// copying that row into the public fields and returning true. If none succeeds, it
            /// zeroes the fields and returns false. The queries tried depend on prixMultiple.
            /// </summary>
            public bool FindPrice(ContexteMetier ContexteMetier, bool prixMultiple, string noCritmod, string noMagasin, string noLibTaille, string noMonnaieR, string noMonnaieDefaut, int Round)
            {
                StringBuilder queryGetPrice;//marchandise
                if (prixMultiple)
                {
                    queryGetPrice = new StringBuilder();
                    queryGetPrice.Append("SELECT a.pa AS a_pa, a.pa_hc AS a_pa_hc, a.pamp AS a_pamp, a.pva AS p_pva, a.pvb AS p_pvb, a.pvc AS p_pvc, a.pvd AS p_pvd, a.pve AS p_pve, a.pvf AS p_pvf, a.pvaht as p_pvaht ");
                    queryGetPrice.Append("FROM article AS a ");
                    queryGetPrice.Append("LEFT JOIN magasin AS m ON (a.no_magasin = m.no_magasin) ");
                    // The ORDER BY ranks candidate stores: 0 for the store named as code_depot of
                    // the target store, 1 for a store with the same no_double_monnaie, and 2 for
                    // the rest; LIMIT 1 keeps the best one.
                    queryGetPrice.AppendFormat("WHERE a.no_libtaille = '{0}' AND a.no_critmod = '{1}' AND m.no_monnaies = '{2}' AND a.pva <> 0 ORDER BY CASE WHEN m.no_magasin = (SELECT code_depot FROM magasin WHERE no_magasin = '{3}') THEN 0 ELSE CASE WHEN (SELECT no_double_monnaie FROM magasin WHERE no_magasin = '{3}') = m.no_double_monnaie THEN 1 ELSE 2 END END LIMIT 1 ", StringSQL.AddSlash(noLibTaille), StringSQL.AddSlash(noCritmod), StringSQL.AddSlash(noMonnaieR), StringSQL.AddSlash(noMagasin));
                    lecture(ContexteMetier, queryGetPrice);
                    // Success is judged on pa_hc, not pva. A row with a selling price but a zero
                    // pa_hc counts as a miss and the next query is tried.
                    if (_temp_PCF != decimal.Zero)
                    {
                        AffectBonPrix();
                        return true;
                    }

                    queryGetPrice = new StringBuilder();//mvt
                    // Movement and order lines supply only pa, pa_hc, pva and pvaht. pa2 is used
                    // for both pa and pamp, and pvb to pvf are fixed at 0.
                    queryGetPrice.Append("(SELECT d.pa2 AS a_pa, d.pa_hc2 AS a_pa_hc, d.pa2 AS a_pamp, COALESCE(d.pv2, 0) AS p_pva, 0 AS p_pvb, 0 AS p_pvc, 0 AS p_pvd, 0 AS p_pve, 0 AS p_pvf, COALESCE(d.pvht2, 0) as p_pvaht, date_ent ");
                    queryGetPrice.Append("FROM detmvt AS d ");
                    queryGetPrice.Append("LEFT JOIN article AS a ON(a.no_article = d.no_article) ");
                    queryGetPrice.Append("LEFT JOIN ligmvt AS l ON(l.no_ligmvt = d.no_ligmvt) ");
                    queryGetPrice.Append("LEFT JOIN entmvt AS e ON(l.no_entmvt = e.no_entmvt) ");
                    queryGetPrice.Append("LEFT JOIN magasin AS m ON(m.no_magasin = e.no_magasin) ");
                    queryGetPrice.AppendFormat("WHERE l.no_critmod = '{0}' AND (e.no_double_monnaie = '{1}' OR m.no_double_monnaie = '{1}') AND a.no_libtaille = '{2}' AND d.pv2 <> 0", StringSQL.AddSlash(noCritmod), StringSQL.AddSlash(noMonnaieR), StringSQL.AddSlash(noLibTaille));

                    // The opening parenthesis before the first SELECT closes after the second
                    // WHERE, so ORDER BY date_ent desc LIMIT 1 picks the newest line across both
                    // tables.
                    queryGetPrice.Append(" UNION ");//la facture
                    queryGetPrice.Append("SELECT d.pa2 AS a_pa, d.pa_hc2 AS a_pa_hc, d.pa2 AS a_pamp, COALESCE(d.pv2, 0) AS p_pva, 0 AS p_pvb, 0 AS p_pvc, 0 AS p_pvd, 0 AS p_pve, 0 AS p_pvf, COALESCE(d.pvht2, 0) as p_pvaht, date_ent ");
                    queryGetPrice.Append("FROM detcde AS d ");
                    queryGetPrice.Append("LEFT JOIN article AS a ON(a.no_article = d.no_article) ");
                    queryGetPrice.Append("LEFT JOIN ligcde AS l ON(l.no_ligcde = d.no_ligcde) ");
                    queryGetPrice.Append("LEFT JOIN entcde AS e ON(l.no_entcde = e.no_entcde) ");
                    queryGetPrice.Append("LEFT JOIN magasin AS m ON(m.no_magasin = e.no_magasin) ");
                    queryGetPrice.AppendFormat("WHERE l.no_critmod = '{0}' AND (e.no_double_monnaie = '{1}' OR m.no_double_monnaie = '{1}') AND a.no_libtaille = '{2}' AND d.pv2 <> 0) ORDER BY date_ent desc LIMIT 1", StringSQL.AddSlash(noCritmod), StringSQL.AddSlash(noMonnaieR), StringSQL.AddSlash(noLibTaille));

                    lecture(ContexteMetier, queryGetPrice);
                    if (_temp_PCF != decimal.Zero)
                    {
                        AffectBonPrix();
                        return true;
                    }
                    Clear();
                    return false;
                }
                else
                {
                    // Without pm the size is ignored. The first query looks for any priced article
                    // of the critmod in the same store.
                    queryGetPrice = new StringBuilder();
                    queryGetPrice.Append("SELECT a.pa AS a_pa, a.pa_hc AS a_pa_hc, a.pamp AS a_pamp, a.pva AS p_pva, a.pvb AS p_pvb, a.pvc AS p_pvc, a.pvd AS p_pvd, a.pve AS p_pve, a.pvf AS p_pvf, a.pvaht as p_pvaht ");
                    queryGetPrice.Append("FROM article AS a ");
                    queryGetPrice.AppendFormat("WHERE a.no_magasin = '{0}' AND a.no_critmod = '{1}' AND a.pva <> 0 LIMIT 1", StringSQL.AddSlash(noMagasin), StringSQL.AddSlash(noCritmod));
                    lecture(ContexteMetier, queryGetPrice);
                    if (_temp_PCF != decimal.Zero)
                    {
                        AffectBonPrix();
                        return true;
                    }

                    // The second query searches other stores with the same currency, using the
                    // same store ranking as the per-size query.
                    queryGetPrice = new StringBuilder();
                    queryGetPrice.Append("SELECT a.pa AS a_pa, a.pa_hc AS a_pa_hc, a.pamp AS a_pamp, a.pva AS p_pva, a.pvb AS p_pvb, a.pvc AS p_pvc, a.pvd AS p_pvd, a.pve AS p_pve, a.pvf AS p_pvf, a.pvaht as p_pvaht ");
                    queryGetPrice.Append("FROM article AS a ");
                    queryGetPrice.Append("LEFT JOIN magasin AS m ON (a.no_magasin = m.no_magasin) ");
                    queryGetPrice.AppendFormat("WHERE a.no_critmod = '{0}' AND m.no_monnaies = '{1}' AND a.pva <> 0 ORDER BY CASE WHEN m.no_magasin = (SELECT code_depot FROM magasin WHERE no_magasin = '{2}') THEN 0 ELSE CASE WHEN (SELECT no_double_monnaie FROM magasin WHERE no_magasin = '{2}') = m.no_double_monnaie THEN 1 ELSE 2 END END LIMIT 1", StringSQL.AddSlash(noCritmod), StringSQL.AddSlash(noMonnaieR), StringSQL.AddSlash(noMagasin));
                    lecture(ContexteMetier, queryGetPrice);
                    if (_temp_PCF != decimal.Zero)
                    {
                        AffectBonPrix();
                        return true;
                    }

                    // The last query uses movement and order lines where pv2 differs from pv,
                    // newest first, for any size.
                    queryGetPrice = new StringBuilder();//mvt
                    queryGetPrice.Append("(SELECT d.pa2 AS a_pa, d.pa_hc2 AS a_pa_hc, d.pa2 AS a_pamp, COALESCE(d.pv2, 0) AS p_pva, 0 AS p_pvb, 0 AS p_pvc, 0 AS p_pvd, 0 AS p_pve, 0 AS p_pvf, COALESCE(d.pvht2, 0) as p_pvaht, date_ent ");
                    queryGetPrice.Append("FROM detmvt AS d ");
                    queryGetPrice.Append("LEFT JOIN ligmvt AS l ON(l.no_ligmvt = d.no_ligmvt) ");
                    queryGetPrice.Append("LEFT JOIN entmvt AS e ON(l.no_entmvt = e.no_entmvt) ");
                    queryGetPrice.Append("LEFT JOIN magasin AS m ON(m.no_magasin = e.no_magasin) ");
                    queryGetPrice.AppendFormat("WHERE l.no_critmod = '{0}' AND (e.no_double_monnaie = '{1}' or m.no_double_monnaie = '{1}') AND d.pv2 <> 0 AND d.pv2 <> d.pv", StringSQL.AddSlash(noCritmod), StringSQL.AddSlash(noMonnaieR));

                    queryGetPrice.Append(" UNION ");//la facture
                    queryGetPrice.Append("SELECT d.pa2 AS a_pa, d.pa_hc2 AS a_pa_hc, d.pa2 AS a_pamp, COALESCE(d.pv2, 0) AS p_pva, 0 AS p_pvb, 0 AS p_pvc, 0 AS p_pvd, 0 AS p_pve, 0 AS p_pvf, COALESCE(d.pvht2, 0) as p_pvaht, date_ent ");
                    queryGetPrice.Append("FROM detcde AS d ");
                    queryGetPrice.Append("LEFT JOIN ligcde AS l ON(l.no_ligcde = d.no_ligcde) ");
                    queryGetPrice.Append("LEFT JOIN entcde AS e ON(l.no_entcde = e.no_entcde) ");
                    queryGetPrice.Append("LEFT JOIN magasin AS m ON(m.no_magasin = e.no_magasin) ");
                    queryGetPrice.AppendFormat("WHERE l.no_critmod = '{0}' AND (e.no_double_monnaie = '{1}' or m.no_double_monnaie = '{1}') AND d.pv2 <> 0 AND d.pv2 <> d.pv) ORDER BY date_ent desc LIMIT 1", StringSQL.AddSlash(noCritmod), StringSQL.AddSlash(noMonnaieR));

                    lecture(ContexteMetier, queryGetPrice);

                    if (_temp_PCF != decimal.Zero)
                    {
                        AffectBonPrix();
                        return true;
                    }
                    Clear();
                    return false;
                }
            }

            /// <summary>
            /// Maps columns by position, so every query must keep the order a_pa, a_pa_hc, a_pamp,
            /// p_pva, p_pvb through p_pvf, then p_pvaht. Only column 9 (p_pvaht) is checked for
            /// null and mapped to 0; the extra date_ent column is not read.
            /// </summary>
            private void lecture(ContexteMetier ContexteMetier, StringBuilder queryGetPrice)
            {
                ContexteMetier.SQLReader(queryGetPrice.ToString(), (data) =>
                {
                    _temp_PA = data.DataReader.GetDecimal(0);
                    _temp_PCF = data.DataReader.GetDecimal(1);
                    _temp_Pamp = data.DataReader.GetDecimal(2);
                    _temp_PVA = data.DataReader.GetDecimal(3);
                    _temp_PVB = data.DataReader.GetDecimal(4);
                    _temp_PVC = data.DataReader.GetDecimal(5);
                    _temp_PVD = data.DataReader.GetDecimal(6);
                    _temp_PVE = data.DataReader.GetDecimal(7);
                    _temp_PVF = data.DataReader.GetDecimal(8);
                    if (!data.DataReader.IsDBNull(9))
                    {
                        _temp_PVAHT = data.DataReader.GetDecimal(9);
                    }
                    else
                        _temp_PVAHT = 0;
                });
            }

            /// <summary>
            /// Publishes the staged row; PCF must be non-zero by the time this is called.
            /// </summary>
            private void AffectBonPrix()
            {
                this.PA = this._temp_PA;
                this.PCF = this._temp_PCF;
                PVA = _temp_PVA;
                PVAHT = _temp_PVAHT;
                PVB = _temp_PVB;
                PVC = _temp_PVC;
                PVD = _temp_PVD;
                PVE = _temp_PVE;
                PVF = _temp_PVF;
                Pamp = _temp_Pamp;
            }

            /// <summary>
            /// Zeroes only the public results; the _temp_ staging fields keep their last values.
            /// </summary>
            private void Clear()
            {
                PA = 0;
                PCF = 0;
                PVA = 0;
                PVAHT = 0;
                PVB = 0;
                PVC = 0;
                PVD = 0;
                PVE = 0;
                PVF = 0;
                Pamp = 0;
            }
        }

        #endregion
    }
}
