/*
 * Holds the server socket endpoint as an IP and port pair; the IP getter returns "" in place of
 * null, and the port starts at 0.
 */
using System;

namespace seltetor
{
    /// <summary>
    /// 服务器 socket 配置
    /// </summary>
    [Serializable]
    public class ConfigServerSocket
    {
        private string serverSocketIp = "";
        public string ServerSocketIp
        {
            get { if (serverSocketIp != null) { return serverSocketIp; } return ""; }
            set { serverSocketIp = value; }
        }
        private int serverSocketPort = 0;
        public int ServerSocketPort
        {
            get { return serverSocketPort; }
            set { serverSocketPort = value; }
        }
    }
}
