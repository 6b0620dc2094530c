// Stand-in of the game's feedback web service: the page FeedBack posts its form to
// (.../facebook/webservice/feedback.php) and the check page urlCheck fetches (.../check/test.html).
// A small HTTP server on a loopback port of this machine: a POST to a path ending in feedback.php
// stores the form's fields (Forms, and a line in Sent and the log) and answers "stored"; a GET of a
// path ending in /check/test.html answers CheckPage; anything else answers 404. It reaches nothing.
// The start (player/Program.cs) and tests call Start("127.0.0.1:0") (a free port) and point
// WWW.HostMap at the address it returns; with WWW_HOSTS set, the start serves where that sends "*".
using System;
using System.Collections.Generic;
using System.IO;
using System.Net;
using System.Net.Sockets;
using System.Text;
using System.Text.RegularExpressions;
using System.Threading.Tasks;
using UnityEngine;

public static class FeedbackService
{
    public static readonly List<string> Sent = new List<string>();

    /// <summary>Each stored form, field name to value, in the order they came.</summary>
    public static readonly List<Dictionary<string, string>> Forms = new List<Dictionary<string, string>>();

    public const string CheckPage = "<html><body>feedback service: ok</body></html>";

    private static HttpListener listener;
    private static string address;

    /// <summary>
    /// Serves on "host:port" (or "http://host:port"; port 0 picks a free one) and returns
    /// "host:port"; when already serving, returns where. Null (and a log line) when it can't listen.
    /// </summary>
    public static string Start(string at)
    {
        lock (Forms)
        {
            if (listener != null)
                return address;
            string hostPort = Regex.Replace(at, "^[a-z]+://", "").TrimEnd('/');
            int colon = hostPort.LastIndexOf(':');
            string host = colon > 0 ? hostPort.Substring(0, colon) : hostPort;
            int port = colon > 0 ? int.Parse(hostPort.Substring(colon + 1)) : 80;
            try
            {
                if (port == 0)
                {
                    var probe = new TcpListener(IPAddress.Loopback, 0);
                    probe.Start();
                    port = ((IPEndPoint)probe.LocalEndpoint).Port;
                    probe.Stop();
                }
                var started = new HttpListener();
                started.Prefixes.Add("http://" + host + ":" + port + "/");
                started.Start();
                listener = started;
            }
            catch (Exception e)
            {
                Debug.Log("[FeedbackService] can't serve on " + host + ":" + port + ": " + e.Message);
                return null;
            }
            address = host + ":" + port;
            Debug.Log("[FeedbackService] serving on " + address);
            Task.Run(Serve);
            return address;
        }
    }

    private static async Task Serve()
    {
        HttpListener serving = listener;
        while (serving.IsListening)
        {
            HttpListenerContext context;
            try
            {
                context = await serving.GetContextAsync();
            }
            catch (Exception)
            {
                return;
            }
            string reply, line = null;
            string path = context.Request.Url.AbsolutePath;
            if (context.Request.HttpMethod == "POST" && path.EndsWith("feedback.php"))
            {
                var form = ReadForm(context.Request);
                lock (Forms)
                    Forms.Add(form);
                line = "[FeedbackService] stored form " + StandInLog.Format(form);
                reply = "stored";
            }
            else if (context.Request.HttpMethod == "GET" && path.EndsWith("/check/test.html"))
            {
                line = "[FeedbackService] served check page";
                reply = CheckPage;
            }
            else
            {
                context.Response.StatusCode = 404;
                reply = "not found";
            }
            byte[] bytes = Encoding.UTF8.GetBytes(reply);
            context.Response.OutputStream.Write(bytes, 0, bytes.Length);
            context.Response.Close();
            // Logged after answering, so the reply does not wait on the log.
            if (line != null)
                StandInLog.Record(Sent, line);
        }
    }

    /// <summary>The fields of a multipart/form-data or url-encoded body.</summary>
    private static Dictionary<string, string> ReadForm(HttpListenerRequest request)
    {
        var form = new Dictionary<string, string>();
        string body = new StreamReader(request.InputStream, Encoding.UTF8).ReadToEnd();
        Match boundary = Regex.Match(request.ContentType ?? "", "boundary=\"?([^\";]+)\"?");
        if (!boundary.Success)
        {
            foreach (string pair in body.Split(new[] { '&' }, StringSplitOptions.RemoveEmptyEntries))
            {
                string[] kv = pair.Split(new[] { '=' }, 2);
                form[WebUtility.UrlDecode(kv[0])] = kv.Length > 1 ? WebUtility.UrlDecode(kv[1]) : "";
            }
            return form;
        }
        foreach (string part in body.Split(new[] { "--" + boundary.Groups[1].Value }, StringSplitOptions.None))
        {
            int split = part.IndexOf("\r\n\r\n", StringComparison.Ordinal);
            Match name = Regex.Match(part, "name=\"?([^\";\r\n]+)\"?");
            if (split < 0 || !name.Success)
                continue;
            string value = part.Substring(split + 4);
            form[name.Groups[1].Value] = value.EndsWith("\r\n") ? value.Substring(0, value.Length - 2) : value;
        }
        return form;
    }
}
