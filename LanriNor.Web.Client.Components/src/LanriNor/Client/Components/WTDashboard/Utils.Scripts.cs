namespace LanriNor.Client.Components.WTDashboard;

using Fun.Blazor;

public static partial class Utils
{
    /// <summary>
    /// The script elements for the given paths, in order, as one keyed group, so a re-render keeps
    /// the elements already in the page. Called by dxJs and defined nowhere before.
    /// </summary>
    internal static NodeRenderFragment ofScript(string key, params string[] paths)
    {
        return new NodeRenderFragment((comp, builder, index) =>
        {
            builder.OpenRegion(index);
            builder.OpenElement(0, "div");
            builder.SetKey(key);
            builder.AddAttribute(1, "style", "display: none; ");
            foreach (var path in paths)
            {
                builder.OpenElement(2, "script");
                builder.AddAttribute(3, "src", path);
                builder.CloseElement();
            }
            builder.CloseElement();
            builder.CloseRegion();
            return index + 1;
        });
    }
}
