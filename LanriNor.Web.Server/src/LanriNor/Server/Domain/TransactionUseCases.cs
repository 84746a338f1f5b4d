/*
 * Defines the request messages for MediatR covering NC folders and files, CNC runs, presetting,
 * logistics transactions, commissions, suppliers, roles, shopping items, site parts, cost centers,
 * locations and reports. Each request class is an immutable holder: its constructor stores the
 * arguments in internal fields and read-only properties expose them. The IRequest type argument
 * fixes the reply: most succeed with Unit or int inside an FSharpResult whose error case is
 * ResponseError<string>, while a few return a TransactResult, a query or a string.
 * SendPressetingTarget is a closed two-case union with hand-written structural equality, hashing
 * and ordering, carried inside SendPresetting.
 */
using Unit = Microsoft.FSharp.Core.Unit;
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using Microsoft.FSharp.Core;
using MediatR;
using static LanriNor.Share.Reports;
using LanriNor.Share.LogisticsTransaction;
using LanriNor.Share.CNC;
using LanriNor.Share.Logistics;
using LanriNor.Data;
using LanriNor.Share.SitePart;
using LanriNor.Share.Process;

namespace LanriNor.Server.Domain
{
    /// <summary>
    /// Two-case union: a Tool or a ToolList, each holding one int. Equality, hashing and ordering
    /// all go through Tag and CaseNr, so two instances of the same case with the same number are
    /// interchangeable as dictionary keys and sort together.
    /// </summary>
    [Serializable]
    public abstract class SendPressetingTarget : IEquatable<SendPressetingTarget>, IStructuralEquatable, IComparable<SendPressetingTarget>, IComparable, IStructuralComparable
    {
        /// <summary>
        /// The internal constructor keeps new subclasses inside this assembly. CaseNr casts
        /// anything that is not a Tool to ToolList, so Tool and ToolList must stay the only cases.
        /// </summary>
        internal SendPressetingTarget()
        {
        }

        public static SendPressetingTarget NewTool(int nr) => new Tool(nr);

        public static SendPressetingTarget NewToolList(int nr) => new ToolList(nr);

        public bool IsTool => this is Tool;

        public bool IsToolList => this is ToolList;

        /// <summary>
        /// Tool maps to 0 and ToolList to 1, which puts every Tool ahead of every ToolList in
        /// CompareTo and also feeds the hash.
        /// </summary>
        public int Tag => this is ToolList ? 1 : 0;

        /// <summary>
        /// Reads _nr from whichever case this is. Any third subclass would throw
        /// InvalidCastException here.
        /// </summary>
        private int CaseNr => this is Tool tool ? tool._nr : ((ToolList)this)._nr;

        public override string ToString() => IsTool ? $"Tool {CaseNr}" : $"ToolList {CaseNr}";

        /// <summary>
        /// Orders by case first and then by number, and a non-null value sorts after null. For
        /// example, Tool 9 against ToolList 1 returns 0 - 1 = -1, and Tool 3 against Tool 7 returns
        /// 0 - 1 = -1. Numbers are compared rather than subtracted, so extreme values cannot
        /// overflow into the wrong sign.
        /// </summary>
        public int CompareTo(SendPressetingTarget obj)
        {
            if (obj is null)
            {
                return 1;
            }
            int thisTag = Tag;
            int otherTag = obj.Tag;
            if (thisTag != otherTag)
            {
                return thisTag - otherTag;
            }
            int k = CaseNr;
            int m = obj.CaseNr;
            return (k > m ? 1 : 0) - (k < m ? 1 : 0);
        }

        /// <summary>
        /// An argument that is not a SendPressetingTarget throws InvalidCastException, while null
        /// casts to null and yields 1.
        /// </summary>
        public int CompareTo(object obj) => CompareTo((SendPressetingTarget)obj);

        /// <summary>
        /// The supplied comparer is ignored, so ordering is always by Tag and then by number.
        /// </summary>
        public int CompareTo(object obj, IComparer comp) => CompareTo((SendPressetingTarget)obj);

        /// <summary>
        /// Combines a fixed seed, the number and a tag mix of (tag &lt;&lt; 6) + (tag &gt;&gt; 2),
        /// and ignores the comparer. For example, Tool 5 gives -1640531527 + 5 = -1640531522, and
        /// ToolList 5 adds 64 to give -1640531458.
        /// </summary>
        public int GetHashCode(IEqualityComparer comp)
        {
            int tag = Tag;
            return -1640531527 + (CaseNr + ((tag << 6) + (tag >> 2)));
        }

        /// <summary>
        /// Sealed together with Equals so that no subclass can break the rule that equal values
        /// share a hash code.
        /// </summary>
        public sealed override int GetHashCode() => GetHashCode(LanguagePrimitives.GenericEqualityComparer);

        /// <summary>
        /// Equal only when both the case and the number match, so Tool 4 differs from ToolList 4.
        /// Null is never equal.
        /// </summary>
        public bool Equals(SendPressetingTarget obj)
        {
            if (obj is null)
            {
                return false;
            }
            return Tag == obj.Tag && CaseNr == obj.CaseNr;
        }

        /// <summary>
        /// The comparer is ignored here as well, which keeps this overload consistent with the
        /// plain Equals.
        /// </summary>
        public bool Equals(SendPressetingTarget obj, IEqualityComparer comp) => Equals(obj);

        public bool Equals(object obj, IEqualityComparer comp) => obj is SendPressetingTarget other && Equals(other);

        /// <summary>
        /// Null or any other type returns false instead of throwing.
        /// </summary>
        public sealed override bool Equals(object obj) => obj is SendPressetingTarget other && Equals(other);

        /// <summary>
        /// Case whose number is exposed through Nr. Instances are created through NewTool.
        /// </summary>
        [Serializable]
        public class Tool : SendPressetingTarget
        {
            /// <summary>
            /// Read directly by CaseNr for equality, ordering and hashing.
            /// </summary>
            internal readonly int _nr;

            internal Tool(int nr)
            {
                _nr = nr;
            }

            public int Nr => _nr;
        }

        /// <summary>
        /// Case whose number is exposed through Nr. Instances are created through NewToolList.
        /// </summary>
        [Serializable]
        public class ToolList : SendPressetingTarget
        {
            internal readonly int _nr;

            internal ToolList(int nr)
            {
                _nr = nr;
            }

            public int Nr => _nr;
        }
    }

    /// <summary>
    /// Pairs a presetting target with a file name. It succeeds with Unit or fails with a string
    /// error.
    /// </summary>
    [Serializable]
    public class SendPresetting : IRequest<FSharpResult<Unit, ControllerExtensions.ResponseError<string>>>
    {
        internal SendPressetingTarget target;
        internal string presettingFileName;

        public SendPresetting(SendPressetingTarget target, string presettingFileName)
        {
            this.target = target;
            this.presettingFileName = presettingFileName;
        }

        public SendPressetingTarget Target => target;

        public string PresettingFileName => presettingFileName;
    }

    /// 更新NC资料夹
    [Serializable]
    public class UpdateNCFolder : IRequest<FSharpResult<Unit, ControllerExtensions.ResponseError<string>>>
    {
        internal int nr;
        internal NCFolderUpdateDto data;

        public UpdateNCFolder(int nr, NCFolderUpdateDto data)
        {
            this.nr = nr;
            this.data = data;
        }

        public int Nr => nr;

        public NCFolderUpdateDto Data => data;
    }

    /// 更新NC档案
    [Serializable]
    public class UpdateNCFile : IRequest<FSharpResult<Unit, ControllerExtensions.ResponseError<string>>>
    {
        internal string user;
        internal int nr;
        internal NCFileUpdateDto data;

        public UpdateNCFile(string user, int nr, NCFileUpdateDto data)
        {
            this.user = user;
            this.nr = nr;
            this.data = data;
        }

        public string User => user;

        public int Nr => nr;

        public NCFileUpdateDto Data => data;
    }

    [Serializable]
    public class DeleteNCFile : IRequest<FSharpResult<Unit, ControllerExtensions.ResponseError<string>>>
    {
        internal int nr;

        public DeleteNCFile(int nr)
        {
            this.nr = nr;
        }

        public int Nr => nr;
    }

    [Serializable]
    public class UploadNCFile : IRequest<FSharpResult<Unit, ControllerExtensions.ResponseError<string>>>
    {
        internal string user;
        /// <summary>
        /// Number of the NC folder that receives the uploaded file.
        /// </summary>
        internal int ncFolderNr;
        internal string fileName;
        internal byte[] fileContent;

        public UploadNCFile(string user, int ncFolderNr, string fileName, byte[] fileContent)
        {
            this.user = user;
            this.ncFolderNr = ncFolderNr;
            this.fileName = fileName;
            this.fileContent = fileContent;
        }

        public string User => user;

        public int NCFolderNr => ncFolderNr;

        public string FileName => fileName;

        public byte[] FileContent => fileContent;
    }

    [Serializable]
    public class UploadNCFileToolList : IRequest<FSharpResult<Unit, ControllerExtensions.ResponseError<string>>>
    {
        internal string user;
        internal int toolListNr;
        internal int ncFolderNr;

        /// <summary>
        /// The constructor takes toolListNr before ncFolderNr, so callers passing two ints
        /// positionally must keep that order.
        /// </summary>
        public UploadNCFileToolList(string user, int toolListNr, int ncFolderNr)
        {
            this.user = user;
            this.toolListNr = toolListNr;
            this.ncFolderNr = ncFolderNr;
        }

        public string User => user;

        public int NCFolderNr => ncFolderNr;

        public int ToolListNr => toolListNr;
    }

    [Serializable]
    public class RunCNCInterface : IRequest<FSharpResult<Unit, ControllerExtensions.ResponseError<string>>>
    {
        internal int portNr;
        /// <summary>
        /// Left as an option so that callers can omit it. IsOutCmd resolves it.
        /// </summary>
        internal FSharpOption<bool> isOutCmd;
        internal int fileNr;

        public RunCNCInterface(int portNr, FSharpOption<bool> isOutCmd, int fileNr)
        {
            this.portNr = portNr;
            this.isOutCmd = isOutCmd;
            this.fileNr = fileNr;
        }

        public int FileNr => fileNr;

        public int PortNr => portNr;

        /// <summary>
        /// An absent option (None) resolves to false.
        /// </summary>
        public bool IsOutCmd => Operators.DefaultArg(isOutCmd, false);
    }

    [Serializable]
    public class RunSpecialFunction : IRequest<FSharpResult<Unit, ControllerExtensions.ResponseError<string>>>
    {
        internal int ncFolderNr;

        public RunSpecialFunction(int ncFolderNr)
        {
            this.ncFolderNr = ncFolderNr;
        }

        public int NCFolderNr => ncFolderNr;
    }

    [Serializable]
    public class LogisticsTransact : IRequest<TransactResult>
    {
        /// <summary>
        /// Optional on input. UseTransaction supplies the default.
        /// </summary>
        internal FSharpOption<bool> useTransaction;
        internal IEnumerable<UnValidatedActionDto> actions;

        public LogisticsTransact(IEnumerable<UnValidatedActionDto> actions, FSharpOption<bool> useTransaction)
        {
            this.useTransaction = useTransaction;
            this.actions = actions;
        }

        public IEnumerable<UnValidatedActionDto> Actions => actions;

        /// <summary>
        /// An absent option resolves to true, so actions run inside a transaction unless the caller
        /// passes false explicitly.
        /// </summary>
        public bool UseTransaction => Operators.DefaultArg(useTransaction, true);
    }

    [Serializable]
    public class CreateOrUpdateCommission : IRequest<FSharpResult<int, ControllerExtensions.ResponseError<string>>>
    {
        internal int toNr;
        internal PurchaseOrderCuo po;
        internal int fromNr;

        /// <summary>
        /// The constructor order is (fromNr, toNr, po), while the fields are assigned in a
        /// different order. FromCostCenterNr and ToCostCenterNr expose the two numbers without
        /// mixing them up.
        /// </summary>
        public CreateOrUpdateCommission(int fromNr, int toNr, PurchaseOrderCuo po)
        {
            this.toNr = toNr;
            this.po = po;
            this.fromNr = fromNr;
        }

        public int FromCostCenterNr => fromNr;

        public int ToCostCenterNr => toNr;

        public PurchaseOrderCuo PO => po;
    }

    [Serializable]
    public class CloseCommission : IRequest<FSharpResult<Unit, ControllerExtensions.ResponseError<string>>>
    {
        internal string userName;
        internal int nr;

        /// <summary>
        /// The number comes first and the user name second, which is the reverse of how the fields
        /// are declared.
        /// </summary>
        public CloseCommission(int nr, string userName)
        {
            this.userName = userName;
            this.nr = nr;
        }

        public int Nr => nr;

        public string UserName => userName;
    }

    [Serializable]
    public class CreateOrUpdateSupplier : IRequest<FSharpResult<int, ControllerExtensions.ResponseError<string>>>
    {
        internal SupplierCuo data;

        public CreateOrUpdateSupplier(SupplierCuo data)
        {
            this.data = data;
        }

        public SupplierCuo Data => data;
    }

    [Serializable]
    public class DeleteSupplier : IRequest<FSharpResult<Unit, ControllerExtensions.ResponseError<string>>>
    {
        internal int nr;

        public DeleteSupplier(int nr)
        {
            this.nr = nr;
        }

        public int Nr => nr;
    }

    [Serializable]
    public class CreateOrUpdateRoleActionAccount : IRequest<FSharpResult<int, ControllerExtensions.ResponseError<string>>>
    {
        internal RoleActionAccountCuo data;

        public CreateOrUpdateRoleActionAccount(RoleActionAccountCuo data)
        {
            this.data = data;
        }

        public RoleActionAccountCuo Data => data;
    }

    [Serializable]
    public class DeleteRoleActionAccount : IRequest<FSharpResult<Unit, ControllerExtensions.ResponseError<string>>>
    {
        internal int nr;

        public DeleteRoleActionAccount(int nr)
        {
            this.nr = nr;
        }

        public int Nr => nr;
    }

    [Serializable]
    public class UpdateShoppingItems : IRequest<FSharpResult<Unit, ControllerExtensions.ResponseError<string>>>
    {
        internal IEnumerable<UpdateShoppingItemsDto> actions;

        public UpdateShoppingItems(IEnumerable<UpdateShoppingItemsDto> actions)
        {
            this.actions = actions;
        }

        public IEnumerable<UpdateShoppingItemsDto> Actions => actions;
    }

    [Serializable]
    public class DeleteShoppingItem : IRequest<FSharpResult<Unit, ControllerExtensions.ResponseError<string>>>
    {
        internal int nr;

        public DeleteShoppingItem(int nr)
        {
            this.nr = nr;
        }

        public int Nr => nr;
    }

    [Serializable]
    public class QuerySitePartsUnderMinStock : IRequest<IQueryable<SiteParts>>
    {
        /// <summary>
        /// Site whose parts are queried.
        /// </summary>
        internal int siteNr;

        public QuerySitePartsUnderMinStock(int siteNr)
        {
            this.siteNr = siteNr;
        }

        public int SiteNr => siteNr;
    }

    [Serializable]
    public class GenerateTransactionReport : IRequest<string>
    {
        internal GenerateTransactionReq data;

        public GenerateTransactionReport(GenerateTransactionReq data)
        {
            this.data = data;
        }

        public GenerateTransactionReq Data => data;
    }

    [Serializable]
    public class CreateOrUpdateSitePart : IRequest<FSharpResult<Unit, ControllerExtensions.ResponseError<string>>>
    {
        internal SitePartCuo data;

        public CreateOrUpdateSitePart(SitePartCuo data)
        {
            this.data = data;
        }

        public SitePartCuo Data => data;
    }

    [Serializable]
    public class CreateOrUpdateCostCenter : IRequest<FSharpResult<int, ControllerExtensions.ResponseError<string>>>
    {
        internal CostCenter data;

        public CreateOrUpdateCostCenter(CostCenter data)
        {
            this.data = data;
        }

        public CostCenter Data => data;
    }

    [Serializable]
    public class DeleteCostCenter : IRequest<FSharpResult<Unit, ControllerExtensions.ResponseError<string>>>
    {
        internal int nr;

        public DeleteCostCenter(int nr)
        {
            this.nr = nr;
        }

        public int Nr => nr;
    }

    [Serializable]
    public class CreateOrUpdateLocation : IRequest<FSharpResult<int, ControllerExtensions.ResponseError<string>>>
    {
        internal LocationCuo data;

        public CreateOrUpdateLocation(LocationCuo data)
        {
            this.data = data;
        }

        public LocationCuo Data => data;
    }

    [Serializable]
    public class DeleteLocation : IRequest<FSharpResult<Unit, ControllerExtensions.ResponseError<string>>>
    {
        /// <summary>
        /// Locations are addressed by id, whereas the other delete requests take nr.
        /// </summary>
        internal int id;

        public DeleteLocation(int id)
        {
            this.id = id;
        }

        public int Id => id;
    }

    /// <summary>Deletes the finished bookings (state Done) of the history.</summary>
    [Serializable]
    public class ClearTransactionHistory : IRequest<FSharpResult<Unit, ControllerExtensions.ResponseError<string>>>
    {
    }
}
