// Stand-in for UnityWebRequest (UnityEngine.Networking): makes the real request with HttpClient, synchronously inside
// SendWebRequest with a short timeout, after which the operation is done. The environment variable BLOG_URL_MAP
// ("prefix=replacement;prefix2=replacement2") maps URL prefixes, e.g. "https://www.google.com/=http://127.0.0.1:8099/".
using System;
using System.Collections.Generic;
using System.Linq;
using System.Net.Http;

namespace UnityEngine.Networking
{
    public class UnityWebRequest
    {
        static readonly HttpClient client = new HttpClient { Timeout = TimeSpan.FromSeconds(5) };
        Dictionary<string, string> headers;

        public UnityWebRequest(string url) { this.url = url; }

        public string url { get; set; }
        public string error { get; private set; }

        /// <summary>
        /// Unlike Unity, where the request runs asynchronously and the returned operation finishes
        /// later, this blocks on the HTTP call and returns an operation that is already done, with
        /// error and headers set.
        /// </summary>
        public UnityWebRequestAsyncOperation SendWebRequest()
        {
            string target = url;
            foreach (string pair in (Environment.GetEnvironmentVariable("BLOG_URL_MAP") ?? "").Split(';'))
            {
                int eq = pair.IndexOf('=');
                if (eq > 0 && target.StartsWith(pair.Substring(0, eq)))
                {
                    target = pair.Substring(eq + 1) + target.Substring(eq);
                    break;
                }
            }
            try
            {
                if (Application.internetReachability == NetworkReachability.NotReachable) throw new HttpRequestException("Cannot resolve destination host");
                using (HttpResponseMessage response = client.GetAsync(target).GetAwaiter().GetResult())
                {
                    headers = response.Headers.Concat(response.Content.Headers)
                        .ToDictionary(h => h.Key, h => string.Join(", ", h.Value), StringComparer.OrdinalIgnoreCase);
                    if ((int)response.StatusCode >= 400)
                        error = "HTTP/1.1 " + (int)response.StatusCode + " " + response.ReasonPhrase;
                }
            }
            catch (Exception e)
            {
                error = e.InnerException != null ? e.InnerException.Message : e.Message;
            }
            Debug.Log("UnityWebRequest " + url + (target != url ? " -> " + target : "") + ": " + (error ?? "done"));
            return new UnityWebRequestAsyncOperation(this);
        }

        public Dictionary<string, string> GetResponseHeaders() { return headers; }
    }

    public class UnityWebRequestAsyncOperation : AsyncOperation
    {
        internal UnityWebRequestAsyncOperation(UnityWebRequest request)
        {
            webRequest = request;
            isDone = true;
        }

        public UnityWebRequest webRequest { get; private set; }
    }
}
