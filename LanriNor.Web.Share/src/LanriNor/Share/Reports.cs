/*
 * Defines shared report types as closed sets of cases (categories, subcategories, report kinds,
 * tree items) and record-like types (file data, tree bundles, queries, transaction requests), each
 * with its own equality, hashing and ordering. ReportsTreeBundle.FromFlatSource keeps flat lines
 * starting with "SystemReport:" or "UserReport:" and turns each into a FileData through
 * FileDataFromLine. It then hands them to buildReportsTree, which splits relative paths at
 * backslashes and recursively groups them into folder Nodes and file Leaves. The nested FSharpFunc
 * subclasses are the function objects passed to those list operations. CombineHash and HashOf are
 * shared by the multi-field GetHashCode methods.
 */
using System;
using System.Collections;
using Microsoft.FSharp.Collections;
using Microsoft.FSharp.Core;

namespace LanriNor.Share;

public static partial class Reports
{
  /// <summary>
  /// Five categories with tags 0 to 4, each a shared instance; equality, hashing and ordering use
  /// only the tag, so Part sorts first and Process last.
  /// </summary>
  public sealed class ReportsCategory : IEquatable<ReportsCategory>, IStructuralEquatable, IComparable<ReportsCategory>, IComparable, IStructuralComparable
  {
    internal readonly int _tag;

    internal ReportsCategory(int tag)
    {
      _tag = tag;
    }

    /// <summary>
    /// Each case is created once and reused; the Is* properties test the tag rather than reference
    /// identity.
    /// </summary>
    public static ReportsCategory Part { get; } = new ReportsCategory(0);

    public bool IsPart => Tag == 0;

    public static ReportsCategory Assembly { get; } = new ReportsCategory(1);

    public bool IsAssembly => Tag == 1;

    public static ReportsCategory ToolList { get; } = new ReportsCategory(2);

    public bool IsToolList => Tag == 2;

    public static ReportsCategory Stock { get; } = new ReportsCategory(3);

    public bool IsStock => Tag == 3;

    public static ReportsCategory Process { get; } = new ReportsCategory(4);

    public bool IsProcess => Tag == 4;

    public int Tag => _tag;

    /// <summary>
    /// Returns the shared ReportsCategoryLabel function, which maps a category to its numbered
    /// label, e.g. Stock to "6-Stock".
    /// </summary>
    public static FSharpFunc<ReportsCategory, string> getString => ReportsCategoryLabel.Instance;

    /// <summary>
    /// Tags lie in 0 to 4, so the difference cannot overflow; e.g. Assembly (1) against Stock (3)
    /// gives -2. A null argument returns 1, placing null first.
    /// </summary>
    public int CompareTo(ReportsCategory obj)
    {
      if (obj == null)
      {
        return 1;
      }

      return _tag - obj._tag;
    }

    /// <summary>
    /// The cast throws for a non-ReportsCategory argument, while null passes through and yields 1.
    /// </summary>
    public int CompareTo(object obj) => CompareTo((ReportsCategory)obj);

    /// <summary>
    /// The supplied comparer is ignored because the tag alone decides order.
    /// </summary>
    public int CompareTo(object obj, IComparer comp) => CompareTo((ReportsCategory)obj);

    /// <summary>
    /// The tag itself is the hash, so equal categories always hash equal.
    /// </summary>
    public int GetHashCode(IEqualityComparer comp) => _tag;

    public override int GetHashCode() => GetHashCode(LanguagePrimitives.GenericEqualityComparer);

    public bool Equals(ReportsCategory obj, IEqualityComparer comp) => obj != null && _tag == obj._tag;

    public bool Equals(object obj, IEqualityComparer comp) => obj is ReportsCategory other && Equals(other, comp);

    public bool Equals(ReportsCategory obj) => obj != null && _tag == obj._tag;

    public override bool Equals(object obj) => obj is ReportsCategory other && Equals(other);
  }

  /// <summary>
  /// Four subcategories with tags 0 to 3, compared and hashed by tag in the same way as
  /// ReportsCategory; PathSegment gives each a folder name.
  /// </summary>
  public sealed class ReportsSubCategory : IEquatable<ReportsSubCategory>, IStructuralEquatable, IComparable<ReportsSubCategory>, IComparable, IStructuralComparable
  {
    internal readonly int _tag;

    internal ReportsSubCategory(int tag)
    {
      _tag = tag;
    }

    public static ReportsSubCategory Duplos { get; } = new ReportsSubCategory(0);

    public bool IsDuplos => Tag == 0;

    public static ReportsSubCategory PO { get; } = new ReportsSubCategory(1);

    public bool IsPO => Tag == 1;

    public static ReportsSubCategory NetCalc { get; } = new ReportsSubCategory(2);

    public bool IsNetCalc => Tag == 2;

    public static ReportsSubCategory Unload { get; } = new ReportsSubCategory(3);

    public bool IsUnload => Tag == 3;

    public int Tag => _tag;

    /// <summary>
    /// Checks PO, NetCalc and Unload in turn and falls back to "Duplos", so Duplos and any other
    /// tag map to "Duplos"; PO maps to "Commission" rather than its own name.
    /// </summary>
    public string PathSegment
    {
      get
      {
        if (IsPO)
        {
          return "Commission";
        }

        if (IsNetCalc)
        {
          return "Net-Calc";
        }

        if (IsUnload)
        {
          return "Unload";
        }

        return "Duplos";
      }
    }

    /// <summary>
    /// Orders Duplos &lt; PO &lt; NetCalc &lt; Unload by tag difference, with null ranked first.
    /// </summary>
    public int CompareTo(ReportsSubCategory obj)
    {
      if (obj == null)
      {
        return 1;
      }

      return _tag - obj._tag;
    }

    public int CompareTo(object obj) => CompareTo((ReportsSubCategory)obj);

    public int CompareTo(object obj, IComparer comp) => CompareTo((ReportsSubCategory)obj);

    public int GetHashCode(IEqualityComparer comp) => _tag;

    public override int GetHashCode() => GetHashCode(LanguagePrimitives.GenericEqualityComparer);

    public bool Equals(ReportsSubCategory obj, IEqualityComparer comp) => obj != null && _tag == obj._tag;

    public bool Equals(object obj, IEqualityComparer comp) => obj is ReportsSubCategory other && Equals(other, comp);

    public bool Equals(ReportsSubCategory obj) => obj != null && _tag == obj._tag;

    public override bool Equals(object obj) => obj is ReportsSubCategory other && Equals(other);
  }

  // Represents report type (System or User)
  public abstract class ReportType : IEquatable<ReportType>, IStructuralEquatable, IComparable<ReportType>, IComparable, IStructuralComparable
  {
    /// <summary>
    /// The internal constructor limits subclassing to this assembly; SystemReport and UserReport
    /// are the cases defined here.
    /// </summary>
    internal ReportType()
    {
    }

    /// <summary>
    /// Factories for the two cases; IsSystemReport and IsUserReport test the runtime type.
    /// </summary>
    public static ReportType NewSystemReport(string path) => new SystemReport(path);

    public bool IsSystemReport => this is SystemReport;

    public static ReportType NewUserReport(string path) => new UserReport(path);

    public bool IsUserReport => this is UserReport;

    /// <summary>
    /// Anything that is not a UserReport reports tag 0, so SystemReport is 0 and UserReport is 1.
    /// </summary>
    public int Tag => this is UserReport ? 1 : 0;

    /// <summary>
    /// Treats anything that is not a SystemReport as a UserReport when reading the path.
    /// </summary>
    private static string PathOf(ReportType report) =>
      report is SystemReport systemReport ? systemReport.path : ((UserReport)report).path;

    /// <summary>
    /// Orders all system reports before all user reports, then by path; e.g. SystemReport "b"
    /// precedes UserReport "a" because tag 0 &lt; 1 decides before the paths are compared.
    /// </summary>
    public int CompareTo(ReportType obj)
    {
      if (obj == null)
      {
        return 1;
      }

      int thisTag = Tag;
      int objTag = obj.Tag;
      if (thisTag != objTag)
      {
        return thisTag - objTag;
      }

      // Ordinal comparison is culture-independent and case-sensitive, e.g. "Z" sorts before "a".
      return string.CompareOrdinal(PathOf(this), PathOf(obj));
    }

    public int CompareTo(object obj) => CompareTo((ReportType)obj);

    public int CompareTo(object obj, IComparer comp) => CompareTo((ReportType)obj);

    /// <summary>
    /// Mixes tag and path hash, so a system and a user report with the same path usually hash
    /// differently; a null path contributes 0.
    /// </summary>
    public int GetHashCode(IEqualityComparer comp) => CombineHash(Tag, HashOf(PathOf(this)));

    public override int GetHashCode() => GetHashCode(LanguagePrimitives.GenericEqualityComparer);

    /// <summary>
    /// Equal only when case and path both match, using ordinal string equality; the comparer is not
    /// consulted.
    /// </summary>
    public bool Equals(ReportType obj, IEqualityComparer comp) =>
      obj != null && Tag == obj.Tag && string.Equals(PathOf(this), PathOf(obj));

    public bool Equals(object obj, IEqualityComparer comp) => obj is ReportType other && Equals(other, comp);

    public bool Equals(ReportType obj) =>
      obj != null && Tag == obj.Tag && string.Equals(PathOf(this), PathOf(obj));

    public override bool Equals(object obj) => obj is ReportType other && Equals(other);

    /// <summary>
    /// Case holding a system report path; with its internal constructor it is built through
    /// NewSystemReport.
    /// </summary>
    public class SystemReport : ReportType
    {
      internal SystemReport(string path)
      {
        this.path = path;
      }

      public string path { get; }
    }

    /// <summary>
    /// Case holding a user report path; with its internal constructor it is built through
    /// NewUserReport.
    /// </summary>
    public class UserReport : ReportType
    {
      internal UserReport(string path)
      {
        this.path = path;
      }

      public string path { get; }
    }
  }

  // Represents a leaf or node in the tree
  public abstract class ReportTreeItem : IEquatable<ReportTreeItem>, IStructuralEquatable, IComparable<ReportTreeItem>, IComparable, IStructuralComparable
  {
    internal ReportTreeItem()
    {
    }

    /// <summary>
    /// A Node pairs its own FileData with an ordered child list; a Leaf holds only FileData.
    /// </summary>
    public static ReportTreeItem NewNode(FileData item1, FSharpList<ReportTreeItem> item2) => new Node(item1, item2);

    public bool IsNode => this is Node;

    public static ReportTreeItem NewLeaf(FileData item) => new Leaf(item);

    public bool IsLeaf => this is Leaf;

    /// <summary>
    /// Node is 0 and Leaf 1, so when sorting siblings every Node precedes every Leaf.
    /// </summary>
    public int Tag => this is Leaf ? 1 : 0;

    public int CompareTo(ReportTreeItem obj) => CompareTo(obj, LanguagePrimitives.GenericComparer);

    public int CompareTo(object obj) => CompareTo((ReportTreeItem)obj);

    /// <summary>
    /// Orders by case first, then Nodes by FileData and then element by element through their child
    /// lists, and Leaves by FileData alone.
    /// </summary>
    public int CompareTo(object obj, IComparer comp)
    {
      ReportTreeItem other = (ReportTreeItem)obj;
      if (other == null)
      {
        return 1;
      }

      int thisTag = Tag;
      int otherTag = other.Tag;
      if (thisTag != otherTag)
      {
        return thisTag - otherTag;
      }

      if (this is Node node)
      {
        Node otherNode = (Node)other;
        int result = node.Item1.CompareTo(otherNode.Item1, comp);
        if (result != 0)
        {
          return result;
        }

        // F# list comparison walks both lists in step and calls CompareTo on each child pair, so
        // whole subtrees are compared recursively.
        return node.Item2.CompareTo(otherNode.Item2, comp);
      }

      return ((Leaf)this).Item.CompareTo(((Leaf)other).Item, comp);
    }

    /// <summary>
    /// A Node folds its children's hash and then its FileData hash, starting from 0; a Leaf starts
    /// from 1, so a Leaf and a Node over the same data usually hash apart.
    /// </summary>
    public int GetHashCode(IEqualityComparer comp)
    {
      if (this is Node node)
      {
        int hash = 0;
        hash = CombineHash(hash, node.Item2.GetHashCode(comp));
        hash = CombineHash(hash, node.Item1.GetHashCode(comp));
        return hash;
      }

      return CombineHash(1, ((Leaf)this).Item.GetHashCode(comp));
    }

    public override int GetHashCode() => GetHashCode(LanguagePrimitives.GenericEqualityComparer);

    /// <summary>
    /// A null or different-case argument is rejected first, so the Node and Leaf casts below only
    /// see matching cases.
    /// </summary>
    public bool Equals(ReportTreeItem obj, IEqualityComparer comp)
    {
      if (obj == null || Tag != obj.Tag)
      {
        return false;
      }

      if (this is Node node)
      {
        Node otherNode = (Node)obj;
        return node.Item1.Equals(otherNode.Item1, comp) && node.Item2.Equals(otherNode.Item2, comp);
      }

      return ((Leaf)this).Item.Equals(((Leaf)obj).Item, comp);
    }

    public bool Equals(object obj, IEqualityComparer comp) => obj is ReportTreeItem other && Equals(other, comp);

    /// <summary>
    /// Same shape as the comparer overload, but uses default FileData equality and
    /// GenericEqualityER for the child list, which recurses into each child's equality.
    /// </summary>
    public bool Equals(ReportTreeItem obj)
    {
      if (obj == null || Tag != obj.Tag)
      {
        return false;
      }

      if (this is Node node)
      {
        Node otherNode = (Node)obj;
        return node.Item1.Equals(otherNode.Item1) && LanguagePrimitives.GenericEqualityER(node.Item2, otherNode.Item2);
      }

      return ((Leaf)this).Item.Equals(((Leaf)obj).Item);
    }

    public override bool Equals(object obj) => obj is ReportTreeItem other && Equals(other);

    /// <summary>
    /// Folder-like item: buildReportsTree fills Item1 with the folder name and an empty relative
    /// path, and Item2 with its children.
    /// </summary>
    public class Node : ReportTreeItem
    {
      internal Node(FileData item1, FSharpList<ReportTreeItem> item2)
      {
        Item1 = item1;
        Item2 = item2;
      }

      public FileData Item1 { get; }
      public FSharpList<ReportTreeItem> Item2 { get; }
    }

    /// <summary>
    /// File-like item whose Item keeps the file data after its folders have been peeled off the
    /// relative path.
    /// </summary>
    public class Leaf : ReportTreeItem
    {
      internal Leaf(FileData item)
      {
        Item = item;
      }

      public FileData Item { get; }
    }
  }

  // Represents file metadata
  public sealed class FileData : IEquatable<FileData>, IStructuralEquatable, IComparable<FileData>, IComparable, IStructuralComparable
  {
    /// <summary>
    /// Backing fields, read directly by SplitRelativePath and by the comparisons below.
    /// </summary>
    internal string fileName;
    internal string relativePathText;
    /// <summary>
    /// Null stands for None; FileDataFromLine sets it to Some of the whole source line.
    /// </summary>
    internal FSharpOption<string> fullPathOption;

    public string Name => fileName;
    public string RelativePath => relativePathText;
    public FSharpOption<string> FullPath => fullPathOption;

    public FileData(string name, string relativePath, FSharpOption<string> fullPath)
    {
      fileName = name;
      relativePathText = relativePath;
      fullPathOption = fullPath;
    }

    /// <summary>
    /// Builds a new empty instance on every read; instances compare equal to each other.
    /// </summary>
    public static FileData DefaultValue => new FileData("", "", null);

    public int CompareTo(FileData obj) => CompareTo(obj, LanguagePrimitives.GenericComparer);

    public int CompareTo(object obj) => CompareTo((FileData)obj);

    /// <summary>
    /// Ordinal order by Name, then RelativePath, then FullPath, where F# option ordering puts None
    /// before Some; e.g. two files both named "" compare by RelativePath, "a" before "b".
    /// </summary>
    public int CompareTo(object obj, IComparer comp)
    {
      FileData other = (FileData)obj;
      if (other == null)
      {
        return 1;
      }

      int result = string.CompareOrdinal(fileName, other.fileName);
      if (result != 0)
      {
        return result;
      }

      result = string.CompareOrdinal(relativePathText, other.relativePathText);
      if (result != 0)
      {
        return result;
      }

      return LanguagePrimitives.GenericComparisonWithComparer(comp, fullPathOption, other.fullPathOption);
    }

    /// <summary>
    /// Feeds the fields into CombineHash in reverse declaration order, FullPath first; null strings
    /// contribute 0.
    /// </summary>
    public int GetHashCode(IEqualityComparer comp)
    {
      int hash = 0;
      hash = CombineHash(hash, LanguagePrimitives.GenericHashWithComparer(comp, fullPathOption));
      hash = CombineHash(hash, HashOf(relativePathText));
      hash = CombineHash(hash, HashOf(fileName));
      return hash;
    }

    public override int GetHashCode() => GetHashCode(LanguagePrimitives.GenericEqualityComparer);

    /// <summary>
    /// Ordinal equality on both strings, then structural option equality, so Some "x" equals a
    /// separate Some "x".
    /// </summary>
    public bool Equals(FileData obj, IEqualityComparer comp) =>
      obj != null
      && string.Equals(fileName, obj.fileName)
      && string.Equals(relativePathText, obj.relativePathText)
      && LanguagePrimitives.GenericEqualityWithComparer(comp, fullPathOption, obj.fullPathOption);

    public bool Equals(object obj, IEqualityComparer comp) => obj is FileData other && Equals(other, comp);

    public bool Equals(FileData obj) =>
      obj != null
      && string.Equals(fileName, obj.fileName)
      && string.Equals(relativePathText, obj.relativePathText)
      && LanguagePrimitives.GenericEqualityER(fullPathOption, obj.fullPathOption);

    public override bool Equals(object obj) => obj is FileData other && Equals(other);
  }

  // Tree bundle structure
  public sealed class ReportsTreeBundle : IEquatable<ReportsTreeBundle>, IStructuralEquatable, IComparable<ReportsTreeBundle>, IComparable, IStructuralComparable
  {
    /// <summary>
    /// The two tree roots; FromFlatSource fills them with Nodes.
    /// </summary>
    internal ReportTreeItem systemTree;
    internal ReportTreeItem userTree;

    public ReportTreeItem SystemReportsTree => systemTree;
    public ReportTreeItem UserReportsTree => userTree;

    public ReportsTreeBundle(ReportTreeItem systemReportsTree, ReportTreeItem userReportsTree)
    {
      systemTree = systemReportsTree;
      userTree = userReportsTree;
    }

    /// <summary>
    /// Scans the same list twice, once per prefix; lines with neither prefix are dropped. Each tree
    /// is a Node with empty FileData, even when no line matches.
    /// </summary>
    public static ReportsTreeBundle FromFlatSource(FSharpList<string> sources) =>
      new ReportsTreeBundle(BuildTreeFromSources(sources, "SystemReport:"), BuildTreeFromSources(sources, "UserReport:"));

    public int CompareTo(ReportsTreeBundle obj) => CompareTo(obj, LanguagePrimitives.GenericComparer);

    public int CompareTo(object obj) => CompareTo((ReportsTreeBundle)obj);

    /// <summary>
    /// The system tree decides first; the user tree only breaks ties.
    /// </summary>
    public int CompareTo(object obj, IComparer comp)
    {
      ReportsTreeBundle other = (ReportsTreeBundle)obj;
      if (other == null)
      {
        return 1;
      }

      int result = systemTree.CompareTo(other.systemTree, comp);
      if (result != 0)
      {
        return result;
      }

      return userTree.CompareTo(other.userTree, comp);
    }

    /// <summary>
    /// Hashes the user tree first and then the system tree, giving a value that depends on order.
    /// </summary>
    public int GetHashCode(IEqualityComparer comp)
    {
      int hash = 0;
      hash = CombineHash(hash, userTree.GetHashCode(comp));
      hash = CombineHash(hash, systemTree.GetHashCode(comp));
      return hash;
    }

    public override int GetHashCode() => GetHashCode(LanguagePrimitives.GenericEqualityComparer);

    public bool Equals(ReportsTreeBundle obj, IEqualityComparer comp) =>
      obj != null && systemTree.Equals(obj.systemTree, comp) && userTree.Equals(obj.userTree, comp);

    public bool Equals(object obj, IEqualityComparer comp) => obj is ReportsTreeBundle other && Equals(other, comp);

    public bool Equals(ReportsTreeBundle obj) =>
      obj != null && systemTree.Equals(obj.systemTree) && userTree.Equals(obj.userTree);

    public override bool Equals(object obj) => obj is ReportsTreeBundle other && Equals(other);
  }

  // Represents a report query with properties typical of CLIMutable classes
  public sealed class ReportQuery : IEquatable<ReportQuery>, IStructuralEquatable, IComparable<ReportQuery>, IComparable, IStructuralComparable
  {
    /// <summary>
    /// Backing fields behind the settable properties; the comparisons and the hash read them
    /// directly.
    /// </summary>
    internal int siteNumber;
    internal string templateText;
    internal int userNumber;
    internal string reportKind;
    internal int[] idList;
    internal FSharpOption<Guid> guidValue;

    public int SiteNr
    {
      get => siteNumber;
      set => siteNumber = value;
    }

    public string Template
    {
      get => templateText;
      set => templateText = value;
    }

    public int UserId
    {
      get => userNumber;
      set => userNumber = value;
    }

    public string ReportType
    {
      get => reportKind;
      set => reportKind = value;
    }

    public int[] Ids
    {
      get => idList;
      set => idList = value;
    }

    public FSharpOption<Guid> Guid
    {
      get => guidValue;
      set => guidValue = value;
    }

    public ReportQuery(int siteNr, string template, int userId, string reportType, int[] ids, FSharpOption<Guid> guid)
    {
      siteNumber = siteNr;
      templateText = template;
      userNumber = userId;
      reportKind = reportType;
      idList = ids;
      guidValue = guid;
    }

    /// <summary>
    /// Leaves strings, Ids and Guid null and numbers 0; a null Guid is None.
    /// </summary>
    public ReportQuery()
    {
    }

    /// <summary>
    /// Site number decides first, then CompareQueries compares template, user id, report type, Ids
    /// and Guid in that order.
    /// </summary>
    public int CompareTo(ReportQuery obj)
    {
      if (obj == null)
      {
        return 1;
      }

      int result = siteNumber.CompareTo(obj.siteNumber);
      if (result != 0)
      {
        return result;
      }

      return CompareQueries(this, obj);
    }

    public int CompareTo(object obj) => CompareTo((ReportQuery)obj);

    /// <summary>
    /// Same order as the typed overload, but passes the caller's comparer on for Ids and Guid.
    /// </summary>
    public int CompareTo(object obj, IComparer comp)
    {
      ReportQuery other = (ReportQuery)obj;
      if (other == null)
      {
        return 1;
      }

      int result = siteNumber.CompareTo(other.siteNumber);
      if (result != 0)
      {
        return result;
      }

      return CompareQueriesWithComparer(comp, this, other);
    }

    /// <summary>
    /// Hashes fields in reverse declaration order, Guid first, through CombineHash; because the
    /// setters are public, the hash follows the current field values.
    /// </summary>
    public int GetHashCode(IEqualityComparer comp)
    {
      int hash = 0;
      hash = CombineHash(hash, LanguagePrimitives.GenericHashWithComparer(comp, guidValue));
      hash = CombineHash(hash, LanguagePrimitives.GenericHashWithComparer(comp, idList));
      hash = CombineHash(hash, HashOf(reportKind));
      hash = CombineHash(hash, userNumber);
      hash = CombineHash(hash, HashOf(templateText));
      hash = CombineHash(hash, siteNumber);
      return hash;
    }

    public override int GetHashCode() => GetHashCode(LanguagePrimitives.GenericEqualityComparer);

    /// <summary>
    /// Ids compare by content through F# generic equality, not by array reference, e.g. two
    /// separate arrays {1, 2} are equal.
    /// </summary>
    public bool Equals(ReportQuery obj, IEqualityComparer comp) =>
      obj != null
      && siteNumber == obj.siteNumber
      && string.Equals(templateText, obj.templateText)
      && userNumber == obj.userNumber
      && string.Equals(reportKind, obj.reportKind)
      && LanguagePrimitives.GenericEqualityWithComparer(comp, idList, obj.idList)
      && LanguagePrimitives.GenericEqualityWithComparer(comp, guidValue, obj.guidValue);

    public bool Equals(object obj, IEqualityComparer comp) => obj is ReportQuery other && Equals(other, comp);

    public bool Equals(ReportQuery obj) =>
      obj != null
      && siteNumber == obj.siteNumber
      && string.Equals(templateText, obj.templateText)
      && userNumber == obj.userNumber
      && string.Equals(reportKind, obj.reportKind)
      && LanguagePrimitives.GenericEqualityER(idList, obj.idList)
      && LanguagePrimitives.GenericEqualityER(guidValue, obj.guidValue);

    public override bool Equals(object obj) => obj is ReportQuery other && Equals(other);
  }

  /// <summary>
  /// Immutable request pairing a site number with an id list, ordered by site and then element by
  /// element by ids.
  /// </summary>
  public sealed class GenerateTransactionReq : IEquatable<GenerateTransactionReq>, IStructuralEquatable, IComparable<GenerateTransactionReq>, IComparable, IStructuralComparable
  {
    internal int siteNumber;
    internal FSharpList<long> idList;

    public int SiteNr => siteNumber;
    public FSharpList<long> Ids => idList;

    public GenerateTransactionReq(int siteNr, FSharpList<long> ids)
    {
      siteNumber = siteNr;
      idList = ids;
    }

    public int CompareTo(GenerateTransactionReq obj) => CompareTo(obj, LanguagePrimitives.GenericComparer);

    public int CompareTo(object obj) => CompareTo((GenerateTransactionReq)obj);

    public int CompareTo(object obj, IComparer comp)
    {
      GenerateTransactionReq other = (GenerateTransactionReq)obj;
      if (other == null)
      {
        return 1;
      }

      int result = siteNumber.CompareTo(other.siteNumber);
      if (result != 0)
      {
        return result;
      }

      // F# list comparison goes element by element, and a list that is a prefix of the other sorts
      // first, e.g. [1] before [1; 2].
      return idList.CompareTo(other.idList, comp);
    }

    public int GetHashCode(IEqualityComparer comp)
    {
      int hash = 0;
      hash = CombineHash(hash, idList.GetHashCode(comp));
      hash = CombineHash(hash, siteNumber);
      return hash;
    }

    public override int GetHashCode() => GetHashCode(LanguagePrimitives.GenericEqualityComparer);

    public bool Equals(GenerateTransactionReq obj, IEqualityComparer comp) =>
      obj != null && siteNumber == obj.siteNumber && idList.Equals(obj.idList, comp);

    public bool Equals(object obj, IEqualityComparer comp) => obj is GenerateTransactionReq other && Equals(other, comp);

    public bool Equals(GenerateTransactionReq obj) =>
      obj != null && siteNumber == obj.siteNumber && LanguagePrimitives.GenericEqualityER(idList, obj.idList);

    public override bool Equals(object obj) => obj is GenerateTransactionReq other && Equals(other);
  }

  /// <summary>
  /// Public names forward to members of global::a.i.Share.Reports; SystemReportPathFunc and
  /// UserReportPathFunc call the internal formatter counterparts.
  /// </summary>
  public static FSharpFunc<string, string> createSystemReportPath => global::a.i.Share.Reports.SystemReportWriter;

  internal static FSharpFunc<string, string> SystemReportPathFormatter => global::a.i.Share.Reports.SystemReportFormatter;

  public static FSharpFunc<string, string> createUserReportPath => global::a.i.Share.Reports.UserReportWriter;

  internal static FSharpFunc<string, string> UserReportPathFormatter => global::a.i.Share.Reports.UserReportFormatter;

  /// <summary>
  /// Looks a report name up under a fixed key prefix and falls back to the name itself when the
  /// translator has no entry.
  /// </summary>
  public static string translateReportName(FSharpFunc<string, string> tran, string name)
  {
    // Only '!' is stripped for the key; the fallback return keeps the name as given.
    string key = $"WTR.RptForm.tvStandardReports-{name.Replace("!", "")}";
    string translated = tran.Invoke(key);
    // A translator returning its key unchanged counts as no entry; e.g. "Tool!s" with no entry
    // looks up "WTR.RptForm.tvStandardReports-Tools" and returns "Tool!s".
    if (string.Equals(key, translated))
    {
      return name;
    }

    return translated;
  }

  /// <summary>
  /// Adds sources beneath tree. E.g. relative paths A\B\x, A\y and z give children [Node A [Node B
  /// [Leaf x], Leaf y], Leaf z], each Leaf's RelativePath reduced to its last segment.
  /// </summary>
  public static ReportTreeItem buildReportsTree(ReportTreeItem tree, FSharpList<FileData> sources)
  {
    // An empty source list returns the tree untouched, which also ends the recursion.
    if (sources.IsEmpty)
    {
      return tree;
    }

    // Splits each path at its first backslash and groups entries by leading folder, with None for
    // entries without one. Each group then expands into Leaves for None or into one recursively
    // built Node for a folder.
    FSharpList<ReportTreeItem> children = ListModule.Collect(
      GroupToTreeItems.Instance,
      ListModule.GroupBy(FolderKeySelector.Instance, ListModule.Map(SplitRelativePath.Instance, sources)));

    // An existing Node keeps its FileData and gains the new children after its current ones, so
    // repeated calls add to it.
    if (tree is ReportTreeItem.Node node)
    {
      return ReportTreeItem.NewNode(node.Item1, ListModule.Append(node.Item2, children));
    }

    // For a Leaf, the result is a new empty-named Node holding the children; the Leaf's own data
    // is not kept.
    if (children.IsEmpty)
    {
      return tree;
    }

    return ReportTreeItem.NewNode(new FileData("", "", null), children);
  }

  /// <summary>
  /// Starts from an empty-named Node, keeps the lines carrying the prefix and converts each to
  /// FileData before building.
  /// </summary>
  internal static ReportTreeItem BuildTreeFromSources(FSharpList<string> sources, string prefix)
  {
    ReportTreeItem root = ReportTreeItem.NewNode(new FileData("", "", null), FSharpList<ReportTreeItem>.Empty);
    return buildReportsTree(root, ListModule.Map(FileDataFromLine.Instance, ListModule.Filter(new PrefixFilter(prefix), sources)));
  }

  internal static int CompareQueries(ReportQuery query, ReportQuery other) =>
    CompareQueriesWithComparer(LanguagePrimitives.GenericComparer, query, other);

  internal static int CompareQueriesWithComparer(IComparer comp, ReportQuery query, ReportQuery other)
  {
    int result = string.CompareOrdinal(query.templateText, other.templateText);
    if (result != 0)
    {
      return result;
    }

    result = query.userNumber.CompareTo(other.userNumber);
    if (result != 0)
    {
      return result;
    }

    result = string.CompareOrdinal(query.reportKind, other.reportKind);
    if (result != 0)
    {
      return result;
    }

    result = LanguagePrimitives.GenericComparisonWithComparer(comp, query.idList, other.idList);
    if (result != 0)
    {
      return result;
    }

    return LanguagePrimitives.GenericComparisonWithComparer(comp, query.guidValue, other.guidValue);
  }

  /// <summary>
  /// Mixes a running hash with a new value by shifting the running hash left 6 and right 2, so call
  /// order changes the result; e.g. CombineHash(0, 5) is -1640531522. Sums wrap on overflow in the
  /// default unchecked context.
  /// </summary>
  internal static int CombineHash(int hash, int value) => -1640531527 + (value + ((hash << 6) + (hash >> 2)));

  /// <summary>
  /// Null maps to 0; string hash codes can differ between process runs on .NET Core, so these
  /// values fit in-memory use.
  /// </summary>
  internal static int HashOf(string value) => value == null ? 0 : value.GetHashCode();

  /// <summary>
  /// Labels start with a digit, so ordinal label order is Parts, Tools, ToolLists, Process, Stock,
  /// unlike tag order, which puts Stock before Process.
  /// </summary>
  internal sealed class ReportsCategoryLabel : FSharpFunc<ReportsCategory, string>
  {
    internal static readonly ReportsCategoryLabel Instance = new ReportsCategoryLabel();

    internal ReportsCategoryLabel()
    {
    }

    /// <summary>
    /// Part and any unmatched tag fall through to "1-Parts".
    /// </summary>
    public override string Invoke(ReportsCategory category)
    {
      if (category.IsAssembly)
      {
        return "2-Tools";
      }

      if (category.IsToolList)
      {
        return "3-ToolLists";
      }

      if (category.IsStock)
      {
        return "6-Stock";
      }

      if (category.IsProcess)
      {
        return "5-Process";
      }

      return "1-Parts";
    }
  }

  /// <summary>
  /// Wraps SystemReportPathFormatter in a function object and reads the property on every call.
  /// </summary>
  internal sealed class SystemReportPathFunc : FSharpFunc<string, string>
  {
    internal static readonly SystemReportPathFunc Instance = new SystemReportPathFunc();

    internal SystemReportPathFunc()
    {
    }

    public override string Invoke(string path) => SystemReportPathFormatter.Invoke(path);
  }

  /// <summary>
  /// Wraps UserReportPathFormatter in the same way as SystemReportPathFunc.
  /// </summary>
  internal sealed class UserReportPathFunc : FSharpFunc<string, string>
  {
    internal static readonly UserReportPathFunc Instance = new UserReportPathFunc();

    internal UserReportPathFunc()
    {
    }

    public override string Invoke(string path) => UserReportPathFormatter.Invoke(path);
  }

  /// <summary>
  /// Drops the folder key from a split entry, keeping the FileData whose RelativePath has already
  /// lost that folder.
  /// </summary>
  internal sealed class FileDataSelector : FSharpFunc<Tuple<FSharpOption<string>, FileData>, FileData>
  {
    internal static readonly FileDataSelector Instance = new FileDataSelector();

    internal FileDataSelector()
    {
    }

    public override FileData Invoke(Tuple<FSharpOption<string>, FileData> entry) => entry.Item2;
  }

  /// <summary>
  /// In GroupToTreeItems it is applied to the None-keyed group, where Item2 is the unchanged source
  /// FileData.
  /// </summary>
  internal sealed class TupleToLeaf : FSharpFunc<Tuple<FSharpOption<string>, FileData>, ReportTreeItem>
  {
    internal static readonly TupleToLeaf Instance = new TupleToLeaf();

    internal TupleToLeaf()
    {
    }

    public override ReportTreeItem Invoke(Tuple<FSharpOption<string>, FileData> entry) => ReportTreeItem.NewLeaf(entry.Item2);
  }

  /// <summary>
  /// Turns one group into tree items: a None key gives one Leaf per entry, while Some folder gives
  /// a single Node for that folder, with children built by buildReportsTree from the shortened
  /// paths.
  /// </summary>
  internal sealed class GroupToTreeItems : FSharpFunc<Tuple<FSharpOption<string>, FSharpList<Tuple<FSharpOption<string>, FileData>>>, FSharpList<ReportTreeItem>>
  {
    internal static readonly GroupToTreeItems Instance = new GroupToTreeItems();

    internal GroupToTreeItems()
    {
    }

    public override FSharpList<ReportTreeItem> Invoke(Tuple<FSharpOption<string>, FSharpList<Tuple<FSharpOption<string>, FileData>>> group)
    {
      FSharpOption<string> folder = group.Item1;
      FSharpList<Tuple<FSharpOption<string>, FileData>> entries = group.Item2;
      // FSharpOption represents None as null, hence the null check.
      if (folder == null)
      {
        return ListModule.Map(TupleToLeaf.Instance, entries);
      }

      // The folder Node carries only the folder name; RelativePath is empty and FullPath is None.
      ReportTreeItem folderNode = ReportTreeItem.NewNode(new FileData(folder.Value, "", null), FSharpList<ReportTreeItem>.Empty);
      return FSharpList<ReportTreeItem>.Cons(
        buildReportsTree(folderNode, ListModule.Map(FileDataSelector.Instance, entries)),
        FSharpList<ReportTreeItem>.Empty);
    }
  }

  /// <summary>
  /// Grouping key: the leading folder, or None for entries already at this level.
  /// </summary>
  internal sealed class FolderKeySelector : FSharpFunc<Tuple<FSharpOption<string>, FileData>, FSharpOption<string>>
  {
    internal static readonly FolderKeySelector Instance = new FolderKeySelector();

    internal FolderKeySelector()
    {
    }

    public override FSharpOption<string> Invoke(Tuple<FSharpOption<string>, FileData> entry) => entry.Item1;
  }

  /// <summary>
  /// Peels off the first folder: A\B\x gives (Some "A", FileData with RelativePath B\x), while x
  /// gives (None, source). Only backslash separates folders, and Name and FullPath carry over.
  /// </summary>
  internal sealed class SplitRelativePath : FSharpFunc<FileData, Tuple<FSharpOption<string>, FileData>>
  {
    internal static readonly SplitRelativePath Instance = new SplitRelativePath();

    internal SplitRelativePath()
    {
    }

    public override Tuple<FSharpOption<string>, FileData> Invoke(FileData source)
    {
      int separatorIndex = source.relativePathText.IndexOf("\\");
      if (separatorIndex < 0)
      {
        return Tuple.Create(FSharpOption<string>.None, source);
      }

      return Tuple.Create(
        FSharpOption<string>.Some(source.relativePathText.Substring(0, separatorIndex)),
        new FileData(source.fileName, source.relativePathText.Substring(separatorIndex + 1), source.fullPathOption));
    }
  }

  /// <summary>
  /// Keeps the text between the first and second colon as RelativePath, e.g. "UserReport:A\x" gives
  /// A\x; Name is always empty and FullPath holds the whole line. Lines arriving through
  /// PrefixFilter contain the prefix's colon, so element 1 exists.
  /// </summary>
  internal sealed class FileDataFromLine : FSharpFunc<string, FileData>
  {
    internal static readonly FileDataFromLine Instance = new FileDataFromLine();

    internal FileDataFromLine()
    {
    }

    public override FileData Invoke(string line)
    {
      string name = "";
      string[] parts = line.Split(':', StringSplitOptions.None);
      return new FileData(name, SeqModule.Item(1, parts), FSharpOption<string>.Some(line));
    }
  }

  /// <summary>
  /// Holds its prefix per instance, unlike the shared function objects above, so
  /// BuildTreeFromSources can create one for each prefix.
  /// </summary>
  internal sealed class PrefixFilter : FSharpFunc<string, bool>
  {
    public string prefix;

    internal PrefixFilter(string prefix)
    {
      this.prefix = prefix;
    }

    public override bool Invoke(string line) => line.StartsWith(prefix);
  }
}
