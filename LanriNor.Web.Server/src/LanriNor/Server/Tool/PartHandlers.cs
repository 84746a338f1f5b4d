/*
 * Handles the part editor's writes: creating or updating a part's fields, storing an uploaded
 * picture or STL shape for it, and deleting a part. Create and update share one field mapping and
 * stamp the modification date and user. Create also takes owner, group and mask from the first
 * stored group and mask. Deleting is refused while any tool holds the part, and the part's site
 * links are cleared before the row goes.
 */
using System;
using System.Linq;
using System.Threading;
using System.Threading.Tasks;
using Fun.Blazor.I18n;
using MediatR;
using Microsoft.EntityFrameworkCore;
using Microsoft.FSharp.Core;
using LanriNor.Data;
using LanriNor.Server.Domain;
using StateMachines;
using static LanriNor.Server.ControllerExtensions;
using Unit = Microsoft.FSharp.Core.Unit;

namespace LanriNor.Server.Tool
{
    /// <summary>
    /// A part from the part editor: Id 0 adds it (in the group and mask of the stored parts' first
    /// group, which the editor does not send), another Id updates it; signed by the user.
    /// </summary>
    [Serializable]
    public class CreateOrUpdatePartHandler(WTDataContext db, I18n i18n) : IRequestHandler<CreateOrUpdatePart, FSharpResult<int, ResponseError<string>>>
    {
        public async Task<FSharpResult<int, ResponseError<string>>> Handle(CreateOrUpdatePart request, CancellationToken ct)
        {
            var x = request.Part;
            Parts p;
            if (x.Id == 0)
            {
                // The first group by Id and the first mask by Nr are the defaults for a new part;
                // with either table empty the part cannot be made.
                var group = await db.Groups.OrderBy(g => g.Id).FirstOrDefaultAsync(ct);
                var mask = await db.Masks.OrderBy(m => m.Nr).FirstOrDefaultAsync(ct);
                if (group == null || mask == null)
                    return FSharpResult<int, ResponseError<string>>.NewError(ResponseError.create(i18n.t("Part.NoGroup"), request));
                // The creation date and signer are set only here, for a new part.
                p = db.Parts.Add(new Parts { OwnerNr = group.OwnerNr, GroupId = group.Id, MaskNr = mask.Nr, Gdate = DateTime.Now, Gsign = request.User }).Entity;
            }
            else if ((p = await db.Parts.FindAsync(new object[] { x.Id }, ct)) == null)
                return FSharpResult<int, ResponseError<string>>.NewError(ResponseError.create(i18n.t("Tool.NotFound"), request));
            {
                // The bare block above is not an else branch: it runs for both a new and a found
                // part, since a missing part has already returned.
                p.Nr = (short)x.Number;
                p.Mid = x.Mid;
                (p.Uid, p.Unr, p.Descript, p.Design, p.Sort, p.Adapt) = (x.Uid?.Value, x.ExternalNumber?.Value, x.Descript?.Value, x.Design?.Value, x.Sort?.Value, x.Adapt?.Value);
                (p.WearPart, p.Uclass, p.Uactiv, p.Cutter, p.Following, p.PackageSize) = ((short)x.WearPart, x.Uclass?.Value, x.Uactiv, x.Cutter, x.Following, x.PackageSize?.Value);
                (p.Dmc, p.Clength, p.Length, p.Weight) = ((float)x.Diameter, (float)x.Clength, (float)x.Length, (float)x.Weight);
                (p.Cradius, p.CmainArc) = ((float)(x.Cradius?.Value ?? 0), (float)(x.CmainArc?.Value ?? 0));
                (p.Urem, p.Rem1, p.Rem2, p.Dinnorm, p.Isonorm) = (x.Urem?.Value, x.Rem1?.Value, x.Rem2?.Value, x.Dinnorm?.Value, x.Isonorm?.Value);
                (p.U1, p.U2, p.U3, p.U4, p.U5, p.U6, p.U7, p.U8, p.U9) = (x.Custom1?.Value, x.Custom2?.Value, x.Custom3?.Value, x.Custom4?.Value, x.Custom5?.Value, x.Custom6?.Value, x.Custom7?.Value, x.Custom8?.Value, x.Custom9?.Value);
                // The modification stamp is set on every save, creation included.
                p.Umdate = DateTime.Now;
                p.Usign = request.User;
            }
            await db.SaveChangesAsync(ct);
            // Id is read after the save, so a new part reports its stored key.
            return FSharpResult<int, ResponseError<string>>.NewOk(p.Id);
        }
    }

    /// <summary>
    /// The part's picture from an upload: kept in the part's picture row (made for it when it has
    /// none) as its detail and draft image; an .stl file is the part's 3D shape (the STL view's).
    /// </summary>
    [Serializable]
    public class UpdatePartShapeHandler(WTDataContext db, I18n i18n) : IRequestHandler<UpdatePartShape, FSharpResult<Unit, ResponseError<string>>>
    {
        public async Task<FSharpResult<Unit, ResponseError<string>>> Handle(UpdatePartShape request, CancellationToken ct)
        {
            // Include loads the picture row so the next line makes one only when the part truly
            // has none.
            var part = await db.Parts.Include(x => x.PartPic).FirstOrDefaultAsync(x => x.Id == request.PartId, ct);
            if (part == null)
                return FSharpResult<Unit, ResponseError<string>>.NewError(ResponseError.create(i18n.t("Tool.NotFound"), request));
            part.PartPic ??= new PartPics { OwnerNr = part.OwnerNr, Nr = part.Nr };
            using var bytes = new System.IO.MemoryStream();
            // The whole upload is buffered in memory, since the bytes are used after the stream
            // has been read.
            await request.Content.CopyToAsync(bytes, ct);
            // The extension is matched ignoring case: "frame.STL" is a shape, while "frame.png"
            // goes to the picture store.
            var isShape = string.Equals(System.IO.Path.GetExtension(request.Name), ".stl", StringComparison.OrdinalIgnoreCase);
            var saved = isShape ? FSharpResult<Unit, ResponseError<string>>.NewOk(null) : await PartPictureStore.SavePartPicture(part, bytes.ToArray(), null);
            // On a failed picture save nothing has been saved yet, so the stored part and picture
            // rows stay as they were.
            if (saved.IsError)
                return saved;
            if (isShape)
                part.PartPic.PartShape = bytes.ToArray();
            (part.Umdate, part.Usign, part.PartPic.Mdate) = (DateTime.Now, request.User, DateTime.Now);
            // One save writes the picture row, the shape bytes and the part's stamps together.
            await db.SaveChangesAsync(ct);
            return saved;
        }
    }

    /// Deletes a part that no tool holds.
    [Serializable]
    public class DeletePartHandler(WTDataContext db, I18n i18n) : IRequestHandler<DeletePart, FSharpResult<Unit, ResponseError<string>>>
    {
        public async Task<FSharpResult<Unit, ResponseError<string>>> Handle(DeletePart request, CancellationToken ct)
        {
            // A part that any tool still holds is refused before anything is deleted.
            if (await db.ToolParts.AnyAsync(x => x.PartId == request.Id, ct))
                return FSharpResult<Unit, ResponseError<string>>.NewError(ResponseError.create(i18n.t("Part.InUse"), request));
            // This bulk delete runs in the database at once, before and apart from the part's own
            // removal.
            await db.SiteParts.Where(x => x.PartId == request.Id).ExecuteDeleteAsync(ct);
            return await ToolRows.Delete(db, db.Parts, request.Id, i18n, request, ct);
        }
    }
}
