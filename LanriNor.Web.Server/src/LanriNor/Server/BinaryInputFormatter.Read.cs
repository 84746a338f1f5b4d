/*
 * Input formatters that hand an action the raw request body, either as a byte array or as one
 * decoded string.
 */
using System.IO;
using System.Text;
using System.Threading.Tasks;
using Microsoft.AspNetCore.Mvc.Formatters;

namespace LanriNor.Server
{
    /// The reading half of the input formatters: the request body as bytes or as text.
    public partial class BinaryInputFormatter
    {
        public override async Task<InputFormatterResult> ReadRequestBodyAsync(InputFormatterContext context)
        {
            // The whole body is copied into memory, bufferLength bytes per read, and returned as
            // one array. An empty body gives an empty array.
            using var ms = new MemoryStream();
            await context.HttpContext.Request.Body.CopyToAsync(ms, bufferLength);
            return await InputFormatterResult.SuccessAsync(ms.ToArray());
        }
    }

    public partial class PlainTextInputFormatter
    {
        public override async Task<InputFormatterResult> ReadRequestBodyAsync(InputFormatterContext context, Encoding encoding)
        {
            using var reader = new StreamReader(context.HttpContext.Request.Body, encoding);
            // Reads to the end with the encoding chosen for the request, so an empty body gives an
            // empty string.
            return await InputFormatterResult.SuccessAsync(await reader.ReadToEndAsync());
        }
    }
}
