using System.ComponentModel;

namespace GestionVte.Tactile
{
    /// <summary>
    /// Members carry no explicit values, so they number 0 to 12 in declaration order. Inserting one
    /// renumbers every later member, which changes the meaning of any stored value. In xAxB, A and
    /// B count 32-pixel units, as the descriptions show: x3x4 gives 96 by 128.
    /// </summary>
    public enum TailleBouton
    {
        /// <summary>
        /// 32 par 32
        /// </summary>
        [Description("32 par 32")]
        x1x1,

        /// <summary>
        /// 32 par 64
        /// </summary>
        [Description("32 par 64")]
        x1x2,

        /// <summary>
        /// 64 par 32
        /// </summary>
        [Description("64 par 32")]
        x2x1,

        /// <summary>
        /// 64 par 64
        /// </summary>
        [Description("64 par 64")]
        x2x2,
        
        /// <summary>
        /// 32 par 96
        /// </summary>
        [Description("32 par 96")]
        x1x3,

        /// <summary>
        /// 96 par 32
        /// </summary>
        [Description("96 par 32")]
        x3x1,

        /// <summary>
        /// 64 par 96
        /// </summary>
        [Description("64 par 96")]
        x2x3,

        /// <summary>
        /// 96 par 64
        /// </summary>
        [Description("96 par 64")]
        x3x2,

        /// <summary>
        /// 96 par 96
        /// </summary>
        [Description("96 par 96")]
        x3x3,

        /// <summary>
        /// 64 par 128
        /// </summary>
        [Description("64 par 128")]
        x2x4,

        /// <summary>
        /// 128 par 64
        /// </summary>
        [Description("128 par 64")]
        x4x2,

        /// <summary>
        /// 96 par 128
        /// </summary>
        [Description("96 par 128")]
        x3x4,

        /// <summary>
        /// 128 par 96
        /// </summary>
        [Description("128 par 96")]
        x4x3
    }
}
