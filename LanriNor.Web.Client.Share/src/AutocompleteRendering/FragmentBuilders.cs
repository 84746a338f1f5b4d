/*
 * Adds named parameters, one at a time, to a component being written into a Blazor
 * RenderTreeBuilder. Each wrapper object holds an earlier AttrRenderFragment plus one value. Each
 * builder-taking Invoke first runs its inner fragment with the same component, builder and index.
 * It uses the int that fragment returns as the sequence number for its own AddAttribute call, then
 * returns that number plus one. Wrappers therefore nest into a chain in which the innermost
 * fragment writes first, the outermost writes last, and the final returned number is where later
 * output should continue. The two click wrappers also turn an F# function into an EventCallback
 * bound to the passed component, through an adapter object created fresh on each call.
 */
using Fun.Blazor;
using Microsoft.AspNetCore.Components;
using Microsoft.AspNetCore.Components.Rendering;
using Microsoft.AspNetCore.Components.Web;
using MudBlazor;
using System;
using System.Runtime.InteropServices;
using System.Threading.Tasks;
using System.Windows.Input;

namespace AutocompleteRendering
{
    internal static partial class FragmentBuilders
    {
        /// <summary>
        /// Writes the "HtmlTag" parameter from a stored string after everything its inner fragment
        /// writes. The (object) cast makes C# pick the object overload of AddAttribute rather than
        /// the string overload.
        /// </summary>
        [Serializable]
        [StructLayout(LayoutKind.Auto, CharSet = CharSet.Auto)]
        [Microsoft.FSharp.Core.CompilationMapping(Microsoft.FSharp.Core.SourceConstructFlags.Closure)]
        internal sealed class HtmlTagAttribute
        {
            /// <summary>
            /// The fragment this link wraps. It runs before this link's own attribute, so in a
            /// chain of wrappers, attributes come out innermost first. The constructor stores it
            /// without a null check, so a null fragment only fails when Invoke calls it.
            /// </summary>
            public AttrRenderFragment render;
            /// <summary>
            /// Captured at construction and never changed by this class, so every Invoke writes the
            /// same tag string.
            /// </summary>
            public string HtmlTag;
            public HtmlTagAttribute(AttrRenderFragment render, string x)
            {
                this.render = render;
                this.HtmlTag = x;
            }

            /// <summary>
            /// Example: if render.Invoke returns 7, "HtmlTag" goes in at sequence 7 and this method
            /// returns 8, which the next outer link uses as its sequence.
            /// </summary>
            internal int Invoke(IComponent comp, RenderTreeBuilder builder, int index)
            {
                int a = render.Invoke(comp, builder, index);
                builder.AddAttribute(a, "HtmlTag", (object)HtmlTag);
                // Adding one keeps sequence numbers distinct along the chain. Returning a
                // unchanged would make the next link write at the same sequence as this one.
                return a + 1;
            }
        }
        /// <summary>
        /// Same pattern as the other wrappers, but the value is a ButtonType enum, which the cast
        /// boxes before it is passed to AddAttribute.
        /// </summary>
        [Serializable]
        [StructLayout(LayoutKind.Auto, CharSet = CharSet.Auto)]
        [Microsoft.FSharp.Core.CompilationMapping(Microsoft.FSharp.Core.SourceConstructFlags.Closure)]
        internal sealed class ButtonTypeAttribute
        {
            public AttrRenderFragment render;
            public ButtonType ButtonType;
            public ButtonTypeAttribute(AttrRenderFragment render, ButtonType x)
            {
                this.render = render;
                this.ButtonType = x;
            }

            /// <summary>
            /// The enum goes in at whatever sequence the inner fragment returns, and the method
            /// reports one past it.
            /// </summary>
            internal int Invoke(IComponent comp, RenderTreeBuilder builder, int index)
            {
                int a = render.Invoke(comp, builder, index);
                builder.AddAttribute(a, "ButtonType", (object)ButtonType);
                return a + 1;
            }
        }
        /// <summary>
        /// Writes the "Href" parameter from a stored string, following the same run-inner,
        /// write-one, return-next-sequence pattern.
        /// </summary>
        [Serializable]
        [StructLayout(LayoutKind.Auto, CharSet = CharSet.Auto)]
        [Microsoft.FSharp.Core.CompilationMapping(Microsoft.FSharp.Core.SourceConstructFlags.Closure)]
        internal sealed class HrefAttribute
        {
            public AttrRenderFragment render;
            public string Href;
            public HrefAttribute(AttrRenderFragment render, string x)
            {
                this.render = render;
                this.Href = x;
            }

            /// <summary>
            /// The inner chain must finish before this runs, because its return value is the only
            /// place this link learns which sequence to use.
            /// </summary>
            internal int Invoke(IComponent comp, RenderTreeBuilder builder, int index)
            {
                int a = render.Invoke(comp, builder, index);
                builder.AddAttribute(a, "Href", (object)Href);
                return a + 1;
            }
        }
        /// <summary>
        /// Writes the "Link" parameter from a stored string. It is a separate wrapper from
        /// HrefAttribute and emits a different parameter name, even though both hold plain strings.
        /// </summary>
        [Serializable]
        [StructLayout(LayoutKind.Auto, CharSet = CharSet.Auto)]
        [Microsoft.FSharp.Core.CompilationMapping(Microsoft.FSharp.Core.SourceConstructFlags.Closure)]
        internal sealed class LinkAttribute
        {
            public AttrRenderFragment render;
            public string Link;
            public LinkAttribute(AttrRenderFragment render, string x)
            {
                this.render = render;
                this.Link = x;
            }

            /// <summary>
            /// Example: if the inner fragment returns 3, "Link" is written at 3 and 4 is returned.
            /// </summary>
            internal int Invoke(IComponent comp, RenderTreeBuilder builder, int index)
            {
                int a = render.Invoke(comp, builder, index);
                builder.AddAttribute(a, "Link", (object)Link);
                return a + 1;
            }
        }
        /// <summary>
        /// Writes the "Target" parameter from a stored string after the inner fragment's output.
        /// </summary>
        [Serializable]
        [StructLayout(LayoutKind.Auto, CharSet = CharSet.Auto)]
        [Microsoft.FSharp.Core.CompilationMapping(Microsoft.FSharp.Core.SourceConstructFlags.Closure)]
        internal sealed class TargetAttribute
        {
            public AttrRenderFragment render;
            public string Target;
            public TargetAttribute(AttrRenderFragment render, string x)
            {
                this.render = render;
                this.Target = x;
            }

            /// <summary>
            /// The builder is shared with the inner fragment, so this attribute lands directly
            /// after whatever that fragment appended.
            /// </summary>
            internal int Invoke(IComponent comp, RenderTreeBuilder builder, int index)
            {
                int a = render.Invoke(comp, builder, index);
                builder.AddAttribute(a, "Target", (object)Target);
                return a + 1;
            }
        }
        /// <summary>
        /// Writes the "Rel" parameter from a stored string after the inner fragment's output.
        /// </summary>
        [Serializable]
        [StructLayout(LayoutKind.Auto, CharSet = CharSet.Auto)]
        [Microsoft.FSharp.Core.CompilationMapping(Microsoft.FSharp.Core.SourceConstructFlags.Closure)]
        internal sealed class RelAttribute
        {
            public AttrRenderFragment render;
            public string Rel;
            public RelAttribute(AttrRenderFragment render, string x)
            {
                this.render = render;
                this.Rel = x;
            }

            /// <summary>
            /// Sequence handling matches the other string wrappers: the inner fragment's result is
            /// used as-is, and one past it is returned.
            /// </summary>
            internal int Invoke(IComponent comp, RenderTreeBuilder builder, int index)
            {
                int a = render.Invoke(comp, builder, index);
                builder.AddAttribute(a, "Rel", (object)Rel);
                return a + 1;
            }
        }
        /// <summary>
        /// Writes "Disabled" as the constant true. It keeps no value field, unlike
        /// DisabledAttribute below, which carries the flag chosen at construction.
        /// </summary>
        [Serializable]
        [StructLayout(LayoutKind.Auto, CharSet = CharSet.Auto)]
        [Microsoft.FSharp.Core.CompilationMapping(Microsoft.FSharp.Core.SourceConstructFlags.Closure)]
        internal sealed class DisabledTrueAttribute
        {
            public AttrRenderFragment render;
            public DisabledTrueAttribute(AttrRenderFragment render)
            {
                this.render = render;
            }

            /// <summary>
            /// With no cast, the bool true selects the bool overload of AddAttribute rather than
            /// the object overload that the string wrappers use.
            /// </summary>
            internal int Invoke(IComponent comp, RenderTreeBuilder builder, int index)
            {
                int a = render.Invoke(comp, builder, index);
                builder.AddAttribute(a, "Disabled", true);
                return a + 1;
            }
        }
        /// <summary>
        /// Writes "Disabled" with a flag chosen when the wrapper is built, so it can pass false as
        /// well as true.
        /// </summary>
        [Serializable]
        [StructLayout(LayoutKind.Auto, CharSet = CharSet.Auto)]
        [Microsoft.FSharp.Core.CompilationMapping(Microsoft.FSharp.Core.SourceConstructFlags.Closure)]
        internal sealed class DisabledAttribute
        {
            public AttrRenderFragment render;
            public bool Disabled;
            public DisabledAttribute(AttrRenderFragment render, bool x)
            {
                this.render = render;
                this.Disabled = x;
            }

            /// <summary>
            /// The stored bool goes through the bool overload of AddAttribute, at the sequence the
            /// inner fragment returned.
            /// </summary>
            internal int Invoke(IComponent comp, RenderTreeBuilder builder, int index)
            {
                int a = render.Invoke(comp, builder, index);
                builder.AddAttribute(a, "Disabled", Disabled);
                return a + 1;
            }
        }
        /// <summary>
        /// Writes "ClickPropagation" as the constant true. ClickPropagationAttribute below is the
        /// variant that carries its own flag.
        /// </summary>
        [Serializable]
        [StructLayout(LayoutKind.Auto, CharSet = CharSet.Auto)]
        [Microsoft.FSharp.Core.CompilationMapping(Microsoft.FSharp.Core.SourceConstructFlags.Closure)]
        internal sealed class ClickPropagationTrueAttribute
        {
            public AttrRenderFragment render;
            public ClickPropagationTrueAttribute(AttrRenderFragment render)
            {
                this.render = render;
            }

            /// <summary>
            /// Example: if the inner fragment returns 10, "ClickPropagation" = true is written at
            /// 10 and 11 is returned.
            /// </summary>
            internal int Invoke(IComponent comp, RenderTreeBuilder builder, int index)
            {
                int a = render.Invoke(comp, builder, index);
                builder.AddAttribute(a, "ClickPropagation", true);
                return a + 1;
            }
        }
        /// <summary>
        /// Writes "ClickPropagation" with the flag supplied to the constructor.
        /// </summary>
        [Serializable]
        [StructLayout(LayoutKind.Auto, CharSet = CharSet.Auto)]
        [Microsoft.FSharp.Core.CompilationMapping(Microsoft.FSharp.Core.SourceConstructFlags.Closure)]
        internal sealed class ClickPropagationAttribute
        {
            public AttrRenderFragment render;
            public bool ClickPropagation;
            public ClickPropagationAttribute(AttrRenderFragment render, bool x)
            {
                this.render = render;
                this.ClickPropagation = x;
            }

            /// <summary>
            /// The stored flag is written exactly as held, through the bool overload, after the
            /// inner fragment's attributes.
            /// </summary>
            internal int Invoke(IComponent comp, RenderTreeBuilder builder, int index)
            {
                int a = render.Invoke(comp, builder, index);
                builder.AddAttribute(a, "ClickPropagation", ClickPropagation);
                return a + 1;
            }
        }
        /// <summary>
        /// Writes "DisableElevation" as the constant true and needs only the inner fragment to
        /// build.
        /// </summary>
        [Serializable]
        [StructLayout(LayoutKind.Auto, CharSet = CharSet.Auto)]
        [Microsoft.FSharp.Core.CompilationMapping(Microsoft.FSharp.Core.SourceConstructFlags.Closure)]
        internal sealed class DisableElevationTrueAttribute
        {
            public AttrRenderFragment render;
            public DisableElevationTrueAttribute(AttrRenderFragment render)
            {
                this.render = render;
            }

            /// <summary>
            /// Same sequence rule as the other constant-true wrappers: the inner fragment's result
            /// is used, and one past it is returned.
            /// </summary>
            internal int Invoke(IComponent comp, RenderTreeBuilder builder, int index)
            {
                int a = render.Invoke(comp, builder, index);
                builder.AddAttribute(a, "DisableElevation", true);
                return a + 1;
            }
        }
        /// <summary>
        /// Writes "DisableElevation" with a flag supplied to the constructor, so either true or
        /// false can be emitted.
        /// </summary>
        [Serializable]
        [StructLayout(LayoutKind.Auto, CharSet = CharSet.Auto)]
        [Microsoft.FSharp.Core.CompilationMapping(Microsoft.FSharp.Core.SourceConstructFlags.Closure)]
        internal sealed class DisableElevationAttribute
        {
            public AttrRenderFragment render;
            public bool DisableElevation;
            public DisableElevationAttribute(AttrRenderFragment render, bool x)
            {
                this.render = render;
                this.DisableElevation = x;
            }

            /// <summary>
            /// The stored bool is written after the inner fragment's attributes, at the sequence
            /// that fragment returned.
            /// </summary>
            internal int Invoke(IComponent comp, RenderTreeBuilder builder, int index)
            {
                int a = render.Invoke(comp, builder, index);
                builder.AddAttribute(a, "DisableElevation", DisableElevation);
                return a + 1;
            }
        }
        /// <summary>
        /// Writes "DisableRipple" as the constant true, with no stored value.
        /// </summary>
        [Serializable]
        [StructLayout(LayoutKind.Auto, CharSet = CharSet.Auto)]
        [Microsoft.FSharp.Core.CompilationMapping(Microsoft.FSharp.Core.SourceConstructFlags.Closure)]
        internal sealed class DisableRippleTrueAttribute
        {
            public AttrRenderFragment render;
            public DisableRippleTrueAttribute(AttrRenderFragment render)
            {
                this.render = render;
            }

            /// <summary>
            /// Example: if the inner fragment returns 0, "DisableRipple" = true is written at 0 and
            /// 1 is returned.
            /// </summary>
            internal int Invoke(IComponent comp, RenderTreeBuilder builder, int index)
            {
                int a = render.Invoke(comp, builder, index);
                builder.AddAttribute(a, "DisableRipple", true);
                return a + 1;
            }
        }
        /// <summary>
        /// Writes "DisableRipple" with the flag supplied to the constructor.
        /// </summary>
        [Serializable]
        [StructLayout(LayoutKind.Auto, CharSet = CharSet.Auto)]
        [Microsoft.FSharp.Core.CompilationMapping(Microsoft.FSharp.Core.SourceConstructFlags.Closure)]
        internal sealed class DisableRippleAttribute
        {
            public AttrRenderFragment render;
            public bool DisableRipple;
            public DisableRippleAttribute(AttrRenderFragment render, bool x)
            {
                this.render = render;
                this.DisableRipple = x;
            }

            /// <summary>
            /// The stored flag goes in at the inner fragment's returned sequence through the bool
            /// overload.
            /// </summary>
            internal int Invoke(IComponent comp, RenderTreeBuilder builder, int index)
            {
                int a = render.Invoke(comp, builder, index);
                builder.AddAttribute(a, "DisableRipple", DisableRipple);
                return a + 1;
            }
        }
        /// <summary>
        /// Writes the "Command" parameter from a stored ICommand reference. This class neither
        /// calls the command nor inspects it; it only passes the reference to the builder.
        /// </summary>
        [Serializable]
        [StructLayout(LayoutKind.Auto, CharSet = CharSet.Auto)]
        [Microsoft.FSharp.Core.CompilationMapping(Microsoft.FSharp.Core.SourceConstructFlags.Closure)]
        internal sealed class CommandAttribute
        {
            public AttrRenderFragment render;
            public ICommand Command;
            public CommandAttribute(AttrRenderFragment render, ICommand x)
            {
                this.render = render;
                this.Command = x;
            }

            /// <summary>
            /// The interface reference is cast to object so the general AddAttribute overload
            /// receives it.
            /// </summary>
            internal int Invoke(IComponent comp, RenderTreeBuilder builder, int index)
            {
                int a = render.Invoke(comp, builder, index);
                builder.AddAttribute(a, "Command", (object)Command);
                return a + 1;
            }
        }
        /// <summary>
        /// Writes the "CommandParameter" parameter from a value of any type, stored as object.
        /// </summary>
        [Serializable]
        [StructLayout(LayoutKind.Auto, CharSet = CharSet.Auto)]
        [Microsoft.FSharp.Core.CompilationMapping(Microsoft.FSharp.Core.SourceConstructFlags.Closure)]
        internal sealed class CommandParameterAttribute
        {
            public AttrRenderFragment render;
            public object CommandParameter;
            public CommandParameterAttribute(AttrRenderFragment render, object x)
            {
                this.render = render;
                this.CommandParameter = x;
            }

            /// <summary>
            /// The value is already typed object, so the cast does not change which overload is
            /// chosen. It is written after the inner fragment's attributes.
            /// </summary>
            internal int Invoke(IComponent comp, RenderTreeBuilder builder, int index)
            {
                int a = render.Invoke(comp, builder, index);
                builder.AddAttribute(a, "CommandParameter", (object)CommandParameter);
                return a + 1;
            }
        }
        /// <summary>
        /// Adapts an F# function that returns Unit into a void method, so it can back an Action of
        /// MouseEventArgs.
        /// </summary>
        [Serializable]
        [StructLayout(LayoutKind.Auto, CharSet = CharSet.Auto)]
        [Microsoft.FSharp.Core.CompilationMapping(Microsoft.FSharp.Core.SourceConstructFlags.Closure)]
        internal sealed class MouseClickHandler
        {
            /// <summary>
            /// The F# function that receives each click's event arguments.
            /// </summary>
            public Microsoft.FSharp.Core.FSharpFunc<MouseEventArgs, Microsoft.FSharp.Core.Unit> Handler;
            public MouseClickHandler(Microsoft.FSharp.Core.FSharpFunc<MouseEventArgs, Microsoft.FSharp.Core.Unit> fn)
            {
                this.Handler = fn;
            }

            /// <summary>
            /// Calls the F# function and drops its Unit result, which is what lets this method
            /// match a void delegate.
            /// </summary>
            internal void Invoke(MouseEventArgs delegateArg0)
            {
                Handler.Invoke(delegateArg0);
            }
        }
        /// <summary>
        /// Writes "OnClick" as an EventCallback built from a synchronous F# click function. The
        /// component passed to Invoke becomes the callback's receiver, so Blazor dispatches the
        /// click through that component's event handling.
        /// </summary>
        [Serializable]
        [StructLayout(LayoutKind.Auto, CharSet = CharSet.Auto)]
        [Microsoft.FSharp.Core.CompilationMapping(Microsoft.FSharp.Core.SourceConstructFlags.Closure)]
        internal sealed class OnClickAttribute
        {
            /// <summary>
            /// The inner fragment, run before the click callback is added.
            /// </summary>
            public AttrRenderFragment render;
            /// <summary>
            /// Kept unwrapped here; the MouseClickHandler adapter around it is created only when
            /// Invoke runs.
            /// </summary>
            public Microsoft.FSharp.Core.FSharpFunc<MouseEventArgs, Microsoft.FSharp.Core.Unit> Handler;
            public OnClickAttribute(AttrRenderFragment render, Microsoft.FSharp.Core.FSharpFunc<MouseEventArgs, Microsoft.FSharp.Core.Unit> fn)
            {
                this.render = render;
                this.Handler = fn;
            }

            /// <summary>
            /// The callback is created inside Invoke because it needs the component argument as its
            /// receiver. That argument is not available when the wrapper is constructed.
            /// </summary>
            internal int Invoke(IComponent comp, RenderTreeBuilder builder, int index)
            {
                int a = render.Invoke(comp, builder, index);
                // A new MouseClickHandler and Action are created on every call, so two renders
                // with the same F# function still produce different delegate instances. The
                // generic AddAttribute overload takes the typed EventCallback.
                builder.AddAttribute<MouseEventArgs>(a, "OnClick", EventCallback.Factory.Create<MouseEventArgs>(comp, new Action<MouseEventArgs>(new MouseClickHandler(Handler).Invoke)));
                return a + 1;
            }
        }
        /// <summary>
        /// Adapts an F# function that returns a Task of Unit into a method returning plain Task, so
        /// it can back a Func of MouseEventArgs and Task.
        /// </summary>
        [Serializable]
        [StructLayout(LayoutKind.Auto, CharSet = CharSet.Auto)]
        [Microsoft.FSharp.Core.CompilationMapping(Microsoft.FSharp.Core.SourceConstructFlags.Closure)]
        internal sealed class AsyncMouseHandler
        {
            /// <summary>
            /// The asynchronous F# function that receives each click's event arguments.
            /// </summary>
            public Microsoft.FSharp.Core.FSharpFunc<MouseEventArgs, Task<Microsoft.FSharp.Core.Unit>> Handler;
            public AsyncMouseHandler(Microsoft.FSharp.Core.FSharpFunc<MouseEventArgs, Task<Microsoft.FSharp.Core.Unit>> fn)
            {
                this.Handler = fn;
            }

            /// <summary>
            /// The Task of Unit is returned as its base Task type. The caller sees completion or
            /// failure, but not the Unit value.
            /// </summary>
            internal Task Invoke(MouseEventArgs x)
            {
                return Handler.Invoke(x);
            }
        }
        /// <summary>
        /// Writes "OnClick" like OnClickAttribute, but backed by an asynchronous F# function. Both
        /// classes emit the same parameter name.
        /// </summary>
        [Serializable]
        [StructLayout(LayoutKind.Auto, CharSet = CharSet.Auto)]
        [Microsoft.FSharp.Core.CompilationMapping(Microsoft.FSharp.Core.SourceConstructFlags.Closure)]
        internal sealed class OnClickAsyncAttribute
        {
            /// <summary>
            /// The inner fragment, run before the asynchronous click callback is added.
            /// </summary>
            public AttrRenderFragment render;
            /// <summary>
            /// The asynchronous F# function, wrapped in AsyncMouseHandler only inside Invoke.
            /// </summary>
            public Microsoft.FSharp.Core.FSharpFunc<MouseEventArgs, Task<Microsoft.FSharp.Core.Unit>> Handler;
            public OnClickAsyncAttribute(AttrRenderFragment render, Microsoft.FSharp.Core.FSharpFunc<MouseEventArgs, Task<Microsoft.FSharp.Core.Unit>> fn)
            {
                this.render = render;
                this.Handler = fn;
            }

            /// <summary>
            /// As with the synchronous version, the EventCallback uses the component argument as
            /// its receiver, so it can only be built at render time.
            /// </summary>
            internal int Invoke(IComponent comp, RenderTreeBuilder builder, int index)
            {
                int a = render.Invoke(comp, builder, index);
                // Passing a Func returning Task lets the EventCallback return the handler's Task,
                // rather than dropping it as a void Action would.
                builder.AddAttribute<MouseEventArgs>(a, "OnClick", EventCallback.Factory.Create<MouseEventArgs>(comp, new Func<MouseEventArgs, Task>(new AsyncMouseHandler(Handler).Invoke)));
                return a + 1;
            }
        }
        /// <summary>
        /// Writes the "StartIcon" parameter from a stored string after the inner fragment's output.
        /// </summary>
        [Serializable]
        [StructLayout(LayoutKind.Auto, CharSet = CharSet.Auto)]
        [Microsoft.FSharp.Core.CompilationMapping(Microsoft.FSharp.Core.SourceConstructFlags.Closure)]
        internal sealed class StartIconAttribute
        {
            public AttrRenderFragment render;
            public string StartIcon;
            public StartIconAttribute(AttrRenderFragment render, string x)
            {
                this.render = render;
                this.StartIcon = x;
            }

            /// <summary>
            /// Same sequence rule as the other string wrappers.
            /// </summary>
            internal int Invoke(IComponent comp, RenderTreeBuilder builder, int index)
            {
                int a = render.Invoke(comp, builder, index);
                builder.AddAttribute(a, "StartIcon", (object)StartIcon);
                return a + 1;
            }
        }
        /// <summary>
        /// Writes the "EndIcon" parameter from a stored string after the inner fragment's output.
        /// </summary>
        [Serializable]
        [StructLayout(LayoutKind.Auto, CharSet = CharSet.Auto)]
        [Microsoft.FSharp.Core.CompilationMapping(Microsoft.FSharp.Core.SourceConstructFlags.Closure)]
        internal sealed class EndIconAttribute
        {
            public AttrRenderFragment render;
            public string EndIcon;
            public EndIconAttribute(AttrRenderFragment render, string x)
            {
                this.render = render;
                this.EndIcon = x;
            }

            /// <summary>
            /// Example: if the inner fragment returns 4, "EndIcon" is written at 4 and 5 is
            /// returned.
            /// </summary>
            internal int Invoke(IComponent comp, RenderTreeBuilder builder, int index)
            {
                int a = render.Invoke(comp, builder, index);
                builder.AddAttribute(a, "EndIcon", (object)EndIcon);
                return a + 1;
            }
        }
        /// <summary>
        /// Writes the "IconColor" parameter from a MudBlazor Color value. This parameter name is
        /// separate from the "Color" parameter written by ColorAttribute.
        /// </summary>
        [Serializable]
        [StructLayout(LayoutKind.Auto, CharSet = CharSet.Auto)]
        [Microsoft.FSharp.Core.CompilationMapping(Microsoft.FSharp.Core.SourceConstructFlags.Closure)]
        internal sealed class IconColorAttribute
        {
            public AttrRenderFragment render;
            public Color IconColor;
            public IconColorAttribute(AttrRenderFragment render, Color x)
            {
                this.render = render;
                this.IconColor = x;
            }

            /// <summary>
            /// The Color value is boxed by the cast and written at the inner fragment's returned
            /// sequence.
            /// </summary>
            internal int Invoke(IComponent comp, RenderTreeBuilder builder, int index)
            {
                int a = render.Invoke(comp, builder, index);
                builder.AddAttribute(a, "IconColor", (object)IconColor);
                return a + 1;
            }
        }
        /// <summary>
        /// Writes the "IconSize" parameter from a nullable Size, so the icon size can be left
        /// unset.
        /// </summary>
        [Serializable]
        [StructLayout(LayoutKind.Auto, CharSet = CharSet.Auto)]
        [Microsoft.FSharp.Core.CompilationMapping(Microsoft.FSharp.Core.SourceConstructFlags.Closure)]
        internal sealed class IconSizeAttribute
        {
            public AttrRenderFragment render;
            /// <summary>
            /// Nullable, unlike the Size field in SizeAttribute.
            /// </summary>
            public Size? IconSize;
            public IconSizeAttribute(AttrRenderFragment render, Size? x)
            {
                this.render = render;
                this.IconSize = x;
            }

            /// <summary>
            /// Boxing a Size? that has no value gives a null reference, so an unset size reaches
            /// AddAttribute as null rather than as a default Size.
            /// </summary>
            internal int Invoke(IComponent comp, RenderTreeBuilder builder, int index)
            {
                int a = render.Invoke(comp, builder, index);
                builder.AddAttribute(a, "IconSize", (object)IconSize);
                return a + 1;
            }
        }
        /// <summary>
        /// Writes the "IconClass" parameter from a stored string after the inner fragment's output.
        /// </summary>
        [Serializable]
        [StructLayout(LayoutKind.Auto, CharSet = CharSet.Auto)]
        [Microsoft.FSharp.Core.CompilationMapping(Microsoft.FSharp.Core.SourceConstructFlags.Closure)]
        internal sealed class IconClassAttribute
        {
            public AttrRenderFragment render;
            public string IconClass;
            public IconClassAttribute(AttrRenderFragment render, string x)
            {
                this.render = render;
                this.IconClass = x;
            }

            /// <summary>
            /// The cast selects the object overload, as in the other string wrappers.
            /// </summary>
            internal int Invoke(IComponent comp, RenderTreeBuilder builder, int index)
            {
                int a = render.Invoke(comp, builder, index);
                builder.AddAttribute(a, "IconClass", (object)IconClass);
                return a + 1;
            }
        }
        /// <summary>
        /// Writes the "Color" parameter from a MudBlazor Color value.
        /// </summary>
        [Serializable]
        [StructLayout(LayoutKind.Auto, CharSet = CharSet.Auto)]
        [Microsoft.FSharp.Core.CompilationMapping(Microsoft.FSharp.Core.SourceConstructFlags.Closure)]
        internal sealed class ColorAttribute
        {
            public AttrRenderFragment render;
            public Color Color;
            public ColorAttribute(AttrRenderFragment render, Color x)
            {
                this.render = render;
                this.Color = x;
            }

            /// <summary>
            /// The boxed Color is written after the inner fragment's attributes, and one past its
            /// sequence is returned.
            /// </summary>
            internal int Invoke(IComponent comp, RenderTreeBuilder builder, int index)
            {
                int a = render.Invoke(comp, builder, index);
                builder.AddAttribute(a, "Color", (object)Color);
                return a + 1;
            }
        }
        /// <summary>
        /// Writes the "Size" parameter from a non-nullable MudBlazor Size value.
        /// </summary>
        [Serializable]
        [StructLayout(LayoutKind.Auto, CharSet = CharSet.Auto)]
        [Microsoft.FSharp.Core.CompilationMapping(Microsoft.FSharp.Core.SourceConstructFlags.Closure)]
        internal sealed class SizeAttribute
        {
            public AttrRenderFragment render;
            public Size Size;
            public SizeAttribute(AttrRenderFragment render, Size x)
            {
                this.render = render;
                this.Size = x;
            }

            /// <summary>
            /// Example: if the inner fragment returns 6, "Size" is written at 6 and 7 is returned.
            /// </summary>
            internal int Invoke(IComponent comp, RenderTreeBuilder builder, int index)
            {
                int a = render.Invoke(comp, builder, index);
                builder.AddAttribute(a, "Size", (object)Size);
                return a + 1;
            }
        }
        /// <summary>
        /// Writes the "Variant" parameter from a MudBlazor Variant value.
        /// </summary>
        [Serializable]
        [StructLayout(LayoutKind.Auto, CharSet = CharSet.Auto)]
        [Microsoft.FSharp.Core.CompilationMapping(Microsoft.FSharp.Core.SourceConstructFlags.Closure)]
        internal sealed class VariantAttribute
        {
            public AttrRenderFragment render;
            public Variant Variant;
            public VariantAttribute(AttrRenderFragment render, Variant x)
            {
                this.render = render;
                this.Variant = x;
            }

            /// <summary>
            /// The enum is boxed by the cast and written at the inner fragment's returned sequence.
            /// </summary>
            internal int Invoke(IComponent comp, RenderTreeBuilder builder, int index)
            {
                int a = render.Invoke(comp, builder, index);
                builder.AddAttribute(a, "Variant", (object)Variant);
                return a + 1;
            }
        }
        /// <summary>
        /// Writes "FullWidth" as the constant true, with no stored value.
        /// </summary>
        [Serializable]
        [StructLayout(LayoutKind.Auto, CharSet = CharSet.Auto)]
        [Microsoft.FSharp.Core.CompilationMapping(Microsoft.FSharp.Core.SourceConstructFlags.Closure)]
        internal sealed class FullWidthTrueAttribute
        {
            public AttrRenderFragment render;
            public FullWidthTrueAttribute(AttrRenderFragment render)
            {
                this.render = render;
            }

            /// <summary>
            /// The constant true takes the bool overload, at the sequence the inner fragment
            /// returned.
            /// </summary>
            internal int Invoke(IComponent comp, RenderTreeBuilder builder, int index)
            {
                int a = render.Invoke(comp, builder, index);
                builder.AddAttribute(a, "FullWidth", true);
                return a + 1;
            }
        }
        /// <summary>
        /// Writes "FullWidth" with the flag supplied to the constructor.
        /// </summary>
        [Serializable]
        [StructLayout(LayoutKind.Auto, CharSet = CharSet.Auto)]
        [Microsoft.FSharp.Core.CompilationMapping(Microsoft.FSharp.Core.SourceConstructFlags.Closure)]
        internal sealed class FullWidthAttribute
        {
            public AttrRenderFragment render;
            public bool FullWidth;
            public FullWidthAttribute(AttrRenderFragment render, bool x)
            {
                this.render = render;
                this.FullWidth = x;
            }

            /// <summary>
            /// The stored flag is written after the inner fragment's attributes, and the method
            /// reports one past it.
            /// </summary>
            internal int Invoke(IComponent comp, RenderTreeBuilder builder, int index)
            {
                int a = render.Invoke(comp, builder, index);
                builder.AddAttribute(a, "FullWidth", FullWidth);
                return a + 1;
            }
        }
        /// <summary>
        /// Emits exactly what ColorAttribute emits: a "Color" parameter from a stored Color. Only
        /// the class name differs.
        /// </summary>
        [Serializable]
        [StructLayout(LayoutKind.Auto, CharSet = CharSet.Auto)]
        [Microsoft.FSharp.Core.CompilationMapping(Microsoft.FSharp.Core.SourceConstructFlags.Closure)]
        internal sealed class ColorOverrideAttribute
        {
            public AttrRenderFragment render;
            public Color Color;
            public ColorOverrideAttribute(AttrRenderFragment render, Color x)
            {
                this.render = render;
                this.Color = x;
            }

            /// <summary>
            /// The same cast, sequence and return value as ColorAttribute.Invoke.
            /// </summary>
            internal int Invoke(IComponent comp, RenderTreeBuilder builder, int index)
            {
                int a = render.Invoke(comp, builder, index);
                builder.AddAttribute(a, "Color", (object)Color);
                return a + 1;
            }
        }
        /// <summary>
        /// Emits exactly what SizeAttribute emits: a "Size" parameter from a stored, non-nullable
        /// Size.
        /// </summary>
        [Serializable]
        [StructLayout(LayoutKind.Auto, CharSet = CharSet.Auto)]
        [Microsoft.FSharp.Core.CompilationMapping(Microsoft.FSharp.Core.SourceConstructFlags.Closure)]
        internal sealed class SizeValueAttribute
        {
            public AttrRenderFragment render;
            public Size Size;
            public SizeValueAttribute(AttrRenderFragment render, Size x)
            {
                this.render = render;
                this.Size = x;
            }

            /// <summary>
            /// The same cast, sequence and return value as SizeAttribute.Invoke.
            /// </summary>
            internal int Invoke(IComponent comp, RenderTreeBuilder builder, int index)
            {
                int a = render.Invoke(comp, builder, index);
                builder.AddAttribute(a, "Size", (object)Size);
                return a + 1;
            }
        }
        [Serializable]
        [StructLayout(LayoutKind.Auto, CharSet = CharSet.Auto)]
        [Microsoft.FSharp.Core.CompilationMapping(Microsoft.FSharp.Core.SourceConstructFlags.Closure)]
        internal sealed partial class TextWrapper
        {
            /// <summary>
            /// Holds an inner fragment together with a text string. The constructor stores both as
            /// given, with no null checks.
            /// </summary>
            public AttrRenderFragment render;
            /// <summary>
            /// Captured once at construction and not changed by the code here.
            /// </summary>
            public string Text;
            public TextWrapper(AttrRenderFragment render, string x)
            {
                this.render = render;
                this.Text = x;
            }
        }
    }
}
