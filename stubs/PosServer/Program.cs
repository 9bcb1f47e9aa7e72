// Stand-in for the head-office server (was a web service at the client's setting WebURL).
// A small working replacement: HttpListener on the prefix given on the command line, data in its
// own SQLite file created from seed.sql. A call is a POST of form fields to <prefix><method>;
// the answer is text: a scalar or a DataSet's XML.
using System;
using System.Collections.Specialized;
using System.IO;
using System.Net;
using System.Reflection;
using System.Text;
using System.Web;

namespace PosServer
{
    public class Program
    {
        public static void Main(string[] args)
        {
            string prefix = args.Length > 0 ? args[0] : "http://127.0.0.1:8080/";
            string dbFile = args.Length > 1 ? args[1] : Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "server.db");
            Server server = new Server(prefix, dbFile);
            server.Start();
            Console.WriteLine("PosServer listening on " + prefix);
            server.Wait();
        }
    }

    public class Server
    {
        private readonly HttpListener listener = new HttpListener();
        private readonly PosMethods methods;

        public Server(string prefix, string dbFile)
        {
            if (!prefix.EndsWith("/")) prefix += "/";
            listener.Prefixes.Add(prefix);
            methods = new PosMethods(Db.Open(dbFile));
        }

        public void Start()
        {
            listener.Start();
        }

        public void Stop()
        {
            listener.Close();
        }

        public void Wait()
        {
            while (listener.IsListening)
            {
                HttpListenerContext ctx;
                try { ctx = listener.GetContext(); }
                catch (HttpListenerException) { break; }
                catch (ObjectDisposedException) { break; }
                Handle(ctx);
            }
        }

        private void Handle(HttpListenerContext ctx)
        {
            string name = ctx.Request.Url.AbsolutePath.TrimEnd('/');
            name = name.Substring(name.LastIndexOf('/') + 1);
            string body;
            using (StreamReader reader = new StreamReader(ctx.Request.InputStream, Encoding.UTF8))
                body = reader.ReadToEnd();
            NameValueCollection form = HttpUtility.ParseQueryString(body, Encoding.UTF8);
            string answer;
            int status = 200;
            MethodInfo method = typeof(PosMethods).GetMethod(name, new Type[] { typeof(NameValueCollection) });
            if (method == null || method.ReturnType != typeof(string))
            {
                status = 404;
                answer = "no such method: " + name;
            }
            else
            {
                try
                {
                    lock (methods) answer = (string)method.Invoke(methods, new object[] { form });
                }
                catch (TargetInvocationException ex)
                {
                    status = 500;
                    answer = ex.InnerException.Message;
                    Console.Error.WriteLine(name + ": " + ex.InnerException);
                }
            }
            byte[] data = Encoding.UTF8.GetBytes(answer ?? "");
            ctx.Response.StatusCode = status;
            ctx.Response.ContentType = "text/plain; charset=utf-8";
            ctx.Response.ContentLength64 = data.Length;
            ctx.Response.OutputStream.Write(data, 0, data.Length);
            ctx.Response.Close();
        }
    }
}
