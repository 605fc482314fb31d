/*
 * Holds the billing endpoint as a serializable IP and port pair; the IP getter returns "" in place
 * of null, and the port starts at 0.
 */
using System;

namespace seltetor
{
    /// <summary>
    /// 计费
    /// </summary>
    [Serializable]
    public class ConfigBilling
    {
        private string billingIp ="";
        public string BillingIp
        {
            get { if (billingIp != null) { return billingIp; } return ""; }
            set { billingIp = value; }
        }
        private int billingPort =0;
        public int BillingPort
        {
            get { return billingPort; }
            set { billingPort = value; }
        }


    }
}
