using LoadResources;
using RepCommon;
using RepCommon.Constantes;
using RepGestionBase;
using RepGestionBase.Replication;
using RepGestionSQL;
using RepMetier;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Runtime.CompilerServices;
using System.Threading;
using TemplateObjet;

namespace norteRo.Metier.Mouvement
{
  /// <summary>
  ///   Metier de session
  /// </summary>
  public partial class MetierMvt : CMetier, IOptionOArondi
  {
    /// <summary>
    ///   Cloner le mouvement en utilisant les arguments pour le clonage du nouveau mouvement.
    /// </summary>
    /// <param name="ContexteMetier">Le contexte métier</param>
    /// <param name="CloneType">Le type de clone utilisé</param>
    /// <param name="No_Collection">Si le clone doit la récéption ou l'émission le numéro collection du </param>
    /// <param name="No_Magasin">Le numéro magasin pour le nouveaux document, si 0 pas de modification du magasin</param>
    /// <param name="No_MagasinLien">Le numéro magasin liaison pour le nouveau document, si 0 pas de modification du magasin</param>
    /// <param name="TypeUniversalMvt">Si le type du document est a changé</param>
    /// <param name="Coef_Pa">Le nouveau coef du document si il doit être changé sinon passer la valeur -1</param>
    public void SetCloneMvt(ContexteMetier ContexteMetier, CloneType CloneType, long No_Collection =0, long No_Magasin = 0, long No_MagasinLien=0 ,
			MetierMvt.TypeUniversalMvt TypeUniversalMvt = MetierMvt.TypeUniversalMvt.Aucun, decimal Coef_Pa = -1)
    {

      //bloquage du metier
      Monitor.Enter(MutexRead);

      // The method-level lock MutexRead is held for the whole clone, including the nested
      // per-document transactions, and is released in the finally even if a step throws.
      try
      {
        ContexteMetier.ProgressTraitment.Stats.ClearSteps();
        ContexteMetier.ProgressTraitment.Stats.AddStep(new TemplateObjet.ProgressStep((LoadPack.Translate("Pré-calcul du bon")),
          (LoadPack.Translate("Préparation de l'annulation du bon")), true));
        ContexteMetier.ProgressTraitment.Stats.AddStep(new TemplateObjet.ProgressStep((LoadPack.Translate("Enregistrement des données dans la base")),
          (LoadPack.Translate("Enregistre les données des bons dans la base.\nAucune donnée ne sera réellement enregistrée avant la fin de cette opération")), true));

        //Obtenir la liste des lignes critmods
        List<long> listcritmod = new List<long>();
        // The HashSet removes duplicates while the list keeps the first-seen code_ligne order,
        // because DISTINCT runs over both columns.
        HashSet<long> hashcritmod = new HashSet<long>();
        SQLDirectReader rdthistomvt = new SQLDirectReader(ContexteMetier.Pool,
          string.Format("SELECT distinct l.no_critmod, l.code_ligne FROM mvtlig AS l LEFT JOIN mvtmagasin AS m ON(m.no_mvtmagasin = l.no_mvtmagasin) WHERE m.no_mvtent = {0} ORDER BY l.code_ligne",
          (long)_MvtEnt["no_mvtent"]));

        rdthistomvt.DatasTraitment += ((Reader, SqlDataResult) =>
        {
          while (SqlDataResult.DataReader.Read())
          {
            Reader.CancelCheck();
            long No_Critmod = SqlDataResult.DataReader.GetInt64(0);
            if (!hashcritmod.Contains(No_Critmod))
            {
              hashcritmod.Add(No_Critmod);
              listcritmod.Add(No_Critmod);
            }
          }
        });
        rdthistomvt.Execute(ContexteMetier.ProgressTraitment);

        //Liste des mouvements qui seront clonés.
        List<TClassTable> ListTClassTables = new List<TClassTable>();


        // The cancellation and the clones share this outer transaction, so a CancelException rolls
        // everything back without raising an error, while any other error rolls back and is
        // rethrown.
        BeginTransation(ContexteMetier, true, true);
        try
        {
          
          //selon le type de clone on fait le traitement qui correspond
          switch (CloneType)
          {
            case CloneType.Annule:
              CloneAnnule(ContexteMetier, ListTClassTables, listcritmod, CloneType);
              CloneMvt(ContexteMetier, ListTClassTables, listcritmod, CloneType);
              break;
            case CloneType.CollectionMagasin:
              ListTClassTables.AddRange(_MvtEnt.GetTables("mvtmagasin"));
              CloneMvt(ContexteMetier, ListTClassTables, listcritmod, CloneType, No_Collection, No_Magasin, No_MagasinLien, TypeUniversalMvt, Coef_Pa);
              // The list is cleared so CloneAnnule can refill it with only the movements that have
              // to be cancelled after the move.
              ListTClassTables.Clear();
              CloneAnnule(ContexteMetier, ListTClassTables, listcritmod, CloneType.Annule);
              CloneMvt(ContexteMetier, ListTClassTables, listcritmod, CloneType.Annule);
              break;
            case CloneType.Brouillon:
              ListTClassTables.AddRange(_MvtEnt.GetTables("mvtmagasin"));
              CloneMvt(ContexteMetier, ListTClassTables, listcritmod, CloneType, No_Collection, No_Magasin, No_MagasinLien, TypeUniversalMvt, Coef_Pa);
              break;

          }

          Commit();
        }
        catch (CancelException ex)
        {
          RollBack();
        }
        catch
        {
          RollBack();
          throw;
        }

      }
      finally
      {
        //débloquage du metier
        try
        {
          Monitor.Exit(MutexRead);
        }
        catch { }
      }
    }

    /// <summary>
    /// Clone les mouvements existant à enregistrer les annulations.
    /// </summary>
    /// <param name="ContexteMetier">contexte metier</param>
    /// <param name="ListMvtMagasins">liste des mouvements magasins à exclure, après c'est ceux qui sont dans la liste</param>
    /// <param name="ListeCritmod">liste des ligne à traiter</param>
    /// <param name="CloneType">Le type du clone pour l'annulation. (Calcul différent selon le modèle de part type de modèle.)</param>
    private void CloneAnnule(ContexteMetier ContexteMetier, List<TClassTable> ListMvtMagasins, List<long> ListeCritmod, CloneType CloneType)
    {

      //le tableau pour faire les autres annulation (ex mvtlot, mvtsrl)
      Dictionary<long, Instructions> dicInst = new Dictionary<long, Instructions>();

      //on parcoure les mouvements magasins pour pouvoir faire les annulations.
      foreach (TClassTable mvt in _MvtEnt.GetTables("mvtmagasin"))
      {
        //permetre l'annulation pour pouvoir sortir si annuler.
        ContexteMetier.ProgressTraitment.CancelCheck();


        //regarde si il faut les exclures ou pas
        switch ((int)(OpMaj)mvt["maj"])
        {
          case (int)OpMaj.Brouillon:
            _LectureMvtMagasinAnnulation(ContexteMetier, (long)mvt["no_mvtmagasin"], (long)mvt["no_magasin"], mvt["no_magasinlien"], dicInst, OpMaj: OpMaj.Brouillon);
            break;
          case (int)OpMaj.Modification:
            if (GetAnnuleBon())
            {
              _LectureMvtMagasinAnnulation(ContexteMetier, (long)mvt["no_mvtmagasin"], (long)mvt["no_magasin"], mvt["no_magasinlien"], dicInst, OpMaj: OpMaj.Modification);
              ListMvtMagasins.Add(mvt);
            }
            else
            {
              _LectureMvtMagasinAnnulation(ContexteMetier, (long)mvt["no_mvtmagasin"], (long)mvt["no_magasin"], mvt["no_magasinlien"], dicInst, OpMaj: (OpMaj)mvt["maj"]);
            }              
            break;
          // A movement marked for deletion is skipped and left unmarked; the pass goes on with
          // the later movements.
          case (int)OpMaj.Effacer:
            continue;
          default:
            if (GetAnnuleBon())
            {
              ListMvtMagasins.Add(mvt);
            }
            else
            {
              _LectureMvtMagasinAnnulation(ContexteMetier, (long)mvt["no_mvtmagasin"], (long)mvt["no_magasin"], mvt["no_magasinlien"], dicInst, OpMaj: (OpMaj)mvt["maj"]);
            }
            //les mouvements avec ce status ont étét enregistry au minimum une fois donc il faut qu'il soit ajouter aux mvtlot/mvtsrl à annuler
            break;
        }
                
        // Every source movement that is reached ends up flagged as cancelled and as created,
        // whatever its branch.
        mvt["annulation"] = true;
        mvt["tag"] = "";
        mvt["maj"] = (int)OpMaj.Creation;
      }

      //sauvegardes du mvtlot et/ou mvtsrl à annuler
      BlockSauvegarde();

      foreach (KeyValuePair<long, Instructions> kv in dicInst)
      {
        ContexteMetier.ProgressTraitment.CancelCheck();
        // Blocks of 30 instructions are saved per group key.
        SauvegardeParBlock(30, kv.Value, new string[] { kv.Key.ToString() });
      }
    }

    /// <summary>
    /// donne si il faut annuler le bon
    /// </summary>
    /// <returns>vrai ou faux</returns>
    private bool GetAnnuleBon()
    {
      // Only these real movement types are cancelled by writing a reversed copy; the others are
      // reread and marked as cancelled in place.
      bool AnnuleBon = false;
      switch (GetMvtEntTypeEntConfiguration())
      {
        case TypeRealMvt.ReceptionFournisseur:
        case TypeRealMvt.AjustementStock:
        case TypeRealMvt.CommandeFournisseur:
        case TypeRealMvt.EmissionStock:
        case TypeRealMvt.ReceptionStock:
        case TypeRealMvt.CommmandeClient:
        case TypeRealMvt.VenteClient:
          AnnuleBon = true;
          break;
        default:
          AnnuleBon = false;
          break;
      }
      return AnnuleBon;
    }

    /// <summary>
    /// Clone les mouvements existant au type de clone.
    /// </summary>
    /// <param name="ContexteMetier">contexte metier</param>
    /// <param name="ListMvtMagasins">liste des mouvements magasins à exclure, après c'est ceux qui sont dans la liste</param>
    /// <param name="ListeCritmod">liste des ligne à traiter</param>
    /// <param name="CloneType">Le type du clone pour l'enregistrer en fonction du modèle.</param>
    /// <param name="No_Collection">Si le clone doit la récéption ou l'émission le numéro collection du </param>
    /// <param name="No_Magasin">Le numéro magasin pour le nouveaux document, si 0 pas de modification du magasin</param>
    /// <param name="No_MagasinLien">Le numéro magasin liaison pour le nouveau document, si 0 pas de modification du magasin</param>
    /// <param name="TypeUniversalMvt">Si le type du document est a changé</param>
    /// <param name="Coef_Pa">Le nouveau coef du document si il doit être changé sinon passer la valeur -1</param>
    private void CloneMvt(ContexteMetier ContexteMetier, List<TClassTable> ListMvtMagasins, List<long> ListeCritmod, CloneType CloneType,
      long No_Collection = 0, long No_Magasin = 0, long No_MagasinLien = 0,
			MetierMvt.TypeUniversalMvt TypeUniversalMvt = MetierMvt.TypeUniversalMvt.Aucun, decimal Coef_Pa = -1)
    {
      //selon le type de clone qui est passé.
      if (CloneType == CloneType.Annule && GetAnnuleBon() == false)
      {


        // Types that are cancelled in place need no reversed copy.
        return;
      }

      //Initialisation des variables
      Dictionary<string, Instructions> DicInst = new Dictionary<string, Instructions>();
      HashSet<long> lstMvtClone = new HashSet<long>();
      long _No_MagasinDemande = No_Magasin;
      long _No_MagasinLienDemande = No_MagasinLien;

      //on clone tous les mouvements.
      foreach (TClassTable mvt in ListMvtMagasins)
      {
        // Store emissions are skipped because a retrocession needs both an emission and a
        // reception; the emission is reached through its linked reception.
        if ((TypeRealMvt)mvt["typeent"] == TypeRealMvt.EmissionStock)
        {
          //on ne peut pas cloner les rétrocessions par un simple clone il faut une émission et une reception donc on ne fait rien ici

          continue;
        }
        long No_MvtMagasin = (long)mvt["no_mvtmagasin"];
        long No_Magasin2 = (long)mvt["no_magasin"];
        long _No_Magasin2 = (long)mvt["no_magasin"];
        object No_MagasinLien2 = mvt["no_magasinlien"];


        // For a store reception the requested store and linked store are swapped before use. The
        // parameters are reset to the requested values for each mvtmagasin in the loop.
        No_Magasin = _No_MagasinDemande;
        No_MagasinLien = _No_MagasinLienDemande;
        if ((TypeRealMvt)mvt["typeent"] == TypeRealMvt.ReceptionStock)
        {
          long no = No_Magasin;
          No_Magasin = No_MagasinLien;
          No_MagasinLien = no;
        }

        //si le mvtmagasin a déjà été clonée avant on passe au suivant
        if (lstMvtClone.Contains(No_MvtMagasin))
        {
          continue;
        }
        OpMaj _typemaj = OpMaj.Brouillon;
        //on creer un nouveau metier pour faire la duplication.
        MetierMvt metiermvtclone = LoadFromMetierMvtMagasinSeulement(ContexteMetier, No_MvtMagasin.ToString());

        //enregistrer le mvtmagasin d'émission si il y en a un pour les rétrocessions
        long _No_MvtMagasinEmis = 0;
        foreach (TClassTable m in metiermvtclone._MvtEnt.GetTables("mvtmagasin"))
        {
          //on clear les dates 
          m["datevalidation"] = null;


          //retenir quel est le mvtmagasin émission rétrocession.
          if ((TypeRealMvt)m["typeent"] == TypeRealMvt.EmissionStock)
          {
            _No_MvtMagasinEmis = (long)m["no_mvtmagasin"];
          }

          bool modifsens = false;
          switch (TypeUniversalMvt)
          {
            case TypeUniversalMvt.Aucun:
              break;
            case TypeUniversalMvt.EmissionRet:
            case TypeUniversalMvt.ReceptionRet:
            case TypeUniversalMvt.RetrocessionAvoir:
              if ((TypeUniversalMvt)m["soustype"] == TypeUniversalMvt.RetrocessionAvoir)
              {
                //on veut une retrocession comme document de base pour la modification en retour à la base
                modifsens = false;
              }
              else
              {
                //modification classique de l'état du document.
                modifsens = true;
              }
              break;
            default:
              if ((TypeUniversalMvt)m["soustype"] == TypeUniversalMvt.RetrocessionAvoir)
              {
                //si le document en cours est une rétrocession inverser les magasins de mouvement et alias de document
                modifsens = true;
              }
              else
              {
                //Modification normal des magasins dans le cadre d'un avoir
                modifsens = false;
              }
              break;

          }
          m["modifsens"] = modifsens;
          // The sub-type and price coefficient are never changed on a cancellation copy.
          if (TypeUniversalMvt != TypeUniversalMvt.Aucun && CloneType != CloneType.Annule)
          {
            metiermvtclone.SetMvtMagasinsSousType(m.MagicNumber, TypeUniversalMvt);
          }
        }

        if (Coef_Pa != -1 && CloneType != CloneType.Annule)
        {
          metiermvtclone.SetMvtEntCoefPa(Coef_Pa);
        }

        foreach (TClassTable m in metiermvtclone._MvtEnt.GetTables("mvtmagasin"))
        {
          switch (CloneType)
          {
            case CloneType.Annule:
              //si c'est une annulation on l'enregistre en création la création est l'état enregistrer donc elle sera valide en base et lu par le logiciel
              //par contre n'ayant pas annulé le bon dans la base de donnée on peux supprimer les numéros du bon pour creer un nouveau mouvement de remplacement
              m["maj"] = (int)OpMaj.Creation;
              m["tag"] = "";
              break;
            case CloneType.Brouillon:
              //on passe le mvtmagasin en brouillon valide = 0.
              m["tag"] = "";
              goto case CloneType.CollectionMagasin;
            case CloneType.CollectionMagasin:

              _typemaj = (OpMaj)m["maj"];
              m["maj"] = (int)OpMaj.Brouillon;
              if (No_Collection != 0)
              {
                m["no_collection"] = No_Collection;
                metiermvtclone._MvtEnt["no_collection"] = No_Collection;
              }

              bool ModifSens = (bool)m["modifsens"];
              int sens = (int)m["sens"];
              //Changement des numéros magasins dans les mouvements magasins
              if (((No_Magasin != 0) | (No_MagasinLien != 0)) | ModifSens)
              {

                // The outer parameters are filled from the first processed movement when they are
                // 0, so later movements of the same cloned document no longer see 0 and reuse the
                // same stores.
                if (No_MagasinLien == 0 && No_MagasinLien2 != null)
                {
                  No_MagasinLien =(long)No_MagasinLien2;                 
                }

                if (No_Magasin == 0)
                {
                  No_Magasin = _No_Magasin2;
                }

                //supprimer la clé en cours avant sa modification
                string cle = _CleMag((long)m["no_magasin"], sens, m["no_magasinlien"]);
                if (metiermvtclone._DicMvtMagasin.ContainsKey(cle))
                  metiermvtclone._DicMvtMagasin.Remove(cle);


              
                metiermvtclone._RemouveExist(m);

                if (TypeUniversalMvt!= TypeUniversalMvt.Aucun)
                {
                  //modifier le sens géré par le soustype mvtentete
                  m["sens"] = (int)_RetourSens((TypeUniversalMvt)m["soustype"]);
                }
                sens = (int)m["sens"];
                
                // recalculer la clé
                cle = _CleMag((long)m["no_magasin"], sens, m["no_magasinlien"]);

                //modifier les magasins 
                if (No_Magasin != 0)
                {
                  if ((TypeRealMvt)m["typeent"] == TypeRealMvt.EmissionStock)
                  {
                    m["no_magasinlien"] = No_Magasin;
                  }
                  else if ((TypeRealMvt)m["typeent"] == TypeRealMvt.ReceptionStock)
                  {
                    //on evite de modifier le magasin de reception quand on est dans une entrée sortie magasin.
                    m["no_magasin"] = No_Magasin;
                    _No_Magasin2 = No_Magasin;
                  }
                  else
                  {
                    m["no_magasin"] = No_Magasin;
                    _No_Magasin2 = No_Magasin;
                  }
                }


                if (No_MagasinLien != 0)
                {
                  if ((TypeRealMvt)m["typeent"] == TypeRealMvt.EmissionStock)
                  {
                    //no_magasinlien si emission
                    m["no_magasin"] = No_MagasinLien;
                  }
                  else if ((TypeRealMvt)m["typeent"] == TypeRealMvt.ReceptionStock)
                  {
                    //on evite de modifier le magasin de reception quand on est dans une entrée sortie magasin.
                    //no_magasinlien si reception
                    m["no_magasinlien"] = No_MagasinLien;
                    No_MagasinLien2 = No_MagasinLien;
                  }
                  else
                  {
                    //no_magasinlien si reception d'emission.
                    m["no_magasinlien"] = No_MagasinLien;
                    No_MagasinLien2 = No_MagasinLien;
                  }
                }



                // The key is rebuilt after both store numbers and the direction may have changed;
                // the earlier computation is overwritten here.
                cle = _CleMag((long)m["no_magasin"], (int)m["sens"], m["no_magasinlien"]);


                //remetre la nouvelle clé dans la liste.
                metiermvtclone._DicMvtMagasin.Add(cle, m.MagicNumber);
                metiermvtclone._AddExist(m);

              }
              break;
          }
          //ajouter dans la liste des mouvements clonés.
          lstMvtClone.Add((long)m["no_mvtmagasin"]);
          m["annulation"] = false;
        }

        //on clone le mvt en enregistraent dans la base les valeurs par defaults dans le bas.
        metiermvtclone.CloneNew();

        //obliger la sauvegarde en base de l'entete.
        metiermvtclone._ForceSauveEntete = true;

        // Both lookup tables are emptied after CloneNew and rebuilt below through
        // CalculDicMagasinEnt, so they match the new movement identities.
        metiermvtclone._DicMagasinExist.Clear();
        metiermvtclone._DicMvtMagasin.Clear();

        //Pour chaque mouvement magasin mettre dans la liste de Instruction insérer les liens des mouvements magasins des différentes recepttion et émission.
        foreach (TClassTable m in metiermvtclone._MvtEnt.GetTables("mvtmagasin"))
        {
          string strliste = "";
          //on calule la clé

          if (No_MagasinLien2 != null)
            strliste = String.Format("{0}-{1}", No_Magasin2, No_MagasinLien2);
          else
            strliste = String.Format("{0}", No_Magasin2);

          //si la case n'existe pas la créer
          if (!DicInst.ContainsKey(strliste))
          {
            DicInst.Add(strliste, new Instructions());
          }

          //si le type de mouvement est une émission en retrocession alors il faut inverser le instrutions
          if ((TypeRealMvt)m["typeent"] == TypeRealMvt.EmissionStock && _No_MvtMagasinEmis != 0)
          {
            //ajouter dans la liste des instructions la création du lien.
            DicInst[strliste].Add(new InstInsertLienMagic("mvtmagasinlien",
            new Field[] { new MagicField("no_mvtmagasinvers", "", m.MagicNumber), new Field("no_mvtmagasinref", _No_MvtMagasinEmis), }));
          }
          else
          {
            //ajouter dans la liste des instructions la création du lien.
            DicInst[strliste].Add(new InstInsertLienMagic("mvtmagasinlien",
            new Field[] { new MagicField("no_mvtmagasinvers", "", m.MagicNumber), new Field("no_mvtmagasinref", No_MvtMagasin), }));
          }

          //calcul les informations d'existance de chaque magasins.
          metiermvtclone.CalculDicMagasinEnt(m);

        }



        ContextTransaction trans = metiermvtclone.BeginTransation(ContexteMetier, true, true);

        //modification du status du mouvement magasins après son enregistrement définitif.
        if (CloneType == CloneType.CollectionMagasin)
        {
          // Validation is deferred to the closing event of the transaction so it runs only once
          // the clone is fully stored, and only when the source movement was not a draft.
          trans.InterContexteTransaction.EvCloture += ((sender, e) =>
          {
            if (_typemaj != OpMaj.Brouillon)
            {
              metiermvtclone.SetValideMvt(ContexteMetier, true);
            }
          });
        }

        //mettre le status en retour au lieu de le mettre en annulation comme annuler diffère mais doit quand même mettre à jour les datas comme cloture en plus
        if (CloneType == CloneType.Annule)
        {
          foreach (TClassTable m in metiermvtclone._MvtEnt.GetTables("mvtmagasin"))
          {
            m["soustypeclone"] = m["soustype"];
            //modification du soustype pour mettre annuler si annuler si il y avait 65 535 comme entête de soustype.
            m["soustype"] = (int)m["soustype"] | 0xFFFF;
          }
        }





        try
        {
          //mettre à jour les données blocks après chaque clone normal.
          metiermvtclone.BlockSauvegarde();

          foreach (long No_critmod in ListeCritmod)
          {
            //on ajoute aussi dans la liste.
            LoadCritMod(ContexteMetier, No_critmod);

            //recupère le critmod de ce mouvement
            metiermvtclone.LoadCritMod(ContexteMetier, No_critmod);

            //En changeant de type le client ne doit plus pouvoir changer ces prix
            if (CloneType != CloneType.Brouillon)
              metiermvtclone._SaisiePrix = (SaisiePrix.FixePc | SaisiePrix.FixePv);

            //Quantités.
            MvtTransfert Source_mvttransfert;
            MvtTransfert Dest_mvttransfert;

            //les quantités différ
            if ((TypeRealMvt)mvt["typeent"] == TypeRealMvt.ReceptionStock)
            {
              Source_mvttransfert = GetTransfert((long)mvt["no_magasinlien"], No_Magasin2, No_critmod, MvtTransfert.TypeLigneAffiche.Demande);
              Dest_mvttransfert = metiermvtclone.GetTransfert((long)No_MagasinLien2, _No_Magasin2, No_critmod, MvtTransfert.TypeLigneAffiche.Demande);
            }
            else
            {
              Source_mvttransfert = GetTransfert(No_Magasin2, mvt["no_magasinlien"] != null ? (long)mvt["no_magasinlien"] : 0,
                No_critmod, MvtTransfert.TypeLigneAffiche.Demande);
              Dest_mvttransfert = metiermvtclone.GetTransfert(_No_Magasin2, No_MagasinLien2 != null ? (long)No_MagasinLien2 : 0,
                No_critmod, MvtTransfert.TypeLigneAffiche.Demande);
            }
            // Sizes are numbered from 1 to NombreMaxTaille inclusive; only sizes that have a
            // quantity in the source are written to the copy.
            for (int t = 1; t <= _ParamsValues.LocalComportement.NombreMaxTaille; t++)
            {
              bool quantite_exist = false;
              int qt = Source_mvttransfert.GetQuantite(t, MvtTransfert.TypeLigneAffiche.Demande, ref quantite_exist);
              if (quantite_exist)
              {
                Dest_mvttransfert.SetQuantite(ContexteMetier, t, qt);
              }
            }



            //obtenir la collection des classtable des mvtdet.
            Dictionary<long, TClassTable> src_dicdet = GetAllDetail();
            Dictionary<long, TClassTable> des_dicdet = metiermvtclone.GetAllDetail();

            foreach (KeyValuePair<long, TClassTable> kv in src_dicdet)
            {
              if (des_dicdet.ContainsKey(kv.Key))
              {
                switch (CloneType)
                {
                  case CloneType.Annule:
                    //on doit copier les valeurs pour faire l'annulation correctement.
                    foreach (string Key in kv.Value.Comportement.GetListChampRW())
                    {
                      // Fields containing "no_" are left out so the clone keeps its own
                      // identifiers and foreign keys.
                      if (Key.IndexOf("no_") < 0)
                        des_dicdet[kv.Key][Key] = kv.Value[Key];
                    }
                    // A cancellation line copies every writable non-key field from the source and
                    // then negates the quantity, e.g. a source qt_mvt of 5 gives -5 in qt_mvt,
                    // qt_cde and qt_mvtcde, with qt_a set to 0.
                    int qt = -(int)des_dicdet[kv.Key]["qt_mvt"];
                    des_dicdet[kv.Key]["manuel"] = 3;
                    des_dicdet[kv.Key]["qt_mvtcde"] = qt;
                    des_dicdet[kv.Key]["qt_a"] = 0;
                    des_dicdet[kv.Key]["qt_cde"] = qt;
                    des_dicdet[kv.Key]["qt_mvt"] = qt;
                    break;
                  case CloneType.Brouillon:
                    //Spécial transferts pour les compixs
                    if (((int)des_dicdet[kv.Key]["manuel"] & 1) == 1)
                    {
                      //correction spécial quand on passe de prépa a commande ou l'inverse des transferts
                      TypeUniversalMvt _tplig = (TypeUniversalMvt)des_dicdet[kv.Key].Parent.Parent["soustype"];
                      // soustypeclone, when set, holds the sub-type from before it was altered, so
                      // it takes priority.
                      if (des_dicdet[kv.Key].Parent.Parent["soustypeclone"] != null)
                        _tplig = (TypeUniversalMvt)des_dicdet[kv.Key].Parent.Parent["soustypeclone"];
                      switch (_tplig)
                      {
                        case TypeUniversalMvt.ReceptionAchTra:
                        case TypeUniversalMvt.ReceptionAchCdeTra:
                          des_dicdet[kv.Key]["paht"] = kv.Value["paht"];
                          break;
                        case TypeUniversalMvt.PrepaVteCdeTra:
                        case TypeUniversalMvt.EmissionVteTra:
                        case TypeUniversalMvt.EmissionVteCdeTra:
                          des_dicdet[kv.Key]["pvht"] = kv.Value["pvht"];
                          break;
                        default:
                          des_dicdet[kv.Key]["manuel"] = (int)des_dicdet[kv.Key]["manuel"] & ~1;
                          break;
                      }
                    }
                    // Bit 2 of manuel keeps the manually entered price including tax.
                    if (((int)des_dicdet[kv.Key]["manuel"] & 2) == 2)
                    {
                      des_dicdet[kv.Key]["pvttc"] = kv.Value["pvttc"];
                    }
                    des_dicdet[kv.Key]["qt_mvt"] = 0;
                    des_dicdet[kv.Key]["qt_a"] = 0;
                    des_dicdet[kv.Key]["qt_mvtcde"] = 0;
                    break;
                  case CloneType.CollectionMagasin:
                    //Spécial transferts pour les compixs
                    if (((int)des_dicdet[kv.Key]["manuel"] & 1) == 1)
                    {
                      //correction spécial quand on passe de prépa a commande ou l'inverse des transferts
                      TypeUniversalMvt _tplig = (TypeUniversalMvt)des_dicdet[kv.Key].Parent.Parent["soustype"];
                      if (des_dicdet[kv.Key].Parent.Parent["soustypeclone"] != null)
                        _tplig = (TypeUniversalMvt)des_dicdet[kv.Key].Parent.Parent["soustypeclone"];
                      switch (_tplig)
                      {
                        case TypeUniversalMvt.ReceptionAchTra:
                        case TypeUniversalMvt.ReceptionAchCdeTra:
                          des_dicdet[kv.Key]["paht"] = kv.Value["paht"];
                          break;
                        case TypeUniversalMvt.PrepaVteCdeTra:
                        case TypeUniversalMvt.EmissionVteTra:
                        case TypeUniversalMvt.EmissionVteCdeTra:
                          des_dicdet[kv.Key]["pvht"] = kv.Value["pvht"];
                          break;
                        default:
                          des_dicdet[kv.Key]["manuel"] = (int)des_dicdet[kv.Key]["manuel"] & ~1;
                          break;
                      }
                    }
                    if (((int)des_dicdet[kv.Key]["manuel"] & 2) == 2)
                    {
                      des_dicdet[kv.Key]["pvttc"] = kv.Value["pvttc"];
                    }
                    des_dicdet[kv.Key]["qt_mvt"] = 0;
                    des_dicdet[kv.Key]["qt_a"] = 0;
                    des_dicdet[kv.Key]["qt_mvtcde"] = 0;
                    break;
                }

              }
            }

            //mettre les calculs à jours
            metiermvtclone.BlockSauvegarde();



            if (CloneType == CloneType.Annule)
            {
              //gestion des alias magasins pour faire l'annulation complette comme ils n'existent pas por les autres ligne ont check une seul fois.

              

              
              //on check si la ligne est dans un alias magasin 
              foreach (TClassTable t in _ModeleEnCours.GetTables("critmod"))
              {
                if ((long)t["no_critmod"] != No_critmod)
                  continue;
                TClassTables tableD = t.GetTables("article");
                break;
              }

              //on parcourt tous les détails pour faire l'annulation sur le mvtmagasinlmagasin.
              foreach (KeyValuePair<long, TClassTable> kv in src_dicdet)
              {
                if (!des_dicdet.ContainsKey(kv.Key))
                  continue;
                if ((int)des_dicdet[kv.Key]["qt_mvt"]==0)
                {
                  //on ne rentre jamais une ligne qui annule ses quantité dans les alias si la quantité est nulle.
                  continue;
                }
                switch (((TypeRealMvt)des_dicdet[kv.Key].Parent.Parent["typeent"]))
                {
                  case TypeRealMvt.EmissionStock:

                    //emission
                    break;
                  case TypeRealMvt.ReceptionStock:
                    //reception


                    break;
                  default:
                    break;
                }
              }
            }
          }
          metiermvtclone.Commit();
        }
        catch (CancelException ex)
        {
          metiermvtclone.RollBack();
        }
        catch
        {
          metiermvtclone.RollBack();
          throw;
        }
      }

      //soumettre les mises à jour pour les transferts.
      foreach (KeyValuePair<string, Instructions> kv in DicInst)
      {
        ContexteMetier.ProgressTraitment.CancelCheck();
        // Link inserts are saved after every clone has committed, grouped by store key.
        SauvegardeParBlock(30, kv.Value, kv.Key.Split('-'));
      }
    }

    /// <summary>
    /// obtenir tous les détails dans un dictionnaire en faisant liaison entre les articles et les classtable mvtdet
    /// </summary>
    /// <returns>un dictionnaire format de base lié article => mvtdet</returns>
    private Dictionary<long, TClassTable> GetAllDetail()
    {
      Dictionary<long, TClassTable> dic = new Dictionary<long, TClassTable>();

      TClassTables critmods = this._ModeleEnCours.GetTables("critmod");
      foreach (TClassTable mvtmagasin in _MvtEnt.GetTables("mvtmagasin"))
      {
        foreach (TClassTable mvtlig in mvtmagasin.GetTables("mvtlig"))
        {

          // GetNo is expected to find the line's critmod in the current model, otherwise reading
          // MagicNumber fails.
          MagicNumber critmod_MagicNumber = critmods.GetNo((long)mvtlig["no_critmod"]).MagicNumber;
          //on parcourt tous les mvtdet.
          foreach (TClassTable mvtdet in mvtlig.GetTables("mvtdet"))
          {
            // The dictionary is keyed by article; detail rows without an article are skipped, and
            // a second detail for the same article makes Add throw.
            if (mvtdet["no_article"] != null)
              dic.Add((long)mvtdet["no_article"], mvtdet);
          }
        }
      }

      return dic;
    }
  }
}
