namespace LanriNor.Server.Logistics.LogisticsTransaction
{
  using Microsoft.FSharp.Core;
  using System;
  using LanriNor.Share.LogisticsTransaction;

  public static class Dtos
  {
    /// <summary>
    /// Each known error tag maps to its own translation key. Only the GetOrCreateCostCenterError,
    /// ReceiveFailed and DtoError cases pass their payload to the translation as an argument; any
    /// other tag falls to the generic unsupported message.
    /// </summary>
    public static string toDomainError(Fun.Blazor.I18n.I18n i18n, Domain.TrasactError error)
    {
      switch (error.Tag)
      {
        case Domain.TrasactError.Tags.StockTooLow:
          return i18n.tran("Logistics.Transaction.StockIsTooLow");

        case Domain.TrasactError.Tags.CannotFindSitePart:
          return i18n.tran("Logistics.Transaction.CannotFindSitePart");

        case Domain.TrasactError.Tags.UserNameIsNotValid:
          return i18n.tran("Logistics.Transaction.UserNameIsNotValid");

        case Domain.TrasactError.Tags.CostCenterDoesNotExist:
          return i18n.tran("Logistics.Transaction.CostCenterDoesNotExist");

        case Domain.TrasactError.Tags.GetOrCreateCostCenterError:
          return i18n.tran("Logistics.Transaction.GetOrCreateCostCenter",
                           ((Domain.TrasactError.GetOrCreateCostCenterError)error).Item.Message);

        case Domain.TrasactError.Tags.ReceiveFailed:
          return i18n.tran("Logistics.Transaction.ReceiveFailed",
                           ((Domain.TrasactError.ReceiveFailed)error).Item);

        case Domain.TrasactError.Tags.ActionNotFound:
          return i18n.tran("Logistics.Transaction.ActionNotFound");

        case Domain.TrasactError.Tags.DtoError:
          return i18n.tran("Logistics.Transaction.DtoError",
                           ((Domain.TrasactError.DtoError)error).Item);

        default:
          return i18n.tran("Logistics.Transaction.NotSupportedTransaction");
      }
    }

    /// <summary>
    /// On success the tid argument is ignored and the Ok value becomes the id. On failure the
    /// caller's tid is kept and the error is written into the message with string interpolation.
    /// </summary>
    public static TransactResult toTransactResult<TError>(LanriNor.Share.LogisticsTransaction.UnValidatedActionDto dto, FSharpOption<int> tid, FSharpResult<int, TError> result)
    {
      if (result.IsOk)
      {
        // Passing null here gives None for the F# string option, so a successful result carries no
        // message.
        return new TransactResult(FSharpOption<int>.Some(result.ResultValue), null);
      }
      var e = result.ErrorValue;
      return new TransactResult(
        tid,
        FSharpOption<string>.Some(
          $"From: {dto.AccountNrFrom} To: {dto.AccountNrTo}. ActionTypeNr: {dto.ActionTypeNr} PartId:{dto.PartId}. {e}"));
    }

    /// <summary>
    /// This nested class has the same name as the shared DTO type, so the parameter below has to
    /// use the fully qualified type name.
    /// </summary>
    public static class UnValidatedActionDto
    {
      public static FSharpResult<Domain.UnValidatedAction, Domain.TrasactError> toDomain(LanriNor.Share.LogisticsTransaction.UnValidatedActionDto dto)
      {
        try
        {
          var tid = dto.Tid;
          var partId = dto.PartId;
          var actionTypeNr = (Domain.ActionType)dto.ActionTypeNr;
          var accountNrFrom = dto.AccountNrFrom;
          var accountNrTo = dto.AccountNrTo;
          var value = dto.Value;
          var userName = dto.UserName;
          // Both null and empty text become None (null as an F# option), so an empty string never
          // reaches the domain as Some("").
          var text = string.IsNullOrEmpty(dto.Text) ? null : FSharpOption<string>.Some(dto.Text);
          var commissionNr = dto.CommissionNr;
          var price = dto.Price;
          var addressNr = dto.AddressNr;

          return FSharpResult<Domain.UnValidatedAction, Domain.TrasactError>.NewOk(
            new Domain.UnValidatedAction(
              tid,
              partId,
              actionTypeNr,
              accountNrFrom,
              accountNrTo,
              value,
              userName,
              text,
              commissionNr,
              price,
              addressNr));
        }
        catch (Exception ex)
        {
          return FSharpResult<Domain.UnValidatedAction, Domain.TrasactError>.NewError(
            Domain.TrasactError.NewDtoError(ex.Message));
        }
      }
    }
  }
}
