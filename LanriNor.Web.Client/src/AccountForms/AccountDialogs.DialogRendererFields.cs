/*
 * Holds the optional user and deleting flag for DialogRenderer, a function from dialog props to a
 * node fragment.
 */
using System;
using Microsoft.FSharp.Core;
using Fun.Blazor;
using LanriNor.Share.Account;

namespace AccountForms {
  static partial class AccountDialogs {
    [Serializable]
    internal sealed partial class DialogRenderer : FSharpFunc<LanriNor.Client.Share.Dialogs.FunDialogProps, NodeRenderFragment> {
      public FSharpOption<AppUser> user;
      public FSharpOption<bool> isDeleting;
    }
  }
}
