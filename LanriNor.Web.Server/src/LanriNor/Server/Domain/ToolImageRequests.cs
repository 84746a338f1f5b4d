/*
 * Defines two serializable request messages that carry a tool number. The result type is an F#
 * Result: the tool row or the image bytes on success, and a ResponseError with a string message on
 * failure.
 */
using System;
using MediatR;
using Microsoft.FSharp.Core;
using ResponseError = LanriNor.Server.ControllerExtensions.ResponseError<string>;

namespace LanriNor.Server.Domain
{
    /// get tool by nr
    [Serializable]
    public class GetTool : IRequest<FSharpResult<LanriNor.Data.Tools, ResponseError>>
    {
        internal int nr;

        public GetTool(int nr)
        {
            this.nr = nr;
        }

        public int Nr => nr;
    }

    /// the stored image of a tool
    [Serializable]
    public class UpdateToolImageResource : IRequest<FSharpResult<byte[], ResponseError>>
    {
        internal int nr;

        public UpdateToolImageResource(int nr)
        {
            this.nr = nr;
        }

        public int Nr => nr;
    }
}
