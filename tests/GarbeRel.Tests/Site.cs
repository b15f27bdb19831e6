using System;
using System.Collections.Generic;
using System.Data.SQLite;
using System.Drawing;
using System.Drawing.Imaging;
using System.IO;
using System.Linq;
using System.Net;
using System.Net.Http;
using System.Text;
using Xunit;

// The tests share one started site and one database, so they run one at a time.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace GarbeRel.Tests
{
    /// <summary>
    /// The site that test.sh started: its address, its folder and its database (fresh from the
    /// schema), and the log of its mail sink.
    /// </summary>
    public static class Site
    {
        public static readonly string Url = Environment.GetEnvironmentVariable("GARBEREL_URL");
        public static readonly string Folder = Environment.GetEnvironmentVariable("GARBEREL_SITE");
        public static readonly string MailLog = Environment.GetEnvironmentVariable("GARBEREL_MAIL_LOG");
        static readonly string Db = Environment.GetEnvironmentVariable("GARBEREL_DB");

        static SQLiteCommand Command(SQLiteConnection connection, string sql, object[] args)
        {
            var command = new SQLiteCommand(sql, connection);
            for (int i = 0; i < args.Length; i++)
                command.Parameters.AddWithValue("@p" + i, args[i] ?? DBNull.Value);
            return command;
        }

        static T Run<T>(string sql, object[] args, Func<SQLiteCommand, T> run)
        {
            using (var connection = new SQLiteConnection("BinaryGUID=False;Default Timeout=30;Data Source=" + Db))
            {
                connection.Open();
                using (var command = Command(connection, sql, args))
                    return run(command);
            }
        }

        /// <summary>Runs SQL whose values are @p0, @p1... and returns the last inserted row id.</summary>
        public static long Exec(string sql, params object[] args)
        {
            return Run(sql, args, c => { c.ExecuteNonQuery(); return c.Connection.LastInsertRowId; });
        }

        /// <summary>The first column of the first row, or null.</summary>
        public static object Scalar(string sql, params object[] args)
        {
            return Run(sql, args, c => { var v = c.ExecuteScalar(); return v == DBNull.Value ? null : v; });
        }

        /// <summary>The first column of every row.</summary>
        public static List<object> Column(string sql, params object[] args)
        {
            return Run(sql, args, c =>
            {
                var values = new List<object>();
                using (var reader = c.ExecuteReader())
                    while (reader.Read())
                        values.Add(reader.IsDBNull(0) ? null : reader.GetValue(0));
                return values;
            });
        }

        /// <summary>A path under the site's folder, such as "UserUpload/RaoVat".</summary>
        public static string PathOf(string relative)
        {
            return Path.Combine(Folder, relative);
        }

        /// <summary>
        /// A 1x1 picture in the format of the name's extension (.png, .gif, .bmp, else JPEG), coloured
        /// from the name, so that two names give two files.
        /// </summary>
        public static byte[] Image(string name)
        {
            int h = name.GetHashCode();
            string extension = Path.GetExtension(name).ToLowerInvariant();
            using (var bitmap = new Bitmap(1, 1))
            using (var stream = new MemoryStream())
            {
                bitmap.SetPixel(0, 0, Color.FromArgb(255, h & 255, (h >> 8) & 255, (h >> 16) & 255));
                bitmap.Save(stream, extension == ".png" ? ImageFormat.Png : extension == ".gif" ? ImageFormat.Gif
                    : extension == ".bmp" ? ImageFormat.Bmp : ImageFormat.Jpeg);
                return stream.ToArray();
            }
        }

        /// <summary>A name that no other test uses, for the rows a test puts in.</summary>
        public static string Unique(string prefix)
        {
            return prefix + " " + Guid.NewGuid().ToString("N").Substring(0, 8);
        }
    }

    /// <summary>
    /// A browser on the site: it keeps its cookies, follows redirects and posts forms. Pages come
    /// back with their HTML entities decoded.
    /// </summary>
    public class Browser
    {
        readonly HttpClient client;

        public Browser()
        {
            var handler = new HttpClientHandler { CookieContainer = new CookieContainer(), AllowAutoRedirect = true };
            client = new HttpClient(handler) { BaseAddress = new Uri(Site.Url), Timeout = TimeSpan.FromMinutes(3) };
        }

        /// <summary>The status of the last answer.</summary>
        public HttpStatusCode Status { get; private set; }
        /// <summary>The address of the last answer, after its redirects.</summary>
        public string Address { get; private set; }
        /// <summary>The body of the last answer, as bytes.</summary>
        public byte[] Bytes { get; private set; }
        /// <summary>The headers of the last answer's content.</summary>
        public System.Net.Http.Headers.HttpContentHeaders Headers { get; private set; }

        string Read(HttpResponseMessage response)
        {
            Status = response.StatusCode;
            Address = response.RequestMessage.RequestUri.PathAndQuery;
            Headers = response.Content.Headers;
            Bytes = response.Content.ReadAsByteArrayAsync().Result;
            return WebUtility.HtmlDecode(Encoding.UTF8.GetString(Bytes));
        }

        public string Get(string path)
        {
            return Read(client.GetAsync(path).Result);
        }

        /// <summary>Posts a form of name, value, name, value...</summary>
        public string Post(string path, params string[] fields)
        {
            var pairs = new List<KeyValuePair<string, string>>();
            for (int i = 0; i < fields.Length; i += 2)
                pairs.Add(new KeyValuePair<string, string>(fields[i], fields[i + 1]));
            return Read(client.PostAsync(path, new FormUrlEncodedContent(pairs)).Result);
        }

        /// <summary>
        /// Posts a multipart form of name, value, name, value...; a value "@file:NAME" sends the
        /// bytes of files[NAME] as a file called NAME, typed by its extension as a browser does.
        /// </summary>
        public string PostMultipart(string path, IDictionary<string, byte[]> files, params string[] fields)
        {
            var content = new MultipartFormDataContent();
            for (int i = 0; i < fields.Length; i += 2)
            {
                if (fields[i + 1].StartsWith("@file:"))
                {
                    string name = fields[i + 1].Substring(6);
                    var file = new ByteArrayContent(files[name]);
                    file.Headers.ContentType = new System.Net.Http.Headers.MediaTypeHeaderValue(System.Web.MimeMapping.GetMimeMapping(name));
                    content.Add(file, fields[i], name);
                }
                else
                    content.Add(new StringContent(fields[i + 1], Encoding.UTF8), fields[i]);
            }
            return Read(client.PostAsync(path, content).Result);
        }

        /// <summary>A browser signed in as the seeded administrator.</summary>
        public static Browser Admin()
        {
            var browser = new Browser();
            browser.Post("/Admin/Login", "UserName", "admin", "Password", "admin123");
            Assert.Equal("/Admin", browser.Address);
            return browser;
        }
    }
}
