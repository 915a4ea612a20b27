// Stand-in for UnityEngine.WWW (Unity 4.6): a real HTTP POST started at construction; isDone is polled by coroutines.
using System;
using System.Collections;
using System.Net.Http;
using System.Text;
using System.Threading.Tasks;

namespace UnityEngine
{
    public class WWW
    {
        static readonly HttpClient client = new HttpClient();

        volatile bool done;
        byte[] body = new byte[0];
        string err;

        public WWW(string url, byte[] postData, Hashtable headers)
        {
            Task.Run(() => Send(url, postData, headers));
        }

        async Task Send(string url, byte[] postData, Hashtable headers)
        {
            try
            {
                var request = new HttpRequestMessage(HttpMethod.Post, url) { Content = new ByteArrayContent(postData) };
                foreach (DictionaryEntry h in headers)
                {
                    string name = h.Key.ToString(), value = h.Value.ToString();
                    if (name.Equals("Content-Length", StringComparison.OrdinalIgnoreCase)) continue;  // the client sets it
                    if (name.Equals("Content-Type", StringComparison.OrdinalIgnoreCase)) request.Content.Headers.TryAddWithoutValidation(name, value);
                    else request.Headers.TryAddWithoutValidation(name, value);
                }
                using (var response = await client.SendAsync(request))
                {
                    body = await response.Content.ReadAsByteArrayAsync();
                    // Like Unity on the device: "409 CONFLICT" plus one trailing character.
                    if (!response.IsSuccessStatusCode)
                        err = (int)response.StatusCode + " " + (response.ReasonPhrase ?? "").ToUpperInvariant() + "\n";
                }
            }
            catch (Exception e)
            {
                err = (e.Message.Length > 0 ? e.Message : e.GetType().Name) + "\n";
            }
            done = true;
        }

        public bool isDone { get { return done; } }
        /// <summary>
        /// Only 0 or 1 in this stub, while Unity reports the fraction downloaded so far.
        /// </summary>
        public float progress { get { return done ? 1f : 0f; } }
        public string error { get { return done ? err : null; } }
        public byte[] bytes { get { return done ? body : new byte[0]; } }
        public string text { get { return done ? Encoding.UTF8.GetString(body) : ""; } }
    }
}
