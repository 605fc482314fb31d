namespace seltetor.cti
{
    /// <summary>
    /// The functions a flow calls (placeholder until the IVR issue lands).
    /// </summary>
    public class qsPyCtiFun
    {
        public static int funPlay(int chindex, string name)
        {
            return -1;
        }
    }
}
