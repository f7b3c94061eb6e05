// Stand-in for Unity's WWW: a real HTTP GET on a background task; WWW_ORIGIN redirects every URL.
using System;
using System.Net.Http;
using System.Text;
using System.Threading.Tasks;

namespace UnityEngine
{
    public sealed class WWW
    {
        static readonly HttpClient client = new HttpClient();
        volatile bool done;
        byte[] body;
        string errorText;
        Texture2D textureValue;

        public WWW(string url)
        {
            Task.Run(() => Get(url));
        }

        async Task Get(string url)
        {
            try
            {
                using (HttpResponseMessage response = await client.GetAsync(Redirect(url)))
                {
                    body = await response.Content.ReadAsByteArrayAsync();
                    if (!response.IsSuccessStatusCode)
                    {
                        errorText = (int)response.StatusCode + " " + response.ReasonPhrase;
                    }
                }
            }
            catch (Exception e)
            {
                errorText = e.Message;
            }
            done = true;
        }

        // WWW_ORIGIN (e.g. http://127.0.0.1:8000) replaces scheme, host and port.
        static string Redirect(string url)
        {
            string origin = Environment.GetEnvironmentVariable("WWW_ORIGIN");
            return string.IsNullOrEmpty(origin) ? url : origin.TrimEnd('/') + new Uri(url).PathAndQuery;
        }

        internal bool isDone
        {
            get { return done; }
        }

        // null on success; the HTTP status or the failure's message otherwise.
        public string error
        {
            get { return done ? errorText : null; }
        }

        public string text
        {
            get { return done && body != null ? Encoding.UTF8.GetString(body) : ""; }
        }

        // Width and height from a PNG header; anything else gives Unity's 8x8 placeholder size.
        public Texture2D texture
        {
            get
            {
                if (textureValue is null)
                {
                    byte[] b = done ? body : null;
                    bool png = b != null && b.Length >= 24 && b[0] == 0x89 && b[1] == 'P' && b[2] == 'N' && b[3] == 'G';
                    textureValue = png ? new Texture2D(BigEndian(b, 16), BigEndian(b, 20)) : new Texture2D(8, 8);
                }
                return textureValue;
            }
        }

        static int BigEndian(byte[] b, int at)
        {
            return (b[at] << 24) | (b[at + 1] << 16) | (b[at + 2] << 8) | b[at + 3];
        }
    }
}
