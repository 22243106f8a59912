/*
 * Shows a pick-list when a code search returns more than one match, and reports the chosen match
 * through EventSelect. The constructor hands the list to BrowseInfo, which fills each row through
 * its per-row callback. Column 0 gets the entry's TypeInformation, column 1 gets a text built for
 * that type, and an extra slot after the visible columns keeps the entry itself. The Select
 * button, a double-click on the list and the accept key all run vSelect_Click, which raises
 * EventSelect only when the list reports a valid selection. Both Cancel and Select close the form.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;
using norteRo;
using static norteRo.QueVeuxTu;

namespace LectureCodeBarres
   {
   public partial class Ambiguite : AvForm.VForm
      {
      #region Constructeur
      /// <summary>
      /// Every entry must be non-null and of the Retour subclass matching its TypeInformation,
      /// because BrowseInfo casts each entry to that subclass while drawing its row.
      /// </summary>
      public Ambiguite ( List<RetourRecherche> Informations )
         {
         InitializeComponent();
         _Informations = Informations;
         // Column 0 holds a one-element array with the TypeInformation, so it is given the enum
         // formatting procedure.
         bType.procStyle = RepCommon.ProcedureFormatage.PEnum;
         bList.Liste = Informations;
         }
      #endregion

      #region Variables
      /// <summary>
      /// Reference to the list passed to the constructor; it is the same list that bList displays.
      /// </summary>
      List<RetourRecherche> _Informations;
      #endregion

      #region Events des boutons
      /// <summary>
      /// Closes without raising EventSelect, so subscribers get no notification on cancel.
      /// </summary>
      private void vAnnuler_Click ( object sender, EventArgs e )
         {
         Close();
         }

      /// <summary>
      /// Also wired to the list's DoubleClick, so a double-click on a row behaves like the Select
      /// button.
      /// </summary>
      private void vSelect_Click ( object sender, EventArgs e )
         {
         // With no valid selection the form still closes without raising the event, the same as
         // cancelling.
         if ( bList.SelectValide() )
            {
            // The subscriber receives the RetourRecherche entry itself, not the text shown in the
            // row.
            RetourRecherche R = ( RetourRecherche ) bList.ChampDeReference;
            if ( EventSelect != null )
               {
               EventSelect ( this, new EventArgsSelect ( R ) );
               }
            }
         Close();
         }
      #endregion

      #region Event de validation
      /// <summary>
      /// Raised at most once per form, just before Close; ControlCode subscribes to it to learn
      /// which entry the user picked.
      /// </summary>
      public event EventHandler<EventArgsSelect> EventSelect;
      #endregion
      }

   /// <summary>
   /// List view typed on RetourRecherche; all its row filling comes from the per-row callback
   /// subscribed in the constructor.
   /// </summary>
   public class BrowseInfo : Listes.BrowseMem<RetourRecherche>
      {
      public BrowseInfo ()
         {
         AppelLigneParLigne += BrowseInfo_AppelLigneParLigne;
         }

      private void BrowseInfo_AppelLigneParLigne ( List<RetourRecherche> Liste, RetourRecherche DonneeDansListe, Listes.BListViewItem Ligne )
         {
         TypeInformation t = DonneeDansListe.TypeInformation;
         // Index Columns.Count is one past the last visible column (2 with the Type and
         // Informations columns), so the source entry travels with the row without being shown.
         Ligne.data [ Columns.Count ].donnee = DonneeDansListe;

         Ligne.data [ 0 ].donnee = new object [] { t };

         // Each case casts to its Retour subclass; an entry whose runtime class does not match its
         // TypeInformation throws InvalidCastException here.
         switch ( t )
            {
            case TypeInformation.Article:
               {
               // Pieces are appended only when non-empty, each after a space with its own
               // brackets. With Code_Modele ABC, CodeRef 123, LibelleModele Shirt, no levels,
               // LibelleCrit Blue, LibelleTaille xl and no Marque, the text is ABC [123] (Shirt)
               // (Blue) [XL], before whatever Style does to each piece.
               string Texte = "";
               RetourArticle DonneeArticle = ( RetourArticle ) DonneeDansListe;
               Texte = TemplateObjet.API.FormatString.Style ( DonneeArticle.Code_Modele );

               if ( DonneeArticle.CodeRef != "" ) Texte += string.Format ( " [{0}]", TemplateObjet.API.FormatString.Style ( DonneeArticle.CodeRef ) );
               if ( DonneeArticle.LibelleModele != "" ) Texte += string.Format ( " ({0})", TemplateObjet.API.FormatString.Style ( DonneeArticle.LibelleModele ) );

               // A level is added only when the current user's setting for that level is not -1
               // and the article has a value for it.
               if( Parametre.CurrentUser.Params.Comportement.UNiveau1 != -1 && DonneeArticle.Niveau1 != "") Texte += " " + TemplateObjet.API.FormatString.Style ( DonneeArticle.Niveau1 );
               if( Parametre.CurrentUser.Params.Comportement.UNiveau2 != -1 && DonneeArticle.Niveau2 != "" ) Texte += " " + TemplateObjet.API.FormatString.Style ( DonneeArticle.Niveau2 );
               if( Parametre.CurrentUser.Params.Comportement.UNiveau3 != -1 && DonneeArticle.Niveau3 != "" ) Texte += " " + TemplateObjet.API.FormatString.Style ( DonneeArticle.Niveau3 );
               if( Parametre.CurrentUser.Params.Comportement.UNiveau4 != -1 && DonneeArticle.Niveau4 != "" ) Texte += " " + TemplateObjet.API.FormatString.Style ( DonneeArticle.Niveau4 );

               if ( DonneeArticle.LibelleCrit != "" ) Texte += string.Format ( " ({0})", TemplateObjet.API.FormatString.Style ( DonneeArticle.LibelleCrit ) );
               // The size is upper-cased and, unlike the other pieces, not passed through Style.
               if ( DonneeArticle.LibelleTaille != "" ) Texte += string.Format ( " [{0}]", DonneeArticle.LibelleTaille.ToUpper () );
               if ( DonneeArticle.Marque != "" ) Texte += string.Format ( " {0}", TemplateObjet.API.FormatString.Style ( DonneeArticle.Marque ) );
               Ligne.data [ 1 ].donnee = Texte;
               break;
               }
            case TypeInformation.Reglement:
               {
               RetourReglement DonneeReglement = ( RetourReglement ) DonneeDansListe;
               Ligne.data [ 1 ].donnee = TemplateObjet.API.FormatString.Style ( DonneeReglement.Libelle );
               break;
               }
            case TypeInformation.Sousfamille:
               {
               RetourSousFamille DonneeSousFamille = ( RetourSousFamille ) DonneeDansListe;
               Ligne.data [ 1 ].donnee = RepCommon.ProcedureFormatage.PSousFamille ( Parametre.CurrentUser.Params, null, DonneeSousFamille.Code_RFS, DonneeSousFamille.Libelle );
               break;
               }
            case TypeInformation.Vendeur:
               {
               RetourVendeur DonneeVendeur = ( RetourVendeur ) DonneeDansListe;
               // The vendor code is turned into a string before going to NomVendeur along with the
               // name and first name.
               Ligne.data [ 1 ].donnee = RepCommon.ProcedureFormatage.NomVendeur ( Parametre.CurrentUser.Params, null, System.Convert.ToString ( DonneeVendeur.Code_Vendeur ), DonneeVendeur.Nom, DonneeVendeur.Premon );
               break;
               }
            case TypeInformation.Bon:
               {
               RetourBon DonneeBon = ( RetourBon ) DonneeDansListe;

               // Working on a clone keeps the symbol and digit changes local to this one string,
               // leaving the current culture untouched.
               System.Globalization.NumberFormatInfo cinfo = ( System.Globalization.NumberFormatInfo ) System.Globalization.NumberFormatInfo.CurrentInfo.Clone ();
               cinfo.CurrencySymbol = DonneeBon.Symbole.Trim ();
               // An empty group separator removes thousands grouping: an amount of 1234.5 with
               // TailleDecimal 2 shows as 1234 with two decimals 50, with the symbol placed by the
               // culture's currency pattern.
               cinfo.CurrencyGroupSeparator = "";
               cinfo.CurrencyDecimalDigits = Parametre.CurrentUser.Params.Comportement.TailleDecimal;

               // {1:c} takes cinfo's currency settings; {2:D} falls back to the current culture's
               // long date pattern because a NumberFormatInfo supplies no date format.
               Ligne.data [ 1 ].donnee = string.Format ( cinfo, "{0} d'un montant de {1:c} valable jusqu'au {2:D}", TemplateObjet.EnumDescription.ReturnDescription ( DonneeBon.Type_Bon ), DonneeBon.Montant, DonneeBon.Date_Validite );
               break;
               }
            case TypeInformation.CarteInterne:
               {
               RetourCarteInterne DonneeCarte = ( RetourCarteInterne ) DonneeDansListe;

               // Same currency setup as the Bon case, using the card's own symbol.
               System.Globalization.NumberFormatInfo cinfo = ( System.Globalization.NumberFormatInfo ) System.Globalization.NumberFormatInfo.CurrentInfo.Clone ();
               cinfo.CurrencySymbol = DonneeCarte.SymboleMonataire.Trim ();
               cinfo.CurrencyGroupSeparator = "";
               cinfo.CurrencyDecimalDigits = Parametre.CurrentUser.Params.Comportement.TailleDecimal;

               Ligne.data [ 1 ].donnee = string.Format ( cinfo, "Carte pré-payée d'une valeur de {0:c} valable jusqu'au {1:D}", DonneeCarte.Valeur, DonneeCarte.Date_Validite );
               break;
               }
            case TypeInformation.Client:
               {
               RetourClient DonneeCarte = ( RetourClient ) DonneeDansListe;

               // No_Carte 0 gives name and address: optional RaisonSociale, member name, optional
               // [email], then address, postal code and city in parentheses. For example, with
               // Raison, Name, no email, addr, 75000 and Paris it gives Raison Name (addr 75000
               // Paris). When No_Membre is null or 0 only the formatted card code is shown.
               // Otherwise the name-and-address text is followed by the card code in brackets.
               if ( ( DonneeCarte.No_Carte == 0 ) ) Ligne.data [ 1 ].donnee = string.Format ( "{5}{0} {4}({3} {2} {1})", RepCommon.ProcedureFormatage.PMembre ( Parametre.CurrentUser.Params, null, DonneeCarte.Nom, DonneeCarte.Premon ), DonneeCarte.Ville, DonneeCarte.Code_Postal, TemplateObjet.API.FormatString.SansChaineVide ( DonneeCarte.Adresse1, DonneeCarte.Adresse2, DonneeCarte.Adresse3 ), ( DonneeCarte.Email != "" ) ? string.Format ( "[{0}]", DonneeCarte.Email ) : "", ( DonneeCarte.RaisonSociale != "" ) ? string.Format ( "{0} ", DonneeCarte.RaisonSociale ) : "" );
               else if ( ( ( DonneeCarte.No_Membre == null ) || ( DonneeCarte.No_Membre == 0 ) ) ) Ligne.data [ 1 ].donnee = string.Format ( "Carte : {0}", TemplateObjet.API.FormatString.FormatageCodeBarre ( DonneeCarte.Code ) );
               else Ligne.data [ 1 ].donnee = string.Format ( "{6}{0} {5}({4} {3} {1}) Carte : [{2}]", RepCommon.ProcedureFormatage.PMembre ( Parametre.CurrentUser.Params, null, DonneeCarte.Nom, DonneeCarte.Premon ), DonneeCarte.Ville, TemplateObjet.API.FormatString.FormatageCodeBarre ( DonneeCarte.Code ), DonneeCarte.Code_Postal, TemplateObjet.API.FormatString.SansChaineVide ( DonneeCarte.Adresse1, DonneeCarte.Adresse2, DonneeCarte.Adresse3 ), ( DonneeCarte.Email != "" ) ? string.Format ( "[{0}]", DonneeCarte.Email ) : "", ( DonneeCarte.RaisonSociale != "" ) ? string.Format ( "{0} ", DonneeCarte.RaisonSociale ) : "" );
               break;
               }
            // CarteFidelite rows, and any type without a case here, get no text in column 1.
            case TypeInformation.CarteFidelite:
               break;
            }
         }
      }
   }
