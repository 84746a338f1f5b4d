// Stand-in for Fun.Blazor.I18n: a translation table read from JSON; a key without a translation
// translates to itself.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Text.Json;

namespace Fun.Blazor.I18n
{
    [Serializable]
    public class I18n
    {
        private readonly IReadOnlyDictionary<string, string> translations;

        public I18n(IReadOnlyDictionary<string, string> translations)
        {
            this.translations = translations ?? new Dictionary<string, string>();
        }

        /// <summary>No translations: every key is shown as written.</summary>
        public static I18n Empty => new I18n(null);

        public static I18n FromJson(string json) => new I18n(Translations.JsonTranslations.Parse(json));

        public static I18n FromJsonFile(string path) =>
            File.Exists(path) ? FromJson(File.ReadAllText(path)) : Empty;

        /// <summary>The translation of key, with {0}, {1}... filled from args.</summary>
        public string tran(string key, params object[] args)
        {
            string text = translations.TryGetValue(key, out var found) ? found : key;
            return args == null || args.Length == 0 ? text : string.Format(CultureInfo.CurrentCulture, text, args);
        }

        public string t(string key) => tran(key);
    }

    public static class I18nMapper
    {
        /// <summary>A translation key named in code.</summary>
        [Serializable]
        public sealed class I18nKey
        {
            private readonly string key;

            public I18nKey(string key)
            {
                this.key = key;
            }

            /// <summary>The key itself, to be translated later (toI18nText) or by the receiver.</summary>
            public string Index() => key;
        }

        public static I18nKey __(string key) => new I18nKey(key);

        public static string toI18nText(this string key, I18n i18n) => i18n.tran(key);
    }
}

namespace Fun.Blazor.I18n.Translations
{
    public static class JsonTranslations
    {
        /// <summary>
        /// Reads a JSON object of translations; nested objects give dotted keys
        /// ({"a": {"b": "x"}} gives "a.b" = "x").
        /// </summary>
        public static IReadOnlyDictionary<string, string> Parse(string json)
        {
            var result = new Dictionary<string, string>();
            using var doc = JsonDocument.Parse(json);
            Add(result, "", doc.RootElement);
            return result;
        }

        private static void Add(Dictionary<string, string> result, string prefix, JsonElement e)
        {
            if (e.ValueKind == JsonValueKind.Object)
            {
                foreach (var p in e.EnumerateObject())
                    Add(result, prefix.Length == 0 ? p.Name : prefix + "." + p.Name, p.Value);
            }
            else
            {
                result[prefix] = e.ValueKind == JsonValueKind.String ? e.GetString() : e.GetRawText();
            }
        }
    }
}
