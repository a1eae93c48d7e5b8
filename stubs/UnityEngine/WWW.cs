// Stand-in for the Unity engine: WWW, a real HTTP GET made with HttpClient on a background task.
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
        string body = string.Empty;

        public WWW(string url)
        {
            this.url = url;
            Task.Run(() => Fetch(url));
        }

        public string url { get; private set; }
        public bool isDone { get { return done; } }
        public string text { get { return done ? body : string.Empty; } }

        async Task Fetch(string address)
        {
            try
            {
                using (HttpResponseMessage response = await client.GetAsync(address))
                {
                    body = await response.Content.ReadAsStringAsync();
                }
            }
            catch (Exception)
            {
                // A request that fails ends with an empty text, as the scripts read it.
            }
            done = true;
        }

        /// <summary>Form-url-encodes s as UTF-8: letters, digits and -_.!*() kept, space as '+', others as %xx.</summary>
        public static string EscapeURL(string s)
        {
            var sb = new StringBuilder();
            foreach (byte b in Encoding.UTF8.GetBytes(s))
            {
                char c = (char)b;
                if ((c >= 'a' && c <= 'z') || (c >= 'A' && c <= 'Z') || (c >= '0' && c <= '9') || "-_.!*()".IndexOf(c) >= 0) sb.Append(c);
                else if (c == ' ') sb.Append('+');
                else sb.Append('%').Append(b.ToString("x2"));
            }
            return sb.ToString();
        }
    }
}
