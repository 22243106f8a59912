using System;
using System.Collections.Generic;


using LoadResources;
using RepCommon;
using RepCommon.Constantes;

using RepGestionBase;
using RepGestionSQL;

using norteRo.Metier.BaseSetup;
using TemplateObjet.ParamsControl;
using RepGestionSQL.Offline;
using TemplateObjet;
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
        private TypeEntrer _TypeEntrer;
        /// <summary>
        /// Used as the table suffix (entmvt/ligmvt or entcde/ligcde). A receipt maps to "mvt";
        /// every other type uses its own name in lower case.
        /// </summary>
        private String TypeText { get { return _TypeEntrer == TypeEntrer.Reception ? "mvt" : _TypeEntrer.ToString().ToLower(); } }
        private IParamsValues _UserParams;
        private ParamsControl.TypeParametre.Arrondi _Arrondi;

        
    }
}
