// Stand-in for the dreamlo leaderboard web service, which can't be reached here: a small web app
// on 127.0.0.1 that keeps one leaderboard in memory (the private code that adds and the public code
// that reads both name it). GET /lb/{code}/add/{name}/{score} stores an entry; GET /lb/{code}/pipe/
// lists one "name|score" line per entry, best score first. The game keeps its own address and
// reaches this through http_proxy.
public static class Dreamlo
{
    public static WebApplication Start(string url)
    {
        var builder = WebApplication.CreateSlimBuilder();
        builder.Logging.ClearProviders();
        var app = builder.Build();
        app.Urls.Add(url);
        var board = new List<(string name, int score)>();

        app.MapGet("/lb/{code}/add/{name}/{score:int}", (string name, int score) =>
        {
            lock (board) board.Add((name.Replace('+', ' '), score));
            return "OK";
        });
        app.MapGet("/lb/{code}/pipe/", () =>
        {
            lock (board) return string.Concat(board.OrderByDescending(e => e.score).Select(e => e.name + "|" + e.score + "\n"));
        });
        app.StartAsync().Wait();
        return app;
    }

    public static void Main(string[] args)
    {
        string url = args.Length > 0 ? args[0] : "http://127.0.0.1:5050";
        Start(url).WaitForShutdown();
    }
}
