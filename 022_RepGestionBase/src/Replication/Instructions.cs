using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using System.Text;
using System.Xml;
using System.Xml.Serialization;
using TemplateObjet;
namespace RepGestionBase.Replication
{
    /// <summary>
    /// Liste d'instructions.
    /// </summary>
    [Serializable,
    // Permet la description des classes fille.
    XmlInclude(typeof(Instruction)),
    XmlInclude(typeof(InstructionIU)),
    XmlInclude(typeof(InstructionInsert)),
    XmlInclude(typeof(InstructionUpdate)),
    XmlInclude(typeof(InstructionDelete)),
    XmlInclude(typeof(InstructionQuarantaine)),
    XmlInclude(typeof(InstInsertMagasin)),
    XmlInclude(typeof(InstPublishCritmod)),
    XmlInclude(typeof(InstInsNotExist)),
    XmlInclude(typeof(InstUpdateNoInterne)),
    XmlInclude(typeof(InstDeleteLien)),
    XmlInclude(typeof(InstInsLien)),
    XmlInclude(typeof(InstructionDeleteWithCondition)),
    XmlInclude(typeof(InstructionUpdateWithCondition)),
    XmlInclude(typeof(InstInsToUpdate)),
    XmlInclude(typeof(InstQuanrantaineWithCondition)),
    XmlInclude(typeof(InstMajDetvte)),
    XmlInclude(typeof(InstInsToLog)),
    XmlInclude(typeof(InstInsertArticleTra)),
    XmlInclude(typeof(InstGeneralResync)),
    XmlInclude(typeof(InstMajClient)),
    XmlInclude(typeof(InstMajBon)),
    XmlInclude(typeof(InstMajCarte)),
    XmlInclude(typeof(InstMajPAMP)),
    XmlInclude(typeof(InstMajPrix)),
    XmlInclude(typeof(InstMajCde)),
    XmlInclude(typeof(InstMajInvCode)),
    XmlInclude(typeof(InstSuppMouvement)),
    XmlInclude(typeof(InstArticle)),
    XmlInclude(typeof(InstCommande)),
    XmlInclude(typeof(InstGencod)),
    XmlInclude(typeof(InstGencodMagic)),
    XmlInclude(typeof(RefXMLField)),
    XmlInclude(typeof(AutoIncrementStringField)),
    XmlInclude(typeof(UField)),
    XmlInclude(typeof(InstMajArticle)),
    XmlInclude(typeof(IUDetPlan)),
    XmlInclude(typeof(InstPlantAchat)),
    XmlInclude(typeof(GenerationInst)),
    XmlInclude(typeof(InstSQL)),
    XmlInclude(typeof(GenPlan)),
    XmlInclude(typeof(InstMappage)),
    XmlInclude(typeof(InstMajPrix_M)),
    XmlInclude(typeof(InstMajPAMP_M)),
    XmlInclude(typeof(InsCodeLienClient)),
    XmlInclude(typeof(InstQuarantaineMasse)),
    XmlInclude(typeof(InstDoublon)),
    XmlInclude(typeof(InstructionUpdateMasse)),
    XmlInclude(typeof(InstructionDeleteMasse)),
    XmlInclude(typeof(InstMaj)),
    XmlInclude(typeof(InstArticleSansPrix)),
    XmlInclude(typeof(InstMajCdeCli)),
    XmlInclude(typeof(InstAnnulationCdeCli)),
    XmlInclude(typeof(InstructionTache)),
    XmlInclude(typeof(DupliqueArticle)),
    XmlInclude(typeof(InstUpdateMagasin)),
    XmlInclude(typeof(InstPrepaInventaire)),
    XmlInclude(typeof(InsInsertMagic)),
    XmlInclude(typeof(InstInsertToUpdateMagic)),
    XmlInclude(typeof(InstInsertLienMagic)),
    XmlInclude(typeof(InsUpdateMagic)),
    XmlInclude(typeof(InsSignerVente)),
    XmlInclude(typeof(InsGrandTicket)),
    XmlInclude(typeof(InsRevEntite)),
    XmlInclude(typeof(InsRevUser)),
    XmlInclude(typeof(InsArchive)),
    XmlInclude(typeof(InsRevReglement)),
    XmlInclude(typeof(InsUpdateConditionMagic)),
    XmlInclude(typeof(InstMajDetvteMagic)),
    XmlInclude(typeof(InstrCleanRep)),
    XmlInclude(typeof(InstUpdateRensaren)),
    XmlInclude(typeof(InstBlockLienMagic)),
    XmlInclude(typeof(InsAddSolde)),
    XmlInclude(typeof(MagasinQuarantaine)),
    XmlInclude(typeof(InstMajCdeCliMagic)),
    XmlRoot("ArrayOfInstruction")]
    public class Instructions : CollectionBase
    {
        /// <summary>
        /// Instruction indiquant l'instruction parent.
        /// </summary>
        [NonSerialized, XmlIgnore]
        protected internal Instruction InstructionParent;

        /// <summary>
        /// Accéder à une instruction de la liste à partir de l'indice.
        /// </summary>
        /// <param name="index">Indice de l'instruction à retourner.</param>
        /// <returns>Instruction à l'indice donnée.</returns>
        public Instruction this[int index]
        {
            get
            {
                // The cast cannot fail for stored items, because OnValidate refuses anything that
                // is not an Instruction.
                return ((Instruction)base.List[index]);
            }
            set
            {
                base.List[index] = value;
            }
        }

        /// <summary>
        /// Ajoute une instruction à la liste.
        /// </summary>
        /// <param name="value">Instruction à ajouter.</param>
        /// <returns>Idice de l'instruction ajoutée.</returns>
        public int Add(Instruction value)
        {
            // Adding goes through OnInsertComplete, which sets the instruction's Parent to this
            // list.
            return base.List.Add(value);
        }

        /// <summary>
        /// Ajoute plusieurs instructions à la liste.
        /// </summary>
        /// <param name="value">Instructions à ajouter.</param>
        public void Add(Instruction[] value)
        {
            // A null element is refused by OnValidate, and the elements before it stay added.
            foreach (Instruction I in value)
            {
                base.List.Add(I);
            }
        }

        /// <summary>
        /// Ajoute plusieurs instructions à la liste.
        /// </summary>
        /// <param name="value">Instructions à ajouter.</param>
        public void Add(Instructions value)
        {
            foreach (Instruction I in value)
            {
                base.List.Add(I);
            }
        }

        /// <summary>
        /// Ajoute plusieurs instructions à la liste.
        /// </summary>
        /// <param name="value">Instructions à ajouter.</param>
        public void Add(List<Instruction> value)
        {
            foreach (Instruction I in value)
            {
                base.List.Add(I);
            }
        }

        /// <summary>
        /// La liste contient-elle cette instruction?
        /// </summary>
        /// <param name="value">Instruction à vérifier.</param>
        /// <returns>Indice dans la liste sinon -1 si elle ne possède pas cette instruction.</returns>
        public int IndexOf(Instruction value)
        {
            return base.List.IndexOf(value);
        }

        /// <summary>
        /// Insérer une instruction à l'indice donnée.
        /// </summary>
        /// <param name="index">Indice à utiliser.</param>
        /// <param name="value">Instruction à insérer.</param>
        public void Insert(int index, Instruction value)
        {
            base.List.Insert(index, value);
        }

        /// <summary>
        /// Enlever une instruction de la liste.
        /// </summary>
        /// <param name="value">Instruction à enlever.</param>
        public void Remove(Instruction value)
        {
            base.List.Remove(value);
        }

        /// <summary>
        /// La liste contient-elle cette instruction?
        /// </summary>
        /// <param name="value">Instruction à vérifier.</param>
        /// <returns>Vrai si elle est contenu dans la liste sinon faux.</returns>
        public bool Contains(Instruction value)
        {
            return base.List.Contains(value);
        }

        /// <summary>
        /// Opération à effectuer après l'ajout d'une instruction à la liste.
        /// </summary>
        /// <param name="index">Indice où est inséré l'instruction.</param>
        /// <param name="value">Instruction insérée.</param>
        protected override void OnInsertComplete(int index, object value)
        {
            ((Instruction)value).Parent = this;
            // This runs for Add and Insert only. Replacing an item through the indexer goes
            // through OnSet, which does not set Parent.
            base.OnInsertComplete(index, value);
        }

        /// <summary>
        /// Vérification que l'instruction peut être insérée.
        /// </summary>
        /// <param name="index">Indice où est inséré l'instruction.</param>
        /// <param name="value">Instruction insérée.</param>
        protected override void OnInsert(int index, object value)
        {
            if (!(value is Instruction))
                throw new ArgumentException("value must be of type Instruction.", "value");
        }

        /// <summary>
        /// Vérification que l'instruction peut être supprimée.
        /// </summary>
        /// <param name="index">Indice de l'instruction supprimée.</param>
        /// <param name="value">Instruction supprimée.</param>
        protected override void OnRemove(int index, object value)
        {
            if (!(value is Instruction))
                throw new ArgumentException("value must be of type Instruction.", "value");
        }

        /// <summary>
        /// Vérification que l'instruction peut modifier la valeur d'une position de la liste.
        /// </summary>
        /// <param name="index">Indice où l'instruction est modifiée.</param>
        /// <param name="oldValue">Valeur à remplacer.</param>
        /// <param name="newValue">Nouvelle valeur de la position.</param>
        protected override void OnSet(int index, object oldValue, object newValue)
        {
            if (!(newValue is Instruction))
                throw new ArgumentException("newValue must be of type Instruction.", "newValue");
        }

        /// <summary>
        /// Validation d'une instruction est bien du type instruction.
        /// </summary>
        /// <param name="value">Instruction à vérifier.</param>
        protected override void OnValidate(Object value)
        {
            // CollectionBase calls this before insert, remove and set. Null and non-Instruction
            // values are therefore refused with ArgumentException, even through the untyped IList.
            if (!(value is Instruction))
                throw new ArgumentException("value must be of type Instruction.");
        }

        /// <summary>
        /// Sauvegarde la liste d'instruction dans un flux.
        /// </summary>
        /// <param name="s">Flux où sauvegarde la liste d'instruction.</param>
        public void SaveAsXML(Stream s)
        {
            XmlTextWriter TW = new XmlTextWriter(s, Encoding.UTF8);
            TW.Indentation = 0;
            // Serializing the runtime type keeps a subclass's own members. The stream is not
            // closed here.
            XmlSerializer Serialize = new XmlSerializer(this.GetType());
            Serialize.Serialize(TW, this);
        }

        /// <summary>
        /// Sauvegarde la liste d'instruction dans un flux.
        /// </summary>
        /// <param name="s">Flux où sauvegarde la liste d'instruction.</param>
        public void SaveAsXML(TextWriter s)
        {
            XmlTextWriter TW = new XmlTextWriter(s);
            TW.Indentation = 0;
            XmlSerializer Serialize = new XmlSerializer(this.GetType());
            Serialize.Serialize(TW, this);
        }

        /// <summary>
        /// Convertis la liste d'instructions en un document XML formaté et l'écris dans le StreamWriter.
        /// Stream n'est pas fermé lors de l'appel à cette fonction.
        /// </summary>
        /// <param name="Stream">La sortie dans laquelle envoyer le contenu.</param>
        public void SaveToHumanXmlStream(TextWriter Stream)
        {
            XmlDocument xml = new XmlDocument();
            // The list is serialized to a string and parsed again so it can be re-indented with
            // four spaces.
            xml.LoadXml(ToXml());

            XmlWriterSettings xws = new XmlWriterSettings();
            // The caller's writer is left open, and disposing xmlWr below only flushes into it.
            xws.CloseOutput = false;
            xws.Encoding = Stream.Encoding;
            xws.NewLineOnAttributes = false;
            xws.Indent = true;
            xws.IndentChars = "    ";

            using (XmlWriter xmlWr = XmlWriter.Create(Stream, xws))
            {
                xml.Save(xmlWr);
            }
        }

        #region Outil Xml Instructions

        /// <summary>
        /// Chargement d'une liste d'instructions à partir d'un flux.
        /// </summary>
        /// <param name="s">Flux contenant les instructions.</param>
        /// <returns>Liste d'instructions.</returns>
        public static Instructions LoadFromXML(Stream s)
        {
            return (LoadFromXML(s, typeof(Instructions)));
        }

        /// <summary>
        /// Chargement d'une liste d'instructions à partir d'un flux.
        /// </summary>
        /// <param name="s">Flux contenant les instructions.</param>
        /// <returns>Liste d'instructions.</returns>
        public static Instructions LoadFromXML(TextReader s)
        {
            return LoadFromXML(s, typeof (Instructions));
        }

        /// <summary>
        /// Chargement d'une liste d'instructions à partir d'un flux.
        /// </summary>
        /// <param name="s">Flux contenant les instructions.</param>
        /// <param name="t">Type de liste à lire.</param>
        /// <returns>Liste d'instructions.</returns>
        protected static Instructions LoadFromXML(Stream s, Type t)
        {
            XmlSerializer deserialize = new XmlSerializer(t);
            try
            {
                // Any deserialization failure returns null, so callers must check for it. This
                // includes an element whose type is missing from the XmlInclude list on this
                // class.
                return (Instructions)deserialize.Deserialize(s);
            }
            catch
            {
                return null;
            }
        }

        /// <summary>
        /// Chargement d'une liste d'instructions à partir d'un flux.
        /// </summary>
        /// <param name="s">Flux contenant les instructions.</param>
        /// <param name="t">Type de liste à lire.</param>
        /// <returns>Liste d'instructions.</returns>
        protected static Instructions LoadFromXML(TextReader s, Type t)
        {
            XmlSerializer deserialize = new XmlSerializer(t);
            try
            {
                return (Instructions)deserialize.Deserialize(s);
            }
            catch
            {
                return null;
            }
        }

        /// <summary>
        /// Chargement d'une liste d'instructions à partir d'un flux.
        /// </summary>
        /// <param name="s">Flux contenant les instructions.</param>
        /// <param name="t">Type de liste à lire.</param>
        /// <returns>Liste d'instructions.</returns>
        protected static Instructions LoadFromXMLWithError(TextReader s, Type t)
        {
            XmlSerializer deserialize = new XmlSerializer(t);
            // This is the same as LoadFromXML without the catch, so the exception reaches the
            // caller.
            return (Instructions)deserialize.Deserialize(s);
        }

        /// <summary>
        /// Chargement d'une liste d'instructions à partir d'un texte.
        /// </summary>
        /// <param name="DonneeXml">Texte contenant les instructions.</param>
        /// <returns>Liste d'instructions.</returns>
        public static Instructions LoadFromXML(string DonneeXml)
        {
            return LoadFromXML(new StringReader(DonneeXml));
        }

        /// <summary>
        /// Chargement d'une liste d'instructions à partir d'un texte, lève une exception si erreur de chargement.
        /// </summary>
        /// <param name="DonneeXml">Texte contenant les instructions.</param>
        /// <returns>Liste d'instructions.</returns>
        public static Instructions LoadFromXMLWithError(string DonneeXml)
        {
            // The silent load is tried first. Only when it returns null is the text parsed again,
            // this time letting the exception through, so failing input is parsed twice.
            Instructions I = LoadFromXML(new StringReader(DonneeXml));
            if (I == null)
                I = LoadFromXMLWithError(new StringReader(DonneeXml), typeof(Instructions));
            return I;
        }

        /// <summary>
        /// Transformation de la liste d'instructions en chaine de caractère au format XMl.
        /// </summary>
        /// <returns>Chaine contenant les instructions au format XML.</returns>
        public string ToXml()
        {
            // StringWriter reports UTF-16, so the XML declaration in the returned string says
            // utf-16 whatever encoding the text is later written with.
            StringWriter Sw = new StringWriter();
            SaveAsXML(Sw);
            return (Sw.ToString());
        }
        #endregion

        #region Outil comparaison instructions

        /// <summary>
        /// Comparaison de deux listes d'instructions.
        /// </summary>
        /// <param name="Other">Liste d'instructions à comparer avec l'actuelle.</param>
        /// <returns>Vrai si les listes sont identiques sinon faux.</returns>
        public bool IsSame(Instructions Other)
        {
            // The lists are equal when AutoObject.StaticCompareTo returns 0.
            return (AutoObject.StaticCompareTo(this, Other) == 0);
        }
        #endregion


        /// <summary>
        /// Gère le contexte metier après la restauration
        /// </summary>
        public static void AppeleMoiApresRestauration()
        {
            // This drops the static caches of issued internal numbers and related buffers. After a
            // restore, the next numbers are then reloaded from the database instead of continuing
            // from values held before it.
            InstructionInsert.ClearBuffer();
            InstructionIU.ClearBuffer();
            InstructionInsert.ClearBuffer();
            AutoCodeBarres.ClearBuffer();
            AutoMulti.ClearBuffer();
            Instruction.ClearBuffer();
            ContexteMetier.ClearBuffer();
        }
    }
}
