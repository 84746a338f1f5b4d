/*
 * Emits a Fun.Blazor DIComponent into a render tree at the given sequence number, adds its
 * attributes, closes it and returns the next free sequence number.
 */
using System;
using Fun.Blazor;
using Microsoft.AspNetCore.Components;
using Microsoft.AspNetCore.Components.Rendering;

namespace LanriNor.Client.Logistics.Histories;

public static partial class Histories
{
    internal static class DiComponentRenderer
    {
        internal static int Invoke(IComponent comp, RenderTreeBuilder builder, int index)
        {
            builder.OpenComponent<Fun.Blazor.DIComponent<Fun.Blazor.IComponentHook>>(index);
            int num;
            int num2 = index + 1;
            string n = "DIComponent-";
            // A new GUID makes this string differ on every call.
            AttrRenderFragment aRF = new AttrRenderFragment(new KeyedFragment($"{n}{Guid.NewGuid()}").Invoke);
            int num3 = aRF.Invoke(comp, builder, num2);
            // Numbering continues from the fragment's result: if it returns 2, RenderFn takes 2,
            // IsStatic takes 3, and 4 is returned.
            builder.AddAttribute(num3, "RenderFn", RenderTaskFactory.Instance);
            int num4 = num3 + 1;
            builder.AddAttribute(num4, "IsStatic", false);
            num = num4 + 1;
            builder.CloseComponent();
            return num;
        }
    }
}
