// Stand-in for Fun.Blazor.Router (Giraffe-style format routes): tryMatchInput and getUrlMainPath.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Text;
using System.Text.RegularExpressions;
using Microsoft.FSharp.Core;

namespace Fun.Blazor.Router
{
    public static class Giraffe
    {
        public static class FormatExpressions
        {
            public enum MatchMode
            {
                Exact,
                StartsWith,
                EndsWith,
                Contains
            }

            [Serializable]
            public sealed class MatchOptions
            {
                public MatchOptions(bool ignoreCase, MatchMode matchMode)
                {
                    IgnoreCase = ignoreCase;
                    MatchMode = matchMode;
                }

                public bool IgnoreCase { get; }
                public MatchMode MatchMode { get; }
            }

            private static readonly Dictionary<char, (string pattern, Func<string, object> parse)> placeholders =
                new Dictionary<char, (string, Func<string, object>)>
                {
                    ['b'] = ("(?i:true|false)", s => bool.Parse(s)),
                    ['c'] = ("(.)", s => s[0]),
                    ['s'] = ("(.+)", s => s),
                    ['i'] = ("(-?\\d+)", s => int.Parse(s, CultureInfo.InvariantCulture)),
                    ['d'] = ("(-?\\d+)", s => long.Parse(s, CultureInfo.InvariantCulture)),
                    ['f'] = ("(-?\\d+\\.?\\d*)", s => double.Parse(s, CultureInfo.InvariantCulture)),
                    ['u'] = ("(\\d+)", s => ulong.Parse(s, CultureInfo.InvariantCulture)),
                    ['O'] = ("([0-9A-Fa-f]{8}-?[0-9A-Fa-f]{4}-?[0-9A-Fa-f]{4}-?[0-9A-Fa-f]{4}-?[0-9A-Fa-f]{12})", s => Guid.Parse(s)),
                };

            /// <summary>
            /// Matches input against a format such as "/doc/%O" and returns the values of its
            /// placeholders: one value as itself, several as a tuple.
            /// </summary>
            public static FSharpOption<T> tryMatchInput<T>(string format, MatchOptions options, string input)
            {
                var pattern = new StringBuilder();
                var parsers = new List<Func<string, object>>();
                for (int i = 0; i < format.Length; i++)
                {
                    if (format[i] == '%' && i + 1 < format.Length)
                    {
                        char c = format[++i];
                        if (c == '%') { pattern.Append('%'); continue; }
                        var ph = placeholders[c];
                        string p = ph.pattern;
                        if (c == 's' && options.MatchMode != MatchMode.Exact) p = "([^/]+)";
                        pattern.Append(p);
                        parsers.Add(ph.parse);
                    }
                    else
                    {
                        pattern.Append(Regex.Escape(format[i].ToString()));
                    }
                }
                string body = pattern.ToString();
                switch (options.MatchMode)
                {
                    case MatchMode.Exact: body = "^" + body + "$"; break;
                    case MatchMode.StartsWith: body = "^" + body; break;
                    case MatchMode.EndsWith: body = body + "$"; break;
                }
                var match = Regex.Match(input ?? "", body, options.IgnoreCase ? RegexOptions.IgnoreCase : RegexOptions.None);
                if (!match.Success) return null;
                var values = new object[parsers.Count];
                for (int k = 0; k < parsers.Count; k++) values[k] = parsers[k](match.Groups[k + 1].Value);
                // With several values, the stub passes them to a constructor of T, and
                // System.Tuple has such a constructor for at most seven items. Giraffe builds the
                // result with FSharpValue.MakeTuple, which also nests longer tuples.
                object result = values.Length == 1 ? values[0] : Activator.CreateInstance(typeof(T), values);
                return FSharpOption<T>.Some((T)result);
            }
        }
    }

    public static class GiraffeDsl
    {
        public static class Internal
        {
            /// <summary>The path of a url without its query string and fragment.</summary>
            public static string getUrlMainPath(string url)
            {
                int cut = url.IndexOfAny(new[] { '?', '#' });
                return cut < 0 ? url : url.Substring(0, cut);
            }
        }
    }
}
