namespace seltetor.pub
{
    /// <summary>
    /// Client event server (placeholder until its issue lands).
    /// </summary>
    public class qsWebServer
    {
        public static void start()
        {
        }

        public static void stop()
        {
        }
    }
}
