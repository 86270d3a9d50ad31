// Stand-in for the app's content servers, the model store (ar.modelstore.example) and the picture
// server (content.example:9004): serves the data folder whatever host a request names, so that
// http_proxy can point both at it.
public static class ModelStore
{
    public static void Main(string[] args)
    {
        Start(args).WaitForShutdown();
    }

    public static WebApplication Start(string[] args)
    {
        WebApplication app = WebApplication.Create(args);
        string data = app.Configuration["data"] ?? Path.Combine(AppContext.BaseDirectory, "data");
        string[] images = Directory.GetFiles(Path.Combine(data, "images"), "*.jpg").Select(Path.GetFileNameWithoutExtension).Order().ToArray();
        IResult Send(string folder, string id, string extension)
        {
            string path = Path.Combine(data, folder, Path.GetFileName(id) + extension);
            return File.Exists(path) ? Results.File(path) : Results.NotFound();
        }
        app.MapGet("/api/ModelInfo", (string id, string type) => type == "ar" ? Results.Json(new { resultData = images }) : Send("models", id, ".json"));
        app.MapGet("/api/ModelFile", (string id, string type) => type == "images" ? Send("images", id, ".jpg") : Send("models", id, ".bundle"));
        app.MapGet("/CheckImage_Android/ImagesConfig.json", () => Results.Json(new
        {
            ImageCount = images.Length,
            AllImage = images.Select((id, i) => KeyValuePair.Create("Image" + (i + 1), new { id })).ToDictionary()
        }, new System.Text.Json.JsonSerializerOptions()));
        app.MapGet("/CheckImage_Android/AllImage/{id}.jpg", (string id) => Send("images", id, ".jpg"));
        app.Start();
        return app;
    }
}
