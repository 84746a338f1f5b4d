/*
 * MediatR request handlers that create or update logistics records (suppliers, cost centers, site
 * parts and commissions) by copying fields from shared request objects onto data entities held by
 * a WTDataContext. Results are FSharpResult values: an int or Unit on success, and a
 * ResponseError<string> on failure. The cost center handler chooses creation or update from the
 * record number. The field-copy helpers change the entity they are given and do not save it
 * themselves.
 */
using static LanriNor.Server.ControllerExtensions;
using MediatR;
using Microsoft.FSharp.Core;
using System;
using System.Threading;
using System.Threading.Tasks;
using LanriNor.Data;
using LanriNor.Server.Domain;
using LanriNor.Share.Logistics;
using LanriNor.Share.SitePart;

namespace LanriNor.Server.Logistics;

[global::System.Serializable]
public partial class CreateOrUpdateSupplierHandler : global::MediatR.IRequestHandler<LanriNor.Server.Domain.CreateOrUpdateSupplier, global::Microsoft.FSharp.Core.FSharpResult<int, global::LanriNor.Server.ControllerExtensions.ResponseError<string>>> {
  internal LanriNor.Data.WTDataContext toolDb;
  internal Fun.Blazor.I18n.I18n i18n;
  /// <summary>
  /// Overwrites the existing Addresses entity in place, field by field; nothing is saved here, so
  /// the caller must persist the change.
  /// </summary>
  [global::Microsoft.FSharp.Core.CompilationArgumentCountsAttribute(new int[] { 1, 1 })]
  internal void updateSupplierFields(LanriNor.Data.Addresses oldItem, LanriNor.Share.Logistics.SupplierCuo data) {
    {
        oldItem.Caption = data.Caption;
        {
            var addressOption = data.Address;
            // An absent F# option is null, so it is stored as an empty string rather than null:
            // None gives "" and Some "x" gives "x", which means an update clears any old value.
            oldItem.Address = ((addressOption != null) ? addressOption.Value : "");
        }
        {
            var emailOption = data.Email;
            oldItem.Email = ((emailOption != null) ? emailOption.Value : "");
        }
        {
            var faxOption = data.Fax;
            oldItem.Fax = ((faxOption != null) ? faxOption.Value : "");
        }
        {
            var remOption = data.Rem;
            oldItem.Rem = ((remOption != null) ? remOption.Value : "");
        }
        {
            var telOption = data.Tel;
            oldItem.Tel = ((telOption != null) ? telOption.Value : "");
        }
        {
            var textOption = data.Text;
            oldItem.Text = ((textOption != null) ? textOption.Value : "");
        }
    }
  }
}

[global::System.Serializable]
public partial class CreateOrUpdateCostCenterHandler : global::MediatR.IRequestHandler<LanriNor.Server.Domain.CreateOrUpdateCostCenter, global::Microsoft.FSharp.Core.FSharpResult<int, global::LanriNor.Server.ControllerExtensions.ResponseError<string>>> {
  internal Fun.Blazor.I18n.I18n i18n;
  internal LanriNor.Data.WTDataContext db;
  Task<FSharpResult<int, ResponseError<string>>> MediatR.IRequestHandler<LanriNor.Server.Domain.CreateOrUpdateCostCenter, Microsoft.FSharp.Core.FSharpResult<int, ControllerExtensions.ResponseError<string>>>.Handle(LanriNor.Server.Domain.CreateOrUpdateCostCenter request, global::System.Threading.CancellationToken _arg1) {
    {
        // A record number of zero marks a new cost center, so Nr = 0 goes to createCostCenter and
        // Nr = 12 goes to updateCostCenter; the cancellation token is not passed on.
        return ((request.data.Nr == 0) ? this.createCostCenter(request.data) : this.updateCostCenter(request.data));
    }
  }
}

[global::System.Serializable]
public partial class CreateOrUpdateSitePartHandler : global::MediatR.IRequestHandler<LanriNor.Server.Domain.CreateOrUpdateSitePart, global::Microsoft.FSharp.Core.FSharpResult<global::Microsoft.FSharp.Core.Unit, global::LanriNor.Server.ControllerExtensions.ResponseError<string>>> {
  internal LanriNor.Data.WTDataContext toolDb;
  /// <summary>
  /// Copies the order limits, preferred flag and price straight across, while Place and Dduration
  /// become empty strings when their options are absent.
  /// </summary>
  [global::Microsoft.FSharp.Core.CompilationArgumentCountsAttribute(new int[] { 1, 1 })]
  internal void updateFields(LanriNor.Data.SiteParts a, LanriNor.Share.SitePart.SitePartCuo sp) {
    {
        a.OrderMin = sp.OrderMin;
        a.OrderMax = sp.OrderMax;
        a.OrderQuant = sp.OrderQuant;
        {
            var placeOption = sp.Place;
            a.Place = ((placeOption != null) ? placeOption.Value : "");
        }
        {
            var ddurationOption = sp.Dduration;
            a.Dduration = ((ddurationOption != null) ? ddurationOption.Value : "");
        }
        a.Preferred = sp.Preferred;
        // The price is cast to float, so it is rounded to single precision when stored.
        a.Price = (float)sp.Price;
    }
  }
}

[global::System.Serializable]
public partial class CreateOrUpdateCommissionHandler : global::MediatR.IRequestHandler<LanriNor.Server.Domain.CreateOrUpdateCommission, global::Microsoft.FSharp.Core.FSharpResult<int, global::LanriNor.Server.ControllerExtensions.ResponseError<string>>> {
  internal LanriNor.Data.WTDataContext toolDb;
  internal Fun.Blazor.I18n.I18n i18n;
  /// <summary>
  /// Changes the given po and returns that same instance, so the call can be used inline where an
  /// entity is expected.
  /// </summary>
  [global::Microsoft.FSharp.Core.CompilationArgumentCountsAttribute(new int[] { 1, 1 })]
  internal LanriNor.Data.Commissions updatePOFields(LanriNor.Share.Logistics.PurchaseOrderCuo data, LanriNor.Data.Commissions po) {
    {
        po.Caption = data.Caption;
        po.Subject = data.Subject;
        {
            var textOption = data.Text;
            po.Text = ((textOption != null) ? textOption.Value : string.Empty);
        }
        po.AddressNr = new global::System.Nullable<int>(data.AddressNr);
        // Every call sets State to 2, whatever its earlier value was.
        po.State = (short)2;
        // DateStart is set to the local current time on each call, so reusing this helper for an
        // update replaces any earlier start date.
        po.DateStart = new global::System.Nullable<global::System.DateTime>(global::System.DateTime.Now);
        return po;
    }
  }
}
