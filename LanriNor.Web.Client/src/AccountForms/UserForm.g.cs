namespace AccountForms
{
  internal static partial class AccountDialogs
  {
    internal static global::System.Threading.Tasks.Task<global::Microsoft.FSharp.Core.FSharpResult<Microsoft.FSharp.Core.Unit, global::AppHttpClientExtensions.HttpError>> CompleteAsync(global::Microsoft.FSharp.Core.FSharpFunc<global::Microsoft.FSharp.Core.Unit, global::Microsoft.FSharp.Core.Unit> onClose, global::Fun.Blazor.IComponentHook hook, global::Microsoft.FSharp.Core.Unit unitVar)
    {
      global::FSharp.Data.Adaptive.ChangeableValue<global::Fun.Result.LoadingState<global::Microsoft.FSharp.Collections.FSharpList<global::LanriNor.Share.Account.AppUser>>> users = global::LanriNor.Client.Components.Hooks_AppBasic.AppUsersHook(hook, global::Microsoft.FSharp.Core.FSharpOption<bool>.Some(true));
      onClose.Invoke((Microsoft.FSharp.Core.Unit)null);
      return global::System.Threading.Tasks.Task.FromResult<global::Microsoft.FSharp.Core.FSharpResult<Microsoft.FSharp.Core.Unit, global::AppHttpClientExtensions.HttpError>>(global::Microsoft.FSharp.Core.FSharpResult<Microsoft.FSharp.Core.Unit, global::AppHttpClientExtensions.HttpError>.NewOk((Microsoft.FSharp.Core.Unit)null));
    }
    [global::System.Serializable]
    [global::System.Runtime.InteropServices.StructLayoutAttribute(global::System.Runtime.InteropServices.LayoutKind.Auto, CharSet = global::System.Runtime.InteropServices.CharSet.Auto)]
    [global::System.Runtime.CompilerServices.SpecialName]
    [global::Microsoft.FSharp.Core.CompilationMappingAttribute(global::Microsoft.FSharp.Core.SourceConstructFlags.Closure)]
    internal sealed class SetKeyAction
    {
      [global::System.Diagnostics.DebuggerBrowsableAttribute(global::System.Diagnostics.DebuggerBrowsableState.Never)]
      public string Key;
      public SetKeyAction(string key)
      {
        this.Key = key;
      }
      internal int Invoke(global::Microsoft.AspNetCore.Components.IComponent comp, global::Microsoft.AspNetCore.Components.Rendering.RenderTreeBuilder builder, int index)
      {
        builder.SetKey((object)Key);
        return index;
      }
    }
    [global::System.Serializable]
    internal sealed class RequiredValidator : global::Microsoft.FSharp.Core.OptimizedClosures.FSharpFunc<global::Fun.Blazor.AdaptiveForm<global::LanriNor.Share.Account.UpsertUserDto, string>, string, global::Microsoft.FSharp.Collections.FSharpList<string>>
    {
      [global::System.Diagnostics.DebuggerBrowsableAttribute(global::System.Diagnostics.DebuggerBrowsableState.Never)]
      public string error;
      [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
      internal RequiredValidator(string error)
      {
        this.error = error;
      }
      public override global::Microsoft.FSharp.Collections.FSharpList<string> Invoke(global::Fun.Blazor.AdaptiveForm<global::LanriNor.Share.Account.UpsertUserDto, string> a, string value)
      {
        return global::Fun.Blazor.Validators.@required<string, global::LanriNor.Share.Account.UpsertUserDto>(error, a, value);
      }
    }
    [global::System.Serializable]
    internal sealed class ConfirmPasswordValidator : global::Microsoft.FSharp.Core.OptimizedClosures.FSharpFunc<global::Fun.Blazor.AdaptiveForm<global::LanriNor.Share.Account.UpsertUserDto, string>, global::Microsoft.FSharp.Core.FSharpOption<string>, global::Microsoft.FSharp.Collections.FSharpList<string>>
    {
      public global::Fun.Blazor.I18n.I18n i18n;
      public global::FSharp.Data.Adaptive.ChangeableValue<string> confirmNewPassword;
      [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
      internal ConfirmPasswordValidator(global::Fun.Blazor.I18n.I18n i18n, global::FSharp.Data.Adaptive.ChangeableValue<string> confirmNewPassword)
      {
        this.i18n = i18n;
        this.confirmNewPassword = confirmNewPassword;
      }
      public override global::Microsoft.FSharp.Collections.FSharpList<string> Invoke(global::Fun.Blazor.AdaptiveForm<global::LanriNor.Share.Account.UpsertUserDto, string> _arg1, global::Microsoft.FSharp.Core.FSharpOption<string> v)
      {
        global::Microsoft.FSharp.Core.CompilerServices.ListCollector<string> tupledArg;
        global::Microsoft.FSharp.Core.CompilerServices.ListCollector<string> listCollector = tupledArg = new global::Microsoft.FSharp.Core.CompilerServices.ListCollector<string>();
        if ((object)v != null && !string.Equals(v.Value, confirmNewPassword.Value))
        {
          listCollector.Add(i18n.tran("Settings.Profile.PasswordNotMatch", new object[0]));
        }
        return listCollector.Close();
      }
    }
    [global::System.Serializable]
    internal sealed class PasswordFieldResetter : global::Microsoft.FSharp.Core.FSharpFunc<string, global::Microsoft.FSharp.Core.Unit>
    {
      public global::Fun.Blazor.AdaptiveForm<global::LanriNor.Share.Account.UpsertUserDto, string> userForm;
      [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
      internal PasswordFieldResetter(global::Fun.Blazor.AdaptiveForm<global::LanriNor.Share.Account.UpsertUserDto, string> userForm)
      {
        this.userForm = userForm;
      }
      public override global::Microsoft.FSharp.Core.Unit Invoke(string _arg2)
      {
        global::Microsoft.FSharp.Core.FSharpOption<string> uu = userForm.GetFieldValue<global::Microsoft.FSharp.Core.FSharpOption<string>>(global::Microsoft.FSharp.Linq.RuntimeHelpers.LeafExpressionConverter.QuotationToLambdaExpression<global::System.Func<global::LanriNor.Share.Account.UpsertUserDto, global::Microsoft.FSharp.Core.FSharpOption<string>>>(global::Microsoft.FSharp.Quotations.FSharpExpr.Cast<global::System.Func<global::LanriNor.Share.Account.UpsertUserDto, global::Microsoft.FSharp.Core.FSharpOption<string>>>(global::Microsoft.FSharp.Quotations.FSharpExpr.Deserialize40(typeof(global::AccountForms.AccountDialogs), new global::System.Type[]{typeof(global::LanriNor.Share.Account.UpsertUserDto), typeof(global::System.Func<, >), typeof(global::Microsoft.FSharp.Core.FSharpOption<>), typeof(string), typeof(global::System.Tuple<, >), typeof(global::System.Tuple<, , , , >), typeof(int)}, new global::System.Type[0], new global::Microsoft.FSharp.Quotations.FSharpExpr[0], new byte[]{1, 1, 49, 1, 0, 1, 1, 48, 1, 1, 50, 1, 1, 51, 1, 1, 120, 1, 11, 78, 101, 119, 80, 97, 115, 115, 119, 111, 114, 100, 1, 1, 52, 1, 1, 53, 1, 1, 54, 1, 10, 68, 101, 98, 117, 103, 82, 97, 110, 103, 101, 1, 82, 67, 58, 92, 85, 115, 101, 114, 115, 92, 100, 101, 118, 92, 68, 111, 99, 117, 109, 101, 110, 116, 115, 92, 67, 111, 100, 101, 92, 83, 119, 105, 115, 115, 92, 102, 115, 104, 97, 114, 112, 92, 83, 114, 99, 92, 87, 105, 110, 84, 111, 111, 108, 46, 67, 108, 105, 101, 110, 116, 92, 80, 101, 114, 109, 105, 115, 115, 105, 111, 110, 92, 85, 115, 101, 114, 76, 105, 115, 116, 46, 102, 115, 0, 128, 215, 5, 0, 33, 1, 1, 2, 0, 1, 1, 1, 2, 2, 1, 0, 1, 1, 2, 3, 1, 1, 1, 2, 4, 1, 0, 0, 0, 0, 1, 2, 5, 1, 2, 2, 1, 0, 0, 0, 4, 2, 1, 6, 0, 1, 1, 0, 0, 0, 1, 0, 8, 1, 1, 2, 7, 1, 1, 1, 2, 4, 1, 0, 1, 1, 2, 8, 1, 1, 1, 2, 4, 1, 0, 1, 1, 2, 9, 1, 0, 1, 1, 2, 9, 1, 0, 1, 1, 2, 9, 1, 0, 1, 1, 2, 9, 1, 0, 0, 0, 0, 1, 0, 12, 10, 1, 1, 2, 4, 1, 0, 0, 0, 1, 0, 8, 1, 1, 2, 8, 1, 1, 1, 2, 4, 1, 0, 1, 1, 2, 9, 1, 0, 1, 1, 2, 9, 1, 0, 1, 1, 2, 9, 1, 0, 1, 1, 2, 9, 1, 0, 0, 0, 1, 0, 12, 11, 1, 1, 2, 4, 1, 0, 0, 0, 1, 0, 20, 55, 1, 1, 2, 9, 1, 0, 0, 0, 1, 0, 20, 52, 1, 1, 2, 9, 1, 0, 0, 0, 1, 0, 20, 55, 1, 1, 2, 9, 1, 0, 0, 0, 1, 0, 20, 76, 1, 1, 2, 9, 1, 0, 0, 0, 0, 0, 0}))));
        userForm.UseFieldSetter<global::Microsoft.FSharp.Core.FSharpOption<string>>(global::Microsoft.FSharp.Linq.RuntimeHelpers.LeafExpressionConverter.QuotationToLambdaExpression<global::System.Func<global::LanriNor.Share.Account.UpsertUserDto, global::Microsoft.FSharp.Core.FSharpOption<string>>>(global::Microsoft.FSharp.Quotations.FSharpExpr.Cast<global::System.Func<global::LanriNor.Share.Account.UpsertUserDto, global::Microsoft.FSharp.Core.FSharpOption<string>>>(global::Microsoft.FSharp.Quotations.FSharpExpr.Deserialize40(typeof(global::AccountForms.AccountDialogs), new global::System.Type[]{typeof(global::LanriNor.Share.Account.UpsertUserDto), typeof(global::System.Func<, >), typeof(global::Microsoft.FSharp.Core.FSharpOption<>), typeof(string), typeof(global::System.Tuple<, >), typeof(global::System.Tuple<, , , , >), typeof(int)}, new global::System.Type[0], new global::Microsoft.FSharp.Quotations.FSharpExpr[0], new byte[]{1, 1, 49, 1, 0, 1, 1, 48, 1, 1, 50, 1, 1, 51, 1, 1, 120, 1, 11, 78, 101, 119, 80, 97, 115, 115, 119, 111, 114, 100, 1, 1, 52, 1, 1, 53, 1, 1, 54, 1, 10, 68, 101, 98, 117, 103, 82, 97, 110, 103, 101, 1, 82, 67, 58, 92, 85, 115, 101, 114, 115, 92, 100, 101, 118, 92, 68, 111, 99, 117, 109, 101, 110, 116, 115, 92, 67, 111, 100, 101, 92, 83, 119, 105, 115, 115, 92, 102, 115, 104, 97, 114, 112, 92, 83, 114, 99, 92, 87, 105, 110, 84, 111, 111, 108, 46, 67, 108, 105, 101, 110, 116, 92, 80, 101, 114, 109, 105, 115, 115, 105, 111, 110, 92, 85, 115, 101, 114, 76, 105, 115, 116, 46, 102, 115, 0, 128, 215, 5, 0, 33, 1, 1, 2, 0, 1, 1, 1, 2, 2, 1, 0, 1, 1, 2, 3, 1, 1, 1, 2, 4, 1, 0, 0, 0, 0, 1, 2, 5, 1, 2, 2, 1, 0, 0, 0, 4, 2, 1, 6, 0, 1, 1, 0, 0, 0, 1, 0, 8, 1, 1, 2, 7, 1, 1, 1, 2, 4, 1, 0, 1, 1, 2, 8, 1, 1, 1, 2, 4, 1, 0, 1, 1, 2, 9, 1, 0, 1, 1, 2, 9, 1, 0, 1, 1, 2, 9, 1, 0, 1, 1, 2, 9, 1, 0, 0, 0, 0, 1, 0, 12, 10, 1, 1, 2, 4, 1, 0, 0, 0, 1, 0, 8, 1, 1, 2, 8, 1, 1, 1, 2, 4, 1, 0, 1, 1, 2, 9, 1, 0, 1, 1, 2, 9, 1, 0, 1, 1, 2, 9, 1, 0, 1, 1, 2, 9, 1, 0, 0, 0, 1, 0, 12, 11, 1, 1, 2, 4, 1, 0, 0, 0, 1, 0, 20, 56, 1, 1, 2, 9, 1, 0, 0, 0, 1, 0, 20, 44, 1, 1, 2, 9, 1, 0, 0, 0, 1, 0, 20, 56, 1, 1, 2, 9, 1, 0, 0, 0, 1, 0, 20, 68, 1, 1, 2, 9, 1, 0, 0, 0, 0, 0, 0})))).Invoke(null);
        return userForm.UseFieldSetter<global::Microsoft.FSharp.Core.FSharpOption<string>>(global::Microsoft.FSharp.Linq.RuntimeHelpers.LeafExpressionConverter.QuotationToLambdaExpression<global::System.Func<global::LanriNor.Share.Account.UpsertUserDto, global::Microsoft.FSharp.Core.FSharpOption<string>>>(global::Microsoft.FSharp.Quotations.FSharpExpr.Cast<global::System.Func<global::LanriNor.Share.Account.UpsertUserDto, global::Microsoft.FSharp.Core.FSharpOption<string>>>(global::Microsoft.FSharp.Quotations.FSharpExpr.Deserialize40(typeof(global::AccountForms.AccountDialogs), new global::System.Type[]{typeof(global::LanriNor.Share.Account.UpsertUserDto), typeof(global::System.Func<, >), typeof(global::Microsoft.FSharp.Core.FSharpOption<>), typeof(string), typeof(global::System.Tuple<, >), typeof(global::System.Tuple<, , , , >), typeof(int)}, new global::System.Type[0], new global::Microsoft.FSharp.Quotations.FSharpExpr[0], new byte[]{1, 1, 49, 1, 0, 1, 1, 48, 1, 1, 50, 1, 1, 51, 1, 1, 120, 1, 11, 78, 101, 119, 80, 97, 115, 115, 119, 111, 114, 100, 1, 1, 52, 1, 1, 53, 1, 1, 54, 1, 10, 68, 101, 98, 117, 103, 82, 97, 110, 103, 101, 1, 82, 67, 58, 92, 85, 115, 101, 114, 115, 92, 100, 101, 118, 92, 68, 111, 99, 117, 109, 101, 110, 116, 115, 92, 67, 111, 100, 101, 92, 83, 119, 105, 115, 115, 92, 102, 115, 104, 97, 114, 112, 92, 83, 114, 99, 92, 87, 105, 110, 84, 111, 111, 108, 46, 67, 108, 105, 101, 110, 116, 92, 80, 101, 114, 109, 105, 115, 115, 105, 111, 110, 92, 85, 115, 101, 114, 76, 105, 115, 116, 46, 102, 115, 0, 128, 215, 5, 0, 33, 1, 1, 2, 0, 1, 1, 1, 2, 2, 1, 0, 1, 1, 2, 3, 1, 1, 1, 2, 4, 1, 0, 0, 0, 0, 1, 2, 5, 1, 2, 2, 1, 0, 0, 0, 4, 2, 1, 6, 0, 1, 1, 0, 0, 0, 1, 0, 8, 1, 1, 2, 7, 1, 1, 1, 2, 4, 1, 0, 1, 1, 2, 8, 1, 1, 1, 2, 4, 1, 0, 1, 1, 2, 9, 1, 0, 1, 1, 2, 9, 1, 0, 1, 1, 2, 9, 1, 0, 1, 1, 2, 9, 1, 0, 0, 0, 0, 1, 0, 12, 10, 1, 1, 2, 4, 1, 0, 0, 0, 1, 0, 8, 1, 1, 2, 8, 1, 1, 1, 2, 4, 1, 0, 1, 1, 2, 9, 1, 0, 1, 1, 2, 9, 1, 0, 1, 1, 2, 9, 1, 0, 1, 1, 2, 9, 1, 0, 0, 0, 1, 0, 12, 11, 1, 1, 2, 4, 1, 0, 0, 0, 1, 0, 20, 57, 1, 1, 2, 9, 1, 0, 0, 0, 1, 0, 20, 44, 1, 1, 2, 9, 1, 0, 0, 0, 1, 0, 20, 57, 1, 1, 2, 9, 1, 0, 0, 0, 1, 0, 20, 68, 1, 1, 2, 9, 1, 0, 0, 0, 0, 0, 0})))).Invoke(uu);
      }
    }
    [global::System.Serializable]
    [global::System.Runtime.InteropServices.StructLayoutAttribute(global::System.Runtime.InteropServices.LayoutKind.Auto, CharSet = global::System.Runtime.InteropServices.CharSet.Auto)]
    [global::System.Runtime.CompilerServices.SpecialName]
    [global::Microsoft.FSharp.Core.CompilationMappingAttribute(global::Microsoft.FSharp.Core.SourceConstructFlags.Closure)]
    internal sealed class LabelAttributeWriter
    {
      [global::System.Diagnostics.DebuggerBrowsableAttribute(global::System.Diagnostics.DebuggerBrowsableState.Never)]
      public string Label;
      public LabelAttributeWriter(string label)
      {
        this.Label = label;
      }
      internal int Invoke(global::Microsoft.AspNetCore.Components.IComponent comp, global::Microsoft.AspNetCore.Components.Rendering.RenderTreeBuilder builder, int index)
      {
        builder.AddAttribute(index, "Label", (object)Label);
        return index + 1;
      }
    }
    [global::System.Serializable]
    [global::System.Runtime.InteropServices.StructLayoutAttribute(global::System.Runtime.InteropServices.LayoutKind.Auto, CharSet = global::System.Runtime.InteropServices.CharSet.Auto)]
    [global::System.Runtime.CompilerServices.SpecialName]
    [global::Microsoft.FSharp.Core.CompilationMappingAttribute(global::Microsoft.FSharp.Core.SourceConstructFlags.Closure)]
    internal sealed partial class CallbackHolder
    {
      [global::System.Diagnostics.DebuggerBrowsableAttribute(global::System.Diagnostics.DebuggerBrowsableState.Never)]
      public global::Microsoft.FSharp.Core.FSharpFunc<string, global::Microsoft.FSharp.Core.Unit> Callback;
    }
  }
}
