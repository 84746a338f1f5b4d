/*
 * Builds the reactive render fragment for a confirm-password text field and the setter that writes
 * its value. BindingRenderMapper is given a (value, setter) binding. It looks up the form's error
 * list for one field, using a field selector rebuilt from a serialized quotation. It then hands
 * the list to ErrorsRenderMapper, which wraps a PasswordFieldComponent in a constant adaptive
 * value. ConfirmPasswordSetter and SetConfirmValueAction write a new string into a changeable
 * value inside a transaction, and BindingTupleFactory pairs a current value with that setter to
 * form the binding.
 */
using System;
using System.Diagnostics;
using FSharp.Data.Adaptive;
using Microsoft.FSharp.Collections;
using Microsoft.FSharp.Core;
using Microsoft.FSharp.Linq.RuntimeHelpers;
using Microsoft.FSharp.Quotations;

namespace AccountForms;

internal static partial class AccountDialogs
{
    /// <summary>
    /// Turns a field's error list into a fixed render fragment, reusing the binding and flags
    /// captured when it was built.
    /// </summary>
    [Serializable]
    internal sealed class ErrorsRenderMapper :
        FSharpFunc<Tuple<FSharpList<string>, FSharpFunc<FSharpList<string>, Unit>>, IAdaptiveValue<Fun.Blazor.NodeRenderFragment>>
    {
        /// <summary>
        /// These four fields are set once in the constructor and passed unchanged to every
        /// PasswordFieldComponent this mapper creates.
        /// </summary>
        public Fun.Blazor.I18n.I18n Localizer;

        public bool forMyProfile;

        public bool hasAdminRights;

        public Tuple<string, FSharpFunc<string, Unit>> binding;

        [DebuggerNonUserCode]
        internal ErrorsRenderMapper(Fun.Blazor.I18n.I18n localizer, bool forMyProfile, bool hasAdminRights, Tuple<string, FSharpFunc<string, Unit>> binding)
        {
            this.Localizer = localizer;
            this.forMyProfile = forMyProfile;
            this.hasAdminRights = hasAdminRights;
            this.binding = binding;
        }

        /// <summary>
        /// Only Item1, the error list, is read; the setter half of the tuple is ignored, so callers
        /// may pass null there.
        /// </summary>
        public override IAdaptiveValue<Fun.Blazor.NodeRenderFragment> Invoke(Tuple<FSharpList<string>, FSharpFunc<FSharpList<string>, Unit>> errorsBinding)
        {
            FSharpList<string> errors = errorsBinding.Item1;
            // The fragment is wrapped as a constant because re-rendering on new errors comes from
            // the outer bind, which calls this method again with each changed list.
            return AValModule.constant<Fun.Blazor.NodeRenderFragment>(new Fun.Blazor.NodeRenderFragment(new PasswordFieldComponent(Localizer, forMyProfile, hasAdminRights, binding, errors).Invoke));
        }
    }

    /// <summary>
    /// Given the field's (value, setter) binding, produces an adaptive fragment that is rebuilt
    /// whenever the form's error list for the selected field changes.
    /// </summary>
    [Serializable]
    internal sealed class BindingRenderMapper :
        FSharpFunc<Tuple<string, FSharpFunc<string, Unit>>, IAdaptiveValue<Fun.Blazor.NodeRenderFragment>>
    {
        public Fun.Blazor.I18n.I18n Localizer;

        public bool forMyProfile;

        public bool hasAdminRights;

        /// <summary>
        /// The form supplies the per-field error list that drives the field's error display.
        /// </summary>
        public Fun.Blazor.AdaptiveForm<LanriNor.Share.Account.UpsertUserDto, string> userForm;

        [DebuggerNonUserCode]
        internal BindingRenderMapper(Fun.Blazor.I18n.I18n localizer, bool forMyProfile, bool hasAdminRights, Fun.Blazor.AdaptiveForm<LanriNor.Share.Account.UpsertUserDto, string> userForm)
        {
            this.Localizer = localizer;
            this.forMyProfile = forMyProfile;
            this.hasAdminRights = hasAdminRights;
            this.userForm = userForm;
        }

        public override IAdaptiveValue<Fun.Blazor.NodeRenderFragment> Invoke(Tuple<string, FSharpFunc<string, Unit>> binding)
        {
            // The field selector is deserialized into a quotation, cast to a typed expression and
            // converted to a LINQ lambda so UseFieldErrors can identify the field. Each time that
            // error list changes, the map step pairs it with a null setter. bind then reruns an
            // ErrorsRenderMapper built with this call's binding, so value and setter stay fixed
            // while only the errors vary.
            return AValModule.bind<Tuple<FSharpList<string>, FSharpFunc<FSharpList<string>, Unit>>, Fun.Blazor.NodeRenderFragment>(
                new ErrorsRenderMapper(Localizer, forMyProfile, hasAdminRights, binding),
                // the form gives the errors alone; the mapper takes them as a (value, setter) pair
                // and only reads the value
                AValModule.map(FuncConvert.FromFunc<FSharpList<string>, Tuple<FSharpList<string>, FSharpFunc<FSharpList<string>, Unit>>>(errors => Tuple.Create(errors, (FSharpFunc<FSharpList<string>, Unit>)null)),
                userForm.UseFieldErrors<FSharpOption<string>>(
                    LeafExpressionConverter.QuotationToLambdaExpression<Func<LanriNor.Share.Account.UpsertUserDto, FSharpOption<string>>>(
                        FSharpExpr.Cast<Func<LanriNor.Share.Account.UpsertUserDto, FSharpOption<string>>>(FSharpExpr.Deserialize40(
                            typeof(AccountDialogs),
                            new Type[]
                            {
                                typeof(LanriNor.Share.Account.UpsertUserDto),
                                typeof(Func<,>),
                                typeof(FSharpOption<>),
                                typeof(string),
                                typeof(Tuple<,>),
                                typeof(Tuple<,,,,>),
                                typeof(int)
                            },
                            Array.Empty<Type>(),
                            Array.Empty<FSharpExpr>(),
                            new byte[]
                            {
                                1, 1, 49, 1, 0, 1, 1, 48, 1, 1, 50, 1, 1, 51, 1, 1, 120, 1, 11, 78, 101, 119, 80, 97, 115, 115, 119, 111, 114, 100,
                                1, 1, 52, 1, 1, 53, 1, 1, 54, 1, 10, 68, 101, 98, 117, 103, 82, 97, 110, 103, 101, 1, 82, 67, 58, 92, 85, 115,
                                101, 114, 115, 92, 100, 101, 118, 92, 68, 111, 99, 117, 109, 101, 110, 116, 115, 92, 67, 111, 100, 101, 92, 83, 119,
                                105, 115, 115, 92, 102, 115, 104, 97, 114, 112, 92, 83, 114, 99, 92, 87, 105, 110, 84, 111, 111, 108, 46,
                                67, 108, 105, 101, 110, 116, 92, 80, 101, 114, 109, 105, 115, 115, 105, 111, 110, 92, 85, 115, 101, 114, 76, 105, 115,
                                116, 46, 102, 115, 0, 128, 215, 5, 0, 33, 1, 1, 2, 0, 1, 1, 1, 2, 2, 1, 0, 1, 1, 2, 3, 1, 1, 1, 2,
                                4, 1, 0, 0, 0, 0, 1, 2, 5, 1, 2, 2, 1, 0, 0, 0, 4, 2, 1, 6, 0, 1, 1, 0, 0, 0, 1, 0, 8, 1, 1, 2,
                                7, 1, 1, 1, 2, 4, 1, 0, 1, 1, 2, 8, 1, 1, 1, 2, 4, 1, 0, 1, 1, 2, 9, 1, 0, 1, 1, 2, 9, 1, 0, 1, 1,
                                2, 9, 1, 0, 1, 1, 2, 9, 1, 0, 0, 0, 0, 1, 0, 12, 10, 1, 1, 2, 4, 1, 0, 0, 0, 1, 0, 8, 1, 1, 2, 8, 1,
                                1, 1, 2, 4, 1, 0, 1, 1, 2, 9, 1, 0, 1, 1, 2, 9, 1, 0, 1, 1, 2, 9, 1, 0, 1, 1, 2, 9, 1, 0, 0, 0, 1, 0, 12,
                                11, 1, 1, 2, 4, 1, 0, 0, 0, 1, 0, 20, 117, 1, 1, 2, 9, 1, 0, 0, 0, 1, 0, 20, 64, 1, 1, 2, 9, 1, 0, 0, 0,
                                1, 0, 20, 117, 1, 1, 2, 9, 1, 0, 0, 0, 1, 0, 20, 88, 1, 1, 2, 9, 1, 0, 0, 0, 0, 0, 0
                            }
                        )
                        )
                    )
                ))
            );
        }
    }

    /// <summary>
    /// Deferred write of one captured string into the changeable value, meant to run as the body of
    /// a transaction.
    /// </summary>
    [Serializable]
    internal sealed class SetConfirmValueAction : FSharpFunc<Unit, Unit>
    {
        public ChangeableValue<string> confirmNewPassword;

        /// <summary>
        /// The string captured when the action was created; every Invoke writes this same value.
        /// </summary>
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        public string NewValue;

        [DebuggerNonUserCode]
        internal SetConfirmValueAction(ChangeableValue<string> confirmNewPassword, string newValue)
        {
            this.confirmNewPassword = confirmNewPassword;
            this.NewValue = newValue;
        }

        public override Unit Invoke(Unit unit)
        {
            // Assigning Value on the changeable value marks its dependents out of date within the
            // running transaction.
            confirmNewPassword.Value = NewValue;
            // Returning null is how F# unit is represented on the .NET side.
            return null;
        }
    }

    /// <summary>
    /// String setter for the confirm-password value; each call performs one isolated write.
    /// </summary>
    [Serializable]
    internal sealed class ConfirmPasswordSetter : FSharpFunc<string, Unit>
    {
        public ChangeableValue<string> confirmNewPassword;

        [DebuggerNonUserCode]
        internal ConfirmPasswordSetter(ChangeableValue<string> confirmNewPassword)
        {
            this.confirmNewPassword = confirmNewPassword;
        }

        public override Unit Invoke(string x)
        {
            // Wraps the write in transact so adaptive values depending on confirmNewPassword
            // observe it when the transaction completes. For example, Invoke("abc") sets Value to
            // "abc" and then lets dependents re-evaluate.
            return TransactionModule.transact<Unit>(new SetConfirmValueAction(confirmNewPassword, x));
        }
    }

    /// <summary>
    /// Builds the (value, setter) pair that PasswordFieldComponent reads, reusing one setter for
    /// every value it is given.
    /// </summary>
    [Serializable]
    internal sealed class BindingTupleFactory : FSharpFunc<string, Tuple<string, FSharpFunc<string, Unit>>>
    {
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        public FSharpFunc<string, Unit> setValue;

        [DebuggerNonUserCode]
        internal BindingTupleFactory(FSharpFunc<string, Unit> setValue)
        {
            this.setValue = setValue;
        }

        public override Tuple<string, FSharpFunc<string, Unit>> Invoke(string x)
        {
            // Given "abc", this returns ("abc", setValue), so the rendered field shows "abc" and
            // reports edits through setValue.
            return new Tuple<string, FSharpFunc<string, Unit>>(x, setValue);
        }
    }
}
