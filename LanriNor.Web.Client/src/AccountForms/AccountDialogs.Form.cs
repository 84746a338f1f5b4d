using System;
using System.Threading.Tasks;
using FSharp.Data.Adaptive;
using Fun.Blazor;
using Microsoft.AspNetCore.Components;
using Microsoft.AspNetCore.Components.Rendering;
using Microsoft.FSharp.Core;
using MudBlazor;
using LanriNor.Client.Components;
using LanriNor.Share.Account;

namespace AccountForms
{
  // The user dialog's lost pieces (written from the closures beside them in AccountDialogs
  // .TitleAndSave, .AccountForm and .DialogComponent): the dialog (title with close button; the form
  // and a save button enabled while the form is valid, or, when deleting, the delete button), and the
  // writes: save the user (or the own profile) and delete it; both load the users again and close the dialog.
  internal static partial class AccountDialogs
  {
    internal sealed partial class ChildItemsHolder
    {
      internal int Invoke(IComponent comp, RenderTreeBuilder builder, int index) => html.fragment(childItems).Invoke(comp, builder, index);
    }

    internal sealed partial class FragmentPair
    {
      /// <summary>The save button.</summary>
      internal int Invoke(IComponent comp, RenderTreeBuilder builder, int index)
      {
        builder.OpenComponent<MudButton>(index);
        int next = attrFragment.Invoke(comp, builder, index + 1);
        builder.AddAttribute(next, "ChildContent", new RenderFragment(new ComponentFragmentRunner(nodeFragment, comp).Invoke));
        builder.CloseComponent();
        return next + 1;
      }
    }

    internal sealed partial class AccountFormState
    {
      internal int Invoke(IComponent comp, RenderTreeBuilder builder, int index)
      {
        string titleText = user == null
          ? i18n.tran("Settings.Users.NewUser", Array.Empty<object>())
          : user.Value.Name;
        var title = new NodeRenderFragment(new ContentValueWriter(titleText).Invoke);
        int next = new DialogTitleFragment(onClose, title).Invoke(comp, builder, index);
        if (isDeleting && user != null)
          return DeleteBtn.Create(new SaveUserHandler(user, onClose, hook, accountApi), null, null, null, null, FSharpOption<Color>.Some(Color.Error), null,
            FSharpOption<Variant>.Some(Variant.Filled), null, null, FSharpOption<string>.Some(i18n.tran("Common.BtnDelete", Array.Empty<object>()))).Invoke(comp, builder, next);
        builder.OpenComponent<MudForm>(next);
        builder.AddAttribute(next + 1, "ChildContent", new RenderFragment(new FormViewRunner(formView, FSharpOption<IComponent>.Some(comp)).Invoke));
        builder.CloseComponent();
        var isValid = AValModule.map(EmptyListCheck.Instance, userForm.UseErrors());
        return DslAdaptive.adapt.Run(AValModule.bind(new AdaptiveFormFactory(onClose, hook, accountApi, i18n, forMyProfile, userForm), isValid))
          .Invoke(comp, builder, next + 2);
      }
    }

    static void reloadUsersAndClose(IComponentHook hook, FSharpFunc<Unit, Unit> onClose)
    {
      Hooks_AppBasic.AppUsersHook(hook, FSharpOption<bool>.Some(true));
      onClose.Invoke(null);
    }

    /// <summary>Saves the form: the own profile, a new user, or the changed user.</summary>
    internal static async Task<FSharpResult<Unit, AppHttpClientExtensions.HttpError>> SubmitUserForm(FSharpFunc<Unit, Unit> onClose, IComponentHook hook, AccountApi accountApi, bool forMyProfile, AdaptiveForm<UpsertUserDto, string> userForm, Unit unitVar)
    {
      var dto = userForm.GetValue();
      var result = forMyProfile ? await accountApi.UpdateMyProfile(dto)
        : dto.AppUserId <= 0 ? await accountApi.CreateUser(dto)
        : await accountApi.UpdateUser(dto);
      if (result.IsOk) reloadUsersAndClose(hook, onClose);
      return result;
    }

    /// <summary>Deletes the user of the dialog.</summary>
    internal static async Task<FSharpResult<Unit, AppHttpClientExtensions.HttpError>> BuildUserTask(FSharpOption<AppUser> user, FSharpFunc<Unit, Unit> onClose, IComponentHook hook, AccountApi accountApi, Unit unitVar)
    {
      var result = await accountApi.DeleteUser(user.Value.AppUserId);
      if (result.IsOk) reloadUsersAndClose(hook, onClose);
      return result;
    }

    internal static async Task<Unit> RunUserTask(Task<FSharpResult<Unit, AppHttpClientExtensions.HttpError>> task)
    {
      await task;
      return null;
    }
  }
}
