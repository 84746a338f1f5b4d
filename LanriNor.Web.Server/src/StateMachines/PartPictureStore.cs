/*
 * Copies picture bytes onto a part's picture record and returns an already-completed successful F#
 * result.
 */
namespace StateMachines
{
    internal static class PartPictureStore
    {
        internal static System.Threading.Tasks.Task<Microsoft.FSharp.Core.FSharpResult<Microsoft.FSharp.Core.Unit, LanriNor.Server.ControllerExtensions.ResponseError<string>>> SavePartPicture(LanriNor.Data.Parts part, byte[] result, Microsoft.FSharp.Core.Unit unitVar)
        {
            part.PartPic.Name1 = part.Mid;
            // Both fields get the same array reference, so changes to those bytes show in both.
            part.PartPic.PicDetail = result;
            part.PartPic.PicDraft1 = result;
            // No Error case is produced here; F# unit is passed as null.
            return System.Threading.Tasks.Task.FromResult<Microsoft.FSharp.Core.FSharpResult<Microsoft.FSharp.Core.Unit, LanriNor.Server.ControllerExtensions.ResponseError<string>>>(Microsoft.FSharp.Core.FSharpResult<Microsoft.FSharp.Core.Unit, LanriNor.Server.ControllerExtensions.ResponseError<string>>.NewOk((Microsoft.FSharp.Core.Unit)null));
        }
    }
}
