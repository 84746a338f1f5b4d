/*
 * Fun.Blazor component class holding an integer RenderCount field.
 */
using System;
using Fun.Blazor;

namespace LanriNor.Server.Pages
{
    [Serializable]
    public partial class ClientPage : FunBlazorComponent
    {
        internal int RenderCount;
    }
}
