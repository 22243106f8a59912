/*
 * Holds the arguments of TacheCronPhotoParDossier: a source URL, ';'-separated wildcard name
 * patterns, a file name template with <...> placeholders, and flags for re-download, overwrite and
 * deletion at the source.
 */
using RepGestionBase.Replication;
using TemplateObjet;
using NetworkLayer.Utilitaires;
using RepCommon;
using mellaNia.Common;
using norteRo.Metier.Mouvement;
using mellaNia.ExportationEDI;

namespace mellaNia.TacheCron
{
    public class CronArgsPhotoParDossier : SerializableXml<CronArgsPhotoParDossier>
    {
        public VNWURL URL;
        public bool DeleteServeur = false;
        public bool Modifier = false;
        public string NameFiles = "*.*";
        public string FormeNom = "<modele>-<niveau2>.jpg";
        public string FormeCode = "";
        public bool NonReTelechargement = true;
    }
}
