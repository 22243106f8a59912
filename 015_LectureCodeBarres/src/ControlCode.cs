/*
 * Text box that turns a typed or scanned code into a search and reports the found entry through
 * EvRechercheTerminee. Enter is turned into Tab, and the tab handler holds focus and starts
 * RechercheParCode. The search completes in a callback, which opens Ambiguite for several results,
 * moves focus on and raises the event for one, or shows an error for none. _Erreur links the
 * callback and Validating: set on a failed search, it keeps focus in the control, and both the tab
 * handler and Validating reset it.
 */
using System;
using System.ComponentModel;
using System.Windows.Forms;
using DesignProgress;
using logger;
using norteRo;
using static norteRo.QueVeuxTu;

namespace LectureCodeBarres
   {
   public class ControlCode : LienSGBDM.UIs.SchemaTextBox
      {
      #region Propriété Evenement
      /// <summary>
      /// Raised with the chosen entry, either straight away for a single result or after a pick in
      /// Ambiguite; it is not raised when nothing is found or the pick is cancelled.
      /// </summary>
      [Description ( "Se produit à la fin de la recherche" )]
      [Category ( "Rensaren Event" )]
      [Browsable ( true )]
      public event EventHandler<EventArgsSelect> EvRechercheTerminee;
      #endregion

      #region Appelant
      /// <summary>
      /// When false, Validating clears the text as the control is left without a pending error.
      /// </summary>
      [Description ( "Conserve le code barres à l'affichage dans le contrôle après validation" )]
      [Category ( "Comportement" )]
      [Browsable ( true )]
      public bool KeepDisplay
         {
         get
            {
            return _KeepDisplay;
            }
         set
            {
            _KeepDisplay = value;
            }
         }
      /// <summary>
      /// Setting the value also replaces the tooltip with a translated hint for Article, Client or
      /// Bon; every other value, MajMouvement included, gets the generic hint.
      /// </summary>
      [Description ( "Type de recherche" )]
      [Category ( "Type de recherche" )]
      [Browsable ( true )]
      [DefaultValue ( TypeRecherche.Toute )]
      public TypeRecherche TypeRecherche
         {
         get
            {
            return _TypeRecherche;
            }
            set
            {
            _TypeRecherche = value;

            switch ( _TypeRecherche )
               {
               case TypeRecherche.Article:
                  vTooltip1.SetToolTip ( this, LoadResources.LoadPack.Translate ( "Taper dans ce champ le code barres ou le code modèle recherché" ) );
                  break;
               case TypeRecherche.Client:
                  vTooltip1.SetToolTip ( this, LoadResources.LoadPack.Translate ( "Taper dans ce champ le code barres ou le nom du client recherché" ) );
                  break;
               case TypeRecherche.Bon:
                  vTooltip1.SetToolTip ( this, LoadResources.LoadPack.Translate ( "Taper dans ce champ le code barres du bon recherché" ) );
                  break;
               default:
                  vTooltip1.SetToolTip ( this, LoadResources.LoadPack.Translate ( "Taper dans ce champ le code barres ou ce que vous recherchez" ) );
                  break;
               }
            }
         }
      #endregion

      #region Variables
      /// <summary>
      /// Set by a search that found nothing and cleared by the next tab or validation; while it is
      /// set and the text is non-empty, Validating refuses to let focus leave.
      /// </summary>
      private bool _Erreur;
      private bool _KeepDisplay = false;
      private VegaControl.VTooltip vTooltip1;
      private TypeRecherche _TypeRecherche = TypeRecherche.Toute;
      #endregion

      #region Initialisation
      public ControlCode ()
         {
         InitializeComponent ();
         }

      private void InitializeComponent ()
         {
         this.vTooltip1 = new VegaControl.VTooltip ();
         this.SuspendLayout ();
         // 
         // vTooltip1
         // 
         this.vTooltip1.AutoPopDelay = 5000;
         this.vTooltip1.ToolTipTitle = "";
         // 
         // ControlCode
         // 
         this.Champs = "code";
         this.TextInterieur = "Rechercher par codes...";
         this.vTooltip1.SetToolTip ( this, "" );
         // Searches start from PressTabKey, and Validating handles leaving the control afterwards.
         this.Validating += new System.ComponentModel.CancelEventHandler ( this.ControlCode_Validating );
         this.PressTabKey += new EventHandler<VegaControl.VTextBox.EventArgTab> ( ControlCode_PressTabKey );
         this.ResumeLayout ( false );
         }
      #endregion

      #region Progress
      /// <summary>
      /// Runs when the search started by RechercheParCode completes; ContextReturnData carries the
      /// QueVeuxTuTA whose Informations list drives the three branches. With a non-null Error
      /// nothing is done and ExceptionHandled is left as it was.
      /// </summary>
      private void _Traitment_TraitmentComplete_Add ( DesignProgress.Traitment Source, Exception Error, ref bool ExceptionHandled )
         {
         if ( Error == null )
            {
            QueVeuxTuTA Resultat = ( QueVeuxTuTA ) Source.ContextReturnData;

            if ( Resultat.Informations.Count > 1 )
               {
               // The progress window is closed and focus restored before the dialog opens; the
               // user's pick is handled later in ambiguite_EventSelect.
               Ambiguite A = new Ambiguite ( Resultat.Informations );
               A.EventSelect += new EventHandler<EventArgsSelect> ( ambiguite_EventSelect );
               Source.CloseProgressWindow ();
               Resultat._Control.Focus();
               A.ShowOwned ( FindForm () );
               }
            else if ( Resultat.Informations.Count == 1 )
               {
               (FindForm() as AvForm.VForm).ProcessTabKey();       
               // Subscribers get the single entry after ProcessTabKey has already moved focus on.
               if ( EvRechercheTerminee != null ) EvRechercheTerminee ( this, new EventArgsSelect ( Resultat.Informations [ 0 ] ) );
               }
            else
               {
               // Only the part after the last '*' goes back into the text, for example a*b gives
               // b; a query with no '*' is kept whole.
               string[] Rech = Resultat.CEstMoiQueTuRecherche.Split ( '*' );
               Text = Rech [ Rech.Length - 1 ];

               // The key is checked only for numeric text and only when the user's VerifeCle
               // setting is on; every other case shows the generic not-found message.
               if ( Parametre.CurrentUser.Params.LocalComportement.ParamCodeBarres.VerifeCle && TemplateObjet.API.FormatString.IsNumeric ( Text ) )
                  {
                  if ( !TemplateObjet.API.Ean13.VerificationKey ( Text ) )
                     {
                     // The expected key is computed from all but the last character, so for 13
                     // digits the first 12 feed CalCulKey and the result is shown in the error.
                     new AvForm.VCtrlHotSpot ( this, new UEG_Error ( 150994960, TemplateObjet.API.Ean13.CalCulKey ( Text.Substring ( 0, Text.Length - 1 ) ).ToString () ) );
                     }
                  else
                  {
                     new AvForm.VCtrlHotSpot ( this, 150994959 );
                     }
                  }
               else
               {
                  new AvForm.VCtrlHotSpot ( this, 150994959 );
               }
               // Set after the message so the next Validating keeps focus here, while Focus puts
               // the user back in the field to correct the code.
               _Erreur = true;
               Resultat._Control.Focus();
               }
            }
         }

      /// <summary>
      /// Same steps as the single-result branch: move focus on, then raise EvRechercheTerminee with
      /// the entry picked in Ambiguite.
      /// </summary>
      private void ambiguite_EventSelect ( object sender, EventArgsSelect e )
         {
         (FindForm() as AvForm.VForm).ProcessTabKey();       
         if ( EvRechercheTerminee != null ) EvRechercheTerminee ( this, new EventArgsSelect ( e.Parametre ) );
         }
      #endregion

      #region Recherche des informations
      /// <summary>
      /// With non-empty text the tab is cancelled so focus stays until the search completes, and
      /// the completion callback moves focus on success; with empty text the tab goes through.
      /// </summary>
      private void ControlCode_PressTabKey ( object sender, VegaControl.VTextBox.EventArgTab e )
         {
         if ( Text.Trim () != "" )
            {
            e.Cancel = true;
            _Erreur = false;
            RechercheParCode ( Text.Trim () );
            }
         else
            {
            _Erreur = false;
            }
         }

      /// <summary>
      /// Public so that callers can search without typing; blank input starts nothing. Except for
      /// Toute, the query is the category code, then Separateur, then the code, so an Article
      /// search sends ArticleModele, Separateur and the code.
      /// </summary>
      public void RechercheParCode(string Code)
      {
         string CodeBarres = Code.Trim();
         if (CodeBarres != "")
         {
            QueVeuxTuTA RechercheCode = new QueVeuxTuTA();
            switch (_TypeRecherche)
            {
               case TypeRecherche.Article:
                  RechercheCode.Rechercher(this, new Traitment.TraitmentCompleteEventHandler(_Traitment_TraitmentComplete_Add), RechercheCode.ArticleModele.ToString() + RechercheCode.Separateur + CodeBarres);
                  break;
               case TypeRecherche.Client:
                  RechercheCode.Rechercher(this, new Traitment.TraitmentCompleteEventHandler(_Traitment_TraitmentComplete_Add), RechercheCode.Client.ToString() + RechercheCode.Separateur + CodeBarres);
                  break;
               case TypeRecherche.Bon:
                  RechercheCode.Rechercher(this, new Traitment.TraitmentCompleteEventHandler(_Traitment_TraitmentComplete_Add), RechercheCode.Bon.ToString() + RechercheCode.Separateur + CodeBarres);
                  break;
               case TypeRecherche.MajMouvement:
                  RechercheCode.Rechercher(this, new Traitment.TraitmentCompleteEventHandler(_Traitment_TraitmentComplete_Add), RechercheCode.Mvt.ToString() + RechercheCode.Separateur + CodeBarres);
                  break;
               default:
                  // Toute and any type without a case send the raw code, with no category prefix.
                  RechercheCode.Rechercher(this, new Traitment.TraitmentCompleteEventHandler(_Traitment_TraitmentComplete_Add), CodeBarres);
                  break;
            }
         }
      }

      /// <summary>
      /// Focus stays while a failed search's text remains, so emptying the field lets the user
      /// leave. _Erreur is reset in both cases, so a second attempt to leave with the same text is
      /// not held back.
      /// </summary>
      private void ControlCode_Validating ( object sender, CancelEventArgs e )
         {
         if ( Text.Trim () != "" && _Erreur )
            {
            e.Cancel = true;
            }
         else
            {
            if ( !_KeepDisplay )
               {
               Text = "";
               }
            }
         _Erreur = false;
         }

      protected override bool ProcessCmdKey ( ref Message msg, Keys keyData )
         {
         // Return is consumed (true is returned) and a Tab keystroke is queued with SendKeys in
         // its place; every other key goes to the base handling.
         if ( keyData == Keys.Return )
            {
            // Appuyer sur Enter dans le contrôle code permet une plus grande souplesse dans l'affichage des multiples retours.
            SendKeys.Send ( "{TAB}" );
            return true;
            }
         else
            {
            return base.ProcessCmdKey ( ref msg, keyData );
            }
         }
      #endregion
      }
   }
