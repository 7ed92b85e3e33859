// Stand-in for the scripts of the game servers: what each URL the games call does, by its file
// name (mod share, ratings, newsletter list, telemetry, metrics upload, version), with the pages
// published under sites/<host>/<path> served as they are.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Text;
using System.Text.RegularExpressions;

namespace StandInServer
{
    public class Sites
    {
        private const string LISTTITLE = "Teltavel Games Newsletter";
        private static readonly Encoding Latin1 = Encoding.GetEncoding(28591);
        private readonly Store store;

        public Sites(Store store)
        {
            this.store = store;
        }

        public HttpResponse Handle(HttpRequest request)
        {
            string host = request.Url.Host.ToLowerInvariant();
            if (host.StartsWith("www."))
                host = host.Substring(4);
            string[] segments = Uri.UnescapeDataString(request.Url.AbsolutePath).Trim('/').Split('/');
            string name = segments[segments.Length - 1].ToLowerInvariant();
            Dictionary<string, string> query = ParseForm(request.Url.Query.TrimStart('?'));

            // Published pages first (news, notes, changelog, patch files).
            HttpResponse page = Page(host, segments);
            if (page != null)
                return page;

            switch (name)
            {
                case "version.txt":
                    if (store.Version == null)
                        return NotFound(host, segments);
                    string notes = File.Exists(store.PathOf("version-notes.txt")) ? File.ReadAllText(store.PathOf("version-notes.txt")) : "";
                    return HttpResponse.Text(200, store.Version + "\n" + notes);
                case "manifest.txt":
                    if (segments.Length >= 3 && segments[segments.Length - 3].ToLowerInvariant() == "mods")
                        return ServeFile(store.PathOf("mods", Store.CleanName(segments[segments.Length - 2]), "manifest.txt"));
                    break;
                case "upload.php":
                    return UploadMod(request, Get(query, "modname"));
                case "modlist.php":
                    return HttpResponse.Text(200, string.Join("\n", ModNames()) + "\n");
                case "fileinfoall.php":
                    return FileInfoAll();
                case "getratings.php":
                    return HttpResponse.Text(200, string.Join("\n", store.ReadLines("ratings.txt")) + "\n");
                case "addrating.php":
                    return AddRating(query);
                case "add_list.cgi":
                    return Subscribe(ParseForm(Latin1.GetString(request.Body)));
                case "add_metrics.php":
                    return SaveUpload(request, "metrics");
                case "telemetry.php":
                    store.AppendLine("telemetry.log", DateTime.UtcNow.ToString("s", CultureInfo.InvariantCulture) + " " + request.Url.Query.TrimStart('?'));
                    return HttpResponse.Text(200, "OK");
            }
            return NotFound(host, segments);
        }

        private HttpResponse NotFound(string host, string[] segments)
        {
            return HttpResponse.Text(404, "Nothing stored at " + Path.Combine("sites", host, Path.Combine(segments)));
        }

        private HttpResponse Page(string host, string[] segments)
        {
            foreach (string segment in segments)
                if (segment == ".." || segment.Length == 0)
                    return null;
            string path = store.PathOf("sites", host, Path.Combine(segments));
            return File.Exists(path) ? ServeFile(path) : null;
        }

        private static HttpResponse ServeFile(string path)
        {
            if (!File.Exists(path))
                return HttpResponse.Text(404, "Not found");
            string type = path.EndsWith(".xml") ? "text/xml" : path.EndsWith(".txt") || path.EndsWith(".php") ? "text/plain; charset=utf-8" : "application/octet-stream";
            return new HttpResponse { Body = File.ReadAllBytes(path), ContentType = type };
        }

        private static string Get(Dictionary<string, string> form, string key)
        {
            string value;
            return form.TryGetValue(key, out value) ? value : null;
        }

        private static Dictionary<string, string> ParseForm(string text)
        {
            Dictionary<string, string> form = new Dictionary<string, string>(StringComparer.OrdinalIgnoreCase);
            foreach (string pair in text.Split('&'))
            {
                int eq = pair.IndexOf('=');
                if (eq <= 0)
                    continue;
                form[pair.Substring(0, eq)] = Uri.UnescapeDataString(pair.Substring(eq + 1).Replace('+', ' '));
            }
            return form;
        }

        /// <summary>
        /// The first file part of a multipart/form-data body; null when there is none.
        /// </summary>
        public static byte[] FilePart(HttpRequest request, out string fileName)
        {
            fileName = null;
            Match boundary = Regex.Match(request.Header("Content-Type") ?? "", "boundary=\"?([^\";]+)\"?");
            if (!boundary.Success)
                return null;
            string body = Latin1.GetString(request.Body);
            string marker = "--" + boundary.Groups[1].Value;
            foreach (string part in body.Split(new[] { marker }, StringSplitOptions.None))
            {
                int headEnd = part.IndexOf("\r\n\r\n", StringComparison.Ordinal);
                if (headEnd < 0)
                    continue;
                Match file = Regex.Match(part.Substring(0, headEnd), "filename=\"([^\"]*)\"");
                if (!file.Success)
                    continue;
                fileName = Path.GetFileName(file.Groups[1].Value.Replace('\\', '/'));
                string content = part.Substring(headEnd + 4);
                if (content.EndsWith("\r\n"))
                    content = content.Substring(0, content.Length - 2);
                return Latin1.GetBytes(content);
            }
            return null;
        }

        private HttpResponse SaveUpload(HttpRequest request, string folder)
        {
            string fileName;
            byte[] content = FilePart(request, out fileName);
            if (content == null)
                return HttpResponse.Text(400, "No file");
            string path = store.Unique(folder, Store.CleanName(fileName).Length > 0 ? Store.CleanName(fileName) : "upload");
            File.WriteAllBytes(path, content);
            return HttpResponse.Text(200, "OK " + Path.GetFileName(path));
        }

        private HttpResponse UploadMod(HttpRequest request, string modName)
        {
            string clean = Store.CleanName(modName);
            string fileName;
            byte[] content = FilePart(request, out fileName);
            if (clean.Length == 0 || content == null)
                return HttpResponse.Text(400, "No mod name or file");
            string folder = store.PathOf("mods", clean);
            if (Directory.Exists(folder))
                return HttpResponse.Text(409, "A mod with this name exists");
            Directory.CreateDirectory(folder);
            File.WriteAllBytes(Path.Combine(folder, "manifest.txt"), content);
            return HttpResponse.Text(200, "OK");
        }

        private string[] ModNames()
        {
            string dir = store.PathOf("mods");
            if (!Directory.Exists(dir))
                return new string[0];
            List<string> names = new List<string>();
            foreach (string folder in Directory.GetDirectories(dir))
                if (File.Exists(Path.Combine(folder, "manifest.txt")))
                    names.Add(Path.GetFileName(folder));
            names.Sort(StringComparer.OrdinalIgnoreCase);
            return names.ToArray();
        }

        /// <summary>
        /// One record per stored mod, "name&lt;&lt;.desc.&gt;&gt;description&lt;&lt;.author.&gt;&gt;author&lt;&lt;.date.&gt;&gt;Month d, yyyy",
        /// records joined by "&lt;&lt;.split.&gt;&gt;"; description and author come from the manifest.
        /// </summary>
        private HttpResponse FileInfoAll()
        {
            List<string> records = new List<string>();
            foreach (string mod in ModNames())
            {
                string path = store.PathOf("mods", mod, "manifest.txt");
                string manifest = File.ReadAllText(path);
                string description = "", author = "";
                int open = manifest.IndexOf('{'), close = manifest.IndexOf('}');
                if (open >= 0 && close > open)
                    description = manifest.Substring(open + 1, close - open - 1).Trim();
                Match match = Regex.Match(manifest, @"^AUTHOR[ \t]+(.+?)\s*$", RegexOptions.Multiline);
                if (match.Success)
                    author = match.Groups[1].Value;
                string date = File.GetLastWriteTime(path).ToString("MMMM d, yyyy", CultureInfo.InvariantCulture);
                records.Add(mod + "<<.desc.>>" + description + "<<.author.>>" + author + "<<.date.>>" + date);
            }
            return HttpResponse.Text(200, string.Join("<<.split.>>", records.ToArray()));
        }

        private HttpResponse AddRating(Dictionary<string, string> query)
        {
            string mod = Store.CleanName(Get(query, "modname"));
            int up, down;
            if (mod.Length == 0 || !int.TryParse(Get(query, "ratings_up") ?? "0", out up) || !int.TryParse(Get(query, "ratings_down") ?? "0", out down)
                || up < 0 || down < 0 || up + down != 1)
                return HttpResponse.Text(400, "Bad rating");
            store.AddRating(mod, up, down);
            return HttpResponse.Text(200, "OK");
        }

        private HttpResponse Subscribe(Dictionary<string, string> form)
        {
            string email = (Get(form, "email") ?? "").Trim();
            string list = Get(form, "list") ?? "newsletter";
            if (!Regex.IsMatch(email, @"^[^@\s]+@[^@\s]+\.[^@\s]+$"))
                return HttpResponse.Text(200, "Sorry, the email address seems to be invalid.");
            if (!store.Subscribe(list, email))
                return HttpResponse.Text(200, "You are already subscribed to the " + LISTTITLE + ".");
            return HttpResponse.Text(200, "Thanks for subscribing to the " + LISTTITLE + ". Please confirm through the mail we sent you.");
        }
    }
}
