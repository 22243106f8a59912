// Additions for 001 to the replacement of the product's LienSGBDM library: a query read through the service as a long job (rows handled on the worker thread, end on the window's thread).
using RepGestionSQL;

namespace LienSGBDM
{
    public partial class SQLReader : DesignProgress.Traitment
    {
        public delegate void DataReadyEventHandler(SQLReader Reader, SQLReaderResult SqlDataResult);
        public delegate void DataTraitmentEventHandler(SQLReader Reader, SQLReaderResult SqlDataResult);

        /// <summary>Chaque résultat de la requête (DatasReady puis DatasTraitment).</summary>
        public event DataReadyEventHandler DatasReady;
        public event DataTraitmentEventHandler DatasTraitment;

        public readonly TypeQuery Type;
        public readonly string Query;
        /// <summary>Valeurs des paramètres @p0, @p1... de la requête.</summary>
        public readonly object[] Valeurs;

        public SQLReader(string Query) : this(TypeQuery.Reader, Query) { }

        public SQLReader(TypeQuery Type, string Query, params object[] Valeurs)
        {
            this.Type = Type;
            this.Query = Query;
            this.Valeurs = Valeurs;
        }

        protected override void OnTraitment()
        {
            base.OnTraitment();
            SQLDirectReader r = _Queries != null ? new SQLDirectReader(SGBDM.ListeConnexions, _Queries) : new SQLDirectReader(SGBDM.ListeConnexions, Type, Query, Valeurs);
            r.DatasTraitment += delegate (SQLDirectReader Reader, SQLReaderResult Result)
            {
                if (DatasReady != null) DatasReady(this, Result);
                if (DatasTraitment != null) DatasTraitment(this, Result);
            };
            r.Execute(this);
        }
    }
}

namespace LienSGBDM
{
    public static partial class SGBDM
    {
        /// <summary>Paramètres du profil identifié sur le service : ceux que le programme a lus pour lui (Parametre.CurrentUser.Params), sinon son numéro et son nom seuls (vides hors connexion).</summary>
        public static TemplateObjet.ParamsControl.ParamsValues UserParams()
        {
            RepClient.RepMessaging.RepConnectedUser u = Replicateur.CurrentUser;
            global::Parametre.ParamsUser p = global::Parametre.CurrentUser.Params;
            if (u != null && p != null && p.No_Profil == u.No_Profil) return p;
            return new TemplateObjet.ParamsControl.ParamsValues { No_Profil = u == null ? "" : u.No_Profil, Username = u == null ? "" : u.Name };
        }
    }
}

namespace LienSGBDM
{
    public static partial class SGBDM
    {
        /// <summary>
        /// Travail avec le service sur un fil à part (Traitement, dans un contexte du client), puis Fin sur le fil de Form ;
        /// une erreur va à Erreur (sinon au journal), Fin n'est alors pas appelé.
        /// </summary>
        public static void Action(System.Windows.Forms.Form Form, System.Action<ContexteFrontEnd> Traitement, System.Action<DesignProgress.Traitment> Fin, System.Action<System.Exception> Erreur = null, string Titre = "")
        {
            DesignProgress.Traitment t = new DesignProgress.Traitment(Titre);
            t.TraitmentProc += delegate (DesignProgress.Traitment Source, TemplateObjet.ProgressStats Stats) { Traitement(new ContexteFrontEnd(Source)); };
            t.TraitmentComplete += delegate (DesignProgress.Traitment Source, System.Exception Error, ref bool ExceptionHandled)
            {
                if (Error == null) { if (Fin != null) Fin(Source); }
                else if (Erreur != null) { Erreur(Error); ExceptionHandled = true; }
            };
            t.BeginExecute(Form);
        }
    }
}
