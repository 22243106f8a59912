/*
 * Wraps one parameter definition and its stored value so that a row of form controls can be built
 * for it. GetCParam picks a concrete subclass from the definition's type, and the caller then
 * calls ConstructControl, which creates GeneratedControl, places it in the parent and wires the
 * edit events. Edits are handed to ParamValue or OnValueChanged, which first raise ValueChanged so
 * handlers can replace the value by reference, then write it to MetierParametre under the
 * definition's name. Enable and _OriginalEnabledFlag together keep a row disabled when
 * ConstructControl was given no right to edit it.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Windows.Forms;
using VegaControl;

using TemplateObjet.ParamsControl;
using TemplateObjet.ParamsControl.TypeParametre;

namespace Parametrage.Controls
{
    /// <summary>
    /// Cette classe permet de gérer une ligne de paramètre
    /// </summary>
    public abstract class CParam
    {
        #region Member

        /// <summary>
        /// Root panel built by ConstructControl; it stays null until then, which is why Enable
        /// checks for null.
        /// </summary>
        protected Control GeneratedControl;

        #endregion

        #region Member public

        /// <summary>
        /// Its Name keys the stored value in MetierParametre and its Type selects the subclass in
        /// GetCParam; subclasses also read Title, Description and DefaultValue from it.
        /// </summary>
        public readonly Param Definition;
        /// <summary>
        /// Store that ParamValue reads from and writes to, keyed by Definition.Name.
        /// </summary>
        public readonly piu_Systeme.Parametre.MetierParametre MetierParametre;
        /// <summary>
        /// Kept as the same reference the caller passed, not copied.
        /// </summary>
        public readonly Dictionary<string, CParam> ListDesControlParametre;

        /// <summary>
        /// NewValue is passed by ref, so a handler may replace it and the replaced value is what
        /// gets stored; with several handlers, each sees the value left by the one before, since a
        /// ref argument flows through the whole invocation list.
        /// </summary>
        public delegate void ParamValueChangedEventHandler(CParam Source, Param Param, ref object NewValue);
        public event ParamValueChangedEventHandler ValueChanged;

        #endregion

        #region Method

        /// <summary>
        /// Builds the row inside pParent with its top at WhereIAm, takes the next tab index from
        /// TabIndex and advances it, attaches myEventHandler when given, and returns the vertical
        /// space the row uses. Right sets the initial Enabled state and the ceiling kept in
        /// _OriginalEnabledFlag.
        /// </summary>
        public abstract int ConstructControl(Control pParent, VTooltip toolTip, ref int TabIndex, int WhereIAm, EventHandler myEventHandler, Boolean Right);

        #endregion

        #region Property

        /// <summary>
        /// Write-only; pushes a value straight into the built control. The subclasses cast it to
        /// their own type and use a field assigned in ConstructControl, so that call must have run
        /// first.
        /// </summary>
        public abstract Object SetParametre { set; }
        /// <summary>
        /// Defaults to false; the Caissier, Collection and Societe rows override it to return true.
        /// </summary>
        public virtual Boolean NeedSQLConnection
        {
            get
            {
                return false;
            }
        }
        /// <summary>
        /// Reads and writes go straight to MetierParametre under Definition.Name, so the row caches
        /// no value of its own.
        /// </summary>
        public Object ParamValue
        {
            get
            {
                return this.MetierParametre.GetValue(this.Definition.Name);
            }
            // ValueChanged handlers run before storing and can change value through the ref
            // argument; the setter then stores whatever they left. With no handler, value is
            // stored unchanged.
            set
            {
                if (this.ValueChanged != null)
                    this.ValueChanged(this, this.Definition, ref value);

                this.MetierParametre.SetValue(this.Definition.Name, value);
            }
        }

        /// <summary>
        /// Same steps as the ParamValue setter, for callers that hold the new value as an argument.
        /// </summary>
        public void OnValueChanged(object ParamValue)
        {
            if (this.ValueChanged != null)
                this.ValueChanged(this, this.Definition, ref ParamValue);

            this.MetierParametre.SetValue(this.Definition.Name, ParamValue);
        }

        /// <summary>
        /// Edit right captured by ConstructControl, true until a row is built. The Enable setter
        /// ANDs with it, so a row built with Right false can't be enabled later.
        /// </summary>
        protected Boolean _OriginalEnabledFlag = true;


        #endregion

        #region Constructor

        /// <summary>
        /// Only stores its arguments; no control exists until ConstructControl is called.
        /// </summary>
        public CParam(Param definition, piu_Systeme.Parametre.MetierParametre MetierParametre, Dictionary<string, CParam> ListDesControlParametre)
        {
            this.Definition = definition;
            this.MetierParametre = MetierParametre;
            this.ListDesControlParametre = ListDesControlParametre;
        }

        #endregion

        #region Enable

        /// <summary>
        /// Reads false before ConstructControl, and setting it then does nothing. Example: with
        /// Right false at build time, setting Enable to true leaves the panel disabled, since true
        /// &amp;&amp; false is false.
        /// </summary>
        public Boolean Enable
        {
            get
            {
                if (GeneratedControl != null)
                    return GeneratedControl.Enabled;
                return false;
            }

            set
            {
                if (GeneratedControl != null)
                    GeneratedControl.Enabled = value && _OriginalEnabledFlag;
            }
        }

        #endregion

        #region ReadControlParamTools

        /// <summary>
        /// Maps Definition.Type to the subclass that edits it; each case passes the same three
        /// arguments straight through.
        /// </summary>
        public static CParam GetCParam(Param definition, piu_Systeme.Parametre.MetierParametre MetierParametre, Dictionary<string, CParam> ListDesControlParametre)
        {
            switch (definition.Type)
            {
                case ParamType.Bool:
                    return new CParamBool(definition, MetierParametre, ListDesControlParametre);

                case ParamType.String:
                    return new CParamText(definition, MetierParametre, ListDesControlParametre);

                case ParamType.Password:
                    return new CParamPassword(definition, MetierParametre, ListDesControlParametre);

                case ParamType.ListOrder:
                    return new CParamList(definition, MetierParametre, ListDesControlParametre);

                case ParamType.Color:
                    return new CParamAvCouleurs(definition, MetierParametre, ListDesControlParametre);

                case ParamType.Int:
                    return new CParamSpin(definition, MetierParametre, ListDesControlParametre);

                case ParamType.IntTaux6:
                    return new CParamSpinDecimal6(definition, MetierParametre, ListDesControlParametre);

                case ParamType.Float:
                    return new CParamSpinDecimal(definition, MetierParametre, ListDesControlParametre);

                case ParamType.DateTime:
                    return new CParamDate(definition, MetierParametre, ListDesControlParametre);

                case ParamType.Time:
                    return new CParamTime(definition, MetierParametre, ListDesControlParametre);

                case ParamType.Font:
                    return new CParamAvFont(definition, MetierParametre, ListDesControlParametre);

                case ParamType.Pays:
                    return new CParamPays(definition, MetierParametre, ListDesControlParametre);

                case ParamType.Etiquette:
                    return new CParamEtiquette(definition, MetierParametre, ListDesControlParametre);

                case ParamType.GrilleTaillePersonnalisee:
                    return new CParamGrilleTaille(definition, MetierParametre, ListDesControlParametre);

                case ParamType.Magasin:
                    return new CParamMagasin(definition, MetierParametre, ListDesControlParametre);

                case ParamType.Monnaie:
                    return new CParamMonnaie(definition, MetierParametre, ListDesControlParametre);

                case ParamType.Collection:
                    return new CParamCollection(definition, MetierParametre, ListDesControlParametre);

                case ParamType.Depot:
                    return new CParamDepot(definition, MetierParametre, ListDesControlParametre);

                case ParamType.Societe:
                    return new CParamSociete(definition, MetierParametre, ListDesControlParametre);

                case ParamType.AvRepertoire:
                    return new CParamAvRepertoire(definition, MetierParametre, ListDesControlParametre);

                case ParamType.AvSelectDay:
                    return new CParamAvSelectDay(definition, MetierParametre, ListDesControlParametre);

                case ParamType.Arrondi:
                    return new CParamControlArrondi(definition, MetierParametre, ListDesControlParametre);

                case ParamType.MemoString:
                    return new CParamMemo(definition, MetierParametre, ListDesControlParametre);

                case ParamType.Caissier:
                    return new CParamCaissier(definition, MetierParametre, ListDesControlParametre);

                case ParamType.MultiValues:
                    return new CParamMultiList(definition, MetierParametre, ListDesControlParametre);

                case ParamType.SortedMultiValues:
                    return new CParamSortedMultiList(definition, MetierParametre, ListDesControlParametre);

                case ParamType.Taxe:
                    return new CParamTaxe(definition, MetierParametre, ListDesControlParametre);

                case ParamType.TypeCarte:
                    return new CParamTypeCarte(definition, MetierParametre, ListDesControlParametre);

                // The three serial-port types share CParamPort and differ only by the integer
                // passed as its third argument.
                case ParamType.PortCOM:
                    return new CParamPort(definition, MetierParametre, 0, ListDesControlParametre);

                case ParamType.PortCOMNoBauds:
                    return new CParamPort(definition, MetierParametre, 1, ListDesControlParametre);

                case ParamType.PortCOMBauds:
                    return new CParamPort(definition, MetierParametre, 2, ListDesControlParametre);

                case ParamType.TypeClavier:
                    return new CParamTypeClaviers(definition, MetierParametre, ListDesControlParametre);

                case ParamType.ClaviersTactile:
                    return new CParamClaviersTactile(definition, MetierParametre, ListDesControlParametre);

                case ParamType.Points:
                    return new CParamPoints(definition, MetierParametre, ListDesControlParametre);

                case ParamType.AutoParam:
                    return new CParamAutoParam(definition, MetierParametre, ListDesControlParametre);

                case ParamType.EtiquettesClient:
                    return new CParamEtiquetteClient(definition, MetierParametre, ListDesControlParametre);

                case ParamType.PlanAchat:
                    return new CParamPlanAchat(definition, MetierParametre, ListDesControlParametre);

                case ParamType.TypeAfficheur:
                    return new CParamControlAfficheur(definition, MetierParametre, ListDesControlParametre);

                case ParamType.SiteInternet:
                    return new CParamSiteInternet(definition, MetierParametre, ListDesControlParametre);

                case ParamType.Saison:
                    return new CParamSaison(definition, MetierParametre, ListDesControlParametre);

                case ParamType.CustomReportDef:
                    return new CParamCustomReportDef(definition, MetierParametre, ListDesControlParametre);

                case ParamType.Imprimante:
                    return new CParamPrinter(definition, MetierParametre, ListDesControlParametre);

                // Types not listed above still get an editable row, as plain text, instead of
                // failing.
                default:
                    return new CParamText(definition, MetierParametre, ListDesControlParametre);
            }
        }

        #endregion
    }
}
