/*
 * Asks for a user profile and password to grant the rights listed in ListD. The constructor
 * describes each right and preselects the current profile. On OK, each right is checked against
 * the server, and percentage rights are also checked against the profile's caps. If every check
 * passes, each right is logged and the dialog closes with OK. Otherwise an error is logged and the
 * dialog closes with Cancel.
 */
using AvForm;
using IOLicence;
using LienSGBDM;
using NetworkLayer.Comm;
using norteRo.Metier.BaseSetup;
using logger;
using System;
using System.Collections.Generic;
using System.Text;
using System.Windows.Forms;
using DesignProgress;
using RepClient;
using RepClient.RepMessaging;
using RepGestionBase;
using RepMetier;
using RepMetier.MsgLog;
using TemplateObjet;
using TemplateObjet.ParamsControl;
using Parametre;
using LoadResources;

namespace LanveTo
{
    public partial class DemandePW : VForm 
    {
        List<QDroit> ListD;
        UMsgLogCSTRights _UMsgLogCSTRights;

        DemandePW()
        {
            InitializeComponent();
            // Cancel is the default, so closing through Annuler or the window frame reports
            // Cancel.
            this.DialogResult = DialogResult.Cancel;
        }

        public DemandePW(ContexteMetier ContexteMetier, UMsgLogCSTRights UMsgLogCSTRights, List<QDroit> ListD)
            : this()
        {
            this.ListD = ListD;
            _UMsgLogCSTRights = UMsgLogCSTRights;
            StringBuilder txt = new StringBuilder();
            foreach (QDroit d in ListD)
            {
                // decimal.MinusOne marks an unset percentage. PRemise is tested first, so if both
                // values are set, only the remise is described.
                if (d.PRemise != decimal.MinusOne)
                {
                    txt.AppendLine(LoadPack.StringFormat("Le droit de saisir une remise de {0} %", Math.Round(d.PRemise, 2)));
                }
                else if (d.PSolde != decimal.MinusOne)
                {
                    txt.AppendLine(LoadPack.StringFormat("Le droit de saisir une solde, une promo ou une remise article de {0} %", Math.Round(d.PSolde, 2)));
                }
                else
                    txt.AppendLine(EnumDescription.ReturnDescription(d.DroitRc));
            }
            vLabel3.Text = txt.ToString();
            // Preselects the current user's profile, leaving only the password to type.
            this.avRechFile1.Choix = ContexteMetier.UserParams.No_Profil;
        }

        private void vAnnuler_Click(object sender, EventArgs e)
        {
            this.Close();
        }

        private void vOK_Click(object sender, System.EventArgs e)
        {
            String no_profil = avRechFile1.Choix;
            String passe = vMaskedTextBox1.Text;
            // test starts true and any failed check clears it. motdepasseincorrecte picks which
            // error is logged.
            bool test = true;
            bool motdepasseincorrecte = false;

            SGBDM.Action(FindForm(),
                (ContexteFrontEnd c) =>
                {
                    foreach (QDroit d in ListD)
                    {
                        // The query text is the profile, the hex hash of the password's UTF-8
                        // bytes and the numeric right code, separated by spaces, for example "12
                        // <hex> 5".
                        VNWPacket q = VNWPacket.BuildQuery("userok", String.Format("{0} {1} {2}", no_profil, Md5Hash.HexaHash(Encoding.UTF8.GetBytes(passe)), (int)d.DroitRc));
                        q.SetEncryption(VNWCrypting.AES256);
                        RepMessage ans = SGBDM.Replicateur.Send(c.ProgressTraitment, q);
                        if (ans.AnswerCode == GlobalEnum.Answer.Ok)
                        {
                            if (d.PSolde != decimal.MinusOne || d.PRemise != decimal.MinusOne)
                            {
                                // The profile is loaded only for percentage rights, and it is
                                // loaded again for each such right.
                                MetierProfil profil = MetierProfil.LoadFromProfil(c, no_profil, new List<PluginMetier>(), SGBDM.Replicateur.CurrentLicence, Params.Set.FiltreSet(ParamLocation.LocalUniquement));
                                // gestion des remises
                                if (d.PRemise != decimal.MinusOne)
                                {
                                    // The cap applies only when its flag is on. For example,
                                    // PRemise 15 with ParamsP100Remise 10 fails. The loop then
                                    // keeps querying the remaining rights.
                                    if (profil.MetierParametre.GetBool("iParamsP100Remise") && d.PRemise > profil.MetierParametre.GetInt32("ParamsP100Remise"))
                                    {
                                        test = false;
                                    }
                                }
                                // gestion des solde
                                else if (d.PSolde != decimal.MinusOne && profil.MetierParametre.GetBool("iParamsP100Solde") && d.PSolde > profil.MetierParametre.GetInt32("ParamsP100Solde"))
                                {
                                    test = false;
                                }
                            }
                        }
                        else
                        {
                            test = false;
                            // Refused stops the loop with motdepasseincorrecte false. Any other
                            // non-Ok answer sets it and leaves the callback at once.
                            if (ans.AnswerCode == GlobalEnum.Answer.Refused)
                            {
                                break;
                            }
                            else 
                            {
                                motdepasseincorrecte = true;
                                return;
                            }
                        }
                    }
                },
                (Traitment t) =>
                {
                    // Runs after the query callback and reads the flags it set.
                    if (test)
                    {
                        // The logged name is the text of the search box, not the profile code.
                        _UMsgLogCSTRights.Nom = avRechFile1.vSaisieText.Text;
                        _UMsgLogCSTRights.No_Profil = no_profil;
                        // Logs one entry per right, reusing one object and overwriting CSTRights
                        // before each insert.
                        foreach (QDroit d in ListD)
                        {
                            _UMsgLogCSTRights.CSTRights = d.DroitRc;
                            _UMsgLogCSTRights.InsertLog();
                        }
                        this.DialogResult = DialogResult.OK;
                        this.Close();
                    }
                    else
                    {
                        // A non-Ok answer other than Refused logs the first code; a refusal or an
                        // exceeded cap logs the second.
                        if (motdepasseincorrecte)
                            ULog.AppLog.Error(new UEG_Exception(150994965));
                        else
                            ULog.AppLog.Error(new UEG_Exception(150994976));
                        // A failure closes the dialog instead of allowing a retry.
                        this.DialogResult = DialogResult.Cancel;
                        this.Close();
                    }
                },
                null, "");
        }

        private void DemandePW_Shown(object sender, EventArgs e)
        {
            // Focuses the password field because the profile is already filled in.
            vMaskedTextBox1.Focus();
        }
    }
}
