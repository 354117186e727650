using System;
using System.Collections.Generic;
using System.Text;

/// <summary>
/// A set of utilities to make it easy to create Uris.
/// </summary>
public static class UriUtility {
    /// <summary>
    /// Creates a query string that can be appended to a url.  The method takes a sequence of key and value pairs.
    /// </summary>
    /// <param name="uriParams">Sequence of key value pairs where N is a non-null value and N + 1 is a possibly null value.</param>
    public static string QueryString(params object[] uriParams) {
        // Each key becomes one string entry and each value one more, so an array value can expand
        // into several key/value pairs.
        var uriParamAsStr = new List<string>(uriParams.Length);
        for(var i = 0; i < uriParams.Length; i++) {
            var uriParam = uriParams[i];
            if(uriParam != null && uriParam.GetType().IsArray) {
                // can't use indexers to dig into an array because it fails the _full_ AOT compiler that concrete types don't
                // have indexers. IOW the indexers are supposed to be specific to a given type parameter
                var key = uriParamAsStr[uriParamAsStr.Count - 1];
                var repeatKey = false;
                AotSafe.ForEach<object>(uriParam, delegate(object subParam) {
                    // The key was already added before the array, so only the second and later
                    // elements need it added again; ["id", new[]{1,2}] gives id=1&id=2&.
                    if (repeatKey) {
                        uriParamAsStr.Add (key);
                    }
                    uriParamAsStr.Add(Serialize(subParam));
                    repeatKey = true;
                });
            } else {
                var uriString = Serialize(uriParam);
                uriParamAsStr.Add(uriString);
            }
        }
        return QueryString(uriParamAsStr.ToArray());
    }

    /// <summary>
    /// Bools are lowercased so true is sent as "true" rather than "True"; null stays null and later
    /// becomes an empty value.
    /// </summary>
    private static string Serialize(object param) {
        string uriString;
        if (param is bool) {
            uriString = param.ToString().ToLowerInvariant();
        } else if (param is string) {
            uriString = param as string;
        } else if (param != null) {
            uriString = param.ToString();
        } else {
            uriString = null;
        }
        return uriString;
    }

    /// <summary>
    ///  Creates a query string that can be appended to a url.  The method takes a sequence of key and value pairs.
    /// </summary>
    /// <param name="uriParams">Sequence of key value pairs. Must be an even number.</param>
    /// <returns>empty string if no arguments were supplied or a valid query string.</returns>
    public static string QueryString(params string[] uriParams) {
        // An odd count would leave a key without a value, so it fails before anything is built.
        if(uriParams.Length % 2 != 0){
            throw new Exception("uriParams Length is not divisble by 2. It should have a sequence of key value pairs.");
        }

        if(uriParams.Length == 0) {
            return String.Empty;
        }

        var ret = new StringBuilder(uriParams.Length * 16);
        for(var i = 0; i < uriParams.Length; i++) {
            ret.Append(Uri.EscapeDataString(uriParams[i]));
            ret.Append("=");

            // skip over key
            i++;

            // A null or empty value still writes "key=", so the key stays in the query.
            if(!String.IsNullOrEmpty(uriParams[i])) {
                ret.Append(Uri.EscapeDataString(uriParams[i]));
            }
            // Every pair ends with "&", including the last one, so callers get a trailing
            // separator.
            ret.Append("&");
        }
        return ret.ToString();
    }

    /// <summary>
    /// Every value is written under the same key, for example ("id","a","b") gives
    /// id=a&amp;id=b&amp;. This uses EscapeUriString, which leaves more characters unescaped than
    /// EscapeDataString.
    /// </summary>
    public static string QueryStringRepeat(string keyName, params string[] uriValues) {
        if(uriValues.Length == 0) {
            return String.Empty;
        }

        var ret = new StringBuilder((uriValues.Length + 1) * 16);
        for(var i = 0; i < uriValues.Length; i++) {
            ret.Append(Uri.EscapeUriString(keyName));
            ret.Append("=");
            if(!String.IsNullOrEmpty(uriValues[i])) {
                ret.Append(Uri.EscapeUriString(uriValues[i]));
            }
            ret.Append("&");
        }
        return ret.ToString();
    }
}
