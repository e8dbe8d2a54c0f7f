// Stand-in for the attendance REST API server: a GET returns the base64 of <folder>/<path>, or 404;
// a POST appends its body as a line to <folder>/attendance.log.
using System;
using System.IO;
using System.Net;
using System.Text;

public static class RestApi
{
    static void Main(string[] args) { Run(args[0], args[1]); }

    public static void Run(string prefix, string folder)
    {
        HttpListener listener = new HttpListener();
        listener.Prefixes.Add(prefix);
        listener.Start();
        while (true)
        {
            HttpListenerContext context = listener.GetContext();
            string path = Path.Combine(folder, context.Request.Url.AbsolutePath.Substring(new Uri(prefix).AbsolutePath.Length));
            byte[] reply = new byte[0];
            if (context.Request.HttpMethod == "POST")
                File.AppendAllText(Path.Combine(folder, "attendance.log"), new StreamReader(context.Request.InputStream).ReadToEnd() + "\n");
            else if (File.Exists(path))
                reply = Encoding.ASCII.GetBytes(Convert.ToBase64String(File.ReadAllBytes(path)));
            else
                context.Response.StatusCode = 404;
            context.Response.OutputStream.Write(reply, 0, reply.Length);
            context.Response.Close();
        }
    }
}
