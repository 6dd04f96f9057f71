// Stand-in for the TalnoRen web service: a small HTTP server doing the work of the actions the add-in
// calls. Requests are form-encoded POSTs to /<action>, the session token in the Authorization header;
// answers are JSON, {"result": {...}}, or {"error": message} with a 4xx status.
//   dotnet TalnoRenService.dll --url http://127.0.0.1:8765 --sftp-root DIR --state STATE --account email,password,clientId,userId,offer,expiry ...
// DIR is the SFTP server's root, where an uploaded file is checked. The sessions (token -> account) are
// kept in STATE/sessions.json and read back at start. GET /download/<key> shows a send.
using System.Security.Cryptography;
using System.Text.Json;
using System.Text.Json.Nodes;

var accounts = new Dictionary<string, Account>(StringComparer.OrdinalIgnoreCase);
string url = "http://127.0.0.1:8765", sftpRoot = ".", sessionsFile = "sessions.json";
for (int i = 0; i + 1 < args.Length; i += 2)
{
    if (args[i] == "--url") url = args[i + 1];
    else if (args[i] == "--sftp-root") sftpRoot = Path.GetFullPath(args[i + 1]);
    else if (args[i] == "--state") sessionsFile = Path.Combine(args[i + 1], "sessions.json");
    else if (args[i] == "--account")
    {
        string[] f = args[i + 1].Split(',');
        accounts[f[0]] = new Account(f[0], f[1], int.Parse(f[2]), int.Parse(f[3]), f[4], f[5]);
    }
}
var sessions = new Dictionary<string, Account>();
if (File.Exists(sessionsFile))
    foreach (var session in JsonSerializer.Deserialize<Dictionary<string, string>>(File.ReadAllText(sessionsFile))!)
        if (accounts.TryGetValue(session.Value, out var account))
            sessions[session.Key] = account;
var files = new List<JsonObject>();
var sends = new Dictionary<string, JsonObject>();

var builder = WebApplication.CreateBuilder();
builder.Logging.ClearProviders();
builder.WebHost.UseUrls(url);
var app = builder.Build();
app.MapGet("/download/{key}", (string key) => Answer("download", () => sends.TryGetValue(key, out var send) ? send : throw new Refusal(404, "Envoi inconnu.")));
app.MapPost("/{action}", async (string action, HttpContext context) =>
{
    IFormCollection form = context.Request.HasFormContentType ? await context.Request.ReadFormAsync() : FormCollection.Empty;
    string token = context.Request.Headers.Authorization.ToString();
    return Answer(action, () => new JsonObject { ["result"] = Act(action, form, token) });
});
Console.WriteLine("TalnoRen service stand-in on " + url + ", " + accounts.Count + " account(s)");
app.Run();

IResult Answer(string action, Func<JsonObject> work)
{
    lock (sessions)
    {
        JsonObject answer;
        int status = 200;
        try
        {
            answer = work();
        }
        catch (Refusal refusal)
        {
            status = refusal.Status;
            answer = new JsonObject { ["error"] = refusal.Message };
        }
        Console.WriteLine(action + " -> " + status + " " + answer.ToJsonString());
        return Results.Text(answer.ToJsonString(), "application/json; charset=utf-8", null, status);
    }
}

JsonObject Act(string action, IFormCollection form, string token)
{
    if (action == "login")
    {
        if (!accounts.TryGetValue(form["email"].ToString(), out var account) || account.Password != form["password"])
            throw new Refusal(401, "Identifiant ou mot de passe incorrect.");
        token = Guid.NewGuid().ToString("N");
        sessions[token] = account;
        SaveSessions();
        return new JsonObject { ["token_user"] = token, ["id_client"] = account.ClientId, ["id_user"] = account.UserId, ["offre"] = account.Offer, ["date_expiration"] = account.Expiry };
    }
    if (!sessions.TryGetValue(token, out var user))
        throw new Refusal(401, "Session inconnue ou expirée : veuillez vous reconnecter.");
    switch (action)
    {
        case "logout":
            sessions.Remove(token);
            SaveSessions();
            return new JsonObject();
        case "userInformation":
            return new JsonObject { ["offre"] = user.Offer, ["date_expiration"] = user.Expiry };
        case "uploadFileSftp":
            return new JsonObject { ["fileId"] = RegisterFile(user, form) };
        case "envoiOutlookSftp":
            return new JsonObject { ["url_dl"] = RegisterSend(user, form) };
    }
    throw new Refusal(404, "Action inconnue : " + action);
}

void SaveSessions()
{
    File.WriteAllText(sessionsFile, JsonSerializer.Serialize(sessions.ToDictionary(s => s.Key, s => s.Value.Email)));
}

int RegisterFile(Account user, IFormCollection form)
{
    if (form["id_client"] != user.ClientId.ToString() || form["id_user"] != user.UserId.ToString())
        throw new Refusal(403, "Ce compte ne peut pas déposer pour un autre.");
    string path = Path.GetFullPath(Path.Combine(sftpRoot, form["uploaded_file"].ToString().TrimStart('/')));
    if (!path.StartsWith(sftpRoot + Path.DirectorySeparatorChar) || !File.Exists(path))
        throw new Refusal(400, "Fichier déposé introuvable : " + form["uploaded_file"]);
    string checksum;
    using (FileStream stream = File.OpenRead(path))
        checksum = Convert.ToHexString(MD5.HashData(stream)).ToLowerInvariant();
    if (checksum != form["checksum"])
        throw new Refusal(400, "Somme de contrôle incorrecte pour " + form["filename"]);
    files.Add(new JsonObject { ["owner"] = user.Email, ["filename"] = form["filename"].ToString(), ["path"] = path,
                               ["size"] = new FileInfo(path).Length, ["crypted"] = form["crypted"] == "1", ["nb_jour"] = form["nb_jour"].ToString() });
    return files.Count;
}

string RegisterSend(Account user, IFormCollection form)
{
    var sent = new JsonArray();
    foreach (string id in form["listIdNewFile"].ToString().Split(';', StringSplitOptions.RemoveEmptyEntries))
    {
        if (!int.TryParse(id, out int fileId) || fileId < 1 || fileId > files.Count || (string)files[fileId - 1]["owner"] != user.Email)
            throw new Refusal(400, "Fichier inconnu : " + id);
        sent.Add(files[fileId - 1].DeepClone());
    }
    string[] recipients = form["listeDestinataires"].ToString().Split(';', StringSplitOptions.RemoveEmptyEntries);
    if (sent.Count == 0 || recipients.Length == 0)
        throw new Refusal(400, "Un envoi demande au moins un fichier et un destinataire.");
    var send = new JsonObject { ["sender"] = user.Email, ["recipients"] = new JsonArray(recipients.Select(r => (JsonNode)r).ToArray()), ["files"] = sent };
    foreach (string option in new[] { "duree", "sendingLifetime", "idPlatform", "optionAccuse", "optionAutoDelete", "optionCryptage", "optionPassword" })
        send[option] = form[option].ToString();
    string key = Guid.NewGuid().ToString("N");
    sends[key] = send;
    return url + "/download/" + key;
}

record Account(string Email, string Password, int ClientId, int UserId, string Offer, string Expiry);

class Refusal(int status, string message) : Exception(message)
{
    public int Status { get; } = status;
}
