/*
 * Form component that hooks the can-modify event of a Browse to reactivate rows before editing.
 * When the flag read from custom data column PosFlag is -1, editing is refused; for a single
 * selection, after a rights check on Droit, an update setting Champ of Table to ValeurDuFlag for
 * the row's reference is sent to the replicator in a background Traitment. When that update
 * succeeds, the flag is written back into the row and the Modify button is clicked so editing can
 * go on. Rows with any other flag value are passed on to EvCanModif handlers.
 */
using System;
using System.ComponentModel;
using System.Windows.Forms;

using LanveTo;

using DesignProgress;

using IOLicence;

using LienSGBDM;

using Listes;

using RepClient;
using RepCommon;

using RepGestionBase;
using RepGestionBase.Replication;

using RepMetier;

using TemplateObjet;

namespace TelleLio
{
    public class ReActivation : Component
    {

        #region Membres

        string _Reference = "";
        Browse.Browse _Liste;
        /// <summary>
        /// Value written to Champ and to the row's flag when a row is reactivated.
        /// </summary>
        RepCommon.OpMaj _ValeurDuFlag = OpMaj.ISACTIF;
        /// <summary>
        /// Right checked by VBVerrouNext.Autorisation before the update is sent.
        /// </summary>
        IOLicence.CSTRights _Droit = CSTRights.ARTICLE_CREER;

        string _Table = "";
        string _Champ = "";
        /// <summary>
        /// Custom data column that holds the row's flag.
        /// </summary>
        int _PosFlag;
        /// <summary>
        /// Row index kept from the last can-modify request so the completion handler updates that
        /// row.
        /// </summary>
        int _Ligne;
        #endregion

        [
        Description("Ce produit apres la demande question de modification"),
        Category("ReActivation")
        ]
        public event Listes.ListeAvecBouton.EventCanModifEventHandler EvCanModif;

        [
        DefaultValue(0),
        Description("Position du flag dans la liste"),
        Category("ReActivation")
        ]
        public int PosFlag
        {
            get
            {
                return this._PosFlag;

            }
            set
            {
                this._PosFlag = value;
            }
        }

        [
        Description("liste à traiter"),
        Category("ReActivation"),
        ]
        public Browse.Browse Liste
        {
            get
            {
                return _Liste;
            }
            set
            {
                this._Liste = value;
                // The handler is attached on every assignment; assigning another list does not
                // detach it from the previous one.
                this._Liste.EventCanModif += new Listes.ListeAvecBouton.EventCanModifEventHandler(EventCanModif);

            }
        }



        [
        DefaultValue(OpMaj.ISACTIF),
        Description("Valeur du flag du mise à jour"),
        Category("ReActivation"),
        ]
        public RepCommon.OpMaj ValeurDuFlag
        {
            get
            {
                return this._ValeurDuFlag;
            }
            set
            {
                this._ValeurDuFlag = value;
            }
        }

        [
        DefaultValue(""),
        Description("Champ dans la table"),
        Category("ReActivation")
        ]
        public string Champ
        {
            get
            {
                return this._Champ;
            }
            set
            {
                // Table and field names are stored lower-cased.
                this._Champ = value.ToLower();
            }
        }

        [
        DefaultValue(""),
        Description("Table à modifier"),
        Category("ReActivation")
        ]
        public string Table
        {
            get
            {
                return this._Table;
            }
            set
            {
                this._Table = value.ToLower();
            }
        }

        [
        DefaultValue(CSTRights.ARTICLE_CREER),
        Description("Droit à contrôler"),
        Category("ReActivation")
        ]
        public IOLicence.CSTRights Droit
        {
            get
            {
                return this._Droit;
            }
            set
            {
                this._Droit = value;

            }
        }

        /// <summary>
        /// Keeps the row's reference and index for the update, then checks its flag. Example: a
        /// flag of -1 cancels editing and, with one row selected, starts reactivation; a flag of 0
        /// skips that block and goes to EvCanModif.
        /// </summary>
        protected virtual void EventCanModif(Listes.ListeAvecBouton Source, Listes.ListeAvecBouton.EventCanModifEventArgs Args)
        {
            Browse.Browse Liste = (Browse.Browse)Source;
            // 2005-08-29 Ajout cast en string
            _Reference = (string)Liste.GetChampDeReference(Args.Ligne);
            _Ligne = Args.Ligne;

            OpMaj DC = (OpMaj)Convert.ToInt32(Liste.GetCustomData(Args.Ligne, _PosFlag));
            if ((int)DC == -1)
            {

                // With several rows selected the edit is refused and nothing is sent.
                if (this.Liste.GetMultiSelect().Count <= 1)
                {
                    RepMetier.MsgLog.UMsgLogCSTRights MsgError = new RepMetier.MsgLog.UMsgLogCSTRights(logger.ULog.AppLog);

                    LanveTo.VBVerrouNext.Autorisation(new ContexteFrontEnd(new Traitment())
                        , _Droit,
                        CSTRights.NULL,
                        this.Liste.FindForm()
                        , MsgError, new TemplateObjet.TemplateDelegate(delegate()
                        {
                            InstructionUpdate _Instruction1 = new InstructionUpdate(Table
                                , new Field[] { new Field(_Champ, (int)_ValeurDuFlag) }
                                , _Reference);
                            _DelegateProgress(_Instruction1);
                        }), null);
                }
                // Editing is refused here in every -1 case; after a successful update it starts
                // again through the Modify button click in Trait_TraitmentComplete.
                Args.CanModify = false;
                return;
            }

            if (EvCanModif != null)
            {
                this.EvCanModif.Invoke(Source, Args);
            }
        }



        /// <summary>
        /// Sends the instruction on a background Traitment tied to the list's form.
        /// </summary>
        void _DelegateProgress(InstructionUpdate Instruction)
        {
            Traitment Trait = new Traitment();
            Trait.TraitmentProc += new DesignProgress.Traitment.TraitmentEventHandler(delegate(DesignProgress.Traitment Source, TemplateObjet.ProgressStats Stats)
            {
                RepMessage Answer = SGBDM.SendToReplicateur(Source, Instruction);
                // A reply other than OK is thrown as RepException, so it reaches
                // Trait_TraitmentComplete as Error.
                if (Answer.AnswerCode != stdAnswerCode.OK)
                {
                    throw new RepGestionBase.RepException(Answer);
                }


            });
            Trait.TraitmentComplete += new DesignProgress.Traitment.TraitmentCompleteEventHandler(Trait_TraitmentComplete);
            Trait.BeginExecute(this._Liste.FindForm());
        }

        /// <summary>
        /// Runs only the follow-up on success: the row's flag becomes ValeurDuFlag, so the next
        /// can-modify request for the row skips the -1 branch, and the Modify button is enabled and
        /// clicked.
        /// </summary>
        void Trait_TraitmentComplete(Traitment Source1, Exception Error, ref bool ExceptionHandled)
        {
            if (Error == null)
            {
                this.Liste.SetCustomData(this._PosFlag, this._Ligne, this._ValeurDuFlag);
                this.Liste.BModifier.Enabled = true;
                this.Liste.BModifier.PerformClick();

            }
        }

    }

}
