/*
 * MediatR request messages for the tool catalogue: class groups, parts and their shapes, tools and
 * their images, tool lists, an Excel import and cut data. Each constructor stores its arguments in
 * internal fields or properties, and the handler MediatR resolves for the IRequest type reads them
 * back. Failures are ResponseError, the string form of ControllerExtensions.ResponseError, such as
 * the 400 errors ToolHandling.Fail builds. Create-or-update and copy requests answer an int,
 * deletions and in-place changes answer Unit, and the import answers a sequence of strings. Unlike
 * the process requests, none of these is marked Serializable.
 */
using System.Collections.Generic;
using System.IO;
using MediatR;
using Microsoft.FSharp.Core;
using LanriNor.Share.Tool;
using ResponseError = LanriNor.Server.ControllerExtensions.ResponseError<string>;
using Unit = Microsoft.FSharp.Core.Unit;

namespace LanriNor.Server.Domain
{
    /// create or update Class Group 1
    public class CreateOrUpdateClassGruop1 : IRequest<FSharpResult<int, ResponseError>>
    {
        /// <summary>
        /// Each of the three class group levels has its own request and data type, so data for one
        /// level cannot be passed in a request for another.
        /// </summary>
        internal ClassGroups1Cuo data;

        public CreateOrUpdateClassGruop1(ClassGroups1Cuo data)
        {
            this.data = data;
        }

        public ClassGroups1Cuo Data => data;
    }

    /// delete Class Group 1
    public class DeleteClassGroup1 : IRequest<FSharpResult<Unit, ResponseError>>
    {
        internal int nr;

        public DeleteClassGroup1(int nr)
        {
            this.nr = nr;
        }

        public int Nr => nr;
    }

    /// create or update Class Group 2
    public class CreateOrUpdateClassGruop2 : IRequest<FSharpResult<int, ResponseError>>
    {
        internal ClassGroups2Cuo data;

        public CreateOrUpdateClassGruop2(ClassGroups2Cuo data)
        {
            this.data = data;
        }

        public ClassGroups2Cuo Data => data;
    }

    /// delete Class Group 2
    public class DeleteClassGroup2 : IRequest<FSharpResult<Unit, ResponseError>>
    {
        internal int nr;

        public DeleteClassGroup2(int nr)
        {
            this.nr = nr;
        }

        public int Nr => nr;
    }

    /// create or update Class Group 3
    public class CreateOrUpdateClassGruop3 : IRequest<FSharpResult<int, ResponseError>>
    {
        internal ClassGroups3Cuo data;

        public CreateOrUpdateClassGruop3(ClassGroups3Cuo data)
        {
            this.data = data;
        }

        public ClassGroups3Cuo Data => data;
    }

    /// delete Class Group 3
    public class DeleteClassGroup3 : IRequest<FSharpResult<Unit, ResponseError>>
    {
        internal int nr;

        public DeleteClassGroup3(int nr)
        {
            this.nr = nr;
        }

        public int Nr => nr;
    }

    /// create or update part
    public class CreateOrUpdatePart : IRequest<FSharpResult<int, ResponseError>>
    {
        /// <summary>
        /// The part requests that write carry the acting user, whereas DeletePart carries only the
        /// id.
        /// </summary>
        internal string user;
        internal PartCuo part;

        public CreateOrUpdatePart(string user, PartCuo part)
        {
            this.user = user;
            this.part = part;
        }

        public PartCuo Part => part;

        public string User => user;
    }

    /// delete part by id
    public class DeletePart : IRequest<FSharpResult<Unit, ResponseError>>
    {
        internal int id;

        public DeletePart(int id)
        {
            this.id = id;
        }

        public int Id => id;
    }

    /// update Part shape
    public class UpdatePartShape : IRequest<FSharpResult<Unit, ResponseError>>
    {
        internal string user;
        internal string name;
        /// <summary>
        /// The constructor's partId argument is stored here and read back as PartId, so the field
        /// name and the property name differ.
        /// </summary>
        internal int id;
        /// <summary>
        /// The stream is held as given and is not read, copied or disposed here; reading Content
        /// consumes it, so a stream that cannot seek can be read only once.
        /// </summary>
        internal Stream content;

        /// <summary>
        /// The argument order is user, partId, name, content, while UpdateToolImage takes nr, name,
        /// user, content; user and name are both strings, so a swapped call still compiles.
        /// </summary>
        public UpdatePartShape(string user, int partId, string name, Stream content)
        {
            this.user = user;
            this.id = partId;
            this.name = name;
            this.content = content;
        }

        public int PartId => id;

        public string Name => name;

        public string User => user;

        public Stream Content => content;
    }

    /// create or update tool
    public class CreateOrUpdateTool : IRequest<FSharpResult<int, ResponseError>>
    {
        internal string user;
        internal ToolCuo assembly;

        /// <summary>
        /// The tool data comes before the user here, which is the reverse of CreateOrUpdatePart's
        /// order.
        /// </summary>
        public CreateOrUpdateTool(ToolCuo assembly, string user)
        {
            this.assembly = assembly;
            this.user = user;
        }

        /// <summary>
        /// ToolCuo is the type ToolHandling.CopyFrom reads a tool's fields from, and it signs the
        /// tool with a user like the one held here.
        /// </summary>
        public ToolCuo Assembly => assembly;

        public string User => user;
    }

    /// delete tool by nr
    public class DeleteTool : IRequest<FSharpResult<Unit, ResponseError>>
    {
        internal int nr;

        public DeleteTool(int nr)
        {
            this.nr = nr;
        }

        public int Nr => nr;
    }

    /// update imaeg of tool
    public class UpdateToolImage : IRequest<FSharpResult<Unit, ResponseError>>
    {
        internal string user;
        internal int nr;
        internal string name;
        internal Stream content;

        public UpdateToolImage(int nr, string name, string user, Stream content)
        {
            this.nr = nr;
            this.name = name;
            this.user = user;
            this.content = content;
        }

        public int Nr => nr;

        public string Name => name;

        public string User => user;

        public Stream Content => content;
    }

    /// Add or Remove Part to Tool list
    public class AddOrRemovePartFromTool : IRequest<FSharpResult<Unit, ResponseError>>
    {
        internal int toolNr;
        internal int partId;

        /// <summary>
        /// One request covers both adding and removing, chosen by isRemoving; position is an F#
        /// option, and its None arrives here as null.
        /// </summary>
        public AddOrRemovePartFromTool(int toolNr, int partId, FSharpOption<short> position, bool isRemoving)
        {
            this.toolNr = toolNr;
            this.partId = partId;
            Position = position;
            IsRemoving = isRemoving;
        }

        public int ToolNr => toolNr;

        public int PartId => partId;

        /// <summary>
        /// Unlike toolNr and partId, Position and IsRemoving have public setters, so they can still
        /// change after the request is built.
        /// </summary>
        public FSharpOption<short> Position { get; set; }

        public bool IsRemoving { get; set; }
    }

    /// create or update tool list
    public class CreateOrUpdateToolList : IRequest<FSharpResult<int, ResponseError>>
    {
        internal string user;
        internal ToolListCuo toolList;

        public CreateOrUpdateToolList(ToolListCuo toolList, string user)
        {
            this.toolList = toolList;
            this.user = user;
        }

        public ToolListCuo ToolList => toolList;

        public string User => user;
    }

    /// delete tool list by nr
    public class DeleteToolList : IRequest<FSharpResult<Unit, ResponseError>>
    {
        internal int nr;

        public DeleteToolList(int nr)
        {
            this.nr = nr;
        }

        public int Nr => nr;
    }

    /// Add, Update or Remove Tool from Tool list
    public class AddUpdateOrRemoveToolFromToolList : IRequest<FSharpResult<Unit, ResponseError>>
    {
        internal int toolNr;
        internal int toolListNr;

        /// <summary>
        /// Info, isRemoving and nr are carried whichever action is meant; Info and nr are F#
        /// options that may be None, which is null here.
        /// </summary>
        public AddUpdateOrRemoveToolFromToolList(int toolNr, int toolListNr, FSharpOption<ToolListToolUpdateDto> info, bool isRemoving, FSharpOption<int> nr)
        {
            this.toolNr = toolNr;
            this.toolListNr = toolListNr;
            Info = info;
            IsRemoving = isRemoving;
            Nr = nr;
        }

        public int ToolListNr => toolListNr;

        public int ToolNr => toolNr;

        public FSharpOption<ToolListToolUpdateDto> Info { get; set; }

        public bool IsRemoving { get; set; }

        /// <summary>
        /// Nr has no setter, so only the constructor fixes it, whereas Info and IsRemoving stay
        /// settable.
        /// </summary>
        public FSharpOption<int> Nr { get; }
    }

    /// copy the specific tool list
    public class CopyToolList : IRequest<FSharpResult<int, ResponseError>>
    {
        internal int toolListNr;
        internal CopyToolListDto data;

        public CopyToolList(int toolListNr, CopyToolListDto data)
        {
            this.toolListNr = toolListNr;
            this.data = data;
        }

        /// <summary>
        /// The source list number is exposed as Nr rather than ToolListNr, and the copy details
        /// come through Data.
        /// </summary>
        public int Nr => toolListNr;

        public CopyToolListDto Data => data;
    }

    /// import tool by excel
    public class ImportToolByExcel : IRequest<FSharpResult<IEnumerable<string>, ResponseError>>
    {
        /// <summary>
        /// The file is kept only as a string; on success the handler answers with a sequence of
        /// strings rather than a number.
        /// </summary>
        internal string file;

        public ImportToolByExcel(string file)
        {
            this.file = file;
        }

        public string File => file;
    }

    /// create or update CutData
    public class CreateOrUpdateCutData : IRequest<FSharpResult<int, ResponseError>>
    {
        internal CutDataCuo data;

        public CreateOrUpdateCutData(CutDataCuo data)
        {
            this.data = data;
        }

        public CutDataCuo Data => data;
    }

    /// delete CutData by Nr
    public class DeleteCutData : IRequest<FSharpResult<Unit, ResponseError>>
    {
        internal int nr;

        public DeleteCutData(int nr)
        {
            this.nr = nr;
        }

        public int Nr => nr;
    }
}
