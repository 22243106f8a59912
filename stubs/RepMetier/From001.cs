// Additions for 001 to the replacement of the product's RepMetier library: the journal line written when a right is used or granted by a supervisor.
using System.Text;
using IOLicence;
using LoadResources;
using logger;
using TemplateObjet;

namespace RepMetier.MsgLog
{
    /// <summary>Message de journal d'un droit : qui (Nom, No_Profil) a usé de quel droit ; les classes dérivées y ajoutent leur détail.</summary>
    public partial class UMsgLogCSTRights
    {
        protected readonly ULog _ULog;
        protected StringBuilder _Log = new StringBuilder();
        public CSTRights CSTRights = CSTRights.Null;
        public string Nom = "";
        public string No_Profil = "";

        public UMsgLogCSTRights(ULog Ulog) { _ULog = Ulog ?? ULog.AppLog; }

        /// <summary>Reprend l'utilisateur et le droit du message qu'il remplace.</summary>
        public void SauUMsgLogCSTRights(UMsgLogCSTRights Precedent)
        {
            if (Precedent == null) return;
            CSTRights = Precedent.CSTRights;
            Nom = Precedent.Nom;
            No_Profil = Precedent.No_Profil;
        }

        protected virtual void GenerationString()
        {
            _Log.Append(LoadPack.StringFormat("{0} (profil {1}) : droit « {2} ». ", Nom, No_Profil, EnumDescription.ReturnDescription(CSTRights)));
        }

        /// <summary>Ecrit le message dans le journal.</summary>
        public void InsertLog()
        {
            _Log = new StringBuilder();
            GenerationString();
            _ULog.Info("{0}", _Log.ToString());
        }
    }
}
