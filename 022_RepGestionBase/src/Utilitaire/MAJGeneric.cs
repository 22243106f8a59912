/*
 * Base for update treatments. InitTraitment stores the context and culture and passes the argument
 * string to SetParams, and Execute then runs the subclass Run. _ContexteReplicateur stays null
 * until InitTraitment is called.
 */
using System.Net.NetworkInformation;
using System.Text;
using TemplateObjet.API;
using System.Data;
using IOLicence;
using logger;
using RepClient;
using RepCommon;
using RepGestionBase.Utilitaire;
using RepGestionBase.Utilitaires;


namespace RepGestionBase.Utilitaire
{
	public abstract class MAJGeneric
	{
		protected ContexteReplicateur _ContexteReplicateur;
		protected System.Globalization.CultureInfo _SlotCulture = LoadResources.LoadPack.CurrentCulture;

		public void InitTraitment(ContexteReplicateur ContexteReplicateur, System.Globalization.CultureInfo SlotCulture, string Args)
		{
			_ContexteReplicateur = ContexteReplicateur;
			_SlotCulture = SlotCulture;
			SetParams(Args);
		}

		public ULogInfo Execute()
		{
			return Run();
		}

		/// <summary>
		/// Reads the datafilters column of the current user's profile. Returns an empty string if
		/// the reader callback never runs.
		/// </summary>
		public string LoadFilters(ContexteReplicateur ContexteReplicateur)
		{
			string datafilters = "";
			ContexteReplicateur.SQLReader(string.Format("SELECT datafilters FROM profil WHERE no_profil = {0}", ContexteReplicateur.UserParams.No_Profil), delegate(RepGestionSQL.SQLReaderResult data) {
				datafilters = data.DataReader.GetString(0);
			});
			return datafilters;
		}

		protected abstract ULogInfo Run();

		protected virtual void SetParams(string Args)
		{
		}

		/// <summary>
		/// Subclasses override this to require other rights; the default asks only for
		/// ConsultRecettes.
		/// </summary>
		public virtual CSTRights[] NeedRights()
		{
			return new CSTRights[]{CSTRights.ConsultRecettes};
		}

		public virtual string GetTraitmentName()
		{
			return LoadResources.LoadPack.Translate("Traitement de mise à jour");
		}
	}
}
