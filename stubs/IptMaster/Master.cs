// Stand-in for an IPT master (stubs/IptMaster): the server that IPT devices and the program log
// in to. It checks each login against its accounts, passes a connection request on to the device
// logged in under the called number, relays the data of an open connection both ways and closes
// it when either side asks or goes away. The frames are TSC3's own IPT messages (TscDevice).
using System.Collections.Generic;
using System.IO;
using System.Net;
using TSC3;
using TSC3.Device;
using xSocket;

namespace IptMaster
{
    public class Master
    {
        /// <summary>Watchdog time in minutes given with a login.</summary>
        const int Watchdog = 5;

        class Call
        {
            public TscDevice Caller;
            public byte Seq;
        }

        readonly Dictionary<string, string> accounts;
        readonly xServerTCP<TscDevice> server;
        readonly object sync = new object();
        readonly Dictionary<string, TscDevice> loggedIn = new Dictionary<string, TscDevice>();
        /// <summary>Both ends of each open connection, each pointing at the other.</summary>
        readonly Dictionary<TscDevice, TscDevice> peers = new Dictionary<TscDevice, TscDevice>();
        /// <summary>Called devices whose answer to a connection request is awaited.</summary>
        readonly Dictionary<TscDevice, Call> pending = new Dictionary<TscDevice, Call>();

        /// <summary>Reads "name password" lines; empty lines and lines starting with # are skipped.</summary>
        public static Dictionary<string, string> LoadAccounts(string path)
        {
            Dictionary<string, string> result = new Dictionary<string, string>();
            foreach (string line in File.ReadAllLines(path))
            {
                string l = line.Trim();
                if (l.Length == 0 || l.StartsWith("#")) continue;
                string[] parts = l.Split(new[] { ' ', '\t' }, 2, System.StringSplitOptions.RemoveEmptyEntries);
                result[parts[0]] = parts.Length > 1 ? parts[1].Trim() : "";
            }
            return result;
        }

        public Master(Dictionary<string, string> accounts, int port)
        {
            this.accounts = accounts;
            server = new xServerTCP<TscDevice>(IPAddress.Loopback, port);
            server.OnClientConnect += Connected;
        }

        public void Start()
        {
            server.Start(true);
        }

        public void Stop()
        {
            server.Stop();
        }

        void Connected(TscDevice d)
        {
            d.OnLogin += Login;
            d.OnIptConnectionOpenRequest += Open;
            d.OnIptConnectionOpenResponse += Opened;
            d.OnData += Relay;
            d.OnIptConnectionCloseRequest += CloseRequest;
            d.OnClosed += Gone;
        }

        void Login(TscDevice d, string user, string password, string ip, byte seq)
        {
            string expected;
            int response;
            lock (sync)
            {
                if (!accounts.TryGetValue(user, out expected))
                    response = IPT_Value.Login_Response.Account_unbekannt;
                else if (expected != password)
                    response = IPT_Value.Login_Response.Passwort_fehlerhaft;
                else if (loggedIn.ContainsKey(user))
                    response = IPT_Value.Login_Response.Login_unzulässig_Link_bereits_aktiv;
                else
                {
                    response = IPT_Value.Login_Response.Login_erfolgreich;
                    d.device_properties.devicename = user;
                    loggedIn[user] = d;
                }
            }
            TscDeviceMsg_IptLoginResponse rsp = d.device_status.IPT_is_scambled
                ? (TscDeviceMsg_IptLoginResponse)new TscDeviceMsg_IptScrambledLoginResponse(seq)
                : new TscDeviceMsg_IptPublicLoginResponse(seq);
            rsp.SuccessFlag.val = response;
            rsp.WDT.val = Watchdog;
            d.SendLoginRspMsg(rsp);
        }

        bool IsLoggedIn(TscDevice d)
        {
            TscDevice known;
            return loggedIn.TryGetValue(d.device_properties.devicename, out known) && known == d;
        }

        void Open(TscDevice caller, string number, byte seq)
        {
            TscDevice called = null;
            int refusal = -1;
            lock (sync)
            {
                if (!IsLoggedIn(caller))
                    refusal = IPT_Value.Connection_Open_Response.Verbindungsaufbau_fehlgeschlagen;
                else if (!loggedIn.TryGetValue(number, out called) || called == caller)
                    refusal = IPT_Value.Connection_Open_Response.Verbindungspartner_nicht_erreichbar;
                else if (peers.ContainsKey(caller) || peers.ContainsKey(called) || pending.ContainsKey(called))
                    refusal = IPT_Value.Connection_Open_Response.Verbindungspartner_ist_besetzt;
                else
                    pending[called] = new Call { Caller = caller, Seq = seq };
            }
            if (refusal >= 0)
            {
                Answer(caller, seq, refusal);
                return;
            }
            // the called device is told who calls
            TscDeviceMsg_IptConnectionOpenRequest req = new TscDeviceMsg_IptConnectionOpenRequest(called.getNextSeqNo());
            req.number = caller.device_properties.devicename;
            called.SendMsg(req);
        }

        void Opened(TscDevice called, int response, byte seq)
        {
            Call call;
            lock (sync)
            {
                if (!pending.TryGetValue(called, out call)) return;
                pending.Remove(called);
                if (response == IPT_Value.Connection_Open_Response.Verbindungsaufbau_erfolgreich)
                {
                    peers[called] = call.Caller;
                    peers[call.Caller] = called;
                }
            }
            Answer(call.Caller, call.Seq, response);
        }

        static void Answer(TscDevice caller, byte seq, int response)
        {
            TscDeviceMsg_IptConnectionOpenResponse rsp = new TscDeviceMsg_IptConnectionOpenResponse(seq);
            rsp.response.val = response;
            caller.SendMsg(rsp);
        }

        void Relay(TscDevice from, byte[] buff, int count)
        {
            TscDevice to;
            lock (sync)
                if (!peers.TryGetValue(from, out to)) return;
            to.SendData(buff, count);
        }

        /// <summary>Ends the connection of d, if any, and returns the other end.</summary>
        TscDevice Hangup(TscDevice d)
        {
            TscDevice peer;
            if (!peers.TryGetValue(d, out peer)) return null;
            peers.Remove(d);
            peers.Remove(peer);
            return peer;
        }

        static void TellClosed(TscDevice peer)
        {
            if (peer != null)
                peer.SendMsg(new TscDeviceMsg_IptConnectionCloseRequest(peer.getNextSeqNo()));
        }

        void CloseRequest(TscDevice d, byte seq)
        {
            TscDevice peer;
            lock (sync)
                peer = Hangup(d);
            TscDeviceMsg_IptConnectionCloseResponse rsp = new TscDeviceMsg_IptConnectionCloseResponse(seq);
            rsp.response.val = peer != null
                ? IPT_Value.Connection_Close_Response.Verbindungsabbau_erfolgreich
                : IPT_Value.Connection_Close_Response.Verbindungsabbau_fehlgeschlagen;
            d.SendMsg(rsp);
            TellClosed(peer);
        }

        void Gone(TscDevice d)
        {
            TscDevice peer;
            Call unanswered = null;
            List<TscDevice> calledByD = new List<TscDevice>();
            lock (sync)
            {
                if (IsLoggedIn(d)) loggedIn.Remove(d.device_properties.devicename);
                peer = Hangup(d);
                if (pending.TryGetValue(d, out unanswered)) pending.Remove(d);
                foreach (KeyValuePair<TscDevice, Call> p in pending)
                    if (p.Value.Caller == d) calledByD.Add(p.Key);
                foreach (TscDevice c in calledByD) pending.Remove(c);
            }
            if (unanswered != null)
                Answer(unanswered.Caller, unanswered.Seq, IPT_Value.Connection_Open_Response.Verbindungspartner_nicht_erreichbar);
            TellClosed(peer);
            foreach (TscDevice c in calledByD) TellClosed(c);
        }
    }
}
