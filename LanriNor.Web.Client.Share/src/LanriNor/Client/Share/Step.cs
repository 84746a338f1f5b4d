/*
 * Models a five-stage state, Disabled, Editing, Staged, PreReady and Ready, as a closed union.
 * Every stage holds a T0 value, and only Ready also holds a T1. Every stage except Disabled also
 * carries an int, which the Make*, To*, Promote and UnPromote helpers fill from
 * Random.Shared.Next(). Equality, hashing and ordering first compare the stage tags and pass
 * same-stage cases to AutocompleteRendering.StepRenderHelpers. Promote moves a step forward and
 * UnPromote moves it back, and UnPromote can change T1 because its results never hold a T1 value.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Diagnostics;
using Microsoft.FSharp.Core;

namespace LanriNor.Client.Share
{
    [Serializable]
    [DebuggerDisplay("{__DebugDisplay(),nq}")]
    public abstract class Step<T0, T1> : IEquatable<Step<T0, T1>>, IStructuralEquatable, IComparable<Step<T0, T1>>, IComparable, IStructuralComparable
    {
        /// <summary>
        /// Each nested case passes a fixed tag: 0 Disabled, 1 Editing, 2 Staged, 3 PreReady, 4
        /// Ready. The casts in Value1, Promote and UnPromote depend on the tag matching the runtime
        /// subclass.
        /// </summary>
        internal readonly int _tag;

        /// <summary>
        /// Because the constructor is internal, only types in this assembly can derive from Step,
        /// so the five nested cases are the only stages in use.
        /// </summary>
        internal Step(int tag)
        {
            _tag = tag;
        }

        public int Tag => _tag;

        public bool IsDisabled => Tag == 0;
        public bool IsEditing => Tag == 1;
        public bool IsStaged => Tag == 2;
        public bool IsPreReady => Tag == 3;
        public bool IsReady => Tag == 4;

        public static Step<T0, T1> NewDisabled(T0 item) => new Disabled(item);
        public static Step<T0, T1> NewEditing(T0 item1, int item2) => new Editing(item1, item2);
        public static Step<T0, T1> NewStaged(T0 item1, int item2) => new Staged(item1, item2);
        public static Step<T0, T1> NewPreReady(T0 item1, int item2) => new PreReady(item1, item2);
        public static Step<T0, T1> NewReady(T0 item1, T1 item2, int item3) => new Ready(item1, item2, item3);

        internal object __DebugDisplay()
        {
            // The debugger view uses F# %A structured formatting with flags and a precision.
            // ToString uses plain %+A.
            return ExtraTopLevelOperators.PrintFormatToString(new PrintfFormat<FSharpFunc<Step<T0, T1>, string>, Unit, string, string>("%+0.8A")).Invoke(this);
        }

        public override string ToString()
        {
            return ExtraTopLevelOperators.PrintFormatToString(new PrintfFormat<FSharpFunc<Step<T0, T1>, string>, Unit, string, string>("%+A")).Invoke(this);
        }

        /// <summary>
        /// Null counts as smaller, so any step sorts after null. Steps at different stages are
        /// ordered by tag. For example, Staged (2) compared with Ready (4) returns -2.
        /// </summary>
        public int CompareTo(Step<T0, T1> obj)
        {
            if (obj == null)
            {
                return 1;
            }
            if (_tag == obj._tag)
            {
                return AutocompleteRendering.StepRenderHelpers.CompareSteps<T0, T1>(this, obj, null);
            }
            return _tag - obj._tag;
        }

        public int CompareTo(object obj)
        {
            // A non-null argument that is not a Step<T0, T1> throws InvalidCastException. A null
            // argument casts to null and returns 1.
            return CompareTo((Step<T0, T1>)obj);
        }

        public int CompareTo(object obj, IComparer comp)
        {
            // Follows the same rules as CompareTo(Step), but passes the caller's comparer to the
            // same-stage comparison.
            Step<T0, T1> other = (Step<T0, T1>)obj;
            if (other == null)
            {
                return 1;
            }
            if (_tag == other._tag)
            {
                return AutocompleteRendering.StepRenderHelpers.CompareStepsWithComparer<T0, T1>(comp, this, other, null);
            }
            return _tag - other._tag;
        }

        public int GetHashCode(IEqualityComparer comp)
        {
            return AutocompleteRendering.StepRenderHelpers.HashStepWithComparer<T0, T1>(comp, this, null);
        }

        public sealed override int GetHashCode()
        {
            // Sealed, so every Step hashes through the comparer overload with F#'s generic
            // equality comparer.
            return GetHashCode(LanguagePrimitives.GenericEqualityComparer);
        }

        public bool Equals(Step<T0, T1> obj, IEqualityComparer comp)
        {
            if (obj == null)
            {
                return false;
            }
            // Steps at different stages are never equal, even when their Value1 matches.
            if (_tag == obj._tag)
            {
                return AutocompleteRendering.StepRenderHelpers.EqualStepsWithComparer<T0, T1>(this, obj, comp, null);
            }
            return false;
        }

        public bool Equals(object obj, IEqualityComparer comp)
        {
            // Uses an "as" cast, so null or a foreign type gives false instead of throwing as
            // CompareTo(object) does.
            Step<T0, T1> other = obj as Step<T0, T1>;
            if (other != null)
            {
                return Equals(other, comp);
            }
            return false;
        }

        public bool Equals(Step<T0, T1> obj)
        {
            if (obj == null)
            {
                return false;
            }
            if (_tag == obj._tag)
            {
                return AutocompleteRendering.StepRenderHelpers.EqualSteps<T0, T1>(this, obj, null);
            }
            return false;
        }

        public sealed override bool Equals(object obj)
        {
            Step<T0, T1> other = obj as Step<T0, T1>;
            if (other != null)
            {
                return Equals(other);
            }
            return false;
        }

        public T0 Value1
        {
            get
            {
                // Every stage holds a T0, so Value1 works for any tag. The default branch covers
                // Ready (tag 4).
                switch (Tag)
                {
                    case 0:
                        return ((Disabled)this).item;
                    case 1:
                        return ((Editing)this).item1;
                    case 2:
                        return ((Staged)this).item1;
                    case 3:
                        return ((PreReady)this).item1;
                    default:
                        return ((Ready)this).item1;
                }
            }
        }

        public FSharpOption<T1> Value2
        {
            get
            {
                // Only Ready carries a T1. Null is F#'s None for every other stage.
                if (Tag == 4)
                {
                    return FSharpOption<T1>.Some(((Ready)this).item2);
                }
                return null;
            }
        }

        public bool IsDisabledOrStaged => Tag == 0 || Tag == 2;

        public bool HasSecondValue => Tag == 4;

        public Step<T0, TNew> ToDisabled<TNew>()
        {
            // The To* conversions keep only Value1. Any T1 and any stored int are dropped, and
            // ToEditing and ToStaged draw a fresh int.
            return Step<T0, TNew>.NewDisabled(Value1);
        }

        public Step<T0, TNew> ToEditing<TNew>()
        {
            return Step<T0, TNew>.NewEditing(Value1, Random.Shared.Next());
        }

        public Step<T0, TNew> ToStaged<TNew>()
        {
            return Step<T0, TNew>.NewStaged(Value1, Random.Shared.Next());
        }

        /// <summary>
        /// Disabled becomes Editing, and both Editing and Staged become PreReady, each with a fresh
        /// int. PreReady and Ready come back as the same instance. Promote never produces Ready,
        /// because it has no T1 to supply; that needs MakeReady or NewReady.
        /// </summary>
        public Step<T0, T1> Promote()
        {
            switch (Tag)
            {
                case 0:
                    return NewEditing(((Disabled)this).item, Random.Shared.Next());
                case 1:
                    return NewPreReady(((Editing)this).item1, Random.Shared.Next());
                case 2:
                    return NewPreReady(((Staged)this).item1, Random.Shared.Next());
                default:
                    return this;
            }
        }

        /// <summary>
        /// Editing becomes Disabled, and Staged stays Staged with its existing int. PreReady and
        /// Ready become Staged with a fresh int, so Ready loses its T1. Disabled stays Disabled,
        /// but as a new instance, because the type parameter changes.
        /// </summary>
        public Step<T0, TNew> UnPromote<TNew>()
        {
            switch (Tag)
            {
                case 1:
                    return Step<T0, TNew>.NewDisabled(((Editing)this).item1);
                case 2:
                    Staged staged = (Staged)this;
                    return Step<T0, TNew>.NewStaged(staged.item1, staged.item2);
                case 3:
                    return Step<T0, TNew>.NewStaged(((PreReady)this).item1, Random.Shared.Next());
                case 4:
                    return Step<T0, TNew>.NewStaged(((Ready)this).item1, Random.Shared.Next());
                default:
                    return Step<T0, TNew>.NewDisabled(((Disabled)this).item);
            }
        }

        /// <summary>
        /// Same as the matching New* factory, except the int comes from Random.Shared.Next(), which
        /// is non-negative and below int.MaxValue.
        /// </summary>
        public static Step<T0, T1> MakeEditing(T0 x) => NewEditing(x, Random.Shared.Next());

        public static Step<T0, T1> MakeDisabled(T0 x) => NewDisabled(x);

        public static Step<T0, T1> MakeStage(T0 x) => NewStaged(x, Random.Shared.Next());

        public static Step<T0, T1> MakePreReady(T0 x) => NewPreReady(x, Random.Shared.Next());

        public static Step<T0, T1> MakeReady(T0 x, T1 y) => NewReady(x, y, Random.Shared.Next());

        [Serializable]
        [DebuggerDisplay("{__DebugDisplay(),nq}")]
        public class Disabled : Step<T0, T1>
        {
            internal readonly T0 item;

            /// <summary>
            /// Disabled is the only stage that carries no int.
            /// </summary>
            internal Disabled(T0 item) : base(0)
            {
                this.item = item;
            }

            public T0 Item => item;
        }

        [Serializable]
        [DebuggerDisplay("{__DebugDisplay(),nq}")]
        public class Editing : Step<T0, T1>
        {
            internal readonly T0 item1;
            internal readonly int item2;

            internal Editing(T0 item1, int item2) : base(1)
            {
                this.item1 = item1;
                this.item2 = item2;
            }

            public T0 Item1 => item1;
            public int Item2 => item2;
        }

        [Serializable]
        [DebuggerDisplay("{__DebugDisplay(),nq}")]
        public class Staged : Step<T0, T1>
        {
            internal readonly T0 item1;
            internal readonly int item2;

            internal Staged(T0 item1, int item2) : base(2)
            {
                this.item1 = item1;
                this.item2 = item2;
            }

            public T0 Item1 => item1;
            public int Item2 => item2;
        }

        [Serializable]
        [DebuggerDisplay("{__DebugDisplay(),nq}")]
        public class PreReady : Step<T0, T1>
        {
            internal readonly T0 item1;
            internal readonly int item2;

            internal PreReady(T0 item1, int item2) : base(3)
            {
                this.item1 = item1;
                this.item2 = item2;
            }

            public T0 Item1 => item1;
            public int Item2 => item2;
        }

        [Serializable]
        [DebuggerDisplay("{__DebugDisplay(),nq}")]
        public class Ready : Step<T0, T1>
        {
            internal readonly T0 item1;
            internal readonly T1 item2;
            /// <summary>
            /// In Ready the int comes third, after the T1 payload, matching the NewReady argument
            /// order.
            /// </summary>
            internal readonly int item3;

            internal Ready(T0 item1, T1 item2, int item3) : base(4)
            {
                this.item1 = item1;
                this.item2 = item2;
                this.item3 = item3;
            }

            public T0 Item1 => item1;
            public T1 Item2 => item2;
            public int Item3 => item3;
        }
    }
}
