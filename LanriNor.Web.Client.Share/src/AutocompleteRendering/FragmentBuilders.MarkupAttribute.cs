/*
 * Appends a Markup parameter after the wrapped fragment's attributes, at the sequence number that
 * fragment returns, and then returns the next one.
 */
using Fun.Blazor;
using Microsoft.AspNetCore.Components;
using Microsoft.AspNetCore.Components.Rendering;

namespace AutocompleteRendering {
  internal static partial class FragmentBuilders {
    internal sealed partial class MarkupAttributeFragment {
      internal int Invoke(IComponent comp, RenderTreeBuilder builder, int index) {
        int a = render.Invoke(comp, builder, index);
        builder.AddAttribute(a, "Markup", Markup);
        return a + 1;
      }
    }
  }
}
