// Replacement for the maker's utility library (qs.net.AsyncSocketClient), written from the
// program's calls: a TCP client that sends text lines and reports errors through events.
using System;
using System.Net.Sockets;
using System.Text;

namespace qs.net
{
    public class AsyncSocketClient
    {
        public delegate void AsySocketEventHandler(string mID, string EventMessage);
        public event AsySocketEventHandler OnError;
        public event AsySocketEventHandler OnClosed;

        public string Address = "";
        public int Port;
        /// <summary>Two-digit decimal byte codes sent after each message; "00" ends the list.</summary>
        public string EndChars = "";
        private TcpClient tcp;

        public bool Active
        {
            get { return tcp != null && tcp.Connected; }
        }

        private string Ending()
        {
            StringBuilder sb = new StringBuilder();
            for (int i = 0; i + 1 < EndChars.Length; i += 2)
            {
                int c = int.Parse(EndChars.Substring(i, 2));
                if (c == 0) break;
                sb.Append((char)c);
            }
            return sb.ToString();
        }

        public void open()
        {
            try
            {
                tcp = new TcpClient();
                tcp.Connect(Address, Port);
            }
            catch (Exception e)
            {
                tcp = null;
                if (OnError != null) OnError(Address + ":" + Port, e.Message);
            }
        }

        public void Send(string msg)
        {
            if (!Active) return;
            try
            {
                byte[] b = Encoding.UTF8.GetBytes(msg + Ending());
                tcp.GetStream().Write(b, 0, b.Length);
            }
            catch (Exception e)
            {
                if (OnError != null) OnError(Address + ":" + Port, e.Message);
            }
        }

        public void close()
        {
            if (tcp != null) tcp.Close();
            tcp = null;
        }
    }
}
