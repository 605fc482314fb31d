using System;
using System.Collections.Generic;
using Fleck;
using seltetor.common;
using seltetor.cti;
using seltetor.pbx;

namespace seltetor.pub
{
    /// <summary>
    /// Pushes the call events of qsTrunc.OnCallback to the connected client apps over WebSocket,
    /// one text message "event,linenumber,tel,outcode" each, on Config.serverSocket's address.
    /// </summary>
    public class qsWebServer
    {
        private static WebSocketServer server;
        private static readonly List<IWebSocketConnection> clients = new List<IWebSocketConnection>();

        public static void start()
        {
            ConfigServerSocket cfg = Program.config.serverSocket;
            if (cfg.ServerSocketPort == 0)
            {
                CShowLog.msg("客户端事件服务未配置端口, 不监听", EConfigLogLevel.必须4);
                return;
            }
            string ip = cfg.ServerSocketIp.Length > 0 ? cfg.ServerSocketIp : "0.0.0.0";
            try
            {
                server = new WebSocketServer("ws://" + ip + ":" + cfg.ServerSocketPort);
                server.Start(client =>
                {
                    client.OnOpen = () => { lock (clients) clients.Add(client); CShowLog.msg("客户端连接", EConfigLogLevel.重要3); };
                    client.OnClose = () => { lock (clients) clients.Remove(client); CShowLog.msg("客户端断开", EConfigLogLevel.重要3); };
                });
                qsTrunc.OnCallback += send;
                CShowLog.msg("客户端事件服务监听 " + ip + ":" + cfg.ServerSocketPort, EConfigLogLevel.必须4);
            }
            catch (Exception e)
            {
                server = null;
                CShowLog.msg("客户端事件服务启动失败: " + e.Message, EConfigLogLevel.必须4);
            }
        }

        private static void send(EPbxCallbackEvent e, string linenumber, string tel, string outcode)
        {
            string message = e + "," + linenumber + "," + tel + "," + outcode;
            IWebSocketConnection[] all;
            lock (clients) all = clients.ToArray();
            foreach (IWebSocketConnection c in all) c.Send(message);
        }

        public static void stop()
        {
            qsTrunc.OnCallback -= send;
            if (server != null) server.Dispose();
            server = null;
            lock (clients) clients.Clear();
        }
    }
}
