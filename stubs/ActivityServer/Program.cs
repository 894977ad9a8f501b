// Stand-in for the game's activity server, which cannot be had here: it answers the golden-egg
// requests from its own ActivityServer.json and logs each award.
// Usage: ActivityServer <address>, e.g. http://127.0.0.1:5180/ (the game's Config/Settings.json).
using System.Net;
using System.Text;

string state = File.ReadAllText(Path.Combine(AppContext.BaseDirectory, "ActivityServer.json"));
var listener = new HttpListener();
listener.Prefixes.Add(args[0]);
listener.Start();
Console.WriteLine("activity server on " + args[0]);
while (true)
{
    HttpListenerContext context = listener.GetContext();
    string body = "{}";
    switch (context.Request.Url!.AbsolutePath)
    {
        case "/egg/state":
            body = state;
            break;
        case "/egg/award":
            Console.WriteLine("award " + context.Request.QueryString["index"]);
            break;
        default:
            context.Response.StatusCode = 404;
            break;
    }
    context.Response.ContentType = "application/json";
    context.Response.OutputStream.Write(Encoding.UTF8.GetBytes(body));
    context.Response.Close();
}
