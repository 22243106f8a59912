using System;
using System.ComponentModel;
using System.Windows.Forms;

using RepCommon;

using VegaControl;

using Parametre;

namespace LanveTo
{
	/// <summary>
	/// Composant contrôle d'entrée de code
	/// </summary>
	public class ControlCode : VTextBox
	{
		//gestion des valeurs
		private int _RepPart;
		/// <summary>
		/// Item number, at most 999999 when it comes from typed text.
		/// </summary>
		private long _NoPart;
		/// <summary>
		/// Packed code: the item number shifted left by 14 bits, plus the server number in the low
		/// 14 bits.
		/// </summary>
		private long _Value;

		#region Propriétés

		/// <summary>
		/// Réplicateurs
		/// </summary>
		public long Value
		{
			get { return _Value; }
			set {
				_Value = value;
				// Also rewrites the text as the formatted code and selects it, so the next
				// keystroke replaces it.
				this.Text = ProcedureFormatage.PCode(CurrentUser.Params, null, value);
				this.SelectAll();
			}
		}

		/// <summary>
		/// Numéro du réplicateur
		/// </summary>
		public int Replicateur
		{
			get { return _RepPart; }
		}

		/// <summary>
		/// Code
		/// </summary>
		public long Code
		{
			get { return _NoPart; }
		}

		/// <summary>
		/// Numéro de réplicateur par défaut (-1 : réplicateur du profil connecté par défaut)
		/// </summary>
		[Category("Comportement"), DefaultValue(-1), Description("Numéro de réplicateur par défaut (-1 : réplicateur du profil connecté par défaut)")]
		public int DefaultRep
		{
			get { return _DefaultRep; } set { _DefaultRep = value; }
		}
		private int _DefaultRep = -1;

		#endregion

		/// <summary>
		/// Construction d'un composant d'entrée de code
		/// </summary>
		public ControlCode()
		{
			InitializeComponent();
        }

		#region Gestion des évènements
		private void InitializeComponent()
		{
			this.SuspendLayout();
			this.Validating += new CancelEventHandler(ControlCode_Validating);
			this.ResumeLayout(false);
		}

		/// <summary>
		/// A false result sets Cancel unless the field is empty, so a wrong code keeps the focus here.
		/// </summary>
		private void ControlCode_Validating(object sender, CancelEventArgs e)
		{
			if (!OnValidating())
			{
				e.Cancel = Text.Length != 0;
			}
		}
		#endregion

		#region Gestion des fonctions et propriétés

		/// <summary>
		/// Initialisation des valeurs du composant codes avec le code (un entier) fournit
		/// </summary>
		/// <param name="NoReplicateur"></param>
		/// <param name="Code"></param>
		public void SetValue(int NoReplicateur, long Code)
		{
			_NoPart = Code; _RepPart = NoReplicateur;
			// Packs both parts into one value. Server 3 with item 25 gives 25 × 16384 + 3 =
			// 409603.
			Value = (_NoPart << 14) + _RepPart;
		}


        /// <summary>
        /// Methode de validation du contrôle de code
        /// </summary>
        public bool OnValidating()
        {
            //On essaye de voir si la valeur saisie est correcte
            try
            {
                // Both parts are reset first, so a failed parse leaves them at zero.
                _NoPart = _RepPart = 0;

                //decoupage du code sur les séparateurs utiles
                string[] Parts = Text.Split('-', '.', ',', ':', ';');
                // A single number is an item on the default server. A DefaultRep of zero or below
                // means the current service's server.
                if (Parts.Length == 1)
                {
                    long NoPart = Convert.ToInt64(Parts[0]);
                    if (NoPart <= 999999)
                    {
                        //si c'est un code simple il sera du replicateur proposé par défaut
                        if (_DefaultRep > 0)
                        {
                            SetValue(_DefaultRep, NoPart);
                        }
                        else
                        {
                            SetValue(LienSGBDM.SGBDM.Replicateur.CurrentService.NUR, NoPart);
                        }
                        return true;
                    }
                    else
                    {
                        return false;
                    }
                }
                else if (Parts.Length == 2)
                {
                    // The server number must fit in the 14 bits below the item number, so 16383 is
                    // its limit.
                    long RepPart = Convert.ToInt64(Parts[0]);
                    long NoPart = Convert.ToInt64(Parts[1]);
                    if (RepPart > 16383 || NoPart > 999999)
                    {
                        return false;
                    }
                    else
                    {
                        SetValue((int)RepPart, NoPart);
                        return true;
                    }
                }
				else
				{
					return false;
				}
			}
			catch
			{
				// Text that is not a number, or is empty, ends up here and counts as invalid.
				return false;
			}
		}
		#endregion
	}
}
