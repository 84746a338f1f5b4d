using System;
using System.Collections;
using Microsoft.FSharp.Core;
using LanriNor.Client.Process.Job;

namespace LanriNor.Client.Process.PredictNewDuplos
{
    /// <summary>
    /// The machine location of a predicted job (missing from the first commit; the prediction
    /// grid reads its id for the location image and its name, and the job brief its job master
    /// for the job type). Equality and order run over id, name and job master.
    /// </summary>
    [Serializable]
    [CompilationMapping(SourceConstructFlags.RecordType)]
    public sealed class MlocationNavigation : IEquatable<MlocationNavigation>, IStructuralEquatable, IComparable<MlocationNavigation>, IComparable, IStructuralComparable
    {
        internal int locationKey;
        internal string nameText;
        internal FSharpOption<JobMasterNavigation> jobMasterLink;

        public MlocationNavigation(int locationId, string name, FSharpOption<JobMasterNavigation> jobMaster)
        {
            locationKey = locationId;
            nameText = name;
            jobMasterLink = jobMaster;
        }

        [CompilationMapping(SourceConstructFlags.Field, 0)]
        public int LocationId => locationKey;
        [CompilationMapping(SourceConstructFlags.Field, 1)]
        public string Name => nameText;
        [CompilationMapping(SourceConstructFlags.Field, 2)]
        public FSharpOption<JobMasterNavigation> JobMaster => jobMasterLink;

        Tuple<int, string, FSharpOption<JobMasterNavigation>> Fields => Tuple.Create(locationKey, nameText, jobMasterLink);

        public int CompareTo(object obj, IComparer comp) => obj is MlocationNavigation other ? ((IStructuralComparable)Fields).CompareTo(other.Fields, comp) : 1;
        public int CompareTo(MlocationNavigation obj) => CompareTo(obj, LanguagePrimitives.GenericComparer);
        public int CompareTo(object obj) => CompareTo(obj, LanguagePrimitives.GenericComparer);
        public bool Equals(object obj, IEqualityComparer comp) => obj is MlocationNavigation other && ((IStructuralEquatable)Fields).Equals(other.Fields, comp);
        public bool Equals(MlocationNavigation obj) => Equals(obj, LanguagePrimitives.GenericEqualityERComparer);
        public override bool Equals(object obj) => Equals(obj, LanguagePrimitives.GenericEqualityERComparer);
        public int GetHashCode(IEqualityComparer comp) => ((IStructuralEquatable)Fields).GetHashCode(comp);
        public override int GetHashCode() => GetHashCode(LanguagePrimitives.GenericEqualityComparer);
    }
}
