namespace SimSClient
{
    /// <summary>
    /// The simulated client that MessageHandler keeps for the SCD protocol usage. It logs in,
    /// calls, sends and receives through the SCD_ members of SimSClientDevIPT; only the logout has
    /// its own name here.
    /// </summary>
    public class SimSClientDev : SimSClientDevIPT
    {
        public bool SCD_LogOutAndClose()
        {
            return SCD_IPT_LogOutAndClose();
        }
    }
}
