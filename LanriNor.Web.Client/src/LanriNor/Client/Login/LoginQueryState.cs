using System;
using System.Collections.Generic;
using Microsoft.FSharp.Core;

namespace LanriNor.Client.Login
{
    /// <summary>
    /// What the login page reads from its query string (missing from the first commit; written from
    /// Hooks.ReadLoginQuery and the login view): the error given, the address to return to and the
    /// user name to prefill. An anonymous record, so its field types are its type arguments.
    /// </summary>
    [Serializable]
    [CompilationMapping(SourceConstructFlags.RecordType)]
    public sealed class LoginQueryState<TError, TReturnUrl, TUsername> : IEquatable<LoginQueryState<TError, TReturnUrl, TUsername>>
    {
        public readonly TError error;

        public readonly TReturnUrl returnUrl;

        public readonly TUsername username;

        public LoginQueryState(TError error, TReturnUrl returnUrl, TUsername username)
        {
            this.error = error;
            this.returnUrl = returnUrl;
            this.username = username;
        }

        public bool Equals(LoginQueryState<TError, TReturnUrl, TUsername> obj) =>
            obj != null
            && EqualityComparer<TError>.Default.Equals(error, obj.error)
            && EqualityComparer<TReturnUrl>.Default.Equals(returnUrl, obj.returnUrl)
            && EqualityComparer<TUsername>.Default.Equals(username, obj.username);

        public override bool Equals(object obj) => Equals(obj as LoginQueryState<TError, TReturnUrl, TUsername>);

        public override int GetHashCode() => HashCode.Combine(error, returnUrl, username);
    }
}
