/*
 * MediatR request messages for process work: each constructor stores the caller's values in
 * internal fields, and read-only properties hand them to whichever handler MediatR resolves for
 * the IRequest type. That type argument fixes the answer: an FSharpResult with
 * ResponseError<string> on the failure side, and on success an int for the three create-or-update
 * requests, a transfer response, a list of predicted items, or Unit (null on the C# side) for the
 * upload, the deletions, job duplo creation and the partial update. Every class is marked
 * Serializable, and its internal fields are the state that serialization carries.
 */
using Unit = Microsoft.FSharp.Core.Unit;
using System;
using Microsoft.FSharp.Collections;
using Microsoft.FSharp.Core;
using MediatR;
using LanriNor.Share.Process;

namespace LanriNor.Server.Domain
{
    // The process requests ProcessController sends (places, jobs, job duplos, tool duplos,
    // transfer, new-duplo prediction), in the shapes its calls give them.

    [Serializable]
    public class UploadLocationImage : IRequest<FSharpResult<Unit, ControllerExtensions.ResponseError<string>>>
    {
        /// <summary>
        /// Internal rather than private, so other code in this assembly can read or replace these
        /// values after construction; Id and Data only read them.
        /// </summary>
        internal int id;
        /// <summary>
        /// The array is stored as passed and not copied, so any later change the caller makes to it
        /// shows through Data.
        /// </summary>
        internal byte[] data;

        public UploadLocationImage(int id, byte[] data)
        {
            this.id = id;
            this.data = data;
        }

        public int Id => id;
        public byte[] Data => data;
    }

    [Serializable]
    public class CreateOrUpdateLocationPlace : IRequest<FSharpResult<int, ControllerExtensions.ResponseError<string>>>
    {
        internal LocationPlaceCuo data;

        public CreateOrUpdateLocationPlace(LocationPlaceCuo data)
        {
            this.data = data;
        }

        public LocationPlaceCuo Data => data;
    }

    [Serializable]
    public class DeleteLocationPlace : IRequest<FSharpResult<Unit, ControllerExtensions.ResponseError<string>>>
    {
        internal int id;

        public DeleteLocationPlace(int id)
        {
            this.id = id;
        }

        public int Id => id;
    }

    [Serializable]
    public class CreateOrUpdateJob : IRequest<FSharpResult<int, ControllerExtensions.ResponseError<string>>>
    {
        internal JobCuo data;

        public CreateOrUpdateJob(JobCuo data)
        {
            this.data = data;
        }

        public JobCuo Data => data;
    }

    [Serializable]
    public class DeleteJob : IRequest<FSharpResult<Unit, ControllerExtensions.ResponseError<string>>>
    {
        internal int id;

        public DeleteJob(int id)
        {
            this.id = id;
        }

        public int Id => id;
    }

    [Serializable]
    public class CreateJobDuplos : IRequest<FSharpResult<Unit, ControllerExtensions.ResponseError<string>>>
    {
        internal int jobId;
        /// <summary>
        /// An F# list is immutable, so duplos cannot be added to or removed from this request once
        /// it is built; an empty list is still a valid value.
        /// </summary>
        internal FSharpList<JobDuploCuo> data;

        public CreateJobDuplos(int jobId, FSharpList<JobDuploCuo> data)
        {
            this.jobId = jobId;
            this.data = data;
        }

        public int JobId => jobId;
        public FSharpList<JobDuploCuo> Data => data;
    }

    [Serializable]
    public class DeleteJobDuplo : IRequest<FSharpResult<Unit, ControllerExtensions.ResponseError<string>>>
    {
        internal int id;

        public DeleteJobDuplo(int id)
        {
            this.id = id;
        }

        public int Id => id;
    }

    [Serializable]
    public class CreateOrUpdateToolDuplo : IRequest<FSharpResult<int, ControllerExtensions.ResponseError<string>>>
    {
        /// <summary>
        /// The tool duplo requests that change data (this one, the partial update and the transfer)
        /// carry the acting user, while DeleteToolDuplo and the job requests carry none.
        /// </summary>
        internal string user;
        internal ToolDuploCuo data;

        public CreateOrUpdateToolDuplo(string user, ToolDuploCuo data)
        {
            this.user = user;
            this.data = data;
        }

        public string User => user;
        public ToolDuploCuo Data => data;
    }

    [Serializable]
    public class UpdateToolDuploPartial : IRequest<FSharpResult<Unit, ControllerExtensions.ResponseError<string>>>
    {
        internal string user;
        /// <summary>
        /// Unlike CreateOrUpdateToolDuplo, the target id travels separately from the data, and
        /// success answers Unit rather than a number.
        /// </summary>
        internal int id;
        internal ToolDuploPartialDto data;

        public UpdateToolDuploPartial(string user, int id, ToolDuploPartialDto data)
        {
            this.user = user;
            this.id = id;
            this.data = data;
        }

        public string User => user;
        public int Id => id;
        public ToolDuploPartialDto Data => data;
    }

    [Serializable]
    public class DeleteToolDuplo : IRequest<FSharpResult<Unit, ControllerExtensions.ResponseError<string>>>
    {
        internal int id;

        public DeleteToolDuplo(int id)
        {
            this.id = id;
        }

        public int Id => id;
    }

    /// <summary>Moves a tool duplo to a location or a place; answers where it is now.</summary>
    [Serializable]
    public class TransferToolDuplo : IRequest<FSharpResult<ToolDuploTransferResp, ControllerExtensions.ResponseError<string>>>
    {
        internal string user;
        internal ToolDuploTransferReq data;

        public TransferToolDuplo(string user, ToolDuploTransferReq data)
        {
            this.user = user;
            this.data = data;
        }

        public string User => user;
        public ToolDuploTransferReq Data => data;
    }

    /// <summary>The new duplos the jobs under a location need before a time, per job and tool.</summary>
    [Serializable]
    public class PredictFactoryNewDuplos : IRequest<FSharpResult<FSharpList<PredictedFactoryNewDuploResultItem>, ControllerExtensions.ResponseError<string>>>
    {
        /// <summary>
        /// Exposed as Query rather than Data, unlike the other requests in this file.
        /// </summary>
        internal PredictFactoryNewDuplosReq query;

        public PredictFactoryNewDuplos(PredictFactoryNewDuplosReq query)
        {
            this.query = query;
        }

        public PredictFactoryNewDuplosReq Query => query;
    }
}
