using FSharp.Data.Adaptive;
using Fun.Blazor;

namespace LanriNor.Client.Components;

// The login view's choice between the Windows and the user/password sign-in (missing from the
// first commit; written from its caller, 010's LoginViewFragments): one switch per share store.
public static partial class Stores
{
    public static ChangeableValue<bool> UseWindowsAuth(IShareStore store) =>
        ((IStoreManager)store).CreateCVal("UseWindowsAuth", false);
}
