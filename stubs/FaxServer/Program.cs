// Stand-in for the fax server that WebPrint.exe sends to (the real one is a server program that is
// not here). FaxServer.exe <port> [<folder>] listens on this machine only, on that port.
// - POST .../upload?xuser=...&xpass=...: stores the body as <folder>/<id>.tif and the user, the
//   password as sent, the x-headers and the query as <folder>/<id>.txt; answers with the job page's
//   name and query on the first line ("job?id=<id>"), to which WebPrint appends &raw=... and more.
// - GET .../job?id=<id>&...: the job page, with the job's details in the element labeling_lblResult.
// - GET .../sso: the single sign-on page, with the element ssoLogin.
using System;
using System.Collections.Specialized;
using System.IO;
using System.Net;
using System.Text;
using System.Threading;
using System.Web;

namespace FaxServer
{
    static class Program
    {
        static int lastId;

        static int Main(string[] args)
        {
            if (args.Length < 1)
            {
                Console.Error.WriteLine("usage: FaxServer.exe <port> [<folder>]");
                return 1;
            }
            string folder = Path.GetFullPath(args.Length > 1 ? args[1] : "faxserver-jobs");
            Directory.CreateDirectory(folder);
            lastId = Directory.GetFiles(folder, "*.tif").Length;
            HttpListener listener = new HttpListener();
            listener.Prefixes.Add("http://localhost:" + int.Parse(args[0]) + "/");
            listener.Start();
            Console.WriteLine("Fax server stand-in on http://localhost:" + args[0] + "/, jobs in " + folder);
            while (true)
            {
                HttpListenerContext context = listener.GetContext();
                try
                {
                    Handle(context, folder);
                }
                catch (Exception ex)
                {
                    Console.Error.WriteLine(ex.Message);
                    context.Response.StatusCode = 500;
                    context.Response.Close();
                }
            }
        }

        static void Handle(HttpListenerContext context, string folder)
        {
            HttpListenerRequest request = context.Request;
            string path = request.Url.AbsolutePath;
            NameValueCollection query = HttpUtility.ParseQueryString(request.Url.Query);
            string answer;
            string type = "text/html; charset=utf-8";
            if (request.HttpMethod == "POST" && path.EndsWith("/upload"))
            {
                int id = Interlocked.Increment(ref lastId);
                using (FileStream file = File.Create(Path.Combine(folder, id + ".tif")))
                    request.InputStream.CopyTo(file);
                File.WriteAllLines(Path.Combine(folder, id + ".txt"), new[]
                {
                    "path=" + path,
                    "xuser=" + query["xuser"],
                    "xpass=" + query["xpass"],
                    "xFileName=" + request.Headers["xFileName"],
                    "xPID=" + request.Headers["xPID"],
                    "xSender=" + request.Headers["xSender"],
                    "xCompany=" + request.Headers["xCompany"],
                });
                Console.WriteLine("Job " + id + " stored from " + query["xuser"]);
                answer = "job?id=" + id + "\r\n";
                type = "text/plain; charset=utf-8";
            }
            else if (path.EndsWith("/job"))
            {
                string id = query["id"];
                string job = Path.Combine(folder, Path.GetFileName(id ?? "") + ".tif");
                string result = "";
                if (File.Exists(job))
                {
                    result = "Job " + id + " received: " + new FileInfo(job).Length + " bytes, raw " + query["raw"] +
                             ", company " + query["company"] + ", sender " + query["sender"] + ", language " + query["lang"];
                    File.AppendAllText(Path.ChangeExtension(job, ".txt"), "page=" + request.Url.Query + Environment.NewLine);
                }
                answer = "<html><body><span id=\"labeling_lblResult\">" + HttpUtility.HtmlEncode(result) + "</span></body></html>";
            }
            else if (path.EndsWith("/sso"))
            {
                answer = "<html><body><div id=\"ssoLogin\">Signed in</div></body></html>";
            }
            else
            {
                context.Response.StatusCode = 404;
                answer = "Not found";
            }
            byte[] body = Encoding.UTF8.GetBytes(answer);
            context.Response.ContentType = type;
            context.Response.ContentLength64 = body.Length;
            context.Response.OutputStream.Write(body, 0, body.Length);
            context.Response.Close();
        }
    }
}
