/*
 * Renders the smart booker settings page. Expansion panels hold general switches bound to a config
 * form, per-site cost centres, sounds and barcode commands. A button below them clears the booking
 * history through the logistics API. Site cost centres are built by merging the loaded sites with
 * the saved configs, and edits go back through the field's setter. An uploaded sound is stored in
 * two writes, first its data under its own key and then the updated audio list, before the audio
 * hook is called.
 */
using System;
using System.Threading.Tasks;
using FSharp.Data.Adaptive;
using Fun.Blazor;
using Fun.Blazor.I18n;
using Microsoft.AspNetCore.Components;
using Microsoft.AspNetCore.Components.Web;
using Microsoft.FSharp.Collections;
using Microsoft.FSharp.Core;
using MudBlazor;
using LanriNor.Client.Components;
using LanriNor.Client.Share;
using LanriNor.Share;

namespace LanriNor.Client.Logistics.SmartBooker;
using CostCenter = LanriNor.Share.Logistics.CostCenter; // the folder namespace Logistics.CostCenter hides the record

// The smart booker settings' lost bodies: the cost centres of the chosen site, the uploaded sound
// and the history clearing.
public static partial class GeneralConfigView
{
    /// <summary>
    /// The sites to choose from, then the chosen site's cost centres (spent, scrap, tool store, rack
    /// store, inspection, not bookable), the IFH switch and, with IFH, its cost centre.
    /// </summary>
    internal sealed partial class SiteCostCentersFragment
    {
        public override IAdaptiveValue<NodeRenderFragment> Invoke(Tuple<FSharpList<SiteCostCenterConfig>, FSharpFunc<FSharpList<SiteCostCenterConfig>, Unit>> field)
        {
            FSharpList<SiteCostCenterConfig> configs = field.Item1;
            FSharpFunc<FSharpList<SiteCostCenterConfig>, Unit> setSiteCostCenters = field.Item2;
            // Shows the loader while sites or cost centres are loading or when there is no site.
            // This also guarantees that sites.Head below has an element.
            if (isLoadingSites || isLoadingAllCostCenters || sites.IsEmpty)
                return AValModule.constant(new NodeRenderFragment((comp, builder, index) => LanriNor.Client.Share.Loader.pureLoader.Invoke(comp, builder, index)));
            // Builds one entry per loaded site: the saved config for that site number, or a fresh
            // one for a site never configured. With sites 1 and 2 and a saved config only for 2,
            // the result is (1, create 1) and (2, saved). Saved configs for sites not loaded are
            // left out.
            FSharpList<Tuple<int, SiteCostCenterConfig>> siteCostCenters = ListModule.Map(FuncConvert.FromFunc<SiteBrief, Tuple<int, SiteCostCenterConfig>>(site =>
            {
                FSharpOption<SiteCostCenterConfig> found = ListModule.TryFind(FuncConvert.FromFunc<SiteCostCenterConfig, bool>(c => c.siteNr == site.Nr), configs);
                return Tuple.Create(site.Nr, found != null ? found.Value : SiteCostCenterConfig.create(site.Nr));
            }), sites);
            // With no explicit choice, the first loaded site is shown.
            int siteNr = selectedSiteNr != null ? selectedSiteNr.Value : sites.Head.Nr;
            // Find throws when nothing matches, so the selected site number must be one of the
            // loaded sites.
            SiteCostCenterConfig config = ListModule.Find(FuncConvert.FromFunc<Tuple<int, SiteCostCenterConfig>, bool>(x => x.Item1 == siteNr), siteCostCenters).Item2;
            // A None IFH setting counts as off.
            bool enableIFH = config.enableIfh != null && config.enableIfh.Value;
            // Every row shares the same captured state; only the label, the cost-centre type, the
            // current number and the setter differ.
            NodeRenderFragment Row(string label, int type, int nr, FSharpFunc<CostCenter, SiteCostCenterConfig> setter) =>
                SiteCostCenterRow(isDisabled, i18n, allCostCenters, setSiteCostCenters, siteCostCenters, siteNr, config, label, type, nr, setter);
            // The array order is the order on the page: the site buttons, the six cost-centre
            // rows, the IFH switch, then the IFH cost centre.
            var nodes = new NodeRenderFragment[]
            {
                SiteButtons(siteNr),
                Row("CostCenterSpent", (int)CostCenterTypes.Consumption, config.costCenterSpent, new CostCenterNrSetter2(config)),
                Row("CostCenterScrap", (int)CostCenterTypes.Consumption, config.costCenterScrap, new CostCenterNrSetter3(config)),
                Row("CostCenterToolStore", (int)CostCenterTypes.Store, config.costCenterToolStore, new CostCenterNrSetter4(config)),
                Row("CostCenterRackStore", (int)CostCenterTypes.Store, config.costCenterRackStore, new CostCenterNrSetter5(config)),
                Row("CostCenterInspection", (int)CostCenterTypes.Inspection, config.costCenterInspection, new CostCenterNrSetter6(config)),
                Row("CostCenterNotBookable", (int)CostCenterTypes.NotBookable, config.costCenterNotBookable, new CostCenterNrSetter7(config)),
                new NodeRenderFragment(new IfhSwitchRenderer(isDisabled, i18n, setSiteCostCenters, siteCostCenters, siteNr, config, enableIFH).Invoke),
                new NodeRenderFragment(new CostCenterSection(isDisabled, i18n, allCostCenters, setSiteCostCenters, siteCostCenters, siteNr, config, enableIFH).Invoke),
            };
            return AValModule.constant(new NodeRenderFragment(new NodeFragments(nodes).Invoke));
        }

        /// <summary>
        /// The chosen site's button is filled and the others are outlined. Every button reuses the
        /// same five sequence numbers, and the fragment returns index + 5 however many sites there
        /// are.
        /// </summary>
        NodeRenderFragment SiteButtons(int siteNr) => new NodeRenderFragment((comp, builder, index) =>
        {
            foreach (SiteBrief site in sites)
            {
                builder.OpenComponent<MudButton>(index);
                builder.AddAttribute(index + 1, "Variant", site.Nr == siteNr ? Variant.Filled : Variant.Outlined);
                builder.AddAttribute(index + 2, "Size", Size.Small);
                // The foreach variable is fresh on each pass, so each button selects its own site.
                builder.AddAttribute(index + 3, "OnClick", EventCallback.Factory.Create<MouseEventArgs>(comp, _ => setSelectedSiteNr.Invoke(FSharpOption<int>.Some(site.Nr))));
                builder.AddAttribute(index + 4, "ChildContent", (RenderFragment)(tb => tb.AddContent(0, site.Name)));
                builder.CloseComponent();
            }
            return index + 5;
        });
    }

    /// <summary>
    /// An uploaded sound: its data (as a data URL) is saved under its own key and the sound joins
    /// the list the sound choices offer.
    /// </summary>
    internal sealed partial class InputFileUploadHandler
    {
        public override async Task<FSharpResult<Unit, string>> Invoke(InputFileData file)
        {
            // The sound is named from the file name and stamped with the local time.
            var audio = new Audio(file.Name, DateTime.Now);
            // The file is stored as a data URL of its content type and base64 bytes. An error
            // stops here, before the list changes, so the list never names a sound whose data
            // failed to save.
            var data = await Hooks_Config.PostConfig(hook, audio.ValueStoreKey, "data:" + file.ContentType + ";base64," + Convert.ToBase64String(file.Data), null, null, null);
            if (data.IsError)
                return FSharpResult<Unit, string>.NewError(data.ErrorValue.ToString());
            // Reads the current list once, outside any adaptive tracking.
            FSharpList<Audio> audios = Hooks.AudioListValue(hook).GetValue(AdaptiveToken.Top);
            // Any sound with the same name is dropped and the new one is appended. Uploading a
            // over [a; b] gives [b; a], so a re-upload replaces the old entry and moves it last.
            var list = await Hooks_Config.PostConfig(hook, Audio.StoreKey, ListModule.Append(ListModule.Filter(FuncConvert.FromFunc<Audio, bool>(a => a.name != audio.name), audios), FSharpList<Audio>.Cons(audio, FSharpList<Audio>.Empty)), null, null, null);
            if (list.IsError)
                return FSharpResult<Unit, string>.NewError(list.ErrorValue.ToString());
            // Reached only when both writes succeeded.
            Hooks.UseAudios(hook, FSharpOption<bool>.Some(true));
            return FSharpResult<Unit, string>.NewOk(null);
        }
    }

    /// <summary>Clears the booking history on the server.</summary>
    internal sealed partial class LogisticsApiCall
    {
        public override async Task<Unit> Invoke(Unit unitVar0)
        {
            // The null return is F# unit once the server call has finished.
            await logisticsApi.ClearHistories();
            return null;
        }
    }
}

public static partial class GeneralConfigView
{
    internal sealed partial class SetSelectedSiteValue
    {
        /// <summary>
        /// Binds the changeable site selection together with the option to write into it.
        /// </summary>
        internal SetSelectedSiteValue(ChangeableValue<FSharpOption<int>> @this, FSharpOption<int> x)
        {
            this.@this = @this;
            this.x = x;
        }
    }

    internal sealed partial class SelectedSiteSetter
    {
        internal SelectedSiteSetter(ChangeableValue<FSharpOption<int>> @this) => this.@this = @this;
    }

    /// <summary>A barcode command and what it does.</summary>
    internal static NodeRenderFragment BarcodeEntry(I18n i18n, string code, string key) =>
        new NodeRenderFragment(new LabeledText(new AttrRenderFragment(TitleTypo.Invoke), new NodeRenderFragment(new ContentText(code + ": " + i18n.tran(key, Array.Empty<object>())).Invoke)).Invoke);

    /// <summary>The uploaded sounds as the choices of a sound select.</summary>
    internal sealed partial class AudioItemsHolder
    {
        /// <summary>
        /// Each sound's name serves as both the value and the text, so the select stores names. All
        /// items reuse the same three sequence numbers, and the fragment returns index + 3.
        /// </summary>
        internal int Invoke(IComponent comp, Microsoft.AspNetCore.Components.Rendering.RenderTreeBuilder builder, int index)
        {
            foreach (Audio audio in items)
            {
                builder.OpenComponent<MudSelectItem<string>>(index);
                builder.AddAttribute(index + 1, "Value", audio.name);
                builder.AddAttribute(index + 2, "ChildContent", (RenderFragment)(tb => tb.AddContent(0, audio.name)));
                builder.CloseComponent();
            }
            return index + 3;
        }
    }

    /// <summary>
    /// The settings as panels: general (one assembly or tool list, user required, logout
    /// timeout), the sites' cost centres, the sounds and the barcode commands; then the button that
    /// clears the booking history.
    /// </summary>
    internal sealed partial class GeneralConfigContent
    {
        static NodeRenderFragment Title(string text) => new NodeRenderFragment(new LabeledText(new AttrRenderFragment(TitleTypo.Invoke), new NodeRenderFragment(new ContentText(text).Invoke)).Invoke);

        /// <summary>
        /// Wraps content in one expansion panel whose title comes from the given fragment.
        /// </summary>
        static NodeRenderFragment Panel(NodeRenderFragment title, NodeRenderFragment content) =>
            new NodeRenderFragment(new CostCentersExpansionPanel(content, new AttrRenderFragment(new TitleContentBuilder(title).Invoke)).Invoke);

        internal int Invoke(IComponent comp, Microsoft.AspNetCore.Components.Rendering.RenderTreeBuilder builder, int index)
        {
            // Each switch is bound adaptively to its own form field, so it renders again only when
            // that field changes.
            NodeRenderFragment general = new NodeRenderFragment(new NodeFragments(new[]
            {
                DslAdaptive.adapt.Run(AValModule.bind(new OneAssemblySwitchFactory(isDisabled, i18n), configForm.UseField(x => x.EnableOneAssemblyOrToolListTransact))),
                DslAdaptive.adapt.Run(AValModule.bind(new RequireUserSwitchFactory(isDisabled, i18n), configForm.UseField(x => x.RequireSelectUser))),
                DslAdaptive.adapt.Run(AValModule.bind(new LogoutTimeoutBinding(isDisabled, i18n), configForm.UseField(x => x.LogoutTimeOut))),
            }).Invoke);
            var panels = new[]
            {
                Panel(Title(i18n.tran("Widgets.Logistics.GeneralConfig.Title", Array.Empty<object>())), general),
                Panel(Title(i18n.tran("Widgets.Logistics.GeneralConfig.CostCenters", Array.Empty<object>())), costCentersConfig),
                Panel(Title(i18n.tran("Widgets.Logistics.GeneralConfig.Sounds", Array.Empty<object>())), audioesConfig),
                Panel(Title(i18n.tran("Widgets.Logistics.GeneralConfig.BarCodes", Array.Empty<object>())), barcodesConfig),
            };
            // The panels render first; the button starts at the index they return.
            int next = new ExpansionPanelsFragment(panels).Invoke(comp, builder, index);
            builder.OpenComponent<MudButton>(next);
            builder.AddAttribute(next + 1, "Variant", Variant.Outlined);
            builder.AddAttribute(next + 2, "Color", Color.Error);
            builder.AddAttribute(next + 3, "Disabled", isDisabled);
            // Each click makes a new call object. Blazor awaits the returned task before it
            // renders again.
            builder.AddAttribute(next + 4, "OnClick", EventCallback.Factory.Create<MouseEventArgs>(comp, (Func<Task>)(() => new LogisticsApiCall(logisticsApi).Invoke(null))));
            builder.AddAttribute(next + 5, "ChildContent", (RenderFragment)(tb => tb.AddContent(0, i18n.tran("Widgets.Logistics.GeneralConfig.ClearHistories", Array.Empty<object>()))));
            builder.CloseComponent();
            // The first index after the button's six frames.
            return next + 6;
        }
    }
}
