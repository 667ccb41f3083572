// Stand-in for an IPT master (stubs/IptMaster): listens on 127.0.0.1 at the port it is told for
// IPT logins of devices and of the program, checked against the accounts file beside it.
//   mono IptMaster.exe --port N [--accounts accounts.txt]
using System;
using System.IO;
using System.Threading;

namespace IptMaster
{
    public class Program
    {
        static void Main(string[] args)
        {
            int port = 0;
            string accounts = Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "accounts.txt");
            for (int i = 0; i + 1 < args.Length; i += 2)
            {
                if (args[i] == "--port") port = int.Parse(args[i + 1]);
                else if (args[i] == "--accounts") accounts = args[i + 1];
            }
            if (port <= 0)
            {
                Console.WriteLine("usage: IptMaster.exe --port N [--accounts accounts.txt]");
                Environment.Exit(2);
            }
            new Master(Master.LoadAccounts(accounts), port).Start();
            Console.WriteLine("IPT master stand-in listening on 127.0.0.1:" + port);
            Thread.Sleep(Timeout.Infinite);
        }
    }
}
