/*
 * Serves the tool-management HTTP API under /api/v1 for class groups 1, 2 and 3, parts, tools,
 * tool lists, cutting data and presetting sends. Reads go straight to the injected WTDataContext
 * as no-tracking queries and are handed, with the caller's OData options, to
 * ControllerExtensions.cnv for lists or ControllerExtensions.ApplyODataSingle for one key. Writes
 * never touch the context here: each builds one MediatR command from the route, body and current
 * user name, sends it, and passes the pending task to ControllerExtensions.ErrorToActionResult for
 * the response. No state lives beyond the per-request injected services.
 */
using System;

using System.Threading.Tasks;
using System.Linq;
using System.Linq.Expressions;

using Microsoft.AspNetCore;
using Microsoft.AspNetCore.Mvc;

using Microsoft.AspNetCore.Authorization;
using Microsoft.EntityFrameworkCore;

using Z.EntityFramework.Plus;

using Fun.Blazor;
using Microsoft.AspNetCore.OData.Query;
using LanriNor.Data;
using LanriNor.Share.Tool;
using MediatR;
using LanriNor.Server.Domain;
using static LanriNor.Server.Auth;
using LanriNor.Share;
using Fun.Blazor.I18n;
using Microsoft.FSharp.Core;

namespace LanriNor.Server.Tool
{
    /// <summary>
    /// Authorize on the class means every action needs an authenticated caller; the RightsAuthorize
    /// on most actions adds a SystemRight check, while the six class group reads rely on
    /// authentication alone.
    /// </summary>
    [ApiController]
    [Authorize()]
    [Route("/api/v1")]
    [Serializable]
    public class ToolsController : ControllerBase
    {     
        /// <summary>
        /// Used only by the read actions and the part image and shape downloads; every create,
        /// update, delete and send goes through the mediator instead.
        /// </summary>
        internal WTDataContext toolDbContext;
        internal I18n i18n;

        /// <summary>
        /// Both values come from dependency injection for each request; the controller keeps them
        /// only for that request's lifetime.
        /// </summary>
        public ToolsController(WTDataContext toolDbContext, I18n i18n)
        {
            this.toolDbContext = toolDbContext;
            this.i18n = i18n;
        }


        #region query

        [HttpGet("ClassGroups1s")]
        public ControllerExtensions.ODataResult GetClassGroups1s(ODataQueryOptions<ClassGroups1> options)
        {
            // AsNoTracking keeps the returned entities out of the context's change tracker, so
            // nothing read in this controller can be saved back through it.
            var projoects =
                toolDbContext.ClassGroups1
                .AsNoTracking();
            // The same null third argument is passed to cnv and ApplyODataSingle in every read
            // action of this controller.
            return ControllerExtensions.cnv(options, projoects, null);
        }

        [HttpGet("ClassGroups1s/{id}")]
        public IActionResult GetClassGroups1s(int id,ODataQueryOptions<ClassGroups1> options)
        {
            // The key filter is applied before the OData options, so $select or $expand only shape
            // the rows whose Nr matches the route id.
            var projoects =
                toolDbContext.ClassGroups1
                .AsNoTracking()
                .Where(f => f.Nr == id);
            // Returns IActionResult rather than ODataResult, unlike the list read, so the helper
            // can choose the response for the single-key query.
            return ControllerExtensions.ApplyODataSingle(options, projoects, null);
        }

        [HttpGet("ClassGroups2s")]
        public ControllerExtensions.ODataResult GetClassGroups2s(ODataQueryOptions<ClassGroups2> options)
        {
            var projoects =
                toolDbContext.ClassGroups2
                .AsNoTracking()
                ;
            return ControllerExtensions.cnv(options, projoects, null);
        }

        [HttpGet("ClassGroups2s/{id}")]
        public IActionResult GetClassGroups2s(int id,ODataQueryOptions<ClassGroups2> options)
        {
            var projoects =
                toolDbContext.ClassGroups2
                .AsNoTracking()
                .Where(f => f.Nr == id)
                ;
            return ControllerExtensions.ApplyODataSingle(options, projoects, null);
        }

        [HttpGet("ClassGroups3s")]
        public ControllerExtensions.ODataResult GetClassGroups3s(ODataQueryOptions<Classes> options)
        {
            // The ClassGroups3s routes are backed by the Classes set, so the OData options here
            // are typed on Classes, not on a ClassGroups3 type.
            var projoects =
                toolDbContext.Classes
                .AsNoTracking()
                ;
            return ControllerExtensions.cnv(options, projoects, null);
        }

        [HttpGet("ClassGroups3s/{id}")]
        public IActionResult GetClassGroups3s(int id,ODataQueryOptions<Classes> options)
        {
            var projoects =
                toolDbContext.Classes
                .AsNoTracking()
                .Where(f => f.Nr == id)
                ;
            return ControllerExtensions.ApplyODataSingle(options, projoects, null);
        }
        #endregion

        [HttpPost("ClassGroups1s")]
        [RightsAuthorize(SystemRight.UpdateClassFirstPrinciple)]
        public Task<IActionResult> CreateClassGroups1s
            (
            ClassGroups1Cuo x,
            [FromServices] IMediator mediator)
        {
            // POST and PUT build the same CreateOrUpdateClassGruop1 command from the unchanged
            // body; the controller itself never tells a create from an update.
            var  cmd = new CreateOrUpdateClassGruop1(x);          
            var t =  mediator.Send(cmd);
            // The method is not async: the task returned is ErrorToActionResult's, and it
            // completes when the mediator send does.
            return ControllerExtensions.ErrorToActionResult(this, t);
        }

        [HttpPut("ClassGroups1s")]
        [RightsAuthorize(SystemRight.UpdateClassFirstPrinciple)]
        public Task<IActionResult> UpdateClassGroups1s(
            ClassGroups1Cuo x,
            [FromServices] IMediator mediator)
        {
            // Same command and same right as the POST above, so for class groups the verb alone
            // makes no difference on the server side of this controller.
            var  cmd = new CreateOrUpdateClassGruop1(x);
            var t = mediator.Send(cmd);
            return ControllerExtensions.ErrorToActionResult(this, t);
        }

        [HttpDelete("ClassGroups1s/{nr}")]
        [RightsAuthorize(SystemRight.UpdateClassFirstPrinciple)]
        public Task<IActionResult> DeleteClassGroups1s(int nr,
            [FromServices] IMediator mediator)
        {
            // The group number comes only from the route; no body is read for deletes.
            var  cmd = new DeleteClassGroup1(nr);
            var t = mediator.Send(cmd);
            return ControllerExtensions.ErrorToActionResult(this, t);
        }

        [HttpPost("ClassGroups2s")]
        [RightsAuthorize(SystemRight.UpdateClassFirstPrinciple)]
        public Task<IActionResult> CreateClassGroups2s(
            ClassGroups2Cuo x,
            [FromServices] IMediator mediator)
        {
            // Level 2 mirrors level 1 action for action, with ClassGroups2Cuo as the body and
            // UpdateClassFirstPrinciple guarding every write.
            var  cmd = new CreateOrUpdateClassGruop2(x);
            var t = mediator.Send(cmd);
            return ControllerExtensions.ErrorToActionResult(this, t);
        }

        [HttpPut("ClassGroups2s")]
        [RightsAuthorize(SystemRight.UpdateClassFirstPrinciple)]
        public Task<IActionResult> UpdateClassGroups2s(
            ClassGroups2Cuo x,
            [FromServices] IMediator mediator)
        {
            var  cmd = new CreateOrUpdateClassGruop2(x);
            var t = mediator.Send(cmd);
            return ControllerExtensions.ErrorToActionResult(this, t);
        }

        [HttpDelete("ClassGroups2s/{nr}")]
        [RightsAuthorize(SystemRight.UpdateClassFirstPrinciple)]
        public Task<IActionResult> DeleteClassGroups2s(int nr,
            [FromServices] IMediator mediator)
        {
            var  cmd = new DeleteClassGroup2(nr);
            var t = mediator.Send(cmd);
            return ControllerExtensions.ErrorToActionResult(this, t);
        }

        [HttpPost("ClassGroups3s")]
        [RightsAuthorize(SystemRight.UpdateClassFirstPrinciple)]
        public Task<IActionResult> CreateClassGroups3s(
            ClassGroups3Cuo x,
            [FromServices] IMediator mediator)
        {
            // Level 3 writes take ClassGroups3Cuo, while its reads are typed on Classes.
            var  cmd = new CreateOrUpdateClassGruop3(x);
            var t = mediator.Send(cmd);            
            return ControllerExtensions.ErrorToActionResult(this, t);
        }

        [HttpPut("ClassGroups3s")]
        [RightsAuthorize(SystemRight.UpdateClassFirstPrinciple)]
        public Task<IActionResult> UpdateClassGroups3s(
            ClassGroups3Cuo x,
            [FromServices] IMediator mediator)
        {
            var  cmd = new CreateOrUpdateClassGruop3(x);
            var t = mediator.Send(cmd);
            return ControllerExtensions.ErrorToActionResult(this, t);
            
        }

        [HttpDelete("ClassGroups3s/{nr}")]
        [RightsAuthorize(SystemRight.UpdateClassFirstPrinciple)]
        public Task<IActionResult> DeleteClassGroups3s(int nr,
            [FromServices] IMediator mediator)
        {
            var  cmd = new DeleteClassGroup3(nr);
            var t = mediator.Send(cmd);
            return ControllerExtensions.ErrorToActionResult(this, t);
        }


        /// <summary>
        /// Reading parts needs AddPart, whereas the class group reads above need no right beyond
        /// authentication.
        /// </summary>
        [HttpGet("Parts")]
        [RightsAuthorize(SystemRight.AddPart)]
        public ControllerExtensions.ODataResult GetParts(ODataQueryOptions<Parts> options,[FromQuery]PartQuery query)
        {
            var projoects =
                toolDbContext.Parts
                .AsNoTracking();
            return ControllerExtensions.cnv(options, projoects, null);
        }

        [HttpGet("Parts/{id}")]
        [RightsAuthorize(SystemRight.AddPart)]
        public IActionResult GetParts(int id,ODataQueryOptions<Parts> options)
        {
            // Parts are keyed by Id, while class groups, tools, tool lists and cut data are keyed
            // by Nr.
            var projoects =
                toolDbContext.Parts
                .AsNoTracking()
                .Where(f => f.Id == id);
            return ControllerExtensions.ApplyODataSingle(options, projoects, null);
        }

        [HttpPost("Parts")]
        [RightsAuthorize(SystemRight.UpdatePart)]
        public Task<IActionResult> CreatePart([FromServices]IMediator mediator, PartCuo x)
        {
            // The caller's identity name goes first here, before the body; CreateOrUpdateTool and
            // CreateOrUpdateToolList take it after the body, so keep the order per command.
            var cmd = new CreateOrUpdatePart(this.HttpContext.User.Identity.Name, x);
            var t = mediator.Send(cmd);
            return ControllerExtensions.ErrorToActionResult(this, t);
        }

        /// <summary>
        /// Creating a part needs UpdatePart but updating one needs UpdatePartAdmin, even though
        /// both send the same command.
        /// </summary>
        [HttpPut("Parts")]
        [RightsAuthorize(SystemRight.UpdatePartAdmin)]
        public Task<IActionResult> UpdatePart([FromServices]IMediator mediator, PartCuo x)
        {
            var cmd = new CreateOrUpdatePart(this.HttpContext.User.Identity.Name, x);
            var t = mediator.Send(cmd);
            return ControllerExtensions.ErrorToActionResult(this, t);
        }


        /// <summary>
        /// Deleting needs only UpdatePart, the right used for creating, not the admin right used
        /// for updating.
        /// </summary>
        [HttpDelete("Parts/{id}")]
        [RightsAuthorize(SystemRight.UpdatePart)]
        public Task<IActionResult> DeletePart([FromServices]IMediator mediator, int id)
        {
            var cmd = new DeletePart(id);
            var t = mediator.Send(cmd);
            return ControllerExtensions.ErrorToActionResult(this, t);
        }


        [HttpGet("Parts/{id}/Image")]
        [RightsAuthorize(SystemRight.AddPart)]
        public IActionResult GetPartImage(int id)
        {
            // The projection loads only the picture column through the PartPic navigation, not the
            // whole part; FirstOrDefault yields null both when no part has this id and when the
            // stored value is null.
            var picture = toolDbContext.Parts.AsNoTracking().Where(x => x.Id == id).Select(x => x.PartPic.PicDetail).FirstOrDefault();
            // Either null case maps to 404; the bytes are returned with a generic binary content
            // type, so the client gets no image format from the response.
            return picture == null ? NotFound() : File(picture, "application/octet-stream");
        }

        /// The part's 3D shape (STL), as the parts grid's and the part editor's STL viewers open it.
        [HttpGet("Parts/{id}/STL")]
        [RightsAuthorize(SystemRight.AddPart)]
        public IActionResult GetPartSTL(int id)
        {
            // Same shape as the image read but selects PartShape; a missing part and an empty
            // shape both give 404.
            var shape = toolDbContext.Parts.AsNoTracking().Where(x => x.Id == id).Select(x => x.PartPic.PartShape).FirstOrDefault();
            return shape == null ? NotFound() : File(shape, "application/octet-stream");
        }

        /// The part's picture, uploaded as the first file of a multipart form.
        [HttpPost("Parts/{id}/Shape")]
        [RightsAuthorize(SystemRight.UpdatePart)]
        public async Task<IActionResult> UpdatePartShape([FromServices]IMediator mediator, int id)
        {
            // ReadFormAsync reads the whole multipart form; only its first file is used and any
            // further files are ignored.
            var file = (await Request.ReadFormAsync()).Files.FirstOrDefault();
            // A form with no file at all gets 400 with the text "no image", before any command is
            // built.
            if (file == null)
                return BadRequest("no image");
            // await using disposes the upload stream when the method returns.
            await using var content = file.OpenReadStream();
            var cmd = new UpdatePartShape(this.HttpContext.User.Identity.Name, id, file.FileName, content);
            // The send is awaited here rather than returned as a task, so the stream stays open
            // until the handler has finished reading it; returning the task unawaited would
            // dispose it first.
            return await ControllerExtensions.ErrorToActionResult(this, mediator.Send(cmd));
        }

        [HttpGet("Tools")]
        [RightsAuthorize(SystemRight.AddTool)]
        public ControllerExtensions.ODataResult GetAssemblies(ODataQueryOptions<Tools> options)
        {
            // The action names say Assemblies but they serve the Tools set; the routes are what
            // clients use.
            var projoects =
                toolDbContext.Tools
                .AsNoTracking()
                ;
            return ControllerExtensions.cnv(options, projoects, null);
        }

        [HttpGet("Tools/{nr}")]
        [RightsAuthorize(SystemRight.AddTool)]
        public IActionResult GetAssemblies(int nr, ODataQueryOptions<Tools> options)
        {
            var projoects =
                toolDbContext.Tools
                .AsNoTracking()
                .Where(f => f.Nr == nr);
            return ControllerExtensions.ApplyODataSingle(options, projoects, null);
        }

        [HttpPost("Tools")]
        [RightsAuthorize(SystemRight.UpdateTool)]
        public Task<IActionResult> CreateTool([FromServices]IMediator mediator, ToolCuo x)
        {
            // Body first, then the caller's name, the reverse of CreateOrUpdatePart.
            var cmd = new CreateOrUpdateTool(x, this.HttpContext.User.Identity.Name);
            var t = mediator.Send(cmd);
            return ControllerExtensions.ErrorToActionResult(this, t);
        }

        /// <summary>
        /// As with parts, updating a tool needs the admin right while creating needs only
        /// UpdateTool.
        /// </summary>
        [HttpPut("Tools")]
        [RightsAuthorize(SystemRight.UpdateToolAdmin)]
        public Task<IActionResult> UpdateTool([FromServices]IMediator mediator, ToolCuo x)
        {
            var cmd = new CreateOrUpdateTool(x, this.HttpContext.User.Identity.Name);
            var t = mediator.Send(cmd);
            return ControllerExtensions.ErrorToActionResult(this, t);
        }


        [HttpDelete("Tools/{nr}")]
        [RightsAuthorize(SystemRight.UpdateTool)]
        public Task<IActionResult> DeleteTool([FromServices]IMediator mediator, int nr)
        {
            var cmd = new DeleteTool(nr);
            var t = mediator.Send(cmd);
            return ControllerExtensions.ErrorToActionResult(this, t);
        }

        [HttpGet("Tools/{nr}/Image")]
        [RightsAuthorize(SystemRight.AddTool)]
        public async Task<IActionResult> GetToolImage([FromServices]IMediator mediator, int nr)
        {
            // Unlike the part image, the tool image is fetched through a mediator request, not
            // read from the context.
            var result = await mediator.Send(new UpdateToolImageResource(nr));
            // The result is an F# Result: ResultValue is read only when IsOk, and every error case
            // becomes 404 regardless of its content.
            return result.IsOk ? File(result.ResultValue, "application/octet-stream") : NotFound();
        }

        /// The tool's picture, uploaded as the first file of a multipart form.
        [HttpPost("Tools/{nr}/Shape")]
        [RightsAuthorize(SystemRight.UpdateTool)]
        public async Task<IActionResult> UpdateToolShape([FromServices]IMediator mediator, int nr)
        {
            // Same upload handling as the part shape: first file of the form, 400 "no image" when
            // there is none.
            var file = (await Request.ReadFormAsync()).Files.FirstOrDefault();
            if (file == null)
                return BadRequest("no image");
            await using var content = file.OpenReadStream();
            // Argument order differs from UpdatePartShape: number, file name, user name, stream
            // here versus user name, id, file name, stream there.
            var cmd = new UpdateToolImage(nr, file.FileName, this.HttpContext.User.Identity.Name, content);
            return await ControllerExtensions.ErrorToActionResult(this, mediator.Send(cmd));
        }

        [HttpPost("Tools/{nr}/Parts/{partId}")]
        [RightsAuthorize(SystemRight.UpdateToolAdmin)]
        public Task<IActionResult> AddPartToTools([FromServices]IMediator mediator, int nr, int partId)
        {
            // No position and a false removing flag make this call an add; the part's position is
            // left for the handler to choose.
            var cmd = new AddOrRemovePartFromTool(nr, partId, null, false);
            var t = mediator.Send(cmd);
            return ControllerExtensions.ErrorToActionResult(this, t);
        }

        [HttpDelete("Tools/{nr}/Parts/{partId}/Pos/{position}")]
        [RightsAuthorize(SystemRight.UpdateToolAdmin)]
        public Task<IActionResult> RemovePartFromTools([FromServices]IMediator mediator, int nr, int partId, short position)
        {
            // Removal reuses the add command with the removing flag; the position picks which
            // occurrence of the part to drop, since the same part id can appear at more than one
            // position in a tool.
            var cmd = new AddOrRemovePartFromTool(nr, partId, FSharpOption<short>.Some(position), true);
            var t = mediator.Send(cmd);
            return ControllerExtensions.ErrorToActionResult(this, t);
        }

        [HttpGet("ToolLists")]
        [RightsAuthorize(SystemRight.AddToolList)]
        public ControllerExtensions.ODataResult GetToolLists(ODataQueryOptions<ToolLists> options)
        {
            // Tool lists follow the tool pattern: reading needs AddToolList, creating and deleting
            // UpdateToolList, updating UpdateToolListAdmin.
            var projoects =
                toolDbContext.ToolLists
                .AsNoTracking()
                ;
            return ControllerExtensions.cnv(options, projoects, null);
        }

        [HttpGet("ToolLists/{nr}")]
        [RightsAuthorize(SystemRight.AddToolList)]
        public IActionResult GetToolLists(int nr, ODataQueryOptions<ToolLists> options)
        {
            var projoects =
                toolDbContext.ToolLists
                .AsNoTracking()
                .Where(f => f.Nr == nr);
            return ControllerExtensions.ApplyODataSingle(options, projoects, null);
        }

        [HttpPost("ToolLists")]
        [RightsAuthorize(SystemRight.UpdateToolList)]
        public Task<IActionResult> CreateToolList([FromServices]IMediator mediator, ToolListCuo x)
        {
            // Body first, then the caller's name, matching CreateOrUpdateTool.
            var cmd = new CreateOrUpdateToolList(x, this.HttpContext.User.Identity.Name);
            var t = mediator.Send(cmd);
            return ControllerExtensions.ErrorToActionResult(this, t);
        }

        [HttpPut("ToolLists")]
        [RightsAuthorize(SystemRight.UpdateToolListAdmin)]
        public Task<IActionResult> UpdateToolList([FromServices]IMediator mediator, ToolListCuo x)
        {
            var cmd = new CreateOrUpdateToolList(x, this.HttpContext.User.Identity.Name);
            var t = mediator.Send(cmd);
            return ControllerExtensions.ErrorToActionResult(this, t);
        }


        [HttpDelete("ToolLists/{nr}")]
        [RightsAuthorize(SystemRight.UpdateToolList)]
        public Task<IActionResult> DeleteToolList([FromServices]IMediator mediator, int nr)
        {
            // Only the list number is sent; no user name is passed for deletes of any entity in
            // this controller.
            var cmd = new DeleteToolList(nr);
            var t = mediator.Send(cmd);
            return ControllerExtensions.ErrorToActionResult(this, t);
        }

        [HttpPost("ToolLists/{nr}/Tools/{toolNr}")]
        [RightsAuthorize(SystemRight.UpdateToolListAdmin)]
        public Task<IActionResult> AddToolToTooList([FromServices]IMediator mediator, int nr, int toolNr)
        {
            // No update, not removing and no entry number: the command adds the tool.
            var cmd = new AddUpdateOrRemoveToolFromToolList(toolNr, nr, null, false, null);
            // Note the argument order: tool number first, then list number, while the route names
            // the list first.
            var t = mediator.Send(cmd);
            return ControllerExtensions.ErrorToActionResult(this, t);
        }

        [HttpPut("ToolLists/{nr}/Tools/{toolNr}")]
        [RightsAuthorize(SystemRight.UpdateToolListAdmin)]
        public Task<IActionResult> UpdateToolInTooList([FromServices]IMediator mediator, int nr, int toolNr, ToolListToolUpdateDto info)
        {
            // Update tells itself apart from adding only by the update info being Some; without it
            // the handler would treat the call as an add.
            var cmd = new AddUpdateOrRemoveToolFromToolList(toolNr, nr, FSharpOption<ToolListToolUpdateDto>.Some(info), false, null);
            var t = mediator.Send(cmd);
            return ControllerExtensions.ErrorToActionResult(this, t);
        }

        [HttpDelete("ToolLists/{toolListNr}/Tools/{toolNr}/{nr}")]
        [RightsAuthorize(SystemRight.UpdateToolListAdmin)]
        public Task<IActionResult> RemoveToolToTooList([FromServices]IMediator mediator, int toolListNr, int toolNr, int nr)
        {
            // Here the entry number comes from the route, while adding and updating pass none;
            // the removing flag makes the same command delete instead of inserting.
            var cmd = new AddUpdateOrRemoveToolFromToolList(toolNr, toolListNr, null, true, FSharpOption<int>.Some(nr));
            var t = mediator.Send(cmd);
            return ControllerExtensions.ErrorToActionResult(this, t);
        }

        [HttpPost("ToolLists/{nr}/Duplication")]
        [RightsAuthorize(SystemRight.UpdateToolList)]
        public Task<IActionResult> CopyToolList([FromServices]IMediator mediator, int nr, CopyToolListDto data)
        {
            // The source list number comes from the route, and everything else about the copy
            // comes from the CopyToolListDto body.
            var cmd = new CopyToolList(nr, data);
            var t =  mediator.Send(cmd);
            return ControllerExtensions.ErrorToActionResult(this, t);


        }

 
        [HttpGet("CutDatas")]
        [RightsAuthorize(SystemRight.ViewCutData)]
        public ControllerExtensions.ODataResult GetCutData(ODataQueryOptions<CutData> options)
        {
            // Viewing cut data needs ViewCutData; writes use AddCutData or UpdateCutData.
            var projoects =
                toolDbContext.CutData
                .AsNoTracking();
            return ControllerExtensions.cnv(options, projoects, null);
        }

        [HttpGet("CutDatas/{nr}")]
        [RightsAuthorize(SystemRight.ViewCutData)]
        public IActionResult GetCutData(int nr, ODataQueryOptions<CutData> options)
        {
            var projoects =
                toolDbContext.CutData
                .AsNoTracking()
                .Where(f => f.Nr == nr);
            return ControllerExtensions.ApplyODataSingle(options, projoects, null);
        }

        [HttpPost("CutDatas")]
        [RightsAuthorize(SystemRight.AddCutData)]
        public Task<IActionResult> CreateCutData([FromServices]IMediator mediator, CutDataCuo x)
        {
            // The body goes to the command unchanged, including whatever number it carries.
            var cmd = new CreateOrUpdateCutData(x);
            var t = mediator.Send(cmd);
            return ControllerExtensions.ErrorToActionResult(this, t);

        }

        /// <summary>
        /// Unlike parts, tools and tool lists, the PUT for cut data carries the record number in
        /// the route.
        /// </summary>
        [HttpPut("CutDatas/{nr}")]
        [RightsAuthorize(SystemRight.UpdateCutData)]
        public Task<IActionResult> UpdateCutData([FromServices]IMediator mediator, int nr, CutDataCuo x)
        {
            // The body is rebuilt with the route number in the first position and every other
            // field copied, so the route wins: a PUT to CutDatas/7 whose body says 3 sends a
            // command for 7.
            var cmd = new CreateOrUpdateCutData(new CutDataCuo(nr, x.PartId, x.ToolNr, x.MatClassNr, x.ap, x.ae, x.DM, x.Rem, x.Vc, x.fz, x.Time, x.P, x.S, x.F, x.Teeth, x.L, x.tc, x.Metric, x.CoolentType, x.TypeOfCut));
            var t = mediator.Send(cmd);
            return ControllerExtensions.ErrorToActionResult(this, t);
        }


        /// <summary>
        /// Delete is guarded by AddCutData, the same right as create, not by UpdateCutData.
        /// </summary>
        [HttpDelete("CutDatas/{nr}")]
        [RightsAuthorize(SystemRight.AddCutData)]
        public Task<IActionResult> DeleteCutData([FromServices]IMediator mediator, int nr)
        {
            var cmd = new DeleteCutData(nr);
            var t =  mediator.Send(cmd);
            return ControllerExtensions.ErrorToActionResult(this, t);
        }


        [HttpPost("Tool/Assembly/{nr}/Presettings/{presettingFileName}")]
        [RightsAuthorize(SystemRight.EditTool)]
        public Task<IActionResult> SendPresettingForAssembly(int nr,string presettingFileName, [FromServices]IMediator mediator)
        {
            // SendPressetingTarget is an F# union; NewTool builds the tool case from the route
            // number, and the presetting file name is taken from the route as given.
            var cmd = new SendPresetting(SendPressetingTarget.NewTool(nr), presettingFileName);
            var t =  mediator.Send(cmd);
            return ControllerExtensions.ErrorToActionResult(this, t);
        }

        [HttpPost("Tool/ToolList/{nr}/Presettings/{presettingFileName}")]
        [RightsAuthorize(SystemRight.EditTool)]
        public Task<IActionResult> SendPresettingForToolList(int nr, string presettingFileName, [FromServices]IMediator mediator)
        {
            // Same command as the tool send above, built with the tool list case of the target
            // instead; both need EditTool.
            var cmd = new SendPresetting(SendPressetingTarget.NewToolList(nr), presettingFileName);
            var t =  mediator.Send(cmd);
            return ControllerExtensions.ErrorToActionResult(this, t);
        }


    }


}
