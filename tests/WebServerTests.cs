/*
 * Starts the board with its WebSocket server on a free loopback port and checks what clients
 * receive. Three clients connect and one closes before any call event. The two that remain must
 * each get the comma-separated offering and disconnected messages for a call on channel 4. The
 * second test keeps the scenario's socket settings and checks the log instead.
 */
using System;
using System.Net;
using System.Net.Sockets;
using System.Net.WebSockets;
using System.Text;
using System.Threading;
using seltetor.common;
using Xunit;

namespace seltetor.tests
{
    public class WebServerTests
    {
        private static ClientWebSocket Connect(int port)
        {
            ClientWebSocket ws = new ClientWebSocket();
            // Wait with a timeout does not throw when time runs out, so the State assertion fails
            // a connection that never opened.
            ws.ConnectAsync(new Uri("ws://127.0.0.1:" + port + "/"), CancellationToken.None).Wait(5000);
            Assert.Equal(WebSocketState.Open, ws.State);
            return ws;
        }

        private static string Receive(ClientWebSocket ws)
        {
            // One receive of up to 1024 bytes is decoded as one message, and the test fails if
            // nothing arrives within five seconds.
            byte[] buf = new byte[1024];
            var r = ws.ReceiveAsync(new ArraySegment<byte>(buf), CancellationToken.None);
            Assert.True(r.Wait(5000));
            return Encoding.UTF8.GetString(buf, 0, r.Result.Count);
        }

        [Fact]
        public void ClientsReceiveTheCallEventsAndOneLeavingStopsNoOther()
        {
            int port = Board.FreePort();
            Config c = Board.Scenario();
            c.serverSocket.ServerSocketIp = "127.0.0.1";
            c.serverSocket.ServerSocketPort = port;
            Form1 form = Board.Start(c);
            try
            {
                ClientWebSocket a = Connect(port), b = Connect(port), gone = Connect(port);
                // The closed client is still in place when the events are sent, so delivery to a
                // and b must carry on past it.
                gone.CloseAsync(WebSocketCloseStatus.NormalClosure, "", CancellationToken.None).Wait(5000);
                Thread.Sleep(200);
                Board.Drive("cid 4 13800138000", "dnis 4 88001234", "24 4 2");
                // The expected agent number is read from the channel that channel 4 is connected
                // to, so the text follows whichever channel took the call.
                string agent = CHAll.ch[CHAll.ch[4].connectCh].linenumber;
                Assert.Equal("offering," + agent + ",13800138000,88001234", Receive(a));
                Assert.Equal("offering," + agent + ",13800138000,88001234", Receive(b));
                Board.Drive("24 4 7");
                // After the hangup both clients get the 400 code, and the last two fields are
                // empty.
                Assert.Equal("disconnected,400,,", Receive(a));
                Assert.Equal("disconnected,400,,", Receive(b));
            }
            finally
            {
                Board.Close(form);
            }
        }

        [Fact]
        public void WithPortZeroNothingListensAndTheLogSaysSo()
        {
            Form1 form = Board.Start(Board.Scenario());
            try
            {
                // The only check is that the log holds the not-listening phrase.
                Assert.Contains("不监听", CShowLog.getmsg());
            }
            finally
            {
                Board.Close(form);
            }
        }
    }
}
