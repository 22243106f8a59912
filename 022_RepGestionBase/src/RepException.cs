/*
 * Builds an exception from a remote error message. The text comes from the XML-serialized RepError
 * in StrErr when that parses, otherwise from StrErr itself, otherwise from the answer code. Parse
 * failures are swallowed and leave RepError null.
 */
using RepClient;
using RepClient.RepMessaging;
using RepCommon;
using System;
using TemplateObjet;

namespace RepGestionBase
{
	public class RepException : Exception
	{
		public RepMessage DistantMsg;
		public RepError RepError;
		public RepException(RepMessage ErrMsg) : base(Format(ErrMsg))
		{
			this.DistantMsg = ErrMsg;
			try
			{
				this.RepError = SerializableXml<RepError>.LoadFromXML(ErrMsg.StrErr);
			}
			catch
			{
			}
		}

		private static string Format(RepMessage Message)
		{
			try
			{
                var RepError = TemplateObjet.SerializableXml<RepError>.LoadFromXML(Message.StrErr);
                if (RepError != null)
				{
					string result;
					// A base error with a typed SQL error gives "BaseStringError" and
					// "BaseStringRawError" on two lines; every other case gives only the raw text.
					if (RepError.BaseError)
					{
						if (RepError.BaseTypeError != RepCommon.StringSQL.SqlCommonError.No)
						{
							result = RepError.BaseStringError + "\n" + RepError.BaseStringRawError;
						}
						else
						{
							result = RepError.BaseStringRawError;
						}
					}
					else
					{
						result = RepError.BaseStringRawError;
					}
					return result;
				}
			}
			catch
			{
			}
			// An empty StrErr falls back to the answer code's name.
			if (Message.StrErr != "")
			{
				return Message.StrErr;
			}
			return Message.AnswerCode.ToString();
		}

		public string GetFormated(string StartOfEachLine)
		{
			// Relies on RepError, which stays null when StrErr did not parse.
			return RepError.GetFormated(StartOfEachLine);
		}
	}
}
