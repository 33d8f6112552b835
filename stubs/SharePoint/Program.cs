// A stand-in SharePoint server for running the sidebar's jobs where no SharePoint can be had:
//   mono SharePoint.exe <port> <folder> [<sign-in host> [<password host>]]
// serves the folder (see Store) on http://127.0.0.1:<port>/ (the sites, with Windows sign-in taken as given) and, by the
// name localhost, as the Microsoft 365 tenant's Microsoft Graph and sign-in services (any user who asks is signed in). The
// sites asked for by the sign-in host's name (e.g. localhost) sign in through the browser instead (Server.SignInHost), and
// those asked for by the password host's name with a user name and password (Server.PasswordHost; "-" names no host).
using System;
using System.Threading;

namespace SharePoint
{
    public static class Program
    {
        public static int Main(string[] args)
        {
            if (args.Length < 2 || args.Length > 4 || !int.TryParse(args[0], out int port))
            {
                Console.Error.WriteLine("usage: SharePoint.exe <port> <folder> [<sign-in host> [<password host>]]");
                return 2;
            }
            new Server(args[1], port) { Log = Console.Out, SignInHost = args.Length > 2 && args[2] != "-" ? args[2] : null,
                         PasswordHost = args.Length > 3 ? args[3] : null }.Start();
            Console.WriteLine("Serving " + args[1] + " on http://127.0.0.1:" + port + "/sites/<folder name>");
            Thread.Sleep(Timeout.Infinite);
            return 0;
        }
    }
}
