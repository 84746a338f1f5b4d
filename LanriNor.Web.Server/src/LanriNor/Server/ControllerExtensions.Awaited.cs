using Microsoft.AspNetCore.Mvc;
using Microsoft.FSharp.Core;

namespace LanriNor.Server
{
    public static partial class ControllerExtensions
    {
        /// <summary>
        /// The same answer as the task form, for a result already awaited (ProcessController
        /// awaits the mediator first).
        /// </summary>
        public static IActionResult ErrorToActionResult<T>(ControllerBase controller, FSharpResult<T, ResponseError<string>> result)
        {
            if (result.IsOk)
                return ToActionResult(controller, result.ResultValue);
            return result.ErrorValue switch
            {
                ResponseError<string>.Error400 e => controller.BadRequest(e.Item),
                var e => controller.BadRequest(e.ToString()),
            };
        }
    }
}
