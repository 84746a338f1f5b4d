namespace StateMachines
{
    using System.Threading.Tasks;
    using Microsoft.EntityFrameworkCore;
    using static LanriNor.Server.ControllerExtensions;

    internal static partial class ShoppingItemWorkflows
    {
        /// <summary>
        /// One shopping item: the booking it edits must exist; it is then changed in place (saved
        /// by the handler once every item went through).
        /// </summary>
        internal static async Task<Microsoft.FSharp.Core.FSharpResult<Microsoft.FSharp.Core.Unit, ResponseError<string>>> UpdateShoppingItem(
            LanriNor.Server.Logistics.UpdateShoppingItemsHandler handler, UserInfo<int, string, string[], string[]> userInfo, LanriNor.Share.Logistics.UpdateShoppingItemsDto item)
        {
            var oldItem = await handler.toolDb.Actions.FirstOrDefaultAsync(x => x.Nr == item.Nr);
            var found = new OptionToErrorResultMapper(ResponseError.create(handler.i18n.t("Logistics.ShoppingItem.NotFound"), item)).Invoke(ToOptionalAction(oldItem));
            if (found.IsError)
                return Microsoft.FSharp.Core.FSharpResult<Microsoft.FSharp.Core.Unit, ResponseError<string>>.NewError(found.ErrorValue);
            return await ApplyShoppingItemUpdate(userInfo, item, found.ResultValue, null);
        }
    }
}
