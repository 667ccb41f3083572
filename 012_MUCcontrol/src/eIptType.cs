/*
 * Two-valued IPT type selector with the members CS and LL.
 */
namespace MUCcontrol
{
    public enum eIptType
    {
        CS,
        LL
    }
}
