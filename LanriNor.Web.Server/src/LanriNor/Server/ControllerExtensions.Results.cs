using System.Threading.Tasks;
using Microsoft.AspNetCore.Http;
using Microsoft.FSharp.Core;

namespace LanriNor.Server
{
    public static partial class ControllerExtensions
    {
        /// The handler results as minimal-API results (the endpoints mapped outside controllers).
        public static class Results
        {
            /// Ok answers 200 with the value; a ResponseError answers 400 with its message.
            public static async Task<IResult> FromResult<T>(Task<FSharpResult<T, ResponseError<string>>> task, Fun.Blazor.I18n.I18n i18n)
            {
                var result = await task;
                if (result.IsOk)
                    return Microsoft.AspNetCore.Http.Results.Ok(result.ResultValue);
                return result.ErrorValue is ResponseError<string>.Error400 e
                    ? Microsoft.AspNetCore.Http.Results.BadRequest(e.Item)
                    : Microsoft.AspNetCore.Http.Results.BadRequest(result.ErrorValue.ToString());
            }
        }
    }
}
