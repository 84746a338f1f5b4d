using System;
using System.Text.Json;
using System.Text.Json.Serialization;

namespace LanriNor.Client.Components.Report
{
    /// <summary>
    /// Stores a viewer mode as its tag (0 browser, 1 pdf.js, 2 simple pdf.js), so the choice kept
    /// in local storage reads back; the union has no public members a serializer could use.
    /// </summary>
    internal sealed class PdfViewerTypeJsonConverter : JsonConverter<PdfViewerType>
    {
        public override PdfViewerType Read(ref Utf8JsonReader reader, Type typeToConvert, JsonSerializerOptions options)
        {
            int tag = reader.GetInt32();
            return tag == 1 ? PdfViewerType.PdfJsFull : tag == 2 ? PdfViewerType.PdfJsSimple : PdfViewerType.BrowserDefault;
        }

        public override void Write(Utf8JsonWriter writer, PdfViewerType value, JsonSerializerOptions options)
        {
            writer.WriteNumberValue(value.Tag);
        }
    }
}
