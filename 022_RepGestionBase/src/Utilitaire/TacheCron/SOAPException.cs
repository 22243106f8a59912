/*
 * Exception carrying only an error message, passed unchanged to the base Exception; it adds no
 * members.
 */
using System;

using TemplateObjet;

using RepCommon;

using RepClient;

using RepGestionBase.Replication;
using RepGestionBase.Metier;

using LoadResources;

using RepGestionBase.Utilitaire;

namespace RepGestionBase.Utilitaire.TacheCron
{
	public class SOAPException : Exception
	{

		public SOAPException(string Erreur): base(Erreur)
		{
		}
	}
}
