/*
 * Declares input formatters that let MVC bind raw request bodies: application/octet-stream bodies
 * to byte[] parameters, and UTF-8 text/plain bodies to string parameters.
 */
using System;
using System.Text;
using Microsoft.AspNetCore.Mvc.Formatters;
using Microsoft.Net.Http.Headers;

namespace LanriNor.Server
{
    /// the binary input formatter
    public partial class BinaryInputFormatter : InputFormatter
    {
        /// <summary>
        /// 102400 * 16 = 1,638,400.
        /// </summary>
        internal int bufferLength = 102400 * 16;

        public BinaryInputFormatter()
        {
            SupportedMediaTypes.Add(MediaTypeHeaderValue.Parse("application/octet-stream"));
        }

        /// <summary>
        /// Only an exact byte[] type matches.
        /// </summary>
        protected override bool CanReadType(Type ty) => typeof(byte[]) == ty;
    }

    public partial class PlainTextInputFormatter : TextInputFormatter
    {
        public PlainTextInputFormatter()
        {
            SupportedEncodings.Add(Encoding.UTF8);
            SupportedMediaTypes.Add("text/plain");
        }

        /// <summary>
        /// Only an exact string type matches.
        /// </summary>
        protected override bool CanReadType(Type ty) => typeof(string) == ty;
    }
}
