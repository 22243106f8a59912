// Additions for 021_mellaNia and 011_galreTo to the replacement of the product's piu_Systeme library (not in this repository): the cron task base and the photo sequence under the names (ralrifen_Systeme.Utilitaire) that 021 and 011 use, and what their tasks call.
using System;
using TemplateObjet.ParamsControl;

namespace ralrifen_Systeme.Utilitaire
{
    /// <summary>La tâche planifiée de piu_Systeme sous le nom que 021 et 011 emploient (CronTache.CronTacheRunOutArgs).</summary>
    public abstract partial class CronTache : piu_Systeme.Utilitaire.CronTache
    {
    }

    public abstract partial class CronTacheWithArgs<T>
    {
        /// <summary>Les avertissements et erreurs du journal (HasWarning, HasErrors) ne comptent qu'à partir de cette exécution.</summary>
        public override piu_Systeme.Utilitaire.CronTache.CronTacheRunOutArgs Lancer(RepGestionBase.ContexteReplicateur ctx, string ArgsXml)
        {
            ctx.Logs.MarquerDebut();
            return base.Lancer(ctx, ArgsXml);
        }
    }

    /// <summary>La séquence de photos de piu_Systeme sous le nom que 021 emploie.</summary>
    public partial class MetierSequencePhoto : piu_Systeme.Utilitaire.MetierSequencePhoto
    {
        public MetierSequencePhoto(IParamsValues UserParams) : base(UserParams) { }
    }
}

namespace piu_Systeme.Utilitaire
{
    public partial class MetierSequencePhoto
    {
        /// <summary>Séquence que la sauvegarde remplace (vide : une nouvelle séquence est créée).</summary>
        public void SetOldNoSequencePhoto(string No_SequencePhoto)
        {
            _NoSequencePhoto = string.IsNullOrEmpty(No_SequencePhoto) ? 0 : Convert.ToInt64(No_SequencePhoto);
        }

        /// <summary>Ajoute une photo déjà encodée (Data, telle que stockée) ; Md5 est son empreinte.</summary>
        public void AddPhoto(string Md5, byte[] Data)
        {
            _Photos.Add(new Photo { Data = Data, Image = System.Drawing.Image.FromStream(new System.IO.MemoryStream(Data)) });
        }

        public void SetLien(string Table, string NomRef, string NoRef)
        {
            SetLien(Table, NomRef, Convert.ToInt64(NoRef));
        }
    }
}
