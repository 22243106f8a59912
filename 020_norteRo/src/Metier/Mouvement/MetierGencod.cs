/*
 * Keeps the barcodes of a model: each critcode row ties a critmod and a size (no_libtaille) to a
 * child code row that holds the barcode text and its type. The static AddGencod loads the stored
 * rows for the model's critmods that have the current TypeDeCode and attaches size and critmod
 * objects to them. The instance methods then reuse or add rows, and GetGencod arranges them into
 * grid lines per critmod, adding empty rows to fill gaps. At save, EvAvantSauvegarde drops blank
 * and duplicate rows and queues delete instructions, which are sent to the replicator after the
 * save and before the commit. ListCheckData returns error codes 1 to 3.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using RepGestionSQL;
using RepMetier;
using LoadResources;
using logger;
using RepGestionBase.Replication;
using RepGestionBase;
using RepCommon;
using Constantes = RepCommon.Constantes;

namespace norteRo.Metier.Mouvement
{
    public class MetierGencod : RepMetier.CMetier
    {
        /// <summary>
        /// Root collection of critcode rows, built in NewClass; every instance method walks it, and
        /// each of its rows carries a "code" child table.
        /// </summary>
        private TClassTables _CritCodes;
        /// <summary>
        /// Set only by the static AddGencod; GetGencod, _CreePages and AddPageGencod read its
        /// critmods and size list.
        /// </summary>
        private MetierModele _MetierModele;
        /// <summary>
        /// When true, the constructor calls NewMetier and ListCheckData skips the check that the
        /// codes are free.
        /// </summary>
        public readonly bool MoveCode;

        public TTypeDeCode TypeDeCode
        {
            get { return _TypeDeCode; }
            set { _TypeDeCode = value; }
        }
        /// <summary>
        /// Starts as edStock. It is used in the load filter and the availability query, and it is
        /// written into the "type" field of each new code row.
        /// </summary>
        private TTypeDeCode _TypeDeCode = TTypeDeCode.edStock;

        #region ConstructeurClasse

        /// <summary>
        /// Constructeur de la classe Metier
        /// </summary>
        private MetierGencod()
        {
            // Recupérer toutes les données des tables avant la sauvegarde SaveData 
            TransactionClient = true;
            RepPriorities = Constantes.RepPriorities.IDSExportationRefAna;
            // Méthode appelée par le schéma ORM juste après la fin de la requête Select pour le chargement initial des classes dans Load et NewMetier
            EvApresLoad += delegate (object sender, ContexteMetierForLoadEventArgs e)
            {
            };
            // Shared by the two save handlers: it is filled in EvAvantSauvegarde and sent in
            // EvApresSauvegardeAvantCommit. It is cleared at the start of each save so that
            // instructions from an earlier save are not sent again.
            Instructions instructions = new Instructions();
            // Méthode appelée par le schéma ORM juste avant la sauvegarde des données du metier
            EvAvantSauvegarde += delegate (object sender, ContexteMetierEventArgs e)
            {
                instructions.Clear();
                List<TClassTable> ListDeletes = new List<TClassTable>();
                // Maps the untrimmed code text to the code row kept so far for that text, so that
                // later rows with the same text are treated as duplicates.
                Dictionary<string, TClassTable> DicByCode = new Dictionary<string, TClassTable>();
                foreach (TClassTable classtableCritcode in _CritCodes)
                {
                    TClassTable classtable = classtableCritcode.GetTable("code");
                    // Si les codes saisie sont nulles on les supprime, sauf la primary key qui on enlève la valeur code
                    if (classtable["code"] == null || ((string)classtable["code"]).Trim() == "" || ((string)classtable["code"]).Trim() == "1")
                    {
                        // A primary-key row is not removed locally. A replicated delete keyed by
                        // its no_code removes the stored code, and the old value is restored in
                        // memory so that the save does not write the blank.
                        if (classtable.IsPrimaryKey)
                        {
                            instructions.Add(new InstructionDelete("code", ((long)classtable["no_code"]).ToString()));
                            classtable["code"] = classtable.GetOldValue("code");
                        }
                        else
                        {
                            // Both the code row and its critcode parent are queued, and continue
                            // skips the duplicate check for a row that is going away.
                            ListDeletes.Add(classtable);
                            ListDeletes.Add(classtableCritcode);
                            continue;
                        }
                    }
                    // Les doublonnes sont sur code de la primary key et on les enlève
                    else
                    {
                        string code = (string)classtable["code"];
                        if (DicByCode.ContainsKey(code))
                        {
                            // A primary-key row wins over a non-key row with the same code. For
                            // example, with "A" on a new row and then "A" on a key row, the new
                            // row's critcode is deleted and the key row is kept. In every other
                            // case the later critcode is the one deleted.
                            if (!DicByCode[code].IsPrimaryKey && classtable.IsPrimaryKey)
                            {
                                ListDeletes.Add(DicByCode[code].Parent);
                                DicByCode[code] = classtable;
                            }
                            else
                            {
                                ListDeletes.Add(classtableCritcode);
                            }
                        }
                        else
                        {
                            DicByCode.Add(code, classtable);
                        }
                    }
                }
                // Rows are deleted only after the loop so that _CritCodes is not changed while it
                // is being enumerated.
                foreach (TClassTable classtable in ListDeletes)
                {
                    classtable.Delete();
                }
            };
            EvApresSauvegardeAvantCommit += delegate (object sender, ContexteMetierNoReturnsEnTransactionEventArgs e)
            {
                // Running after the save and before the commit means the queued deletes go out
                // inside the same transaction as the data.
                e.ContexteMetier.SendToReplicateur(instructions, GetRepPriorities(), JobTypes);

            };
        }


        /// <summary>
        /// Goes through the default constructor first, so the save handlers are always attached.
        /// </summary>
        private MetierGencod(bool MoveCode) : this()
        {
            this.MoveCode = MoveCode;
            if (MoveCode)
            {
                NewMetier();
            }
        }
        #endregion

        #region ClassRefs
        [ErreurAttribut(@"1 : Aucun gencod de saisie
                         2 : Des codes sont des doublons
                         3 : Les codes sont déjà utilisé, seulement si MoveCode = false")]
        public override List<int> ListCheckData(ContexteMetier ContexteMetier)
        {
            List<int> list = new List<int>();
            bool doublon = false;
            // Set whenever any row is a primary key, whatever its value; error 1 is raised only
            // when there are no non-blank codes and no key rows either.
            bool emptyKeyValue = false;
            // première vérification, on vérifie que la liste codé n'est pas vide et contien au moin une clé primaire
            // +  on prépare la liste des critmod pour la vérification de libre pour la deuxième vérification 
            HashSet<string> codes = new HashSet<string>();
            // Distinct critmod numbers of this object's rows, used below to decide whether a
            // stored code belongs to the same model.
            List<Int64> listcritmod = new List<Int64>();
            long? InumCritmod = null;
            foreach (TClassTable critcode in _CritCodes)
            {
                InumCritmod = (long?)critcode["no_critmod"];
                if (InumCritmod != null && !listcritmod.Contains(InumCritmod.Value))
                {
                    listcritmod.Add(InumCritmod.Value);
                }
                TClassTable code = critcode.GetTable("code");
                if (code.IsPrimaryKey)
                    emptyKeyValue = true;

                // The test runs before trimming, so a code made only of spaces ends up in the set
                // as an empty string.
                if (code["code"] != null && (string)code["code"] != "")
                {
                    string codevalue = ((string)code["code"]).Trim();
                    if (codes.Contains(codevalue))
                    {
                        doublon = true;
                    }
                    else
                    {
                        codes.Add(codevalue);
                    }
                }
            }
            if (codes.Count == 0 && !emptyKeyValue)
                list.Add(1);
            if (doublon)
                list.Add(2);

            // Commencer le teste de disponibilité des codes si MoveCode est faux
            if (!MoveCode)
            {
                // Reads the critmod of every stored code of the same type whose text is in the
                // list. Error 3 is added once when a hit has no critmod or a critmod outside
                // listcritmod, or when there are no critmods at all. Example: codes {"123"},
                // listcritmod {5}; a stored "123" on critmod 7 gives 3, and one on critmod 5 does
                // not.
                ContexteMetier.SQLReader(string.Format("SELECT no_critmod FROM code LEFT JOIN critcode USING(no_code) WHERE code IN({0}) and type = {1}", StringSQL.GenerationINCote(codes), (int)TypeDeCode), delegate (SQLReaderResult data)
                {
                    if ((data.DataReader.IsDBNull(0) || !listcritmod.Contains(data.DataReader.GetInt64(0))) && listcritmod.Count != 0)
                    {
                        if (!list.Contains(3))
                        {
                            list.Add(3);
                        }
                        
                    }
                    else if (listcritmod.Count == 0 && !list.Contains(3))
                    {
                        list.Add(3);
                    }
                });
            }

            return list;
        }

        /// <summary>
        /// Création de la table
        /// </summary>
        /// <param name="Parent"></param>
        /// <param name="ContexteCMetier"></param>
        /// <returns></returns>
        protected override TClassTable[] NewClass(TClassTable Parent, CMetier.ContexteCMetier ContexteCMetier)
        {
            // A single TClassTables built on Ref_Critcode; its construction event gives each
            // critcode its code child.
            _CritCodes = new TClassTables(
                Parent,
                new Ref_Critcode(MoveCode),
                ContexteCMetier);

            return new TClassTable[] { _CritCodes };
        }
        #endregion

        #region Ref_Class
        #region Référence pour les tables CODE
        /// <summary>
        /// Describes the code table, whose rows are written through the instruction built in
        /// OnCreateInstructionForManual.
        /// </summary>
        private class Ref_Code : TRefTable
        {
            public Ref_Code(bool CodeMove)
                : base("code")
            {
                TypeInsWrite = RepMetier.TypeInsWrite.Delete;
                EvConstruction += delegate (object sender, EventArgsConstruction e)
                {
                };
            }

            /// <summary>
            /// Builds the write instruction for a code row. For rows of type edCdbMvt, a new row
            /// becomes InstInsertToUpdateMagic and an existing one becomes InsUpdateMagic. That
            /// update is keyed by its internal number, or by a fresh magic when the number is null.
            /// All other types use InstGencodMagic, built from the parent's critmod magic field and
            /// its size number.
            /// </summary>
            public override Instruction OnCreateInstructionForManual(TClassTable obj, string table, Fields fields)
            {
                if ((int)obj["type"] == (int)TTypeDeCode.edCdbMvt)
                {
                    // Mode Cdb Mouvement, ne pas faire un délete phusique mais mettre la valeur NULL dans la table
                    if(obj.IsCreation)
                    {
                        if (obj.AutoCalCuls == null || obj.AutoCalCuls.Count == 0)
                        {
                            return new InstInsertToUpdateMagic(table, fields);
                        }
                        // New edCdbMvt rows cannot carry auto-calculations, so a row made by
                        // AddGencodAutoCalcul with that type fails here at save time.
                        throw new UEG_Exception(16777379, LoadPack.Translate("AutoCalCuls n'est pas pris en charge par InsertToUpdate"));
                    }
                    if (obj[obj.Comportement.NomNo_Interne] == null)
                    {
                        return new InsUpdateMagic(table, fields, MagicNumber.CreateMagic(obj.GetMagicField(obj.Comportement.NomNo_Interne).MagicID));
                    }
                    return new InsUpdateMagic(table, fields, Convert.ToString(obj[obj.Comportement.NomNo_Interne]));
                }
                return new InstGencodMagic(
                    fields, 
                    obj.Parent.GetMagicField("no_critmod"), 
                    (long)obj.Parent["no_libtaille"]);
            }
        }
        #endregion
        #region Référence pour les tables Critmod--code
        /// <summary>
        /// Describes the critcode table; each row it builds gets a child code row, which is what
        /// GetTable("code") returns everywhere else.
        /// </summary>
        private class Ref_Critcode : TRefTable
        {
            public Ref_Critcode(bool CodeMode) : base("critcode")
            {
                TypeInsWrite = RepMetier.TypeInsWrite.Update;
                // Méthode appelée à l'initialisation de l'objet pour mettre en place la structure des comportements automatiques
                EvConstruction += delegate (object sender, EventArgsConstruction e)
                {
                    new TClassTable(e.Parent, new Ref_Code(CodeMode));

                };
            }

        }
        #endregion
        #endregion

        /// <summary>
        /// Pairs a critcode row (the base) with its code row. The Taille and Critmod objects are
        /// stored on the code row under "taille" and "critmod" and stay null until one of the
        /// AddGencod methods sets them.
        /// </summary>
        public class TypeGencod : MetierData
        {
            private TClassTable _Code; //table code


            public MetierModele.Taille Taille
            {
                get
                {
                    return (MetierModele.Taille)_Code["taille"];
                }
                internal set
                {
                    _Code["taille"] = value;
                }
            }

            public MetierModele.CritMod Critmod
            {
                get
                {
                    return (MetierModele.CritMod)_Code["critmod"];
                }
                internal set
                {
                    _Code["critmod"] = value;
                }
            }
            /// <summary>
            /// Numéro interne du code barre
            /// </summary>
            public long? No_Code
            {
                get
                {
                    return (long?)_Code["no_code"];
                }
                set
                {
                    _Code["no_code"] = value;
                }
            }

            /// <summary>
            /// Code à barre
            /// </summary>
            public string Gencod
            {
                // A null code reads as "", and any other value is returned trimmed, so callers can
                // compare with "" without a null check.
                get
                {
                    //RM#45624: NPE
                    if (_Code["code"] == null)
                        return "";
                    return ((string)_Code["code"]).Trim();
                }
                set
                {
                    // Trims on write, so a null value fails here instead of clearing the code.
                    _Code["code"] = value.Trim();
                }
            }

            /// <summary>
            /// Indique si un code barre est renseigné
            /// </summary>
            public bool IsGencod
            {
                get
                {
                    return _Code["code"] != null && Gencod != "";
                }
            }

            public long No_Libtaille
            {
                get
                {
                    // Read from the critcode row; the cast fails if no_libtaille is null.
                    return (long)ParentClassTable["no_libtaille"];
                }
            }

            /// <summary>
            /// Retourne le Magic pour Critmod
            /// </summary>
            public MagicNumber MagicCritMod
            {
                // Needs Critmod to have been set first, otherwise it dereferences null.
                get { return Critmod.MagicCritMod; }
            }

            /// <summary>
            /// Constructeur de la classe
            /// </summary>
            /// <param name="Code">Table Code</param>
            /// <param name="CritCode">Table CritCode</param>
            public TypeGencod(TClassTable Code, TClassTable CritCode)
                : base(CritCode)
            {
                _Code = Code;
            }
        }

        /// <summary>
        /// Entry point that creates the business object. It loads the sizes, builds the object,
        /// loads the critcode rows of the model's saved critmods that have the current type, and
        /// attaches the size and critmod objects to each row.
        /// </summary>
        public static MetierGencod AddGencod(ContexteMetier ContexteMetier, MetierModele MetierModele, bool MoveCode = false)
        {
            MetierModele.GetTailles(ContexteMetier, true, false, false);
            MetierGencod Metier = new MetierGencod(MoveCode);
            Metier.TypeDeCode = TTypeDeCode.edStock; // type de code barre
            List<long> ListNoCritmod = new List<long>();
            foreach (MetierModele.CritMod critmod in MetierModele.GetCritMods())
            {
                if (critmod.No_CritMod != null)
                {
                    ListNoCritmod.Add(critmod.No_CritMod.Value);
                }
            }

            // Critmods without a number are not yet saved, so they are left out. If none remain,
            // nothing is loaded. Example filter: "critcode.no_critmod IN(3,8) and (SELECT type
            // ...) = " followed by the integer value of edStock.
            if (ListNoCritmod.Count > 0)
                Metier.Load(ContexteMetier, new ChampWhere[] {
                    new ChampWhere("critcode", string.Format ("critcode.no_critmod IN({0}) and (SELECT type FROM code WHERE code.no_code = critcode.no_code) = {1}",
                    RepCommon.StringSQL.GenerationIN(ListNoCritmod), (int)Metier.TypeDeCode), "", "")
            });

            Metier._MetierModele = MetierModele;
            // Creating a TypeGencod here only writes the size and critmod objects onto the code
            // row; the wrapper is discarded, and GetGencod later rebuilds it from the row.
            foreach (TClassTable critcode in Metier._CritCodes)
            {
                // Pointeurs des objets
                TypeGencod typegencod = new TypeGencod(critcode.GetTable("code"), critcode);
                typegencod.Taille = MetierModele.GetTaille((long)critcode["no_libtaille"]);
                typegencod.Critmod = MetierModele.GetCritMod((long)critcode["no_critmod"]);
            }
            return Metier;
        }

        /// <summary>
        /// Adds an empty row for a critmod and a size, with the type set and no code. It is used to
        /// fill blank grid cells; if such a row is still blank at save, it is deleted.
        /// </summary>
        private TypeGencod AddGencod(MetierModele.CritMod Critmod, MetierModele.Taille Taille)
        {
            TClassTable classCritcode = _CritCodes.AddNewClassTable();
            classCritcode.SetPointeurMemoire(Critmod._CritMod, "no_critmod");
            classCritcode["no_libtaille"] = Taille.No_LibTaille;
            TClassTable classCode = classCritcode.GetTable("code");
            classCode["type"] = (int)TypeDeCode;
            return new TypeGencod(classCode, classCritcode) { Critmod = Critmod, Taille = Taille };
        }

        /// <summary>
        /// Ajout en fin de ligne code codbarre
        /// </summary>
        /// <param name="Critmod">CritMOd</param>
        /// <param name="Taille">Taille</param>
        /// <param name="Code">Code codbarre</param>
        /// <returns>Renvoi TypeGencode</returns>
        public TypeGencod AddGencod(MetierModele.CritMod Critmod, MetierModele.Taille Taille, string Code)
        {
            // Trims and drops leading zeros, so " 00123 " becomes "123"; a null Code throws. An
            // all-zero or blank input becomes "" and then matches the first row whose trimmed code
            // is empty.
            Code = Code.Trim().TrimStart('0');
            // ne pas dupliquer des codes identiques.
            foreach (TClassTable classCritcode in _CritCodes)
            {
                TClassTable classCode = classCritcode.GetTable("code");
                // An existing row with the same trimmed code and the same type is moved to the
                // given critmod and size instead of adding a second row.
                if (classCode["code"] != null && ((string)classCode["code"]).Trim() == Code && (int)classCode["type"] == (int)TypeDeCode)
                {
                    classCritcode.SetPointeurMemoire(Critmod._CritMod, "no_critmod");
                    classCritcode["no_libtaille"] = Taille.No_LibTaille;
                    return new TypeGencod(classCode, classCritcode) { Critmod = Critmod, Taille = Taille };
                }
            }

           
            TClassTable classCritcode2 = _CritCodes.AddNewClassTable();
            classCritcode2.SetPointeurMemoire(Critmod._CritMod, "no_critmod");
            classCritcode2["no_libtaille"] = Taille.No_LibTaille;
            TClassTable classCode2 = classCritcode2.GetTable("code");
            classCode2["type"] = (int)TypeDeCode;
            classCode2["code"] = Code;
            return new TypeGencod(classCode2, classCritcode2) { Critmod = Critmod, Taille = Taille };
        }

        /// <summary>
        /// Adds a row with no code text whose barcode is computed by an AutoCodeBarres built from
        /// Codage and the current type.
        /// </summary>
        public TypeGencod AddGencodAutoCalcul(MetierModele.CritMod Critmod, MetierModele.Taille Taille, string Codage)
        {
            TClassTable classCritcode = _CritCodes.AddNewClassTable();
            classCritcode.SetPointeurMemoire(Critmod._CritMod, "no_critmod");
            classCritcode["no_libtaille"] = Taille.No_LibTaille;
            TClassTable classCode = classCritcode.GetTable("code");
            classCode["type"] = (int)TypeDeCode;
            classCode.AddAutoCalcul(new AutoCodeBarres(Codage, new TTypeDeCode[]{TypeDeCode}));
            return new TypeGencod(classCode, classCritcode) { Critmod = Critmod, Taille = Taille };
        }

        /// <summary>
        /// Keeps only rows that have a size object and groups them by the critmod's magic number.
        /// Each group is turned into grid lines by _ReturnMultiList. It can add empty rows to
        /// _CritCodes as a side effect.
        /// </summary>
        public Dictionary<uint, List<List<TypeGencod>>> GetGencod()
        {
            Dictionary<uint, List<TypeGencod>> dicTempo = new Dictionary<uint, List<TypeGencod>>();
            Dictionary<uint, List<List<TypeGencod>>> dicFinal = new Dictionary<uint, List<List<TypeGencod>>>();
            foreach (TClassTable critcode in _CritCodes)
            {
                TypeGencod typegencod = new TypeGencod(critcode.GetTable("code"), critcode);
                if (typegencod.Taille != null)
                {
                    if (!dicTempo.ContainsKey(typegencod.MagicCritMod.Magic))
                    {
                        dicTempo.Add(typegencod.MagicCritMod.Magic, new List<TypeGencod>());
                    }
                    dicTempo[typegencod.MagicCritMod.Magic].Add(typegencod);
                }
            }
            foreach (KeyValuePair<uint, List<TypeGencod>> kvp in dicTempo)
            {
                // The key is turned back into a MagicNumber to find the critmod, which is needed
                // to create filler rows.
                dicFinal.Add(kvp.Key, _ReturnMultiList(_MetierModele.GetCritMod(MagicNumber.CreateMagic(kvp.Key)), kvp.Value));
            }
            return dicFinal;
        }

        /// <summary>
        /// renvoi seulement du gencod de l'envie taille
        /// </summary>
        /// <param name="CritMod"></param>
        /// <param name="ListGencod">Que des gencod de la meme taille</param>
        /// <returns></returns>
        private List<List<TypeGencod>> _ReturnMultiList(MetierModele.CritMod CritMod, List<TypeGencod> ListGencod)
        {
            int nb = 0;
            long? idtaille = null;
            Dictionary<string, TypeGencod> dicgencod = new Dictionary<string, TypeGencod>();
            ListGencod.Sort(new Comparison<TypeGencod>(delegate (TypeGencod x, TypeGencod y)
            {
                int comp = x.Taille.OrdreTaille.CompareTo(y.Taille.OrdreTaille);
                if (comp != 0)
                {
                    return comp;
                }
                string xcode = x.Gencod;
                if (xcode == "" || xcode == null)
                {
                    xcode = "99999999999999999999999999999";
                }
                string ycode = y.Gencod;
                if (ycode == "" || ycode == null)
                {
                    xcode = "99999999999999999999999999999";
                }
                comp = x.Gencod.CompareTo(y.Gencod);
                return comp;
            }));
            // Starting at -1 and comparing after the loop means an empty list gives max 0, and so
            // no lines.
            int max = -1;
            foreach (TypeGencod TypeGencod in ListGencod)
            {
                // On a change of size, the count for the previous size is folded into max and the
                // index starts again at 0.
                if (idtaille != TypeGencod.Taille.No_LibTaille)
                {
                    if (max < nb)
                    {
                        max = nb;
                    }
                    nb = 0;
                    idtaille = TypeGencod.Taille.No_LibTaille;
                }
                // Blank codes take no slot; _CreePages fills the missing cells with new empty rows
                // instead.
                if (TypeGencod.Gencod != "")
                {
                    string clef = string.Format("{0}-{1}", TypeGencod.Taille.No_LibTaille, nb);
                    dicgencod.Add(clef, TypeGencod);
                    nb++;
                }
            }
            if (max < nb)
            {
                max = nb;
            }
            return _CreePages(CritMod, dicgencod, max);
        }

        private List<List<TypeGencod>> _CreePages(MetierModele.CritMod CritMod, Dictionary<string, TypeGencod> dicGencod, int max)
        {
            List<List<TypeGencod>> listgen = new List<List<TypeGencod>>();//La liste est peuplée ligne par ligne (les cellules de gauche à droite dans la ligne) de haut en bas dans la grille !
            for (int i = 0; i < max; i++)
            {
                listgen.Add(new List<TypeGencod>());
            }
            for (int i = 0; i < max; i++)
            {
                foreach (MetierModele.Taille taille in _MetierModele._EncoursListeTaille)
                {
                    //_EncoursListeTaille déjà ordonné pas ordrecolonne, ordretaille. Métier MetierGrilleOF.GetEtatStockBihangous
                    string clef = string.Format("{0}-{1}", taille.No_LibTaille, i);
                    if (dicGencod.ContainsKey(clef))
                    {
                        listgen[i].Add(dicGencod[clef]);
                    }
                    else if (taille.IsLibelle)
                    {
                        TypeGencod metierType = AddGencod(CritMod, taille);
                        // The new row is added to the dictionary so that the key is taken before
                        // the cell is filled from it.
                        dicGencod.Add(clef, metierType);
                        listgen[i].Add(dicGencod[clef]);
                    }
                }
            }
            return listgen;
        }

        /// <summary>
        /// Appends one new empty row for each IsLibelle size of the current size list, giving the
        /// critmod an extra grid line; rows left blank are removed at save.
        /// </summary>
        public List<TypeGencod> AddPageGencod(MetierModele.CritMod CritMod)
        {
            List<TypeGencod> listTypeGencod = new List<TypeGencod>();
            foreach (MetierModele.Taille taille in _MetierModele._EncoursListeTaille)
            {
                if (taille.IsLibelle)
                {
                    TypeGencod metierType = AddGencod(CritMod, taille);
                    listTypeGencod.Add(metierType);
                }
            }
            return listTypeGencod;
        }

    }
}
