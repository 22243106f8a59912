/*
 * Holds two shared static integers, Taille and MaxImage, that any code can read or change.
 */
using System;
using Listes;
using LienSGBDM;
using TemplateObjet;
using RepCommon;
using LoadResources;
using MReportDesigner;


namespace GestionVte.Tactile
{

    #region Commun

    public class Commun
    {
        public static Int32 Taille = 36;
        public static Int32 MaxImage = 96;
    }

    #endregion
}
