// Stand-in for Fun.Blazor's AdaptiveForm<T, TError> and Validators: a form over an immutable model
// (an F# record) held in a cval, with adaptive fields, per-field validators and adaptive errors.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Linq.Expressions;
using System.Reflection;
using FSharp.Data.Adaptive;
using Microsoft.FSharp.Collections;
using Microsoft.FSharp.Core;

namespace Fun.Blazor
{
    [Serializable]
    public class AdaptiveForm<T, TError> : IDisposable
    {
        private readonly T initial;
        private readonly ChangeableValue<T> value;
        /// <summary>Bumped whenever the validators or the set of validated fields change.</summary>
        private readonly ChangeableValue<int> version = new ChangeableValue<int>(0);
        private readonly Dictionary<string, List<Func<T, FSharpList<TError>>>> validators = new Dictionary<string, List<Func<T, FSharpList<TError>>>>();
        private readonly HashSet<string> validated = new HashSet<string>();

        public AdaptiveForm(T value)
        {
            initial = value;
            this.value = new ChangeableValue<T>(value);
        }

        public T GetValue() => value.Value;

        /// <summary>Drops the validators; the components holding the form dispose it with their hook.</summary>
        public void Dispose()
        {
            validators.Clear();
            validated.Clear();
        }

        public void SetValue(T newValue)
        {
            TransactionModule.transact(FuncConvert.FromFunc<Unit, Unit>(_ =>
            {
                value.Value = newValue;
                return null;
            }));
        }

        public TField GetFieldValue<TField>(Expression<Func<T, TField>> field) => Field(field).Get(value.Value);

        public IAdaptiveValue<TField> UseFieldValue<TField>(Expression<Func<T, TField>> field)
        {
            var f = Field(field);
            return AValModule.map(FuncConvert.FromFunc<T, TField>(f.Get), value);
        }

        /// <summary>Sets the field (a new model with that field changed) and validates it from then on.</summary>
        public FSharpFunc<TField, Unit> UseFieldSetter<TField>(Expression<Func<T, TField>> field)
        {
            var f = Field(field);
            return FuncConvert.FromAction<TField>(x => TransactionModule.transact(FuncConvert.FromFunc<Unit, Unit>(_ =>
            {
                value.Value = f.Set(value.Value, x);
                if (validated.Add(f.Name)) version.Value = version.Value + 1;
                return null;
            })));
        }

        public IAdaptiveValue<Tuple<TField, FSharpFunc<TField, Unit>>> UseField<TField>(Expression<Func<T, TField>> field)
        {
            var setter = UseFieldSetter(field);
            return AValModule.map(FuncConvert.FromFunc<TField, Tuple<TField, FSharpFunc<TField, Unit>>>(x => Tuple.Create(x, setter)), UseFieldValue(field));
        }

        public IAdaptiveValue<FSharpList<TError>> UseFieldErrors<TField>(Expression<Func<T, TField>> field)
        {
            string name = Field(field).Name;
            return Errors(model => FieldErrors(name, model));
        }

        public IAdaptiveValue<Tuple<Tuple<TField, FSharpFunc<TField, Unit>>, FSharpList<TError>>> UseFieldWithErrors<TField>(Expression<Func<T, TField>> field)
        {
            var errors = UseFieldErrors(field);
            return AValModule.bind(FuncConvert.FromFunc<Tuple<TField, FSharpFunc<TField, Unit>>, IAdaptiveValue<Tuple<Tuple<TField, FSharpFunc<TField, Unit>>, FSharpList<TError>>>>(
                f => AValModule.map(FuncConvert.FromFunc<FSharpList<TError>, Tuple<Tuple<TField, FSharpFunc<TField, Unit>>, FSharpList<TError>>>(e => Tuple.Create(f, e)), errors)),
                UseField(field));
        }

        /// <summary>The errors of every validated field.</summary>
        public IAdaptiveValue<FSharpList<TError>> UseErrors()
        {
            return Errors(model => ListModule.OfSeq(validators.Keys.ToList().SelectMany(name => FieldErrors(name, model))));
        }

        /// <summary>True while the model differs from the one the form was made with.</summary>
        public IAdaptiveValue<bool> UseHasChanges()
        {
            return AValModule.map(FuncConvert.FromFunc<T, bool>(x => !EqualityComparer<T>.Default.Equals(x, initial)), value);
        }

        /// <summary>
        /// Adds validators of a field (each called with the form, then the field's value). The field is
        /// validated from its first change on, or at once when validateNow is true.
        /// </summary>
        public AdaptiveForm<T, TError> AddValidators<TField>(Expression<Func<T, TField>> field, bool validateNow, FSharpList<FSharpFunc<AdaptiveForm<T, TError>, FSharpFunc<TField, FSharpList<TError>>>> fieldValidators)
        {
            var f = Field(field);
            if (!validators.TryGetValue(f.Name, out var list)) validators[f.Name] = list = new List<Func<T, FSharpList<TError>>>();
            foreach (var v in fieldValidators) list.Add(model => v.Invoke(this).Invoke(f.Get(model)));
            TransactionModule.transact(FuncConvert.FromFunc<Unit, Unit>(_ =>
            {
                if (validateNow) validated.Add(f.Name);
                version.Value = version.Value + 1;
                return null;
            }));
            return this;
        }

        private IEnumerable<TError> FieldErrors(string name, T model)
        {
            if (!validated.Contains(name) || !validators.TryGetValue(name, out var list)) return Enumerable.Empty<TError>();
            return list.SelectMany(v => v(model)).ToList();
        }

        private IAdaptiveValue<FSharpList<TError>> Errors(Func<T, IEnumerable<TError>> compute)
        {
            return AValModule.bind(FuncConvert.FromFunc<int, IAdaptiveValue<FSharpList<TError>>>(_ =>
                AValModule.map(FuncConvert.FromFunc<T, FSharpList<TError>>(model => ListModule.OfSeq(compute(model))), value)), version);
        }

        private sealed class FieldAccess<TField>
        {
            public string Name;
            public Func<T, TField> Get;
            public Func<T, TField, T> Set;
        }

        private static FieldAccess<TField> Field<TField>(Expression<Func<T, TField>> field)
        {
            var member = (field.Body is UnaryExpression u ? u.Operand : field.Body) as MemberExpression
                ?? throw new ArgumentException("A form field must be a property of the model: " + field);
            var name = member.Member.Name;
            var getter = field.Compile();
            return new FieldAccess<TField> { Name = name, Get = getter, Set = (model, x) => With(model, name, x) };
        }

        /// <summary>A copy of model with one member changed: through the record constructor, else by a settable copy.</summary>
        private static T With(T model, string name, object x)
        {
            var type = model.GetType();
            var props = type.GetProperties(BindingFlags.Public | BindingFlags.Instance).Where(p => p.GetIndexParameters().Length == 0).ToArray();
            var ctor = type.GetConstructors()
                .Where(c => c.GetParameters().Length > 0 && c.GetParameters().All(p => props.Any(q => string.Equals(q.Name, p.Name, StringComparison.OrdinalIgnoreCase))))
                .OrderByDescending(c => c.GetParameters().Length)
                .FirstOrDefault();
            if (ctor != null && ctor.GetParameters().Any(p => string.Equals(p.Name, name, StringComparison.OrdinalIgnoreCase)))
            {
                var args = ctor.GetParameters().Select(p => string.Equals(p.Name, name, StringComparison.OrdinalIgnoreCase)
                    ? x
                    : props.First(q => string.Equals(q.Name, p.Name, StringComparison.OrdinalIgnoreCase)).GetValue(model)).ToArray();
                return (T)ctor.Invoke(args);
            }
            var copy = typeof(object).GetMethod("MemberwiseClone", BindingFlags.NonPublic | BindingFlags.Instance).Invoke(model, null);
            var prop = type.GetProperty(name);
            if (prop != null && prop.CanWrite) prop.SetValue(copy, x);
            else type.GetField(name).SetValue(copy, x);
            return (T)copy;
        }
    }

    public static class AdaptiveFormExtensions
    {
        public static AdaptiveForm<T, TError> UseAdaptiveForm<T, TError>(this IComponentHook hook, T value)
        {
            return new AdaptiveForm<T, TError>(value);
        }
    }

    /// <summary>Field validators, called as validator(args..., form, value).</summary>
    public static class Validators
    {
        private static FSharpList<TError> When<TError>(bool failed, TError error) =>
            failed ? FSharpList<TError>.Cons(error, FSharpList<TError>.Empty) : FSharpList<TError>.Empty;

        /// <summary>Fails for no value: null, None or an empty or blank string.</summary>
        public static FSharpList<TError> required<TError, T>(TError error, AdaptiveForm<T, TError> form, object value) =>
            When(value == null || value is string s && string.IsNullOrWhiteSpace(s), error);

        public static FSharpList<TError> maxLength<TError, T>(int max, FSharpFunc<int, TError> error, AdaptiveForm<T, TError> form, string value) =>
            When(value != null && value.Length > max, error.Invoke(max));

        public static FSharpList<TError> minLength<TError, T>(int min, FSharpFunc<int, TError> error, AdaptiveForm<T, TError> form, string value) =>
            When((value ?? "").Length < min, error.Invoke(min));

        public static FSharpList<TError> maxValue<TValue, TError, T>(TValue max, FSharpFunc<TValue, TError> error, AdaptiveForm<T, TError> form, TValue value) =>
            When(Comparer<TValue>.Default.Compare(value, max) > 0, error.Invoke(max));

        public static FSharpList<TError> minValue<TValue, TError, T>(TValue min, FSharpFunc<TValue, TError> error, AdaptiveForm<T, TError> form, TValue value) =>
            When(Comparer<TValue>.Default.Compare(value, min) < 0, error.Invoke(min));
    }
}
