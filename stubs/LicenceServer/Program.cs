// Stand-in for the licence server that clsCertification (RaltaTra.pre) posts its "encData" form to.
// It listens on the loopback address only and refuses every request: it answers 200 with an empty body, which
// the client decrypts to no fields at all, so ExecCertification takes its own failure branch (result code 90,
// returns false) and the program runs as the trial. It never accepts anything and holds no key.
// Start: mono stubs/LicenceServer/bin/Debug/LicenceServer.exe [port]   (default port 50700)
using System;
using System.IO;
using System.Net;

namespace Stubs.LicenceServer
{
    class Program
    {
        static void Main(string[] args)
        {
            string prefix = "http://127.0.0.1:" + (args.Length > 0 ? args[0] : "50700") + "/";
            HttpListener listener = new HttpListener();
            listener.Prefixes.Add(prefix);
            listener.Start();
            Console.WriteLine("Licence server stand-in at {0} (refuses every request)", prefix);
            while (true)
            {
                HttpListenerContext context = listener.GetContext();
                string body = new StreamReader(context.Request.InputStream).ReadToEnd();
                Console.WriteLine("{0} {1} ({2} bytes): refused", context.Request.HttpMethod, context.Request.Url.AbsolutePath, body.Length);
                context.Response.StatusCode = 200;
                context.Response.ContentLength64 = 0;
                context.Response.Close();
            }
        }
    }
}
