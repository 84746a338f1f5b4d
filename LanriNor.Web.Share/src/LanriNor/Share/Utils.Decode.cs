using Microsoft.FSharp.Collections;
using Microsoft.FSharp.Core;
using System;
using System.Reflection;
using System.Text;
using System.Text.Json;

// The Utils functions that FlattenJson, DecodeText and Obj.getPropertyValue call.
public static partial class Utils
{
  /// <summary>
  /// Every leaf value of a JSON document with its path: object members are joined by '.', array
  /// items by their index in brackets ("a.b[0].c"). The root leaf of a scalar document has the
  /// given prefix as its path.
  /// </summary>
  internal static FSharpList<Tuple<string, JsonElement>> flattenJson(string prefix, JsonElement v)
  {
    switch (v.ValueKind)
    {
      case JsonValueKind.Object:
      {
        FSharpList<Tuple<string, JsonElement>> result = FSharpList<Tuple<string, JsonElement>>.Empty;
        foreach (JsonProperty property in v.EnumerateObject())
        {
          string path = string.IsNullOrEmpty(prefix) ? property.Name : prefix + "." + property.Name;
          result = ListModule.Append(result, Utils.flattenJson(path, property.Value));
        }
        return result;
      }
      case JsonValueKind.Array:
      {
        FSharpList<Tuple<string, JsonElement>> result = FSharpList<Tuple<string, JsonElement>>.Empty;
        int index = 0;
        foreach (JsonElement item in v.EnumerateArray())
        {
          result = ListModule.Append(result, Utils.flattenJson(prefix + "[" + index + "]", item));
          index++;
        }
        return result;
      }
      default:
        return FSharpList<Tuple<string, JsonElement>>.Cons(Tuple.Create(prefix, v), FSharpList<Tuple<string, JsonElement>>.Empty);
    }
  }

  /// <summary>
  /// Reads the bytes as Base64 text and decodes what it carries as UTF-8. ValueNone when the bytes
  /// are not Base64, or when what they carry is not text.
  /// </summary>
  internal static FSharpValueOption<string> decodeBytesTryBase64(byte[] bytes)
  {
    string text = Encoding.ASCII.GetString(bytes).Trim();
    if (text.Length == 0)
      return FSharpValueOption<string>.ValueNone;
    byte[] buffer = new byte[text.Length];
    int written;
    if (!Convert.TryFromBase64String(text, buffer, out written) || written == 0)
      return FSharpValueOption<string>.ValueNone;
    byte[] decoded = new byte[written];
    Array.Copy(buffer, decoded, written);
    if (Utils.IsBinaryContent(decoded))
      return FSharpValueOption<string>.ValueNone;
    return FSharpValueOption<string>.NewValueSome(Encoding.UTF8.GetString(decoded));
  }

  public static partial class Obj
  {
    /// <summary>
    /// The last segment of a property path: the property named by name from splitIndex on, as
    /// text (an empty string for a null value); None when the type has no such property.
    /// </summary>
    internal static FSharpOption<string> matchProperty(string name, int splitIndex, object value, Type ty, Unit unitVar)
    {
      FSharpOption<PropertyInfo> property = SeqModule.TryFind<PropertyInfo>(
        new PropertyNameSuffixMatcher(name, splitIndex), GetCachedProperties(value, ty, null));
      if (property == null)
        return null;
      object propertyValue = property.Value.GetValue(value);
      return FSharpOption<string>.Some(propertyValue == null ? string.Empty : propertyValue.ToString());
    }
  }
}
