/*
 * Provides four parameter editors built on CParamAvTextBox. Each points the AvRechFile search box
 * at its own table (SAISON, t_gratai, ETIQUETTE or SITE) and reports that it needs an SQL
 * connection. UpdateControl is the hook each one overrides: it first chooses the table. If the
 * parameter value is exactly the empty string, it fills in a starting value; otherwise it calls
 * AffichageLibelle. The first three seed the box with the lower-cased display name of the region
 * for the current culture's LCID, while the site editor sets Choix to the SITEINTERNET mode number
 * instead.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Resources;
using System.Windows.Forms;
using RepGestionBase;
using RepMetier.MsgLog;
using logger;
using DesignProgress;
using DesignProgress.Forms;

using piu_Systeme.Parametre;
using RepGestionSQL;

namespace Parametrage.Controls
{
    class CParamSaison : CParamAvTextBox
    {
        /// <summary>
        /// Always true, so this editor is reported as needing an SQL connection.
        /// </summary>
        public override bool NeedSQLConnection
        {
            get
            {
                return true; 
            }
        }
        public CParamSaison(TemplateObjet.ParamsControl.Param definition, MetierParametre MetierParametre, Dictionary<string, CParam> ListDesControlParametre)
            : base(definition, MetierParametre, ListDesControlParametre)
        { }

        /// <summary>
        /// Does nothing when no search box is passed in.
        /// </summary>
        protected override void  UpdateControl(AvTextBox.AvRechFile AvRechFile)
        {
            if (AvRechFile != null)
            {
                // The table is chosen first, so InitText or AffichageLibelle below run with it
                // already set.
                AvRechFile.TableToUse = AvTextBox.AvRechFile.table.SAISON;
                // The "as" cast gives null for a null or non-string value, and null is not equal
                // to "", so only an exact empty string takes the seeding branch.
                if (this.ParamValue as string == "")
                {
                    // Example: the fr-FR culture gives the region display name "France", which is
                    // seeded as "france". RegionInfo throws ArgumentException for the LCID of a
                    // neutral culture.
                    System.Globalization.RegionInfo RegionInfo = new System.Globalization.RegionInfo(LoadResources.LoadPack.CurrentCulture.LCID); 
                    AvRechFile.InitText(RegionInfo.DisplayName.ToLower());
                }
                else
                    this.AffichageLibelle();
            }

        }
    }

    class CParamGrilleTaille : CParamAvTextBox
    {
        public override bool NeedSQLConnection
        {
            get
            {
                return true; 
            }
        }
        public CParamGrilleTaille(TemplateObjet.ParamsControl.Param definition, MetierParametre MetierParametre, Dictionary<string, CParam> ListDesControlParametre)
            : base(definition, MetierParametre, ListDesControlParametre)
        { }

        protected override void UpdateControl(AvTextBox.AvRechFile AvRechFile)
        {
            if (AvRechFile != null)
            {
                // Same steps as CParamSaison, but against the t_gratai table.
                AvRechFile.TableToUse = AvTextBox.AvRechFile.table.t_gratai;
                if (this.ParamValue as string == "")
                {
                    System.Globalization.RegionInfo RegionInfo = new System.Globalization.RegionInfo(LoadResources.LoadPack.CurrentCulture.LCID);
                    AvRechFile.InitText(RegionInfo.DisplayName.ToLower());
                }
                else
                    this.AffichageLibelle();
            }

        }
    }
    class CParamEtiquette : CParamAvTextBox
    {
        public override bool NeedSQLConnection
        {
            get
            {
                return true;
            }
        }
        public CParamEtiquette(TemplateObjet.ParamsControl.Param definition, MetierParametre MetierParametre, Dictionary<string, CParam> ListDesControlParametre)
            : base(definition, MetierParametre, ListDesControlParametre)
        { }

        protected override void UpdateControl(AvTextBox.AvRechFile AvRechFile)
        {
            if (AvRechFile != null)
            {
                // Same steps again, against the ETIQUETTE table.
                AvRechFile.TableToUse = AvTextBox.AvRechFile.table.ETIQUETTE;
                if (this.ParamValue as string == "")
                {
                    System.Globalization.RegionInfo RegionInfo = new System.Globalization.RegionInfo(LoadResources.LoadPack.CurrentCulture.LCID);
                    AvRechFile.InitText(RegionInfo.DisplayName.ToLower());
                }
                else
                    this.AffichageLibelle();
            }

        }
    }


    class CParamSiteInternet : CParamAvTextBox
    {
        public override bool NeedSQLConnection
        {
            get
            {
                return true;
            }
        }
        public CParamSiteInternet(TemplateObjet.ParamsControl.Param definition, MetierParametre MetierParametre, Dictionary<string, CParam> ListDesControlParametre)
            : base(definition, MetierParametre, ListDesControlParametre)
        { }

        protected override void UpdateControl(AvTextBox.AvRechFile AvRechFile)
        {
            if (AvRechFile != null)
            {
                AvRechFile.TableToUse = AvTextBox.AvRechFile.table.SITE;
                if (this.ParamValue as string == "")
                {
                    // Instead of a region name, Choix receives the integer value of
                    // EMode.SITEINTERNET written as a decimal string.
                    AvRechFile.Choix = ((int)AvTextBox.AvCtrlRecherche.EMode.SITEINTERNET).ToString();
                }
                else
                    this.AffichageLibelle();
            }

        }
    }
}
