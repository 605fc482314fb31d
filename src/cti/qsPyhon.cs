namespace seltetor.cti
{
    /// <summary>
    /// Runs flow text (placeholder until the IVR issue lands).
    /// </summary>
    public class qsPyhon
    {
        public static void Execute(string name, string code, CHAll ch)
        {
        }

        public static string ExecuteEX(string name, string code, CHAll ch)
        {
            return "";
        }
    }
}
