// Additions for 015 to the replacement of the product's VegaControl library (not in this repository).
namespace VegaControl
{
    public partial class VTextBox
    {
        public partial class EventArgTab
        {
            /// <summary>Vrai : la touche Tab ne passe pas au contrôle suivant (même sens que Handled).</summary>
            public bool Cancel { get { return Handled; } set { Handled = value; } }
        }
    }
}
