/*
 * Describes one queued HTTP call and builds its OAuth 1.0a Authorization header. A caller
 * constructs it with a url and a method, optionally sets the body, headers, OAuth keys and
 * callback, and then hands it to NetworkQueue. The queue stores the running send in task and reads
 * consumerKey to decide whether to sign the request. OAuthHeader merges the oauth_* parameters
 * with the url's query pairs and the form pairs, builds the signature base string and returns the
 * finished header text, using Pairs, Pair and Encode as helpers.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Security.Cryptography;
using System.Text;
using System.Threading.Tasks;

public partial class NetworkQueue
{
    /// <summary>
    /// One HTTP call: form-encoded body, extra headers, the OAuth 1.0a keys it is signed with and
    /// the callback that gets its Response.
    /// </summary>
    public class Request
    {
        public readonly string url;
        public readonly string httpMethod;
        public string body;
        /// <summary>
        /// Seconds after sending before NetworkQueue shows a loading popup. With the MaxValue
        /// default, the elapsed time in practice never reaches the delay, so no popup appears
        /// unless a caller lowers it.
        /// </summary>
        public float showLoadingPopupDelay = float.MaxValue;
        public SessionManager.RequestType requestType;
        public Action<Response> callback;
        public readonly Dictionary<string, string> headers = new Dictionary<string, string>();
        /// <summary>
        /// Internal because NetworkQueue.Send checks it: a null consumerKey means the request goes
        /// out without an Authorization header.
        /// </summary>
        internal string consumerKey;
        string consumerSecret, token, tokenSecret, verifier;
        /// <summary>
        /// Set by NetworkQueue when the request is sent; Update polls it and passes its Result to
        /// the callback.
        /// </summary>
        internal Task<Response> task;

        public Request(string url, string httpMethod)
        {
            this.url = url;
            this.httpMethod = httpMethod;
        }

        public void OAuth(string consumerKey, string consumerSecret, string token, string tokenSecret, string verifier)
        {
            this.consumerKey = consumerKey;
            this.consumerSecret = consumerSecret;
            this.token = token;
            this.tokenSecret = tokenSecret;
            this.verifier = verifier;
        }

        public void Callback(Action<Response> callback)
        {
            this.callback = callback;
        }

        // Forgets the last send so the request can be queued again.
        public void ResetState()
        {
            task = null;
        }

        // RFC 5849: the oauth_* values plus the url's query and the form body's pairs, sorted,
        // signed with HMAC-SHA1 keyed by the consumer and token secrets. Nonce and timestamp are new
        // on every send.
        internal string OAuthHeader(string form)
        {
            var oauth = new List<KeyValuePair<string, string>>
            {
                Pair("oauth_consumer_key", consumerKey),
                Pair("oauth_nonce", Guid.NewGuid().ToString("N")),
                Pair("oauth_signature_method", "HMAC-SHA1"),
                Pair("oauth_timestamp", DateTimeOffset.UtcNow.ToUnixTimeSeconds().ToString()),
                Pair("oauth_version", "1.0")
            };
            // Optional parameters are included only when provided, so a consumer-only request is
            // signed without oauth_token or oauth_verifier.
            if (token != null) oauth.Add(Pair("oauth_token", token));
            if (verifier != null) oauth.Add(Pair("oauth_verifier", verifier));

            Uri uri = new Uri(url);
            // Every pair is percent-encoded first and then sorted by encoded key, with ties broken
            // by encoded value, both ordinal. For example, b=2 from the query and a=1 from the
            // form become a=1&b=2.
            var all = oauth.Concat(Pairs(uri.Query.TrimStart('?'))).Concat(Pairs(form))
                .Select(p => Pair(Encode(p.Key), Encode(p.Value)))
                .OrderBy(p => p.Key, StringComparer.Ordinal).ThenBy(p => p.Value, StringComparer.Ordinal);
            string parameters = string.Join("&", all.Select(p => p.Key + "=" + p.Value));
            // The base url keeps scheme, lowercased authority and path but drops the query, which
            // is already folded into the parameters. Uri.Authority omits a default port.
            string baseUrl = uri.Scheme + "://" + uri.Authority.ToLowerInvariant() + uri.AbsolutePath;
            string baseString = httpMethod.ToUpperInvariant() + "&" + Encode(baseUrl) + "&" + Encode(parameters);
            // The signing key is the two encoded secrets joined by &, and a missing secret gives
            // an empty half; for example, consumer secret cs with no token secret gives the key
            // cs&.
            string key = Encode(consumerSecret ?? string.Empty) + "&" + Encode(tokenSecret ?? string.Empty);
            using (HMACSHA1 hmac = new HMACSHA1(Encoding.UTF8.GetBytes(key)))
            {
                // The signature is appended only after the base string is built, so it travels in
                // the header without being part of what was signed.
                oauth.Add(Pair("oauth_signature", Convert.ToBase64String(hmac.ComputeHash(Encoding.UTF8.GetBytes(baseString)))));
            }
            // Only the oauth_* pairs go into the header; the query and form pairs are signed but
            // travel in the url and body.
            return "OAuth " + string.Join(", ", oauth.Select(p => Encode(p.Key) + "=\"" + Encode(p.Value) + "\""));
        }

        static IEnumerable<KeyValuePair<string, string>> Pairs(string query)
        {
            // Splits on &, dropping empty pieces. A piece with no = becomes a name with an empty
            // value, and + turns into a space before unescaping, as in form encoding.
            foreach (string pair in query.Split(new[] { '&' }, StringSplitOptions.RemoveEmptyEntries))
            {
                int eq = pair.IndexOf('=');
                string name = eq < 0 ? pair : pair.Substring(0, eq);
                string value = eq < 0 ? string.Empty : pair.Substring(eq + 1);
                yield return Pair(Uri.UnescapeDataString(name.Replace('+', ' ')), Uri.UnescapeDataString(value.Replace('+', ' ')));
            }
        }

        static KeyValuePair<string, string> Pair(string key, string value)
        {
            return new KeyValuePair<string, string>(key, value);
        }

        static string Encode(string s)
        {
            return Uri.EscapeDataString(s);
        }
    }
}
