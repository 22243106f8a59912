#pragma warning disable 1591
using System;
using System.Collections.Generic;

using logger;
using torbeZo;
using piu_Systeme.API;
using RepCommon;
using RepGestionBase;
using RepGestionBase.Replication;
using RepMetier;
using RepMetier.MsgLog;
using RepCommon.Constantes;
using LoadResources;
using TemplateObjet.API;
using Constantes = RepCommon.Constantes;

namespace norteRo.Metier.BaseSetup
{
  #region Métier Réglements
  public class MetierReglement : CMetier
  {
    #region Propriétés

    public const ComportementReglement CreateCarte = (ComportementReglement)3145728;
    public const ComportementReglement CreateRemise = (ComportementReglement)4612;
    public const ComportementReglement CreateAutre = 0;
    public const ComportementReglement CreateRemisefidelite = (ComportementReglement)6823428;
    public const ComportementReglement CreateRemiseAuto = (ComportementReglement)7872004;
    private TClassTable _Reglement;

    #endregion

    #region Constructeur

    public MetierReglement()
    {
      // Payment methods save outside a client transaction and replicate at common priority.
      TransactionClient = false;
      RepPriorities = Constantes.RepPriorities.Common;
    }

    #endregion

    #region Métier

    protected override TClassTable[] NewClass(TClassTable Parent, ContexteCMetier ContexteCMetier)
    {
      _Reglement = new Reglement(Parent, ContexteCMetier);
      return new TClassTable[] { _Reglement };
    }

    #endregion

    #region Accesseur

    /// <summary>
    /// Accès en lecture du champ libelle de la table Reglement
    /// Commentaire de la table Reglemnt : 
    /// </summary>
    /// <remarks>Libelle</remarks>
    public string GetReglementLibelle()
    {
      return (string)_Reglement["libelle"];
    }
    /// <summary>
    /// Accès en lecture du champ libellecourt de la table Reglement
    /// Commentaire de la table Reglemnt : 
    /// </summary>
    /// <remarks>si le champ n'est pas renseigné, ce sera le libellé_court par défaut</remarks>
    public string GetReglementLibelleCourt()
    {
      return (string)_Reglement["libellecourt"];
    }
    /// <summary>
    /// Accès en lecture du champ type_reg de la table Reglement
    /// Commentaire de la table Reglemnt : 
    /// </summary>
    /// <remarks>Type de reglement</remarks>
    public string GetReglementTypeReg()
    {
      return (string)_Reglement["type_reg"];
    }
    /// <summary>
    /// Accès en lecture du champ remiseaveugle de la table Reglement
    /// Commentaire de la table Reglemnt : 
    /// </summary>
    /// <remarks>Remise Aveugle</remarks>
    public bool GetReglementRemiseAveugle()
    {
      return (bool)_Reglement["remiseaveugle"];
    }
    /// <summary>
    /// Accès en lecture du champ no_monnaies de la table Reglement
    /// Commentaire de la table Reglemnt : 
    /// </summary>
    /// <remarks>ref monnaies</remarks>
    public object GetReglementNoMonnaies()
    {
      return _Reglement["no_monnaies"];
    }
    /// <summary>
    /// Accès en lecture du champ flag de la table Reglement
    /// Commentaire de la table Reglemnt : 
    /// </summary>
    /// <remarks>pour mise en place des différents flags dont celui qui rend irréductible le règlement</remarks>
    public ComportementReglement GetReglementTypeReglement()
    {
      // The result keeps only the bits of flag covered by the mask, so behaviour bits outside it
      // are dropped; compare this result against masked values such as the Create* constants, not
      // against the raw flag.
      return (ComportementReglement)_Reglement["flag"] & (ComportementReglement)133693440;
    }

    /// <summary>
    /// Accès en lecture du champ flag de la table Reglement
    /// Commentaire de la table Reglemnt : 
    /// </summary>
    /// <remarks>Métaformule de La comportement Règlement, en effet le comportement des règlements est géré par attribution de valeur binaire sur chaque bit du champ flag.</remarks>
    public ComportementReglement GetReglementComportementReglement()
    {
      return (ComportementReglement)_Reglement["flag"];
    }

    /// <summary>
    /// Changement de valeur du champ libelle de la table Reglement 
    /// Commentaire de la table Reglemnt : 
    /// </summary>
    /// <remarks>Libelle</remarks>
    public void SetReglementLibelle(string Libelle)
    {
      // Stored trimmed and lower-cased, so "  Carte Bleue " becomes "carte bleue"; a null argument
      // throws.
      _Reglement["libelle"] = Libelle.Trim().ToLower();
    }
    /// <summary>
    /// Changement de valeur du champ libellecourt de la table Reglement 
    /// Commentaire de la table Reglemnt : 
    /// </summary>
    /// <remarks>si le champ n'est pas renseigné, ce sera le libellé_court par défaut</remarks>
    public void SetReglementLibelleCourt(string LibelleCourt)
    {
      // Same normalisation as libelle; a null argument throws.
      _Reglement["libellecourt"] = LibelleCourt.Trim().ToLower();
    }
    /// <summary>
    /// Changement de valeur du champ type_reg de la table Reglement 
    /// Commentaire de la table Reglemnt : 
    /// </summary>
    /// <remarks>Type de reglement</remarks>
    public void SetReglementTypeReg(string Type_Reg)
    {
      // Same normalisation as libelle; a null argument throws.
      _Reglement["type_reg"] = Type_Reg.Trim().ToLower();
    }
    /// <summary>
    /// Changement de valeur du champ remiseaveugle de la table Reglement 
    /// Commentaire de la table Reglemnt : 
    /// </summary>
    /// <remarks>Remise Aveugle</remarks>
    public void SetReglementRemiseAveugle(bool RemiseAveugle)
    {
      _Reglement["remiseaveugle"] = RemiseAveugle;
    }
    /// <summary>
    /// Changement de valeur du champ no_monnaies de la table Reglement 
    /// Commentaire de la table Reglemnt : 
    /// </summary>
    /// <remarks>ref monnaies</remarks>
    public void SetReglementNoMonnaies(object No_Monnaies)
    {
      // Only a long or null is accepted; an int, even with the same value, is rejected with an
      // exception.
      if ((No_Monnaies == null) || (No_Monnaies is long))
      {
        _Reglement["no_monnaies"] = No_Monnaies;
      }
      else
      {
        throw new UEG_Exception(16777378, LoadPack.Translate("La valeur de No_Monnaies ne peut être qu'un long ou null"));
      }
    }

    /// <summary>
    /// Changement de valeur du champ flag de la table Reglement 
    /// Commentaire de la table Reglemnt : 
    /// </summary>
    /// <remarks>Métaformule de La comportement Règlement, en effet le comportement des règlements est géré par attribution de valeur binaire sur chaque bit du champ flag.</remarks>
    public void SetReglementComportementReglement(ComportementReglement ComportementReglement)
    {
      // Stored as int; GetReglementComportementReglement reads it back with the same cast.
      _Reglement["flag"] = (int)ComportementReglement;
    }
    #endregion

    #region Proprietes etendues

    public bool IsMonnaies()
    {
      // True as soon as a currency is set, including 0, which ListCheckData reports as error 3.
      return (_Reglement["no_monnaies"] != null);
    }

    public bool IsRemise()
    {
      // Tests bit 4096 of the raw flag; CreateRemise includes that bit, so payment methods built
      // from it count as discounts.
      return (((int)_Reglement["flag"] & 4096) == 4096);
    }

    #endregion

    #region Function Static
    /// <summary>
    /// Fonction static qui permet de retourner une instance de la classe Metier
    /// à partir d'un enregistrement de la table Reglement
    /// </summary>
    public static MetierReglement LoadFromReglement(ContexteMetier Contexte, string No_Reglement)
    {
      MetierReglement MReglement = new MetierReglement();

      long Id;
      long.TryParse(No_Reglement, out Id);
      // If No_Reglement is not a valid number, TryParse leaves Id at 0 and the query asks for
      // no_reglement = 0 instead of failing. Id is a parsed long, so only digits reach the SQL
      // text.
      MReglement.Load(Contexte, new ChampWhere("reglement", string.Format("reglement.no_reglement = {0}", Id)));
      return MReglement;
    }
    #endregion

    #region ICheckData

    [ErreurAttribut(@"1 : Nom de réglement non défini
                         2 : Type de réglment non défini
                         3 : Monnaies non defini
                         4 : Les réglements par défaut ne sont pas modifiable
                         5 : libelle court n'est pas définie")]
    public override List<int> ListCheckData(ContexteMetier ContexteMetier)
    {
      List<int> Liste = new List<int>();

      if ((GetReglementLibelle() == "") || (GetReglementLibelle() == null)) Liste.Add(1);

      if ((GetReglementTypeReg() == "") || (GetReglementTypeReg() == null)) Liste.Add(2);

      // Error 3 applies only when a currency is set to 0; null means no currency and is accepted.
      // The cast assumes the stored value is a long, as SetReglementNoMonnaies requires.
      if ((GetReglementNoMonnaies() != null) && ((long)GetReglementNoMonnaies() == 0)) Liste.Add(3);

      // Only existing rows are refused when bit 1024 of flag is set (error 4); a new row carrying
      // that bit still passes this check.
      if ((!IsCreation()) && (((int)GetReglementComportementReglement() & 1024) != 0)) Liste.Add(4);

      if ((GetReglementLibelleCourt() == "") || (GetReglementLibelleCourt() == null)) Liste.Add(5);

      return Liste;
    }

    #endregion

    #region Méthodes d'instances

    /// <summary>
    /// Every id in No_Checks gets remiseaveugle true and every id in No_NoChecks gets false, queued
    /// as one batch; an id in both lists ends up false because its update is queued second. When
    /// both lists are empty, nothing is sent.
    /// </summary>
    public static void SetCheckRemiseAveugle(ContexteMetier ContexteMetier, List<string> No_Checks, List<string> No_NoChecks)
    {
      Instructions ListeInstructions = new Instructions();

      foreach (string No_Reglement in No_Checks)
      {
        InsUpdateMagic InsReplicateur = new InsUpdateMagic("reglement",
                new Field[] { new Field("remiseaveugle", "true") }, No_Reglement);

        ListeInstructions.Add(InsReplicateur);
      }

      foreach (string No_Exception in No_NoChecks)
      {
        InsUpdateMagic InsReplicateur = new InsUpdateMagic("reglement",
                new Field[] { new Field("remiseaveugle", "false") }, No_Exception);

        ListeInstructions.Add(InsReplicateur);
      }

      // Sending is skipped when there are no instructions, so an empty batch never reaches the
      // replicator.
      if (ListeInstructions.Count > 0)
      { ContexteMetier.SendToReplicateur(ListeInstructions, Constantes.RepPriorities.Common, Constantes.JobTypes.Standard); }
    }

    #endregion

    #region Sous Classe
    private class Ref_Reglement : TRefTable
    {
      public Ref_Reglement()
        : base("reglement")
      {
        // Every row built from this table has the quarantaine field forced to read/write.
        EvConstruction += (object sender, EventArgsConstruction e) =>
          {
            e.Parent.Comportement.Force(TypeRW.RW, "quarantaine");
          };
      }
    }

    private class Reglement : TClassTable
    {
      public Reglement(TClassTable Parent, ContexteCMetier ContexteCMetier)
        : base(Parent, new Ref_Reglement(), ContexteCMetier)
      {
      }

      protected override List<Instruction> ConstructionWrite(Fields Fields, ref int Pos)
      {
        List<Instruction> Return = new List<Instruction>();

        Return.AddRange(base.ConstructionWrite(Fields, ref Pos));

        // A revision instruction is added only when one of these fields changed, and it comes
        // after the base write instructions so it follows the row update in the same batch.
        // Changing remiseaveugle alone adds no revision.
        if (GetIsModifDonnee("libelle", "libellecourt", "type_reg", "flag", "no_monnaies"))
          Return.Add(new InsRevReglement(Fields.ReturnObject("no_reglement")));

        return Return;
      }

    }
    #endregion

  }
  #endregion

  #region Métier Etiquetttes
  public class MetierEtiquettes : CMetier
  {
    #region Propriétés
    private TClassTable _Etiquettes;
    #endregion

    #region Constructeur

    public MetierEtiquettes()
    {
      TransactionClient = false;
      RepPriorities = Constantes.RepPriorities.Common;
    }
    #endregion

    #region MetierEtiquetttes

    protected override TClassTable[] NewClass(TClassTable Parent, ContexteCMetier ContexteCMetier)
    {
      _Etiquettes = new TClassTable(Parent, new Ref_Etiquettes(), ContexteCMetier);
      return new TClassTable[] { _Etiquettes };
    }
    #endregion

    #region Accesseur

    /// <summary>
    /// Accès en lecture du champ libelle de la table Etiquettes
    /// Commentaire de la table Etiquettes :
    /// Classe contenant les information du réglements des étiqettes tels que leur nom,
    ///  les type des étiquettes ...
    /// </summary>
    /// <remarks>Nom de l'étiquette</remarks>
    public string GetEtiquettesLibelle()
    {
      return (string)_Etiquettes["libelle"];
    }

    /// <summary>
    /// Accès en lecture du champ xml_def de la table Etiquettes
    /// Commentaire de la table Etiquettes :
    /// Classe contenant les information du réglements des étiqettes tels que leur nom,
    ///  les type des étiquettes ...
    /// </summary>
    /// <remarks>Les informations du fichier de l'étiquette</remarks>
    public string GetEtiquettesXmlDef()
    {
      return (string)_Etiquettes["xml_def"];
    }

    /// <summary>
    /// Accès en lecture du champ reduction de la table Etiquettes
    /// Commentaire de la table Etiquettes :
    /// Classe contenant les information du réglements des étiqettes tels que leur nom,
    ///  les type des étiquettes ...
    /// </summary>
    /// <remarks>Réduction Etiquettes</remarks>
    public double GetEtiquettesReduction()
    {
      return System.Convert.ToDouble(_Etiquettes["reduction"]);
    }

    /// <summary>
    /// Accès en lecture du champ debut_edition de la table Etiquettes
    /// Commentaire de la table Etiquettes :
    /// Classe contenant les information du réglements des étiqettes tels que leur nom,
    ///  les type des étiquettes ...
    /// </summary>
    /// <remarks>Début de l'édition</remarks>
    public double GetEtiquettesDebutEdition()
    {
      return System.Convert.ToDouble(_Etiquettes["debut_edition"]);
    }

    /// <summary>
    /// Accès en lecture du champ decalage de la table Etiquettes
    /// Commentaire de la table Etiquettes :
    /// Classe contenant les information du réglements des étiqettes tels que leur nom,
    ///  les type des étiquettes ...
    /// </summary>
    /// <remarks>Décalage de l'étiquette</remarks>
    public double GetEtiquettesDecalage()
    {
      return System.Convert.ToDouble(_Etiquettes["decalage"]);
    }

    /// <summary>
    /// Accès en lecture du champ typeetiquette de la table Etiquettes
    /// Commentaire de la table Etiquettes :
    /// Classe contenant les information du réglements des étiqettes tels que leur nom,
    ///  les type des étiquettes ...
    /// </summary>
    /// <remarks>Il peut être de 3 type : Codes barre, Etiquettes Produit, et Etiquettes Famille, famille-Produit.</remarks>
    public TypeEtiquette GetEtiquettesTypeEtiquette()
    {
      return (TypeEtiquette)_Etiquettes["typeetiquette"];
    }

    /// <summary>
    /// Accès en lecture du champ printer de la table Etiquettes
    /// Commentaire de la table Etiquettes :
    /// Classe contenant les information du réglements des étiqettes tels que leur nom,
    ///  les type des étiquettes ...
    /// </summary>
    /// <remarks>Imprimante par défaut</remarks>
    public string GetEtiquettesImprimanteDefaut()
    {
      return (string) _Etiquettes["defaultprinter"];
    }

    /// <summary>
    /// Accès en lecture du champ paper de la table Etiquettes
    /// Commentaire de la table Etiquettes :
    /// Classe contenant les information du réglements des étiqettes tels que leur nom,
    ///  les type des étiquettes ...
    /// </summary>
    /// <remarks>Format papier par défaut</remarks>
    public string GetEtiquettesPapierDefaut()
    {
      return (string) _Etiquettes["defaultpaper"];
    }

    /// <summary>
    /// Changement de valeur du champ xml_def de la table Etiquettes
    /// Commentaire de la table Etiquettes :
    /// Classe contenant les information du réglements des étiqettes tels que leur nom,
    ///  les type des étiquettes ...
    /// </summary>
    /// <remarks>Les informations du fichier de l'étiquette</remarks>
    public void SetEtiquettesXmlDef(string xml)
    {
      // Null is stored as an empty string, so xml_def is never null after this setter.
      if (xml == null)
      {
        xml = "";
      }
      _Etiquettes["xml_def"] = xml.Trim();
    }

    /// <summary>
    /// Changement de valeur du champ libelle de la table Etiquettes 
    /// Commentaire de la table Etiquettes :
    /// Classe contenant les information du réglements des étiqettes tels que leur nom,
    ///  les type des étiquettes ...
    /// </summary>
    /// <remarks>Nom de l'étiquette</remarks>
    public void SetEtiquettesLibelle(string Libelle)
    {
      // Trimmed and lower-cased; a null argument throws.
      _Etiquettes["libelle"] = Libelle.Trim().ToLower();
    }
    /// <summary>
    /// Changement de valeur du champ reduction de la table Etiquettes 
    /// Commentaire de la table Etiquettes :
    /// Classe contenant les information du réglements des étiqettes tels que leur nom,
    ///  les type des étiquettes ...
    /// </summary>
    /// <remarks>Réduction Etiquettes</remarks>
    public void SetEtiquettesReduction(double Reduction)
    {
      _Etiquettes["reduction"] = System.Convert.ToDouble(Reduction);
    }
    /// <summary>
    /// Changement de valeur du champ debut_edition de la table Etiquettes 
    /// Commentaire de la table Etiquettes :
    /// Classe contenant les information du réglements des étiqettes tels que leur nom,
    ///  les type des étiquettes ...
    /// </summary>
    /// <remarks>Début de l'édition</remarks>
    public void SetEtiquettesDebutEdition(double Debut_Edition)
    {
      _Etiquettes["debut_edition"] = System.Convert.ToDouble(Debut_Edition);
    }
    /// <summary>
    /// Changement de valeur du champ decalage de la table Etiquettes 
    /// Commentaire de la table Etiquettes :
    /// Classe contenant les information du réglements des étiqettes tels que leur nom,
    ///  les type des étiquettes ...
    /// </summary>
    /// <remarks>Décalage de l'étiquette</remarks>
    public void SetEtiquettesDecalage(double Decalage)
    {
      _Etiquettes["decalage"] = System.Convert.ToDouble(Decalage);
    }
    /// <summary>
    /// Changement de valeur du champ typeetiquette de la table Etiquettes 
    /// Commentaire de la table Etiquettes :
    /// Classe contenant les information du réglements des étiqettes tels que leur nom,
    ///  les type des étiquettes ...
    /// </summary>
    /// <remarks>Il peut être de 3 type : Codes barre, Etiquettes Produit et Etiquettes Famille, famille-Produit.</remarks>
    public void SetEtiquettesTypeEtiquette(TypeEtiquette TypeEtiquette)
    {
      // Stored as int so that the cast in GetEtiquettesTypeEtiquette reads back the same value.
      _Etiquettes["typeetiquette"] = (int)TypeEtiquette;
    }

    /// <summary>
    /// Imprimante préféré du client
    /// </summary>
    /// <param name="printerName"></param>
    public void SetEtiquettesImprimanteDefaut(string printerName)
    {
      // Stored as given, without trimming, and null is accepted.
      _Etiquettes["defaultprinter"] = printerName;
    }

    /// <summary>
    /// format papier préferé du client
    /// </summary>
    /// <param name="paperName"></param>
    public void SetEtiquettesPapierDefaut(string paperName)
    {
      // Stored as given, without trimming, and null is accepted.
      _Etiquettes["defaultpaper"] = paperName;
    }

    #endregion

    #region Function Static
    /// <summary>
    /// Fonction static qui permet de retourner une instance de la classe Metier
    /// à partir d'un enregistrement de la table Etiquettes
    /// Classe contenant les information du réglements des étiqettes tels que leur nom,
    ///  les type des étiquettes ...
    /// </summary>
    public static MetierEtiquettes LoadFromEtiquettes(ContexteMetier Contexte, string No_Etiquettes)
    {
      MetierEtiquettes MEtiquettes = new MetierEtiquettes();

      long Id;
      long.TryParse(No_Etiquettes, out Id);
      // Same rule as for Reglement: a value that cannot be parsed gives a query for no_etiquette =
      // 0.
      MEtiquettes.Load(Contexte, new ChampWhere("etiquette", string.Format("etiquette.no_etiquette = {0}", Id)));
      return MEtiquettes;
    }
    #endregion

    #region ICheckData

    [ErreurAttribut(@"1 : Nom du type d'étiquette non défini")]
    public override List<int> ListCheckData(ContexteMetier ContexteMetier)
    {
      List<int> Liste = new List<int>();

      if ((GetEtiquettesLibelle() == "") || (GetEtiquettesLibelle() == null))
        Liste.Add(1);
      return Liste;
    }

    #endregion

    #region Sous Classe
    private class Ref_Etiquettes : TRefTable
    {
      public Ref_Etiquettes()
        : base("etiquette")
      {
        EvConstruction += (object sender, EventArgsConstruction e) =>
           {
             // Same rule as for payment methods: quarantaine is forced to read/write.
             e.Parent.Comportement.Force(TypeRW.RW, "quarantaine");
           };
      }
    }
    #endregion
  }

  #endregion

  #region Metier Societe

  /// <summary>
  /// Classe Metier Society
  /// </summary>  
  public class MetierSociete : CMetier
  {
    #region Propriétés
    private TClassTable _Societe;

    public event EventHandler<EventArgsLogChangementOrdre> EvLogChangementOrdre;

    protected override string Journal { get { return "OrdreCh"; } }

    /// <summary>
    /// Carries the old and new cheque payee to EvLogChangementOrdre handlers, together with the log
    /// message they may adjust before it is written.
    /// </summary>
    public class EventArgsLogChangementOrdre : EventArgs
    {
      public readonly ContexteMetier ContexteMetier;
      public readonly string NewOrdre = "";
      public readonly string No_Societe = "";
      public readonly string OldOrdre = "";
      public readonly string RaisonSociale = "";
      public UMsgLogOrdre UMsgLogOrdre;

      public EventArgsLogChangementOrdre(ContexteMetier ContexteMetier, string NewOrdre,
              string No_Societe, string OldOrdre, string RaisonSociale)
      {
        this.NewOrdre = NewOrdre;
        this.No_Societe = No_Societe;
        this.OldOrdre = OldOrdre;
        this.RaisonSociale = RaisonSociale;
        this.ContexteMetier = ContexteMetier;
      }
    }
    #endregion

    #region Constructeur

    public MetierSociete()
    {
      // Unlike the other objects here, saving runs in a client transaction at very high
      // replication priority, which the logging after save depends on.
      TransactionClient = true;
      RepPriorities = Constantes.RepPriorities.VeryHigh;

      this.EvApresSauvegardeAvantCommit += (object sender, ContexteMetierNoReturnsEnTransactionEventArgs e) =>
        {
          // Logs only on an update of an existing row whose ordrecheque changed and when at least
          // one handler is subscribed; creating a company, or saving with no subscriber, writes no
          // cheque payee log.
          if ((!this._Societe.IsCreation) && this._Societe.IsGetModificationChamp("ordrecheque") && EvLogChangementOrdre != null)
          {
            EventArgsLogChangementOrdre eventArgsLogChangementOrdre = new EventArgsLogChangementOrdre(e.ContexteMetier,
                    (string)this._Societe["ordrecheque"], Convert.ToString(this._Societe["no_societe"]),
                    (String)this._Societe.GetOldValue("ordrecheque"), (string)this._Societe["nom"]);

            eventArgsLogChangementOrdre.UMsgLogOrdre = new UMsgLogOrdre(this.Logs, eventArgsLogChangementOrdre.NewOrdre,
                    eventArgsLogChangementOrdre.OldOrdre, eventArgsLogChangementOrdre.RaisonSociale, eventArgsLogChangementOrdre.No_Societe);

            // Handlers run before InsertLog and receive the UMsgLogOrdre through the event args,
            // so they can adjust the message before it is written.
            EvLogChangementOrdre(this, eventArgsLogChangementOrdre);

            // Runs inside the transaction, after saving and before the commit, so the log row is
            // written in the same transaction as the change.
            eventArgsLogChangementOrdre.UMsgLogOrdre.InsertLog();
          }

          // Unlike the cheque payee log, this one also fires on creation and does not depend on
          // any handler being subscribed.
          if (_Societe.GetIsModifDonnee("date_exercice"))
          {
            // The date is formatted as yyyyMMdd, so 31/12/2024 is sent as "20241231"; a null date
            // formats to an empty string.
            e.ContexteMetier.Logs.NF525.Audit400_ChangementExercice(String.Format("{0:yyyyMMdd}", GetSocietesDateExercice()));
          }
        };
    }

    #endregion

    #region Métier

    protected override TClassTable[] NewClass(TClassTable Parent, ContexteCMetier ContexteCMetier)
    {
      _Societe = new Societe(Parent, ContexteCMetier);
      return new TClassTable[] { _Societe };
    }

    #endregion

    #region Accesseur

    /// <summary>
    /// Accès en lecture du champ no_rev_entite de la table Societe
    /// Commentaire de la table Societe : 
    /// Table contenant les informations de paramétrage de la société.
    /// </summary>
    /// <remarks>Numéro de révision d'entités, changement incrémental des enregistrements de stock/code barre</remarks>
    public long GetSocietesNoRevEntiter()
    {
      return (long)_Societe["no_rev_entite"];
    }

    /// <summary>
    /// Accès en lecture du champ nom de la table Societe
    /// Commentaire de la table Societe : 
    /// Table contenant les informations de paramétrage de la société.
    /// </summary>
    /// <remarks>Nom de la société</remarks>
    public string GetSocietesNom()
    {
      return (string)_Societe["nom"];
    }

    /// <summary>
    /// Accès en lecture du champ adresse1 de la table Societe
    /// Commentaire de la table Societe : 
    /// Table contenant les informations de paramétrage de la société.
    /// </summary>
    /// <remarks>Adresse</remarks>
    public string GetSocietesAdresse1()
    {
      return (string)_Societe["adresse1"];
    }

    /// <summary>
    /// Accès en lecture du champ adresse2 de la table Societe
    /// Commentaire de la table Societe : 
    /// Table contenant les informations de paramétrage de la société.
    /// </summary>
    /// <remarks>Adresse</remarks>
    public string GetSocietesAdresse2()
    {
      return (string)_Societe["adresse2"];
    }
    /// <summary>
    /// Accès en lecture du champ adresse3 de la table Societe
    /// Commentaire de la table Societe : 
    /// Table contenant les informations de paramétrage de la société.
    /// </summary>
    /// <remarks>Adresse</remarks>
    public string GetSocietesAdresse3()
    {
      return (string)_Societe["adresse3"];
    }
    /// <summary>
    /// Accès en lecture du champ code_postal de la table Societe
    /// Commentaire de la table Societe : 
    /// Table contenant les informations de paramétrage de la société.
    /// </summary>
    /// <remarks>Code Postal</remarks>
    public string GetSocietesCodePostal()
    {
      return (string)_Societe["code_postal"];
    }
    /// <summary>
    /// Accès en lecture du champ ville de la table Societe
    /// Commentaire de la table Societe : 
    /// Table contenant les informations de paramétrage de la société.
    /// </summary>
    /// <remarks>Ville</remarks>
    public string GetSocietesVille()
    {
      return (string)_Societe["ville"];
    }
    /// <summary>
    /// Accès en lecture du champ no_pays de la table Societe
    /// Commentaire de la table Societe : 
    /// Table contenant les informations de paramétrage de la société.
    /// </summary>
    /// <remarks>Identifiant Pays</remarks>
    public long GetSocietesNoPays()
    {
      return (long)_Societe["no_pays"];
    }
    /// <summary>
    /// Accès en lecture du champ tel1 de la table Societe
    /// Commentaire de la table Societe : 
    /// Table contenant les informations de paramétrage de la société.
    /// </summary>
    /// <remarks>Téléphone</remarks>
    public string GetSocietesTel1()
    {
      return (string)_Societe["tel1"];
    }
    /// <summary>
    /// Accès en lecture du champ fax de la table Societe
    /// Commentaire de la table Societe : 
    /// Table contenant les informations de paramétrage de la société.
    /// </summary>
    /// <remarks>Fax</remarks>
    public string GetSocietesFax()
    {
      return (string)_Societe["fax"];
    }
    /// <summary>
    /// Accès en lecture du champ date_exercice de la table Societe
    /// Commentaire de la table Societe : 
    /// Table contenant les informations de paramétrage de la société.
    /// </summary>
    /// <remarks>Date de la clôture d'exercice fiscal</remarks>
    public DateTime? GetSocietesDateExercice()
    {
      return (DateTime?)_Societe["date_exercice"];
    }
    /// <summary>
    /// Accès en lecture du champ mail1 de la table Societe
    /// Commentaire de la table Societe : 
    /// Table contenant les informations de paramétrage de la société.
    /// </summary>
    /// <remarks>E-mail</remarks>
    public string GetSocietesMail1()
    {
      return (string)_Societe["mail1"];
    }
    /// <summary>
    /// Accès en lecture du champ web1 de la table Societe
    /// Commentaire de la table Societe : 
    /// Table contenant les informations de paramétrage de la société.
    /// </summary>
    /// <remarks>Site web</remarks>
    public string GetSocietesWeb1()
    {
      return (string)_Societe["web1"];
    }
    /// <summary>
    /// Accès en lecture du champ siret de la table Societe
    /// Commentaire de la table Societe : 
    /// Table contenant les informations de paramétrage de la société.
    /// </summary>
    /// <remarks>Siret</remarks>
    public string GetSocietesSiret()
    {
      // Trimmed on read; a null siret is returned as null, so ListCheckData reports it as error 3.
      return _Societe["siret"] == null ? null : ((string)_Societe["siret"]).Trim();
    }
    /// <summary>
    /// Accès en lecture du champ ordrecheque de la table Societe
    /// Commentaire de la table Societe : 
    /// Table contenant les informations de paramétrage de la société.
    /// </summary>
    /// <remarks>Ordre des chèques</remarks>
    public string GetSocietesOrdreCheque()
    {
      return (string)_Societe["ordrecheque"];
    }

    /// <summary>
    /// Accès en lecture du champ code_naf de la table Societe
    /// Commentaire de la table Societe : 
    /// Table contenant les informations de paramétrage de la société.
    /// </summary>
    /// <remarks>Code NAF</remarks>
    public string GetSocietesCodeNAF()
    {
      return (string)_Societe["code_naf"];
    }

    /// <summary>
    /// Accès en lecture du champ tva_intra de la table Societe
    /// Commentaire de la table Societe : 
    /// Table contenant les informations de paramétrage de la société.
    /// </summary>
    /// <remarks>Code de TVA intracommunautaire</remarks>
    public string GetSocietesCodeTVAIntraCommunautaire()
    {
      return (string)_Societe["tva_intra"];
    }

    /// <summary>
    /// Accès en lecture du champ no_sequencephoto de la table Societe
    /// </summary>
    /// <returns>Id de la séquence photo</returns>
    public long GetSocietesNoSequencePhoto()
    {
      object no_sequencephoto = _Societe["no_sequencephoto"];
      // A null column reads as 0.
      return no_sequencephoto == null ? 0 : (long)no_sequencephoto;
    }

    /// <summary>
    /// Code métier de la facture
    /// </summary>
    /// <returns> Code métier</returns>
    public String GetSocieteLibFacturation()
    {
      return _Societe["fact_lib"] as string;
    }

    public string GetSocieteCodeFSoc()
    {
      // The stored value is read back in upper case with '#' turned into '_', so "ab#1" reads as
      // "AB_1"; null stays null.
      if (_Societe["codefsoc"] != null)
        return ((string) _Societe["codefsoc"]).ToUpper().Replace('#', '_') ;
      else return _Societe["codefsoc"] as string ;
    }

    /// <summary>
    /// Changement de valeur du champ codefsoc de la table Societe
    /// </summary>
    /// <remarks>Code de facturation de la société</remarks>
    public void SetSocieteCodeFSoc(string codefsoc)
    {
      // Only trimmed and upper-cased here; '#' is replaced only on read, so the stored value can
      // still hold it. A null argument throws.
      _Societe["codefsoc"] = codefsoc.ToUpper().Trim(); ;
    }

    /// <summary>
    /// Changement de valeur du champ nom de la table Societe 
    /// Commentaire de la table Societe : 
    /// Table contenant les informations de paramétrage de la société.
    /// </summary>
    /// <remarks>Nom de la société</remarks>
    public void SetSocietesNom(string Nom)
    {
      // The company name is lower-cased, so it is checked and logged in lower case.
      _Societe["nom"] = Nom.Trim().ToLower();
    }
    /// <summary>
    /// Changement de valeur du champ adresse1 de la table Societe 
    /// Commentaire de la table Societe : 
    /// Table contenant les informations de paramétrage de la société.
    /// </summary>
    /// <remarks>Adresse</remarks>
    public void SetSocietesAdresse1(string Adresse1)
    {
      _Societe["adresse1"] = Adresse1.Trim();
    }
    /// <summary>
    /// Changement de valeur du champ adresse2 de la table Societe 
    /// Commentaire de la table Societe : 
    /// Table contenant les informations de paramétrage de la société.
    /// </summary>
    /// <remarks>Adresse</remarks>
    public void SetSocietesAdresse2(string Adresse2)
    {
      _Societe["adresse2"] = Adresse2.Trim();
    }
    /// <summary>
    /// Changement de valeur du champ adresse3 de la table Societe 
    /// Commentaire de la table Societe : 
    /// Table contenant les informations de paramétrage de la société.
    /// </summary>
    /// <remarks>Adresse</remarks>
    public void SetSocietesAdresse3(string Adresse3)
    {
      _Societe["adresse3"] = Adresse3.Trim();
    }
    /// <summary>
    /// Changement de valeur du champ code_postal de la table Societe 
    /// Commentaire de la table Societe : 
    /// Table contenant les informations de paramétrage de la société.
    /// </summary>
    /// <remarks>Code Postal</remarks>
    public void SetSocietesCodePostal(string Code_Postal)
    {
      // Postcode, city, phone, fax, web and mail setters all trim and lower-case; a null argument
      // throws.
      _Societe["code_postal"] = Code_Postal.Trim().ToLower();
    }
    /// <summary>
    /// Changement de valeur du champ ville de la table Societe 
    /// Commentaire de la table Societe : 
    /// Table contenant les informations de paramétrage de la société.
    /// </summary>
    /// <remarks>Ville</remarks>
    public void SetSocietesVille(string Ville)
    {
      _Societe["ville"] = Ville.Trim().ToLower();
    }
    /// <summary>
    /// Changement de valeur du champ no_pays de la table Societe 
    /// Commentaire de la table Societe : 
    /// Table contenant les informations de paramétrage de la société.
    /// </summary>
    /// <remarks>Identifiant Pays</remarks>
    public void SetSocietesNoPays(long No_Pays = 1949696L)
    {
      // Called without an argument, this stores the default country id.
      _Societe["no_pays"] = No_Pays;
    }
    /// <summary>
    /// Changement de valeur du champ tel1 de la table Societe 
    /// Commentaire de la table Societe : 
    /// Table contenant les informations de paramétrage de la société.
    /// </summary>
    /// <remarks>Téléphone</remarks>
    public void SetSocietesTel1(string Tel1)
    {
      _Societe["tel1"] = Tel1.Trim().ToLower();
    }
    /// <summary>
    /// Changement de valeur du champ fax de la table Societe 
    /// Commentaire de la table Societe : 
    /// Table contenant les informations de paramétrage de la société.
    /// </summary>
    /// <remarks>Fax</remarks>
    public void SetSocietesFax(string Fax)
    {
      _Societe["fax"] = Fax.Trim().ToLower();
    }
    /// <summary>
    /// Changement de valeur du champ date_exercice de la table Societe 
    /// Commentaire de la table Societe : 
    /// Table contenant les informations de paramétrage de la société.
    /// </summary>
    /// <remarks>Date de la clôture d'exercice fiscal</remarks>
    public void SetSocietesDateExercice(DateTime Date_Exercice)
    {
      // Only the date part is kept, so the audit log after saving always sends a whole day.
      _Societe["date_exercice"] = Date_Exercice.Date;
    }
    /// <summary>
    /// Changement de valeur du champ web1 de la table Societe 
    /// Commentaire de la table Societe : 
    /// Table contenant les informations de paramétrage de la société.
    /// </summary>
    /// <remarks>Site web</remarks>
    public void SetSocietesWeb1(string Web1)
    {
      _Societe["web1"] = Web1.Trim().ToLower();
    }
    /// <summary>
    /// Changement de valeur du champ mail1 de la table Societe 
    /// Commentaire de la table Societe : 
    /// Table contenant les informations de paramétrage de la société.
    /// </summary>
    /// <remarks>E-mail</remarks>
    public void SetSocietesMail1(string Mail1)
    {
      _Societe["mail1"] = Mail1.Trim().ToLower();
    }
    /// <summary>
    /// Changement de valeur du champ siret de la table Societe 
    /// Commentaire de la table Societe : 
    /// Table contenant les informations de paramétrage de la société.
    /// </summary>
    /// <remarks>Siret</remarks>
    public void SetSocietesSiret(string Siret)
    {
      _Societe["siret"] = Siret.Trim();
    }

    /// <summary>
    /// Changement de valeur du champ ordrecheque de la table Societe 
    /// Commentaire de la table Societe : 
    /// Table contenant les informations de paramétrage de la société.
    /// </summary>
    /// <remarks>Ordre des chèques</remarks>
    public void SetSocietesOrdreCheque(string OrdreCheque)
    {
      // Only trimmed, so the case of the payee name is kept; the change is logged after saving.
      _Societe["ordrecheque"] = OrdreCheque.Trim();
    }

    /// <summary>
    /// Changement de valeur du champ code_naf de la table Societe 
    /// Commentaire de la table Societe : 
    /// Table contenant les informations de paramétrage de la société.
    /// </summary>
    /// <remarks>Code NAF</remarks>
    public void SetSocietesCodeNAF(string value)
    {
      _Societe["code_naf"] = value.Trim();
    }

    /// <summary>
    /// Changement de valeur du champ tva_intra de la table Societe 
    /// Commentaire de la table Societe : 
    /// Table contenant les informations de paramétrage de la société.
    /// </summary>
    /// <remarks>Code de TVA intracommunautaire</remarks>
    public void SetSocietesCodeTVAIntraCommunautaire(string value)
    {
      _Societe["tva_intra"] = value.Trim();
    }

    /// <summary>
    /// Changement de valeur du champ no_sequencephoto de la table Societe 
    /// </summary>
    /// <param name="No_SequencePhoto">Numéro de la séquence photo</param>
    public void SetSocietesNoSequencePhoto(long? No_SequencePhoto)
    {
      if (!No_SequencePhoto.HasValue)
      {
        _Societe["no_sequencephoto"] = null;
        return;
      }

      // A value of 0 is stored as null, just like a missing value, and GetSocietesNoSequencePhoto
      // turns null back into 0, so 0 and null cannot be told apart once read.
      if (No_SequencePhoto.Value == 0)
      {
        _Societe["no_sequencephoto"] = null;
        return;
      }

      _Societe["no_sequencephoto"] = No_SequencePhoto;
    }

    /// <summary>
    /// Code métier de la facture
    /// </summary>
    /// <param name="FactLib">Code métier</param>
    public void SetSocieteLibFacturation(string FactLib)
    {
      // Trimmed; a null argument throws, while the getter returns null for a null column through
      // the as cast.
      _Societe["fact_lib"] = FactLib.Trim();
    }

    #endregion

    #region Function Static
    /// <summary>
    /// Fonction static qui permet de retourner une instance de la classe Metier
    /// à partir d'un enregistrement de la table Societes
    /// </summary>
    public static MetierSociete LoadFromSocietes(ContexteMetier Contexte, string No_Societes)
    {
      MetierSociete MSocietes = new MetierSociete();

      long Id;
      long.TryParse(No_Societes, out Id);
      // Same rule: an unparsable No_Societes loads with no_societe = 0.
      MSocietes.Load(Contexte, new ChampWhere("societe", string.Format("societe.no_societe = {0}", Id)));
      return MSocietes;
    }
    #endregion

    #region ICheckData

    [ErreurAttribut(@"1 : Nom de la société non défini     
                         2 : Pays non défini
                         3 : Le Siret est obligatoire 
                         4 : le code NAD est obligatoire
                         5 : le code TVA IntraCommunautaire est obligatoire
                         6 : le code de facturation est obligatoire et doit être unique par société
                         7 : la date de fin d'exercice doit être saisie")]
    public override List<int> ListCheckData(ContexteMetier ContexteMetier)
    {
      List<int> Liste = new List<int>();

      if ((GetSocietesNom() == "") || (GetSocietesNom() == null)) Liste.Add(1);

      // Cast to long in the getter, so a null no_pays throws instead of adding error 2.
      if (GetSocietesNoPays() == 0) Liste.Add(2);

      // Because the getter trims, a siret of only spaces counts as empty.
      if ((GetSocietesSiret() == null) || (GetSocietesSiret() == "")) Liste.Add(3);

      if ((GetSocietesCodeNAF() == null) || (GetSocietesCodeNAF() == ""))
        Liste.Add(4);

      if ((GetSocietesCodeTVAIntraCommunautaire() == null) || (GetSocietesCodeTVAIntraCommunautaire() == ""))
        Liste.Add(5);

      // Checks the transformed value; a code made only of '#' characters still passes, since each
      // one becomes '_'.
      if ((GetSocieteCodeFSoc() == null) || (GetSocieteCodeFSoc() == ""))
        Liste.Add(6);

      // A null date gives error 7; SetSocietesDateExercice keeps only the date part, so the time
      // of day is never stored.
      if (null == GetSocietesDateExercice())
        Liste.Add(7);

      return Liste;
    }
    #endregion

    #region Sous Classe

    /// <summary>
    /// Classe Reférentiel : Societes
    /// Commentaire de la table Societews : 
    /// Table contenant les informations de paramétrage de la société.
    /// </summary>    
    private class Ref_Societe : TRefTable
    {
      public Ref_Societe()
        : base("societe")
      {
        EvConstruction += (object sender, EventArgsConstruction e) =>
          {
            // Same rule: quarantaine is forced to read/write on the company row.
            e.Parent.Comportement.Force(TypeRW.RW, "quarantaine");
          };
      }
    }

    /// <summary>
    /// Classe de gestion de la table Societes
    /// Commentaire de la table Societews : 
    /// Table contenant les informations de paramétrage de la société.
    /// </summary>
    private class Societe : TClassTable
    {
      public Societe(TClassTable Parent, ContexteCMetier ContexteCMetier)
        : base(Parent, new Ref_Societe(), ContexteCMetier)
      {
      }

      protected override List<Instruction> ConstructionWrite(Fields Fields, ref int Pos)
      {
        List<Instruction> Return = new List<Instruction>();

        Return.AddRange(base.ConstructionWrite(Fields, ref Pos));

        // Any change to these identity, address or fiscal fields adds an entity revision after the
        // base write instructions. Fields not listed, such as ordrecheque, fact_lib or
        // no_sequencephoto, change no revision.
        if (GetIsModifDonnee("no_pays", "adresse1", "adresse2", "adresse3", "code_postal",
                "ville", "tel1", "fax", "mail1", "nom", "siret", "tva_intra", "code_naf", "nom", "codefsoc", "date_exercice"))
          Return.Add(new InsRevEntite(Fields.ReturnObject("no_societe")));

        return Return;
      }
    }
    #endregion

    #region UMsgLog

    /// <summary>
    /// Classe UMsgLog du métier Société
    /// </summary>
    public class UMsgLogOrdre : UMsgLogCSTRights
    {
      public string NewOrdre;
      public string OldOrdre;
      public string RaisonSociale;
      public string No_Societe;

      /// <summary>
      /// Constructeur de La classe UMsgLogOrdre
      /// </summary>
      public UMsgLogOrdre(ULog Ulog)
        : base(Ulog)
      {
      }

      public UMsgLogOrdre(ULog Ulog, string NewOrdre, string OldOrdre, string RaisonSociale, string No_Societe)
        : base(Ulog)
      {
        this.NewOrdre = NewOrdre;
        this.OldOrdre = OldOrdre;
        this.RaisonSociale = RaisonSociale;
        this.No_Societe = No_Societe;
      }

      protected override void GenerationString()
      {
        base.GenerationString();
        // The old payee, the new payee and the company name are each passed through
        // FormatString.Style before being inserted into the translated message.
        _Log.Append(LoadPack.StringFormat("Ancien ordre des chèques : \"{0}\", nouvel ordre des chèques \"{1}\" de la société {2}", FormatString.Style(this.OldOrdre),
          FormatString.Style(this.NewOrdre), FormatString.Style(this.RaisonSociale)));
      }
    }
    #endregion
  }

  #endregion

}
