using System;
using MediatR;
using Microsoft.FSharp.Core;

namespace LanriNor.Server.Domain
{
    /// copy a WT dashboard under a new name (the copy is a user dashboard)
    [Serializable]
    public class CopyWTDashboard : IRequest<FSharpResult<string, ControllerExtensions.ResponseError<string>>>
    {
        internal string id;
        internal string name;

        public CopyWTDashboard(string id, string name)
        {
            this.id = id;
            this.name = name;
        }

        public string Id => id;

        public string Name => name;
    }
}
