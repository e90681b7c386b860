// Stand-in for one LED lighting driver on Art-Net: answers the requests of shared/PROTOCOL.md from its own IP,
// keeps what each SET writes and returns it on GET, and shows its state on stdout and on a text query port (6455).
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.Globalization;
using System.Linq;
using System.Net;
using System.Net.NetworkInformation;
using System.Net.Sockets;
using System.Text;
using System.Threading;
using System.Threading.Tasks;

namespace Driver
{
    /// <summary>
    /// Plays one LED lighting driver on Art-Net, along with three hub UIDs made from its own UID.
    /// Main reads the arguments and sets the model bytes and hub UIDs. It then binds the own
    /// address and the subnet broadcast address on 6454, and the own address on the query port, and
    /// serves each socket on its own thread. Receive hands each datagram to Handle, which answers
    /// ArtPoll, ArtTodRequest (after 20-50 ms), ArtRdm and ArtRdmSub, and records ArtDmx levels.
    /// RDM GETs return what SETs stored, except for a few PIDs that are computed. Query answers
    /// text commands from tests against the same store and levels, and all handling runs under the
    /// one lock, gate, because the three threads share these statics.
    /// </summary>
    public static class Program
    {
        const int ArtNetPort = 6454;
        const int QueryPort = 6455;
        const int ArtOscPort = 8000;

        // Opcodes as the app reads them: bytes 8-9 of the header, high byte first.
        const int OpPoll = 0x20;
        const int OpPollReply = 0x21;
        const int OpDmx = 0x50;
        const int OpTodRequest = 0x80;
        const int OpTodData = 0x81;
        const int OpRdm = 0x83;
        const int OpRdmSub = 0x84;

        // Lengths of the group configuration replies (the app reads them from byte 47).
        static readonly Dictionary<int, int> FixedLengths = new Dictionary<int, int>();

        static IPAddress ip;
        static IPAddress broadcast;
        static byte[] uid;
        static byte[] occUid;
        static byte[] mpdUid;
        static byte[] mpaUid;
        static int outputs = 12;
        static byte fwHi = 7;
        static byte fwLo = 30;
        static string label = "LED Driver";
        static int universe = 0;

        static readonly Dictionary<string, byte[]> store = new Dictionary<string, byte[]>();
        static readonly byte[] levels = new byte[512];
        static TimeSpan clockBase = DateTime.Now.TimeOfDay;
        static readonly Stopwatch clockWatch = Stopwatch.StartNew();
        static IPAddress artOscTarget;
        static Socket socket;
        static readonly object gate = new object();
        static readonly Random random = new Random();

        public static int Main(string[] args)
        {
            if (args.Length < 2)
            {
                Console.Error.WriteLine("usage: Driver <ip> <uid: 12 hex digits or 6 dotted bytes> [--model B2/B3] [--outputs N] [--fw H.L] [--label TEXT] [--universe N]");
                return 2;
            }
            ip = IPAddress.Parse(args[0]);
            uid = ParseUid(args[1]);
            byte[] model = null;
            for (int i = 2; i + 1 < args.Length; i += 2)
            {
                string value = args[i + 1];
                switch (args[i])
                {
                    case "--model":
                        model = value.Split('/', '.').Select(byte.Parse).ToArray();
                        break;
                    case "--outputs":
                        outputs = int.Parse(value);
                        break;
                    case "--fw":
                        string[] fw = value.Split('.');
                        fwHi = byte.Parse(fw[0]);
                        fwLo = byte.Parse(fw[1]);
                        break;
                    case "--label":
                        label = value;
                        break;
                    case "--universe":
                        universe = int.Parse(value);
                        break;
                    default:
                        Console.Error.WriteLine("unknown option " + args[i]);
                        return 2;
                }
            }
            // UID bytes 2-3 name the model: --model replaces them, and a UID of no driver family (252-255, 68)
            // becomes the constant-current "Force 12" (252/18). The hubs are the same UID with byte 2 = 236 (OCC),
            // 237 (MPD), 234 (MPA).
            if (model == null && !new byte[] { 252, 253, 254, 255, 68 }.Contains(uid[2]))
            {
                model = new byte[] { 252, 18 };
            }
            if (model != null)
            {
                uid[2] = model[0];
                uid[3] = model[1];
            }
            occUid = HubUid(236);
            mpdUid = HubUid(237);
            mpaUid = HubUid(234);

            FixedLengths[0x8500] = 4;
            for (int g = 0; g < 4; g++)
            {
                FixedLengths[0x8503 + g] = 4;
                FixedLengths[0x8507 + g] = 57;
                FixedLengths[0x850B + g] = 18;
                FixedLengths[0x850F + g] = 8;
                FixedLengths[0x8513 + g] = 19;
                FixedLengths[0x8517 + g] = 61;
                FixedLengths[0x851B + g] = 24;
                FixedLengths[0x851F + g] = 129;
                FixedLengths[0x8523 + g] = 24;
            }

            UnicastIPAddressInformation address = NetworkInterface.GetAllNetworkInterfaces()
                .SelectMany(n => n.GetIPProperties().UnicastAddresses)
                .FirstOrDefault(a => a.Address.Equals(ip));
            if (address == null)
            {
                Console.Error.WriteLine(ip + " is not an address of this machine");
                return 2;
            }
            byte[] ipBytes = ip.GetAddressBytes();
            byte[] maskBytes = address.IPv4Mask.GetAddressBytes();
            broadcast = new IPAddress(ipBytes.Select((b, i) => (byte)(b | ~maskBytes[i])).ToArray());

            // Own IP for unicast (and every send), the subnet's broadcast address for ArtTodRequest and ArtPoll:
            // a socket bound to a unicast address gets no broadcasts, and 0.0.0.0 would take another driver's.
            socket = Open(ip, ArtNetPort);
            Socket broadcastSocket = Open(broadcast, ArtNetPort);
            Socket querySocket = Open(ip, QueryPort);
            new Thread(() => Receive(socket)).Start();
            new Thread(() => Receive(broadcastSocket)).Start();
            new Thread(() => Query(querySocket)).Start();
            Console.WriteLine("LISTEN ip=" + ip + " broadcast=" + broadcast + " uid=" + Hex(uid) + " occ=" + Hex(occUid)
                + " mpd=" + Hex(mpdUid) + " mpa=" + Hex(mpaUid) + " model=" + uid[2] + "/" + uid[3]
                + " outputs=" + outputs + " fw=" + fwHi + "." + fwLo + " label=" + label);
            Thread.Sleep(Timeout.Infinite);
            return 0;
        }

        static Socket Open(IPAddress address, int port)
        {
            Socket s = new Socket(AddressFamily.InterNetwork, SocketType.Dgram, ProtocolType.Udp);
            s.SetSocketOption(SocketOptionLevel.Socket, SocketOptionName.ReuseAddress, true);
            s.EnableBroadcast = true;
            s.Bind(new IPEndPoint(address, port));
            return s;
        }

        static void Receive(Socket s)
        {
            byte[] buffer = new byte[2048];
            while (true)
            {
                EndPoint from = new IPEndPoint(IPAddress.Any, 0);
                int n = s.ReceiveFrom(buffer, ref from);
                byte[] d = buffer.Take(n).ToArray();
                try
                {
                    lock (gate)
                    {
                        Handle(d, (IPEndPoint)from);
                    }
                }
                catch (Exception e)
                {
                    Console.WriteLine("ERR " + e.Message);
                }
            }
        }

        static void Handle(byte[] d, IPEndPoint from)
        {
            if (d.Length < 12 || Encoding.ASCII.GetString(d, 0, 8) != "Art-Net\0")
            {
                return;
            }
            IPEndPoint to = new IPEndPoint(from.Address, ArtNetPort);
            switch (d[8] << 8 | d[9])
            {
                case OpTodRequest:
                    byte[] tod = TodData();
                    Task.Delay(random.Next(20, 51)).ContinueWith(t => socket.SendTo(tod, to));
                    break;
                case OpPoll:
                    socket.SendTo(PollReply(), to);
                    break;
                case OpRdm:
                    byte[] reply = Rdm(d, from);
                    if (reply != null)
                    {
                        // The RDM round trip inside the device takes a moment.
                        Thread.Sleep(2);
                        socket.SendTo(reply, to);
                    }
                    break;
                case OpRdmSub:
                    byte[] subReply = RdmSub(d);
                    if (subReply != null)
                    {
                        socket.SendTo(subReply, to);
                    }
                    break;
                case OpDmx:
                    Dmx(d);
                    break;
            }
        }

        static List<byte> Header(int opCode, bool version = true)
        {
            List<byte> p = new List<byte>(Encoding.ASCII.GetBytes("Art-Net\0"));
            p.Add((byte)(opCode >> 8));
            p.Add((byte)opCode);
            if (version)
            {
                p.Add(0x00);
                p.Add(0x0E);
            }
            return p;
        }

        // ArtTodData: 12 RdmVer, 13 Port, 21 Net, 22 Command, 23 Address, 24-25 UidTotal, 26 BlockCount, 27 count, 28+ UIDs.
        static byte[] TodData()
        {
            List<byte> p = Header(OpTodData);
            p.Add(1);
            p.Add(1);
            p.AddRange(new byte[7]);
            p.Add((byte)(universe >> 8 & 0x7F));
            p.Add(0);
            p.Add((byte)universe);
            p.Add(0);
            p.Add(4);
            p.Add(0);
            p.Add(4);
            p.AddRange(uid);
            p.AddRange(occUid);
            p.AddRange(mpdUid);
            p.AddRange(mpaUid);
            return p.ToArray();
        }

        // ArtPollReply (no version field): 10-13 IP, 14-15 port, 16-17 firmware hi.lo, 26 short name, 44 long name.
        static byte[] PollReply()
        {
            // Every field after the long name stays zero here, port count, port types and port
            // addresses included, unlike an Art-Net node, which fills them in its ArtPollReply.
            byte[] p = new byte[239];
            Header(OpPollReply, false).CopyTo(p);
            ip.GetAddressBytes().CopyTo(p, 10);
            p[14] = ArtNetPort & 0xFF;
            p[15] = ArtNetPort >> 8;
            p[16] = fwHi;
            p[17] = fwLo;
            p[18] = (byte)(universe >> 8 & 0x7F);
            p[19] = (byte)(universe >> 4 & 0x0F);
            byte[] shortName = Encoding.ASCII.GetBytes(label);
            Array.Copy(shortName, 0, p, 26, Math.Min(17, shortName.Length));
            byte[] longName = Encoding.ASCII.GetBytes("LED driver " + uid[2] + "/" + uid[3] + " " + Hex(uid));
            Array.Copy(longName, 0, p, 44, Math.Min(63, longName.Length));
            return p;
        }

        // ArtRdm as the app builds it: 26-31 destination, 32-37 source, 38 transaction, 41-42 sub-device,
        // 43 command class, 44-45 PID, 46 PDL, 47.. data. The reply swaps the UIDs and sends command class + 1.
        static byte[] Rdm(byte[] d, IPEndPoint from)
        {
            if (d.Length < 47)
            {
                return null;
            }
            byte[] dest = d.Skip(26).Take(6).ToArray();
            byte[] source = d.Skip(32).Take(6).ToArray();
            if (!IsOwn(dest))
            {
                return null;
            }
            int subDevice = d[41] << 8 | d[42];
            int commandClass = d[43];
            int pid = d[44] << 8 | d[45];
            byte[] data = d.Skip(47).Take(Math.Min(d[46], d.Length - 47)).ToArray();
            byte[] replyData;
            if (commandClass == 0x30)
            {
                Set(dest, subDevice, pid, data);
                if (pid == 0x81E2)
                {
                    artOscTarget = from.Address;
                }
                Console.WriteLine("SET uid=" + Hex(dest) + " sd=" + subDevice + " pid=0x" + pid.ToString("X4") + " data=" + Hex(data));
                replyData = new byte[0];
            }
            else if (commandClass == 0x20)
            {
                // Any PID gets an answer here, an unknown one from Default, whereas an E1.20
                // responder answers a PID it does not support with a NACK.
                replyData = Get(dest, subDevice, pid, data);
            }
            else
            {
                return null;
            }

            List<byte> p = Header(OpRdm);
            p.Add(1);
            p.AddRange(new byte[7]);
            p.Add(d[20]);
            p.Add(d[21]);
            // The app reads the universe of a 0x8110 reply from bytes 22-23 (high byte first).
            p.Add((byte)(universe >> 8));
            p.Add((byte)universe);
            // Byte 24 is 0 here, where E1.20 puts the sub-start code 0x01; byte 25 is the RDM
            // message length, 24 plus the data length.
            p.Add(0);
            p.Add((byte)(24 + replyData.Length));
            p.AddRange(source);
            p.AddRange(dest);
            p.Add(d[38]);
            p.Add(0x00); // response type ACK (the app checks it on 0x8173)
            p.Add(0);
            p.Add((byte)(subDevice >> 8));
            p.Add((byte)subDevice);
            p.Add((byte)(commandClass + 1));
            p.Add((byte)(pid >> 8));
            p.Add((byte)pid);
            p.Add((byte)replyData.Length);
            p.AddRange(replyData);
            int sum = 0xCC;
            for (int i = 24; i < p.Count; i++)
            {
                sum += p[i];
            }
            p.Add((byte)(sum >> 8));
            p.Add((byte)sum);
            return p.ToArray();
        }

        static void Set(byte[] target, int subDevice, int pid, byte[] data)
        {
            if (pid == 0x81F1)
            {
                int[] hms = Encoding.ASCII.GetString(data).Split(':').Select(int.Parse).ToArray();
                clockBase = new TimeSpan(hms[0], hms[1], hms[2]);
                clockWatch.Restart();
            }
            store[Key(target, subDevice, pid)] = data;
        }

        static byte[] Get(byte[] target, int subDevice, int pid, byte[] request)
        {
            switch (pid)
            {
                case 0x81F1:
                    TimeSpan now = clockBase + clockWatch.Elapsed;
                    return Encoding.ASCII.GetBytes(new TimeSpan(now.Hours, now.Minutes, now.Seconds).ToString(@"hh\:mm\:ss"));
                case 0x0051:
                    return ParameterDescription(request.Length >= 2 ? request[0] << 8 | request[1] : 0);
                case 0x0060:
                    return DeviceInfo(target);
                case 0x0201:
                    // Sensor value of an output: present value (bytes 1-2) = the output's last DMX level.
                    byte level = subDevice >= 1 && subDevice <= levels.Length ? levels[subDevice - 1] : (byte)0;
                    return new byte[] { request.Length > 0 ? request[0] : (byte)0, 0, level, 0, 0, 0, 255, 0, level };
                case 0x8110:
                    return new byte[] { (byte)(universe >> 8), (byte)universe };
            }
            byte[] data;
            if (!store.TryGetValue(Key(target, subDevice, pid), out data))
            {
                data = Default(pid);
            }
            int length;
            if (FixedLengths.TryGetValue(pid, out length))
            {
                byte[] padded = new byte[length];
                Array.Copy(data, padded, Math.Min(length, data.Length));
                data = padded;
            }
            return data;
        }

        static byte[] Default(int pid)
        {
            switch (pid)
            {
                case 0x0082:
                    return Encoding.ASCII.GetBytes(label);
                case 0x8527:
                case 0x8528:
                case 0x8529:
                case 0x852A:
                    return Encoding.ASCII.GetBytes("Group " + (pid - 0x8526));
                case 0x8170:
                    return Word(350);   // mA per output
                case 0x8173:
                    return Word(240);   // 0.1 V: 24.0 V
                default:
                    return new byte[1]; // day 0, static effect off, settings 0; zeros for the group configuration
            }
        }

        // PARAMETER_DESCRIPTION: 0-1 PID, 2 size, 3 type, 4 command class, 8-11 min, 12-15 max, 16-19 default.
        static byte[] ParameterDescription(int pid)
        {
            int min = 0;
            int max = 0;
            int standard = 0;
            switch (pid)
            {
                case 0x8170:
                    min = 100;
                    max = 1500;
                    standard = 350;
                    break;
                case 0x851C:
                    // Read in tenths by the app for constant-current drivers: the same 100..1500 mA.
                    min = 1000;
                    max = 15000;
                    standard = 3500;
                    break;
                case 0x8173:
                    min = 12;
                    max = 24;
                    standard = 24;
                    break;
            }
            // The description text that E1.20 puts from byte 20 on is left out, and the unit and
            // prefix bytes (6-7) stay 0.
            byte[] p = new byte[20];
            p[0] = (byte)(pid >> 8);
            p[1] = (byte)pid;
            p[2] = 2;
            p[3] = 5;
            p[4] = 3;
            DWord(min).CopyTo(p, 8);
            DWord(max).CopyTo(p, 12);
            DWord(standard).CopyTo(p, 16);
            return p;
        }

        // DEVICE_INFO: 0-1 protocol, 2-3 model, 6-9 software version, 10-11 footprint, 16-17 sub-device count.
        static byte[] DeviceInfo(byte[] target)
        {
            int count = outputs;
            if (target.SequenceEqual(occUid))
            {
                // A test may set the hub's sensor count: SET 0060 0 <count> occ.
                count = store.TryGetValue(Key(occUid, 0, 0x0060), out byte[] set) ? set[0] : 8;
            }
            else if (target.SequenceEqual(mpdUid))
            {
                count = 2;
            }
            else if (target.SequenceEqual(mpaUid))
            {
                count = 1;
            }
            // Product category, personality, DMX start address and sensor count (bytes 4-5, 12-15
            // and 18) stay zero here, even though GET 0x0201 answers for sensors; an E1.20 device
            // fills them in.
            byte[] p = new byte[19];
            p[0] = 1;
            p[2] = target[2];
            p[3] = target[3];
            p[8] = fwHi;
            p[9] = fwLo;
            p[10] = (byte)(outputs >> 8);
            p[11] = (byte)outputs;
            p[16] = (byte)(count >> 8);
            p[17] = (byte)count;
            return p;
        }

        // ArtRdmSub GET 0x00F0: 14-19 UID, 21 command class, 22-23 PID, 24-25 first sub-device, 26-27 count,
        // 32+2i the DMX start address of each output (output i at address i + 1).
        static byte[] RdmSub(byte[] d)
        {
            if (d.Length < 24 || d[21] != 0x20 || (d[22] << 8 | d[23]) != 0x00F0 || !d.Skip(14).Take(6).SequenceEqual(uid))
            {
                return null;
            }
            // The requested first sub-device and count (bytes 24-27) are never read: the reply
            // always covers sub-devices 1 to outputs, unlike an ArtRdmSub responder, which answers
            // the requested range.
            List<byte> p = Header(OpRdmSub);
            p.Add(1);
            p.Add(0);
            p.AddRange(uid);
            p.Add(0);
            p.Add(0x21);
            p.Add(0x00);
            p.Add(0xF0);
            p.AddRange(Word(1));
            p.AddRange(Word(outputs));
            p.AddRange(new byte[4]);
            for (int i = 0; i < outputs; i++)
            {
                p.AddRange(Word(i + 1));
            }
            return p.ToArray();
        }

        // ArtDmx: 14-15 universe (low byte first), 16-17 length, 18.. levels; slot i is output i + 1.
        static void Dmx(byte[] d)
        {
            if (d.Length < 18)
            {
                return;
            }
            int packetUniverse = d[14] | d[15] << 8;
            if (packetUniverse != universe)
            {
                Console.WriteLine("DMX ignored universe=" + packetUniverse);
                return;
            }
            int length = Math.Min(d[16] << 8 | d[17], Math.Min(levels.Length, d.Length - 18));
            for (int i = 0; i < length; i++)
            {
                if (levels[i] != d[18 + i])
                {
                    levels[i] = d[18 + i];
                    Console.WriteLine("DMX ch=" + (i + 1) + " level=" + levels[i]);
                }
            }
        }

        // Text queries for tests, one per datagram, answered to the sender:
        //   GET <pid hex> <sub-device> [uid|dev|occ|mpd|mpa]   -> the data a GET reply carries, in hex
        //   SET <pid hex> <sub-device> <data hex> [uid|...]    -> OK (stores it as a SET would, without a line)
        //   DMX                                                -> the 512 levels, in hex
        //   OSC <dev|occ|mpd|mpa> <sub-device> <sensor> <TYPE> [argument] -> sends an ArtOsc message to the app
        static void Query(Socket s)
        {
            byte[] buffer = new byte[2048];
            while (true)
            {
                EndPoint from = new IPEndPoint(IPAddress.Any, 0);
                int n = s.ReceiveFrom(buffer, ref from);
                string[] words = Encoding.ASCII.GetString(buffer, 0, n).Trim().Split(' ', StringSplitOptions.RemoveEmptyEntries);
                string answer;
                try
                {
                    lock (gate)
                    {
                        answer = Answer(words);
                    }
                }
                catch (Exception e)
                {
                    answer = "ERR " + e.Message;
                }
                s.SendTo(Encoding.ASCII.GetBytes(answer), from);
            }
        }

        static string Answer(string[] w)
        {
            switch (w.Length > 0 ? w[0].ToUpperInvariant() : "")
            {
                case "GET":
                    return Hex(Get(w.Length > 3 ? Target(w[3]) : uid, int.Parse(w[2]), int.Parse(w[1], NumberStyles.HexNumber), new byte[] { 0 }));
                case "SET":
                    Set(w.Length > 4 ? Target(w[4]) : uid, int.Parse(w[2]), int.Parse(w[1], NumberStyles.HexNumber), Convert.FromHexString(w[3]));
                    return "OK";
                case "DMX":
                    return Hex(levels);
                case "OSC":
                    if (artOscTarget == null)
                    {
                        return "ERR no ArtOsc target yet (SET 0x81E2)";
                    }
                    byte[] osc = ArtOsc(Target(w[1]), int.Parse(w[2]), int.Parse(w[3]), w[4], string.Join(" ", w.Skip(5)));
                    socket.SendTo(osc, new IPEndPoint(artOscTarget, ArtOscPort));
                    return "OK";
                default:
                    return "ERR commands: GET, SET, DMX, OSC";
            }
        }

        // "/ArtOsc/07/<uid bytes>.<sub>/<sensor>/<TYPE>" then ",s" then the argument, each NUL-padded to 4 bytes.
        static byte[] ArtOsc(byte[] from, int subDevice, int sensor, string type, string argument)
        {
            List<byte> p = new List<byte>();
            OscString(p, "/ArtOsc/07/" + string.Join(".", from) + "." + subDevice + "/" + sensor + "/" + type);
            OscString(p, ",s");
            OscString(p, argument);
            return p.ToArray();
        }

        static void OscString(List<byte> p, string text)
        {
            p.AddRange(Encoding.ASCII.GetBytes(text));
            do
            {
                p.Add(0);
            }
            while (p.Count % 4 != 0);
        }

        static byte[] Target(string text)
        {
            switch (text.ToLowerInvariant())
            {
                case "dev":
                    return uid;
                case "occ":
                    return occUid;
                case "mpd":
                    return mpdUid;
                case "mpa":
                    return mpaUid;
                default:
                    return ParseUid(text);
            }
        }

        static bool IsOwn(byte[] target)
        {
            return target.SequenceEqual(uid) || target.SequenceEqual(occUid) || target.SequenceEqual(mpdUid) || target.SequenceEqual(mpaUid);
        }

        static byte[] HubUid(byte family)
        {
            byte[] hub = (byte[])uid.Clone();
            hub[2] = family;
            return hub;
        }

        static byte[] ParseUid(string text)
        {
            byte[] value = text.Contains('.') ? text.Split('.').Select(byte.Parse).ToArray() : Convert.FromHexString(text);
            if (value.Length != 6)
            {
                throw new FormatException("a UID has 6 bytes: " + text);
            }
            return value;
        }

        static string Key(byte[] target, int subDevice, int pid)
        {
            return Hex(target) + "/" + subDevice + "/" + pid.ToString("X4");
        }

        static string Hex(byte[] data)
        {
            return Convert.ToHexString(data);
        }

        static byte[] Word(int value)
        {
            return new byte[] { (byte)(value >> 8), (byte)value };
        }

        static byte[] DWord(int value)
        {
            return new byte[] { (byte)(value >> 24), (byte)(value >> 16), (byte)(value >> 8), (byte)value };
        }
    }
}
