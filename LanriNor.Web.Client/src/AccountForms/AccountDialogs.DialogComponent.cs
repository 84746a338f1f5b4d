/*
 * Builds the account edit dialog. A closure opens a DI component under a fixed key and passes it a
 * renderer. Once the hook, share store and account API are injected, the renderer builds an
 * adaptive form over UpsertUserDto with name and password validators. It gathers the name,
 * optional current password, new password and confirm fields into one child fragment, and hands
 * that with the form and flags to AccountFormState. A changeable confirm value is shared by the
 * confirm field, the NewPassword validator and a lazy callback built from the form, and the scope
 * disposes that callback.
 */
using System;
using System.Diagnostics;
using System.Threading.Tasks;
using Microsoft.FSharp.Core;
using Microsoft.FSharp.Core.CompilerServices;
using Microsoft.FSharp.Collections;
using Microsoft.AspNetCore.Components;
using Microsoft.AspNetCore.Components.Rendering;
using FSharp.Data.Adaptive;
using Fun.Blazor;
using LanriNor.Share;
using LanriNor.Share.Account;
using LanriNor.Client.Components;
using LanriNor.Client.Share;

namespace AccountForms {
  static partial class AccountDialogs {
    // Used to hold values from enclosing scope
    [Serializable]
    [CompilationMapping(SourceConstructFlags.Closure)]
    internal sealed class AccountDialogComponent {
      /// <summary>
      /// Options are null when None; the renderer reads isDeleting and forMyProfile with a default
      /// of false.
      /// </summary>
      public FSharpOption<AppUser> user;
      public FSharpFunc<Unit, Unit> onClose;
      public FSharpOption<bool> isDeleting;
      public FSharpOption<bool> forMyProfile;

      public AccountDialogComponent(
        FSharpOption<AppUser> user,
        FSharpFunc<Unit, Unit> onClose,
        FSharpOption<bool> isDeleting,
        FSharpOption<bool> forMyProfile
      ) {
        this.user = user;
        this.onClose = onClose;
        this.isDeleting = isDeleting;
        this.forMyProfile = forMyProfile;
      }

      /// <summary>
      /// Returns the next free sequence number after the component's attributes, so the caller can
      /// keep numbering from it.
      /// </summary>
      internal int Invoke(IComponent comp, RenderTreeBuilder builder, int index) {
        builder.OpenComponent<DIComponent<Tuple<IComponentHook, IShareStore, AccountApi>>>(index);
        var index1 = index + 1;
        // The key stays the same across renders, so a render of the parent while the dialog is
        // open keeps the DI component and the form the user is filling in.
        var renderFragment =
          new AttrRenderFragment(new SetKeyAction("DIComponent-AccountDialog").Invoke);
        var index2 = renderFragment.Invoke(comp, builder, index1);
        builder.AddAttribute(
          index2,
          "RenderFn",
          new AccountFormRenderer(user, onClose, isDeleting, forMyProfile)
        );
        var index3 = index2 + 1;
        builder.AddAttribute(index3, "IsStatic", false);
        var index4 = index3 + 1;
        builder.CloseComponent();
        return index4;
      }
    }

    /// <summary>
    /// Render step that only sets a key; SetKey consumes no sequence number, so the index is
    /// returned unchanged.
    /// </summary>
    [Serializable]
    [CompilationMapping(SourceConstructFlags.Closure)]
    internal sealed class KeyRenderer {
      [DebuggerBrowsable(DebuggerBrowsableState.Never)]
      public string Key;

      public KeyRenderer(string key) {
        this.Key = key;
      }

      internal int Invoke(
        IComponent comp,
        RenderTreeBuilder builder,
        int index
      ) {
        builder.SetKey((object)Key);
        return index;
      }
    }

    internal sealed partial class AccountFormRenderer :
      FSharpFunc<Tuple<IComponentHook, IShareStore, AccountApi>, Task<NodeRenderFragment>> {

      /// <summary>
      /// Runs once the DI component supplies the hook, store and API. It builds the form and every
      /// field fragment right away, then wraps the result in an already-completed task.
      /// </summary>
      public override Task<NodeRenderFragment> Invoke(
        Tuple<IComponentHook, IShareStore, AccountApi> x
      ) {
        var scope = x.Item1;
        var store = x.Item2;
        var api = x.Item3;
        var i18n = LanriNor.Client.Share.ShareStore.GetI18n(store).Value;
        var _isDeleting = Microsoft.FSharp.Core.Operators.DefaultArg(isDeleting, false);
        var _forMyProfile = Microsoft.FSharp.Core.Operators.DefaultArg(forMyProfile, false);
        var isSuperAdmin =
          LanriNor.Client.Components.Stores.HasRights(store, new SystemRight[] { SystemRight.IsSuperAdmin });
        // A missing user, or an AppUserId of zero or below, counts as new; for example, an AppUser
        // with id 0 gives true.
        var isNewUser =
          user != null ? user.Value.AppUserId <= 0 : true;
        // Holds the confirm-password text outside the form. The NewPassword validator checks
        // against it, the confirm field writes to it through ConfirmPasswordSetter, and changes to
        // it fire the callback registered below.
        var newPasswordValue = new ChangeableValue<string>("");

        var userId = user != null ? FSharpOption<int>.Some(user.Value.AppUserId) : null;
        var userName = user != null ? FSharpOption<string>.Some(user.Value.Name) : null;
        var requiredText = i18n.tran("Validation.Required");

        // Password and NewPassword start as Some "" only for the user's own profile; otherwise
        // both start as None.
        var form =
          AdaptiveFormExtensions
            .UseAdaptiveForm<UpsertUserDto, string>(
              scope,
              new UpsertUserDto(
                userId != null ? userId.Value : 0,
                userName != null ? userName.Value : "",
                _forMyProfile ? FSharpOption<string>.Some("") : null,
                _forMyProfile ? FSharpOption<string>.Some("") : null
              )
            )
            .AddValidators<string>(
              dto => dto.Name,
              false,
              FSharpList<FSharpFunc<AdaptiveForm<UpsertUserDto, string>, FSharpFunc<string, FSharpList<string>>>>.Cons(
                new RequiredValidator(requiredText),
                FSharpList<FSharpFunc<AdaptiveForm<UpsertUserDto, string>, FSharpFunc<string, FSharpList<string>>>>.Empty)
            )
            .AddValidators<FSharpOption<string>>(
              dto => dto.NewPassword,
              false,
              FSharpList<FSharpFunc<AdaptiveForm<UpsertUserDto, string>, FSharpFunc<FSharpOption<string>, FSharpList<string>>>>.Cons(
                new ConfirmPasswordValidator(i18n, newPasswordValue),
                FSharpList<FSharpFunc<AdaptiveForm<UpsertUserDto, string>, FSharpFunc<FSharpOption<string>, FSharpList<string>>>>.Empty)
            );

        // The scope disposes the callback along with the component, so later changes to the
        // confirm value stop reaching the form.
        scope.AddDisposes(
          FSharpList<IDisposable>.Cons(
            DslAdaptive.Extensions.AddLazyCallback<string>(
              newPasswordValue,
              new PasswordFieldResetter(form)
            ),
            FSharpList<IDisposable>.Empty
          )
        );

        var fragments = new ListCollector<NodeRenderFragment>();

        fragments.Add(
          DslAdaptive.adapt.Run(
            AValModule.bind(
              new ProfileNameFieldFactory(i18n, _forMyProfile, isSuperAdmin),
              form.UseFieldWithErrors<string>(dto => dto.Name)
            )));

        // The current-password field appears only for the user's own profile, which matches the
        // Some "" initial Password set above.
        if (_forMyProfile) {
          fragments.Add(
            DslAdaptive.adapt.Run(
              AValModule.bind(
                new PasswordFieldFactory(i18n, isNewUser),
                LanriNor.Client.Share.Hooks.toStringBinding(
                  form.UseField<FSharpOption<string>>(dto => dto.Password)
                )
              )));
        }

        fragments.Add(
          DslAdaptive.adapt.Run(
            AValModule.bind(
              new NewPasswordFieldFactory(i18n, _forMyProfile, isSuperAdmin),
              LanriNor.Client.Share.Hooks.toStringBinding(
                form.UseField<FSharpOption<string>>(dto => dto.NewPassword)
              )
            )));

        var confirmPasswordSetter = new ConfirmPasswordSetter(newPasswordValue);
        // The confirm field is mapped from newPasswordValue rather than from a form field, so it
        // rebuilds whenever that value changes.
        fragments.Add(
          DslAdaptive.adapt.Run(
            AValModule.bind(
              new BindingRenderMapper(i18n, _forMyProfile, isSuperAdmin, form),
              AValModule.map(new BindingTupleFactory(confirmPasswordSetter), newPasswordValue)
            )));

        fragments.Add(LanriNor.Client.Share.BasicControls.spaceV4);

        // Close freezes the collected fragments into the list that the child holder renders, in
        // the order they were added.
        var content = new NodeRenderFragment(new ChildItemsHolder(fragments.Close()).Invoke);

        // Nothing is awaited here; FromResult only satisfies the Task-returning signature.
        return
          Task.FromResult<NodeRenderFragment>(
            new NodeRenderFragment(
              new AccountFormState(user, onClose, scope, api, i18n, _isDeleting, _forMyProfile, isSuperAdmin, form, content).Invoke
            ));
      }
    }
  }
}
