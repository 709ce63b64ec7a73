// A stand-in for the WTE SOAP service, not the real one: see WteSoapServer.cs.
using System;
using System.Threading;

namespace RalneVex.Stubs
{
    internal static class Program
    {
        private static int Main(string[] args)
        {
            if (args.Length != 3 || !int.TryParse(args[0], out var port))
            {
                Console.Error.WriteLine("Usage: WteSoapServer.exe PORT USERNAME PASSWORD");
                return 2;
            }

            var server = new WteSoapServer(port, args[1], args[2]);
            server.Start();
            Console.WriteLine($"WTE stand-in listening on {server.ServiceUrl}");
            Thread.Sleep(Timeout.Infinite);
            return 0;
        }
    }
}
