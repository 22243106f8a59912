/*
 * Return data formats, each labelled by a readable Description attribute.
 */
namespace WebServiceCore.API
{
    public enum ReturnDataCoding
    {
        [System.ComponentModel.Description("Format XML")]
        XML,
        [System.ComponentModel.Description("Format JSON")]
        JSON
    }
}
