/*
 * Drives the client connection end to end. Each test opens a Loopback and writes frames to the
 * client with Connector.WriteFrame. It reads the client's frames with Connector.ReadMsg and calls
 * client.Update to move data. Update deltas drive the five-second ping and the thirty-second pong
 * timeout, while PlayerLoop.Step moves the clock behind the real-time timeout, the slow-network
 * flag and the latency.
 */
using System;
using System.Diagnostics;
using System.Net;
using System.Net.Sockets;
using System.Threading;
using game_common.net_msg;
using ProtoBuf.Net;
using SelvaVik.Client;
using UnityEngine;
using Xunit;

/// <summary>
/// ZalveLor over a real loopback socket: the test plays the server with a TcpListener and the
/// Connector framing helpers, and drives the client by calling its Update as the game loop would.
/// The real-time checks move the stand-in engine's clock, so the class shares the "PlayerLoop"
/// collection with any other test that steps the engine.
/// </summary>
[Collection("PlayerLoop")]
public class NetworkTests
{
    /// <summary>A connected client and the server end of its socket.</summary>
    sealed class Loopback : IDisposable
    {
        public readonly ZalveLor client = new ZalveLor();
        /// <summary>
        /// OzFactoryRegistor.Register fills this factory in the constructor, and ReadFromClient
        /// decodes the client's frames with it.
        /// </summary>
        public readonly MsgFactory factory = new MsgFactory();
        public readonly NetworkStream server;
        readonly TcpListener m_listener;
        readonly TcpClient m_accepted;

        public Loopback()
        {
            SelvaVik.Common.OzFactoryRegistor.Register(factory);
            // Port 0 lets the operating system pick a free port, which is read back from
            // LocalEndpoint for Connect.
            m_listener = new TcpListener(IPAddress.Loopback, 0);
            m_listener.Start();
            client.Connect("127.0.0.1", ((IPEndPoint)m_listener.LocalEndpoint).Port);
            // AcceptTcpClient blocks until the client's connection arrives, so it has to follow
            // Connect.
            m_accepted = m_listener.AcceptTcpClient();
            server = m_accepted.GetStream();
            // With a 5000 ms read timeout, ReadFromClient throws instead of hanging when the
            // client sends nothing.
            server.ReadTimeout = 5000;
            PumpUntil(() => client.isConnected);
        }

        /// <summary>Runs zero-length frames of the client until the condition holds (5 s at most).</summary>
        public void PumpUntil(Func<bool> condition)
        {
            Stopwatch watch = Stopwatch.StartNew();
            while (!condition())
            {
                Assert.True(watch.Elapsed < TimeSpan.FromSeconds(5), "timed out");
                // The Update-time tests also pump with this, so they rely on a zero delta adding
                // nothing to their counts.
                client.Update(0f);
                Thread.Sleep(1);
            }
        }

        public Msg ReadFromClient()
        {
            return Connector.ReadMsg(server, factory);
        }

        public void Dispose()
        {
            // The client is closed first, then the server end of the socket, then the listener.
            client.Close();
            m_accepted.Close();
            m_listener.Stop();
        }
    }

    [Fact]
    public void MessageSentByClientArrivesWithItsFields()
    {
        using (Loopback net = new Loopback())
        {
            MsgUpdateTankInfo sent = new MsgUpdateTankInfo();
            // A negative value, a nested repeated TankData and a large unsigned time check that
            // these field kinds come back intact.
            sent.type = -1;
            sent.curtanktype = 7;
            TankData tank = new TankData();
            tank.type = 3;
            tank.maxhp = 3000;
            tank.time_coats.Add(new TimeData { type = 2, time = 86400u });
            sent.tankdata.Add(tank);

            net.client.SendMsg(sent);

            MsgUpdateTankInfo got = Assert.IsType<MsgUpdateTankInfo>(net.ReadFromClient());
            Assert.Equal(-1, got.type);
            Assert.Equal(7, got.curtanktype);
            TankData gotTank = Assert.Single(got.tankdata);
            Assert.Equal(3, gotTank.type);
            Assert.Equal(3000, gotTank.maxhp);
            // damage is never set before sending, and the test expects -1 for it after decoding.
            Assert.Equal(-1, gotTank.damage);
            TimeData coat = Assert.Single(gotTank.time_coats);
            Assert.Equal(2, coat.type);
            Assert.Equal(86400u, coat.time);
            // tanksuperdata was never filled and must decode as an empty list; Assert.Empty would
            // throw on null.
            Assert.Empty(got.tanksuperdata);
        }
    }

    [Fact]
    public void MessageFromServerGoesToTheHandlerOfItsType()
    {
        using (Loopback net = new Loopback())
        {
            MsgResponseAreaInfo received = null;
            bool otherCalled = false;
            net.client.AddMessageListener<MsgResponseAreaInfo>((msg, router) => received = (MsgResponseAreaInfo)msg);
            // This handler for another type must stay uncalled, so the check covers dispatch by
            // exact type.
            net.client.AddMessageListener<MsgResponseSelectLine>((msg, router) => otherCalled = true);

            MsgResponseAreaInfo sent = new MsgResponseAreaInfo();
            sent.info.Add(new ClientAreaInfo { areaid = 2, name = "south", ip = "127.0.0.1", port = 9100 });
            // The frame goes straight onto the socket, and the client only sees it once Update
            // reads it, hence PumpUntil.
            Connector.WriteFrame(net.server, sent);

            net.PumpUntil(() => received != null);
            ClientAreaInfo area = Assert.Single(received.info);
            Assert.Equal(2u, area.areaid);
            Assert.Equal("south", area.name);
            Assert.Equal("127.0.0.1", area.ip);
            Assert.Equal(9100u, area.port);
            Assert.False(otherCalled);
            // ReadMsgCount is expected to be 1 after the single frame was sent.
            Assert.Equal(1u, net.client.ReadMsgCount);
        }
    }

    [Fact]
    public void PingIsSentOnceFiveSecondsOfUpdateTimeHavePassed()
    {
        using (Loopback net = new Loopback())
        {
            // Four one-second Updates bring the ping timer to 4 s, so no ping has gone out yet.
            for (int i = 0; i < 4; i++)
            {
                net.client.Update(1f);
            }
            // A marker sent now must reach the server before any ping.
            net.client.SendMsg(new MsgClientError { error = "marker" });
            // This fifth second reaches 5 s. The marker was queued before it, so reading the
            // marker first and then the ping shows that the ping went out on this Update.
            net.client.Update(1f);

            Assert.IsType<MsgClientError>(net.ReadFromClient());
            Assert.IsType<MsgPingPackage>(net.ReadFromClient());
        }
    }

    [Fact]
    public void LinkClosesWhenNoPongComesForThirtySecondsOfUpdateTime()
    {
        using (Loopback net = new Loopback())
        {
            bool? lastResult = null;
            net.client.connectResultHandler += connected => lastResult = connected;

            // Thirty one-second Updates bring the time without a pong to 30 s, and the link still
            // holds. The 31st Update passes 30 s and closes it.
            for (int i = 0; i < 30; i++)
            {
                net.client.Update(1f);
            }
            Assert.True(net.client.isConnected);

            net.client.Update(1f);
            Assert.False(net.client.isConnected);
            // One more zero-delta Update runs before lastResult is checked, and
            // connectResultHandler must have reported false by then.
            net.client.Update(0f);
            Assert.False(lastResult);
            Assert.False(net.client.IsLinking());
        }
    }

    [Fact]
    public void PongsKeepTheLinkAlive()
    {
        using (Loopback net = new Loopback())
        {
            int pongs = 0;
            net.client.AddMessageListener<MsgPongPackage>((msg, router) => pongs++);

            for (int second = 1; second <= 60; second++)
            {
                net.client.Update(1f);
                // Every 5 s a ping is read and answered with a pong. PumpUntil waits for pong
                // number second/5; at second 35, for example, that is the 7th. The 30-second
                // timeout therefore never runs out over the 60 s.
                if (second % 5 == 0)
                {
                    Assert.IsType<MsgPingPackage>(net.ReadFromClient());
                    Connector.WriteFrame(net.server, new MsgPongPackage());
                    int expected = second / 5;
                    net.PumpUntil(() => pongs == expected);
                }
            }

            Assert.True(net.client.isConnected);
            Assert.False(net.client.isNetworkSlow());
        }
    }

    [Fact]
    public void LinkClosesWhenNoPongComesForThirtySecondsOfRealTime()
    {
        using (Loopback net = new Loopback())
        {
            // The frame deltas stay small (as when they are capped after a pause) while the clock
            // moves on.
            PlayerLoop.Step(29f);
            net.client.Update(0.1f);
            Assert.True(net.client.isConnected);

            // The clock moves to 31 s, past the 30 s limit, while the deltas add to only 0.2 s, so
            // the real clock alone closes the link.
            PlayerLoop.Step(2f);
            net.client.Update(0.1f);
            Assert.False(net.client.isConnected);
        }
    }

    [Fact]
    public void NetworkIsSlowAfterEightSecondsWithoutPong()
    {
        using (Loopback net = new Loopback())
        {
            // After 7 s without a pong the flag is clear, and after 9 s it is set, while the link
            // stays connected.
            PlayerLoop.Step(7f);
            Assert.False(net.client.isNetworkSlow());

            PlayerLoop.Step(2f);
            Assert.True(net.client.isNetworkSlow());
            Assert.True(net.client.isConnected);
        }
    }

    [Fact]
    public void NetworkIsSlowWhenHalfThePingRoundTripExceedsThreeSeconds()
    {
        using (Loopback net = new Loopback())
        {
            bool ponged = false;
            net.client.AddMessageListener<MsgPongPackage>((msg, router) => ponged = true);

            // A single 5 s Update sends the ping at once. The clock then moves 7 s before the pong
            // is written, so the round trip is 7 s and half of it, 3.5 s, is the expected latency,
            // above the 3 s limit.
            net.client.Update(5f);
            Assert.IsType<MsgPingPackage>(net.ReadFromClient());
            PlayerLoop.Step(7f);
            Connector.WriteFrame(net.server, new MsgPongPackage());
            net.PumpUntil(() => ponged);

            // The latency is compared to 3 decimal places.
            Assert.Equal(3.5f, net.client.getLatency(), 3);
            Assert.True(net.client.isNetworkSlow());
        }
    }
}
