/*
 * Confirms a theme that has just been applied, and stores and reapplies theme values. Keep saves
 * the current user's parameters in a background Traitment and closes once the save succeeds. The
 * session-only button closes without saving, and Cancel reapplies OldTheme. ThemeFileContent
 * snapshots, as strings, every parameter whose top root category is named "theme". It converts
 * them back onto the current user and serializes them to and from XML under a rensaren_theme root.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Data;
using System.Windows.Forms;
using AvForm;
using VegaControl;
using System.Xml.Serialization;
using LoadResources;
using System.Xml;
using System.Xml.Schema;
using piu_Systeme;
using TemplateObjet.ParamsControl;
using DesignProgress;
using TemplateObjet;
using PlugIns;


namespace Parametrage
{
    /// <summary>
    /// Fenêtre de confirmation d'un thème graphique
    /// </summary>
    internal partial class ThemeAccept : VForm
    {
        /// <summary>
        /// Snapshot of the values that Cancel restores. As created here it holds no values, so
        /// Cancel then only reruns the apply steps of ApplyToCurrent.
        /// </summary>
        public ThemeFileContent OldTheme = new ThemeFileContent();

		/// <summary>
		/// Constructeur
		/// </summary>
		public ThemeAccept()
		{
			InitializeComponent();
		}

        /// <summary>
        /// This handler saves nothing, unlike the keep button.
        /// </summary>
        private void vButton3_Click(object sender, EventArgs e)
        {
            this.Close();
        }

        private void vButtonTemplateCancel_Click(object sender, EventArgs e)
        {

            // Restores the previous values before closing, so the theme being confirmed is
            // replaced.
            OldTheme.ApplyToCurrent();
            this.Close();
        }

        private void vButtonOK_Click(object sender, EventArgs e)
        {
            Traitment aExecTraitment = new Traitment();

            aExecTraitment.Title = LoadPack.Translate("Sauvegarde du thème...");

            // Runs inside the Traitment: it records one unit of progress, then saves the current
            // user's parameters through a front-end context built on the Traitment.
            aExecTraitment.TraitmentProc += delegate(Traitment Source, ProgressStats Stats)
            {
                Stats.ChangeToStep(0, 3);
                Stats.CurrentNbMade++;
                ((piu_Systeme.Parametre.MetierParametre)Parametre.CurrentUser.Params).Sauvegarde(new LienSGBDM.ContexteFrontEnd(Source), true);
            };

            // The form closes only when the save ends without error. On failure it stays open.
            aExecTraitment.TraitmentComplete += new Traitment.TraitmentCompleteEventHandler(SaveParamTraitment_TraitmentComplete);
            aExecTraitment.BeginExecute(this);
        }

        void SaveParamTraitment_TraitmentComplete(Traitment Source, System.Exception Error, ref bool ExceptionHandled)
        {
            if (Error == null)
            {
                this.Close();
            }
        }





    }


    /// <summary>
    /// Theme values are keyed by parameter name and held as strings, so they can go to and from XML
    /// whatever each parameter's type is.
    /// </summary>
    public class ThemeFileContent : TemplateObjet.SerializableXml<ThemeFileContent>
    {

        public Dictionary<string, string> ThemesValues = new Dictionary<string, string>();


        public static ThemeFileContent CreateWithCurrent()
        {
            ThemeFileContent aContent = new ThemeFileContent();

            foreach (Param aParam in Parametre.Params.Set)
            {
                // Only parameters whose top root category is named "theme", in any letter case,
                // are kept. Parameters with no root category are skipped.
                ParamCategory aCategory = Parametre.Params.Set.GetTopRootCategory(aParam);
                if (aCategory != null)
                {
                    if (aCategory.Name.ToLower() == "theme")
                    {
                        // The converter of the default value's type is the same one ApplyToCurrent
                        // uses to parse the text back. For example, an int parameter at 12 is
                        // stored as "12".
                        string Value = System.ComponentModel.TypeDescriptor.GetConverter(aParam.DefaultValue.GetType()).ConvertToString(Parametre.CurrentUser.Params.GetValue(aParam.Name));

                        aContent.ThemesValues.Add(aParam.Name, Value);

                    }
                }
            }

            return aContent;
        }





        public void ApplyToCurrent()
        {
            TemplateObjet.ParamsControl.ParamsSet aParametre = Parametre.CurrentUser.Params;
            piu_Systeme.Parametre.MetierParametre aParamMetier = (piu_Systeme.Parametre.MetierParametre)aParametre;

            foreach (KeyValuePair<string, string> aKeyValue in ThemesValues)
            {
                try
                {
                    // A name with no parameter is skipped. Any failure to look up or convert one
                    // value is logged, and the loop goes on with the next.
                    var aParam = Parametre.Params.Set[aKeyValue.Key];
                    if (aParam != null)
                    {
                        TypeConverter TC = System.ComponentModel.TypeDescriptor.GetConverter(aParam.DefaultValue.GetType());
                        aParamMetier.SetValue(aParam.Name, TC.ConvertFromString(aKeyValue.Value));
                    }
                }
                catch (Exception ex)
                {
                    logger.ULog.AppLog.Warning(ex, "Erreur lors de la lecture de l'option «{0}» du thème graphique", aKeyValue.Key);
                }
            }

            // Once every value is set, the options are passed to the plugins, then applied to the
            // current user, and the theme is applied last.
            PluginManager.DefaultManager.ApplyOptions(Parametre.CurrentUser.Params);
            Parametre.CurrentUser.AppliquerParams();

            Parametre.Params.AppliquerTheme();
        }



        #region IXmlSerializable Member

        public XmlSchema GetSchema()
        {
            return null;
        }


        // Lit chaque option trouvée dans le fichier et l'enregistre dans la liste dictionnaire.
        public void ReadXml(XmlReader reader)
        {
            // Clears first, so reading into a reused instance does not mix old and new values.
            ThemesValues.Clear();

            bool bInOptions = false;
            // Skip everything up to the rensaren_theme node. If that node is missing, the file is
            // rejected.
            while (reader.Read())
            {
                if (reader.LocalName == "rensaren_theme")
                {
                    bInOptions = true;
                    break;
                }

            }

            // If the reader reaches the end of the document without finding the root node, the
            // exception stops the load.
            if (!bInOptions)
            {
                throw new InvalidCastException(LoadPack.Translate("Le fichier n'est pas un fichier de thème !"));
            }



            // After the root, only an "options" node matters. Its inner loop reads to the end of
            // the document and collects every element named "element" that follows it.
            while (reader.Read())
            {
                switch (reader.LocalName)
                {
                    case "options":
                        while (reader.Read())
                        {
                            if (reader.NodeType == XmlNodeType.Element)
                            {
                                switch (reader.LocalName)
                                {
                                    case "element":
                                        string sOption = reader.GetAttribute("key");
                                        // Elements with no key attribute or an empty one are
                                        // ignored.
                                        if (sOption != null && sOption != "")
                                        {

                                            // Steps to the next node, which is the element's text
                                            // for a normal entry, and stores its Value. A key seen
                                            // twice makes Add throw an ArgumentException.
                                            reader.Read();
                                            ThemesValues.Add(sOption, reader.Value);


                                        }

                                        break;

                                }
                            }
                        }
                        break;

                }
            }
        }



        /// <summary>
        /// Sérialise dans le fichier
        /// </summary>
        /// <param name="writer">Le XmlWriter pour écrire dans le fichier</param>
        public void WriteXml(XmlWriter writer)
        {
            // Writes the root and options nodes that ReadXml looks for. Each value becomes one
            // element, with the key as an attribute and the value as text.
            writer.WriteStartElement("rensaren_theme");

            writer.WriteStartElement("options");

            foreach (KeyValuePair<string, string> aKeyValue in ThemesValues)
            {
                // Null values are left out, so after a read they are absent from the dictionary
                // rather than null.
                if (aKeyValue.Value != null)
                {
                    writer.WriteStartElement("element");
                    writer.WriteAttributeString("key", aKeyValue.Key);
                    writer.WriteString(Convert.ToString(aKeyValue.Value));
                    writer.WriteEndElement();
                }

            }

            writer.WriteEndElement();

            writer.WriteEndElement();

        }

        #endregion




    }


}
