/*
 * Declares the per-instance state of MetierEntrer, a RepMetier.CMetier that also implements
 * IOptionOArondi.
 */
using System;
using System.Collections.Generic;


using LoadResources;
using RepCommon;
using RepCommon.Constantes;

using RepGestionBase;
using RepGestionSQL;

using norteRo.Metier.BaseSetup;
using TemplateObjet.ParamsControl;
using TemplateObjet;
using ParamsControl = TemplateObjet.ParamsControl;
using norteRo.Metier.Client;

namespace norteRo.Metier.Mouvement
{
    public partial class MetierEntrer : RepMetier.CMetier, IOptionOArondi
    {
        private Int64? _No_Collection;
        private Int64? _No_Double_Monnaie;
        private Int64? _No_Fournisseur;
        private bool _Multi;
        private decimal _Frais;
        private Int32 _Flag_Type;
        private Int64? _No_Entech;
        private int _flag;
        private DateTime? _DatePre;
        private MetierModele _MetierModele;
        private MetierDisponibilite _MetierDisponibilite;
        private List<MetierModele.Taille> _Tailles;
        private RepMetier.TClassTables _Entete;
        /// <summary>
        /// The clone and cancel methods read this field to tell commands (Cde) from receptions
        /// (Reception). It decides which movement type is used when lines are cancelled and whether
        /// a validated document can have its remaining quantities cancelled.
        /// </summary>
        private TypeEntrer _TypeEntrer;
        private IParamsValues _UserParams;
        private ParamsControl.TypeParametre.Arrondi _Arrondi;

        
    }
}
