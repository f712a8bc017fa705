// Stands in for a Velveza device, which is hardware: run as
// `mono DeviceStandIn.exe <ip> <type> <version>`, it listens on UDP <ip>:5000 and
// answers each <ALIVE></ALIVE> with <DEVICE><ip> <type> <version></DEVICE>,
// sent to the asker's address on UDP port 5001.
using System;
using System.Net;
using System.Net.Sockets;
using System.Text;

namespace DeviceStandIn
{
    static class Program
    {
        static void Main(string[] args)
        {
            using (UdpClient udp = new UdpClient(new IPEndPoint(IPAddress.Parse(args[0]), 5000)))
            {
                byte[] answer = Encoding.ASCII.GetBytes(string.Format("<DEVICE>{0} {1} {2}</DEVICE>", args[0], args[1], args[2]));
                Console.WriteLine("listening on {0}:5000", args[0]);
                while (true)
                {
                    IPEndPoint asker = new IPEndPoint(IPAddress.Any, 0);
                    string probe = Encoding.ASCII.GetString(udp.Receive(ref asker)).Trim();
                    if (probe == "<ALIVE></ALIVE>")
                        udp.Send(answer, answer.Length, new IPEndPoint(asker.Address, 5001));
                }
            }
        }
    }
}
