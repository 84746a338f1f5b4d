/*
 * Renders an analytics icon button that opens a wide dialog holding an analysis panel. The button
 * resolves the dialog service from its hook once, and each click opens a new dialog whose content
 * Content builds. Content reads the category's saved settings as they stand at that moment and
 * seeds an adaptive form with the first of them or the defaults. Only then does it call getSource,
 * and it shows the panel with a translated Close action.
 */
using System;
using System.Threading.Tasks;
using Fun.Blazor;
using LanriNor.Client.Components.Analysis;
using LanriNor.Client.Share;
using Microsoft.AspNetCore.Components;
using Microsoft.AspNetCore.Components.Rendering;
using Microsoft.AspNetCore.Components.Web;
using Microsoft.FSharp.Collections;
using Microsoft.FSharp.Core;
using MudBlazor;

namespace RenderFragments
{
  /// <summary>
  /// The analysis as a dialog (lost from the first commit; AnalysisDialog.Btn opens it): a button
  /// that shows, in a large dialog, the analysis panel over the source it gets when clicked, with
  /// the settings of the category's first saved analysis (or the default ones) and the settings
  /// panel open.
  /// </summary>
  [CompilationMapping(SourceConstructFlags.Module)]
  internal static class AnalysisDialogFragments
  {
    /// <summary>
    /// Holds the button's inputs. size and color are optional and fall back to Small and Default
    /// when rendered.
    /// </summary>
    internal sealed class AnalysisDialogButtonView<T>
    {
      public string category;
      public FSharpFunc<Unit, AnalysisSource<T>> getSource;
      public FSharpFunc<AnalysisContext, Task<FSharpList<FSharpMap<string, object>>>> loadData;
      public FSharpOption<FSharpFunc<string, bool>> excludeField;
      public FSharpOption<Size> size;
      public FSharpOption<Color> color;

      public AnalysisDialogButtonView(string category, FSharpFunc<Unit, AnalysisSource<T>> getSource, FSharpFunc<AnalysisContext, Task<FSharpList<FSharpMap<string, object>>>> loadData, FSharpOption<FSharpFunc<string, bool>> excludeField, FSharpOption<Size> size, FSharpOption<Color> color)
      {
        this.category = category;
        this.getSource = getSource;
        this.loadData = loadData;
        this.excludeField = excludeField;
        this.size = size;
        this.color = color;
      }

      /// <summary>
      /// The button uses five sequence numbers from i and returns i + 5.
      /// </summary>
      internal int Invoke(IComponent comp, RenderTreeBuilder builder, int index) =>
        html.inject(FSharpFunc<IComponentHook, NodeRenderFragment>.FromConverter(hook =>
        {
          var dialog = (IDialogService)hook.ServiceProvider.GetService(typeof(IDialogService));
          return (c, b, i) =>
          {
            b.OpenComponent<MudIconButton>(i);
            b.AddAttribute(i + 1, "Icon", Icons.Material.Filled.Analytics);
            b.AddAttribute(i + 2, "Size", Operators.DefaultArg(size, Size.Small));
            b.AddAttribute(i + 3, "Color", Operators.DefaultArg(color, Color.Default));
            // Every click opens a separate dialog. Escape closes it, and it takes the full width
            // up to the extra-large limit.
            b.AddAttribute(i + 4, "OnClick", EventCallback.Factory.Create<MouseEventArgs>(c, () =>
              Dialogs.ShowFunDialog(dialog, new DialogOptions { MaxWidth = MaxWidth.ExtraLarge, FullWidth = true, CloseOnEscapeKey = true },
                FSharpFunc<Dialogs.FunDialogProps, NodeRenderFragment>.FromConverter(ctx => Content(ctx)))));
            b.CloseComponent();
            return i + 5;
          };
        })).Invoke(comp, builder, index);

      NodeRenderFragment Content(Dialogs.FunDialogProps ctx) =>
        html.inject(FSharpFunc<IComponentHook, NodeRenderFragment>.FromConverter(hook =>
        {
          var saved = LanriNor.Client.Components.Analysis.Hooks.WatchSettings(hook, category, null);
          // Only a Loaded, non-empty list yields saved settings, and its head is used. A list
          // still loading, or an empty one, gives the defaults. The value is read once, when the
          // content is built.
          AnalysisSettings start = saved.GetValue(null) is Fun.Result.LoadingState<FSharpList<AnalysisSettings>>.Loaded l && !l.Item.IsEmpty ? l.Item.Head : AnalysisSettings.DefaultValue;
          AdaptiveForm<AnalysisSettings, string> settingsForm = AdaptiveFormExtensions.UseAdaptiveForm<AnalysisSettings, string>(hook, start);
          NodeRenderFragment panel = AnalysisPanel.Create(getSource.Invoke(null), settingsForm, loadData, FSharpOption<bool>.Some(true), excludeField, null);
          return (c, b, i) =>
          {
            b.OpenComponent<MudDialog>(i);
            // The panel renders inside DialogContent starting at sequence 0, in that fragment's
            // own builder.
            b.AddAttribute(i + 1, "DialogContent", (RenderFragment)(tb => panel.Invoke(c, tb, 0)));
            b.AddAttribute(i + 2, "DialogActions", (RenderFragment)(tb =>
            {
              tb.OpenComponent<MudButton>(0);
              // Close receives null as unit and closes only the dialog this content belongs to.
              tb.AddAttribute(1, "OnClick", EventCallback.Factory.Create<MouseEventArgs>(c, () => ctx.Close.Invoke(null)));
              // The translator is looked up each time the button's text renders.
              tb.AddAttribute(2, "ChildContent", (RenderFragment)(t => t.AddContent(0, ShareStore.GetI18n(LanriNor.Client.Share.Hooks.GetShareStore(hook)).Value.tran("Common.BtnClose"))));
              tb.CloseComponent();
            }));
            b.CloseComponent();
            return i + 3;
          };
        }));
    }
  }
}
