/*
 * Builds the Fun.Blazor render fragments for an nc folder panel and the dialog pieces around it.
 * Each type holds its captured arguments and has an Invoke that writes into a RenderTreeBuilder
 * and, where it renders, returns the next free sequence number. FolderPanelComponent opens a
 * DIComponent whose render function, FolderPanelFactory, subscribes FirstRenderLoader to the
 * hook's first after-render event and returns a constant view of DetailPanelView.
 * FirstRenderLoader asks CNCArchiveManager.Hooks to load the folder filter with
 * FilterFormInitializer as the callback; that callback builds a new filter form, assigns it
 * through FilterFormAssigner inside a transaction, and only then starts a folder refresh.
 * ShareStoreComponent wires a DIComponent for an IShareStore in the same way and hands the store's
 * i18n to DialogState.
 */
using System;
using System.Threading.Tasks;
using FSharp.Data.Adaptive;
using Fun.Blazor;
using Fun.Result;
using Microsoft.AspNetCore.Components;
using Microsoft.AspNetCore.Components.Rendering;
using Microsoft.AspNetCore.Components.Web;
using Microsoft.FSharp.Control;
using Microsoft.FSharp.Core;
using MudBlazor;
using LanriNor.Client.CNC;
using CNCArchiveManager = LanriNor.Client.CNC.CNCArchiveManager;
using LanriNor.Client.Share;
using static Fun.Blazor.Utils.Internal;

namespace ArchiveComparison;

/// <summary>
/// nc文件夹的筛选与详情界面的渲染片段
/// </summary>
internal static partial class ArchiveViewBuilders {
    /// <summary>
    /// 给元素设置对比用的key
    /// </summary>
    /// <param name="key"></param>
    internal sealed class KeyApplier {
        /// <summary>
        /// The key that Invoke applies to whichever element or component frame is open at that
        /// moment. The debugger attribute only hides the field from debugger views.
        /// </summary>
        [System.Diagnostics.DebuggerBrowsableAttribute(System.Diagnostics.DebuggerBrowsableState.Never)]
        public string Key;

        public KeyApplier(string key) {
            this.Key = key;
        }

        /// <summary>
        /// SetKey consumes no sequence number, so the index comes back unchanged and the caller
        /// passes it straight to its next attribute. It must run right after the frame is opened
        /// and before any child frames, because Blazor attaches the key to the frame that is
        /// currently open.
        /// </summary>
        internal int Invoke(IComponent comp, RenderTreeBuilder builder, int index) {
            {
                builder.SetKey(Key);
                return index;
            }
        }
    }

    /// <summary>
    /// 在事务中给筛选表单赋值
    /// </summary>
    internal sealed partial class FilterFormAssigner : FSharpFunc<Unit, Unit> {
        public ChangeableValue<AdaptiveForm<CNCArchiveManager.NCFolderFilter, string>> @this;

        public AdaptiveForm<CNCArchiveManager.NCFolderFilter, string> Form;

        /// <summary>
        /// Only ever run as the body of transact in FilterFormInitializer, so the write happens
        /// inside that transaction. Returning null gives the F# unit value.
        /// </summary>
        public override Unit Invoke(Unit unitVar0) {
            @this.Value = Form;
            return null;
        }
    }

    /// <summary>
    /// 读取筛选条件后，初始化筛选表单并刷新文件夹
    /// </summary>
    /// <param name="setFilter"></param>
    /// <param name="hook"></param>
    internal sealed class FilterFormInitializer : FSharpFunc<FSharpOption<CNCArchiveManager.NCFolderFilter>, Unit> {
        /// <summary>
        /// Optional transformer applied to NCFolderFilter.DefaultValue. F# represents None as null,
        /// which is why Invoke tests it with == null instead of calling an option helper.
        /// </summary>
        public FSharpOption<FSharpFunc<CNCArchiveManager.NCFolderFilter, CNCArchiveManager.NCFolderFilter>> setFilter;

        /// <summary>
        /// The one hook used both to create the form store and to refresh the folder files, so both
        /// steps act on the same component.
        /// </summary>
        public IComponentHook hook;

        [System.Diagnostics.DebuggerNonUserCode]
        internal FilterFormInitializer(FSharpOption<FSharpFunc<CNCArchiveManager.NCFolderFilter, CNCArchiveManager.NCFolderFilter>> setFilter, IComponentHook hook) {
            this.setFilter = setFilter;
            this.hook = hook;
        }

        /// <summary>
        /// Called once LoadFolderFilter completes. The filter does not come from loadedFilter: with
        /// setFilter None it is DefaultValue as is, and with Some f it is f(DefaultValue). The form
        /// store is created and replaced first, and only then is the refresh started, so the
        /// refresh begins after the new form value is in place.
        /// </summary>
        public override Unit Invoke(FSharpOption<CNCArchiveManager.NCFolderFilter> loadedFilter) {
            // 有外部传入的筛选条件就应用在默认值上，否则使用默认值
            var filter = setFilter == null
                ? CNCArchiveManager.NCFolderFilter.DefaultValue
                : setFilter.Value.Invoke(CNCArchiveManager.NCFolderFilter.DefaultValue);

            // 筛选表单store
            var form = CNCArchiveManager.Hooks.CreateFolderFilterForm(hook);
            // Wraps the chosen filter in a fresh AdaptiveForm with string errors. The store gets a
            // whole new form object rather than having its fields updated one by one.
            var newForm = new AdaptiveForm<CNCArchiveManager.NCFolderFilter, string>(filter);
            // transact runs FilterFormAssigner, so the form cell is changed within one adaptive
            // transaction and anything depending on it sees the new form after the transaction
            // ends.
            TransactionModule.transact<Unit>(new FilterFormAssigner(form, newForm));

            // The two Some flags and the final null (None) are forwarded as they are. The returned
            // task is held in a local but never awaited, so Invoke returns before the refresh
            // finishes, and any failure stays on that task.
            var refreshTask = CNCArchiveManager.Hooks.RefreshFolderFiles(hook, FSharpOption<bool>.Some(true), FSharpOption<bool>.Some(false), null);
            return null;
        }
    }

    /// <summary>
    /// 第一次渲染后读取筛选条件
    /// </summary>
    /// <param name="setFilter"></param>
    /// <param name="hook"></param>
    internal sealed class FirstRenderLoader : FSharpFunc<Unit, Unit> {
        /// <summary>
        /// Forwarded unchanged into the FilterFormInitializer built in Invoke.
        /// </summary>
        public FSharpOption<FSharpFunc<CNCArchiveManager.NCFolderFilter, CNCArchiveManager.NCFolderFilter>> setFilter;

        public IComponentHook hook;

        [System.Diagnostics.DebuggerNonUserCode]
        internal FirstRenderLoader(FSharpOption<FSharpFunc<CNCArchiveManager.NCFolderFilter, CNCArchiveManager.NCFolderFilter>> setFilter, IComponentHook hook) {
            this.setFilter = setFilter;
            this.hook = hook;
        }

        /// <summary>
        /// FolderPanelFactory adds this to OnFirstAfterRender, so loading starts only after the
        /// panel has rendered once. The null first argument is None for that option, and the
        /// initializer is passed as the completion callback. The value LoadFolderFilter returns is
        /// stored in a local and not used further.
        /// </summary>
        public override Unit Invoke(Unit unitVar0) {
            // 筛选条件读取完成后初始化筛选表单
            var folderFilter = CNCArchiveManager.Hooks.LoadFolderFilter(hook, null, FSharpOption<FSharpFunc<FSharpOption<CNCArchiveManager.NCFolderFilter>, Unit>>.Some(new FilterFormInitializer(setFilter, hook)));
            return null;
        }
    }

    /// <summary>
    /// 居中显示的加载动画
    /// </summary>
    internal static class CenteredLoaderView {
        /// <summary>
        /// Sequence use with index 0: the div takes 0, its style 1, and Loader.pureLoader starts at
        /// 2. The value returned is whatever pureLoader returns after the div is closed.
        /// </summary>
        internal static int Invoke(IComponent comp, RenderTreeBuilder builder, int index) {
            // 用div占满区域，并使加载动画居中
            builder.OpenElement(index, DslElements_generated.div.Name);

            // html元素的属性
            var index1 = index + 1;
            // The StringBuilder is borrowed from a shared pool and goes back in finally, even if
            // building the style or adding it throws. ToString is called before the builder is
            // returned, so the attribute value does not depend on the pooled instance.
            var index2 = stringBuilderPool.Get();
            try {
                // Each pair is appended as "name: value; ", so the finished style string ends with
                // a trailing "; ", which CSS accepts.
                var _ = index2
                    .Append("height").Append(": ").Append("100%").Append("; ")
                    .Append("width").Append(": ").Append("100%").Append("; ")
                    .Append("display").Append(": ").Append("flex").Append("; ")
                    .Append("flex-direction").Append(": ").Append("column").Append("; ")
                    .Append("align-items").Append(": ").Append("center").Append("; ")
                    .Append("justify-content").Append(": ").Append("center").Append("; ");

                builder.AddAttribute(index1, "style", _.ToString());
            } finally {
                stringBuilderPool.Return(index2);
            }

            // 组件的展示元素
            var index3 = index1 + 1;
            // The loader is rendered after the style attribute because Blazor requires all of an
            // element's attributes to come before its child frames.
            var index4 = Loader.pureLoader(comp, builder, index3);

            builder.CloseElement();
            return index4;
        }
    }

    /// <summary>
    /// nc文件夹的详情、工具栏和文件表格
    /// </summary>
    /// <param name="hideJobBtn"></param>
    /// <param name="ncFolder"></param>
    internal sealed class FolderDetailLayout {
        /// <summary>
        /// Passed unchanged to both the toolbar and the files table.
        /// </summary>
        public FSharpOption<bool> hideJobBtn;

        /// <summary>
        /// The same folder detail is handed to all three sections.
        /// </summary>
        public CNCArchiveManager.NCFolderDetail ncFolder;

        public FolderDetailLayout(FSharpOption<bool> hideJobBtn, CNCArchiveManager.NCFolderDetail ncFolder) {
            this.hideJobBtn = hideJobBtn;
            this.ncFolder = ncFolder;
        }

        /// <summary>
        /// Chains its children on the returned sequence numbers. With index 10, the div takes 10,
        /// the style 11, and the detail starts at 12. Each spaceV4 and each renderer then starts
        /// where the previous one stopped, and the table's result is returned after the div is
        /// closed.
        /// </summary>
        internal int Invoke(IComponent comp, RenderTreeBuilder builder, int index) {
            builder.OpenElement(index, DslElements_generated.div.Name);

            // 可纵向滚动的容器
            var index1 = index + 1;
            var index2 = stringBuilderPool.Get();
            try {
                // Padding is appended as the number 10 followed by "px; ", which gives "padding:
                // 10px; ".
                var _ = index2
                    .Append("flex").Append(": ").Append("1").Append("; ")
                    .Append("height").Append(": ").Append("100%").Append("; ")
                    .Append("width").Append(": ").Append("100%").Append("; ")
                    .Append("position").Append(": ").Append("relative").Append("; ")
                    .Append("overflow-x").Append(": ").Append("hidden").Append("; ")
                    .Append("overflow-y").Append(": ").Append("auto").Append("; ")
                    .Append("padding").Append(": ").Append(10).Append("px; ");

                builder.AddAttribute(index1, "style", _.ToString());
            } finally {
                stringBuilderPool.Return(index2);
            }

            // 文件夹详情
            var index3 = index1 + 1;
            // ncFolderDetail(ncFolder) builds a fragment that is invoked at once on the same
            // builder and component. Its return value is the start index for the spacer.
            var index4 = CNCArchiveManager.NCFolderDetailView.ncFolderDetail(ncFolder).Invoke(comp, builder, index3);
            var index5 = BasicControls.spaceV4.Invoke(comp, builder, index4);

            // 工具栏
            var index6 = CNCArchiveManager.NCFolderToolbar.FolderToolbarRenderer.Create(ncFolder, hideJobBtn).Invoke(comp, builder, index5);
            // Spacer between toolbar and table, kept in the same sequence chain, so moving or
            // removing it shifts every later index.
            var index7 = BasicControls.spaceV4.Invoke(comp, builder, index6);

            // 表格
            var index8 = CNCArchiveManager.NCFilesTable.Create(ncFolder, hideJobBtn).Invoke(comp, builder, index7);

            builder.CloseElement();
            return index8;
        }
    }

    /// <summary>
    /// 把文件夹的读取状态映射成渲染片段
    /// </summary>
    /// <param name="hideJobBtn"></param>
    internal sealed partial class FolderDetailMapper : FSharpFunc<LoadingState<CNCArchiveManager.NCFolderDetail>, IAdaptiveValue<NodeRenderFragment>> {
        /// <summary>
        /// Captured option that DetailPanelView hands to this mapper when binding the selected
        /// folder's loading state.
        /// </summary>
        public FSharpOption<bool> hideJobBtn;

        [System.Diagnostics.DebuggerNonUserCode]
        internal FolderDetailMapper(FSharpOption<bool> hideJobBtn) {
            this.hideJobBtn = hideJobBtn;
        }
    }

    /// <summary>
    /// 选中文件夹的详情面板
    /// </summary>
    /// <param name="hideJobBtn"></param>
    /// <param name="hook"></param>
    internal sealed class DetailPanelView {
        /// <summary>
        /// Forwarded into FolderDetailMapper for the bound content.
        /// </summary>
        public FSharpOption<bool> hideJobBtn;

        /// <summary>
        /// Hook from which CreateSelectedFolderDetail reads the selected folder's loading state.
        /// </summary>
        public IComponentHook hook;

        public DetailPanelView(FSharpOption<bool> hideJobBtn, IComponentHook hook) {
            this.hideJobBtn = hideJobBtn;
            this.hook = hook;
        }

        /// <summary>
        /// Sequence use with index 0: div 0, style 1, preventDefault 2, stopPropagation 3, and the
        /// content starts at 4. The content fragment is built before the attributes are written but
        /// invoked only after them, which keeps the attributes ahead of the child frames as Blazor
        /// requires.
        /// </summary>
        internal int Invoke(IComponent comp, RenderTreeBuilder builder, int index) {
            builder.OpenElement(index, DslElements_generated.div.Name);
            var index1 = index + 1;

            // CreateSelectedFolderDetail gives the selected folder's loading state as an adaptive
            // value. AValModule.bind passes each state to FolderDetailMapper, and adapt turns the
            // resulting adaptive fragment into one that can be rendered.
            var content = DslAdaptive.adapt.Run(AValModule.bind<LoadingState<CNCArchiveManager.NCFolderDetail>, NodeRenderFragment>(new FolderDetailMapper(hideJobBtn), CNCArchiveManager.Hooks.CreateSelectedFolderDetail(hook)));

            // 外部div容器
            var index2 = stringBuilderPool.Get();
            try {
                var _0 = index2
                    .Append("height").Append(": ").Append("100%").Append("; ")
                    .Append("display").Append(": ").Append("flex").Append("; ")
                    .Append("flex-direction").Append(": ").Append("column").Append("; ")
                    .Append("align-items").Append(": ").Append("stretch").Append("; ")
                    // 外容器不许滚动
                    .Append("overflow").Append(": ").Append("hidden").Append("; ");

                builder.AddAttribute(index1, "style", _0.ToString());
            } finally {
                stringBuilderPool.Return(index2);
            }

            // 点击事件不向外传递
            var index3 = index1 + 1;
            // Both preventDefault and stopPropagation are set for onclick, so a click inside the
            // panel neither triggers the browser default nor reaches onclick handlers on enclosing
            // elements.
            builder.AddEventPreventDefaultAttribute(index3, "onclick", true);

            var index4 = index3 + 1;
            builder.AddEventStopPropagationAttribute(index4, "onclick", true);

            // 渲染内容
            var index5 = content.Invoke(comp, builder, index4 + 1);

            builder.CloseElement();
            return index5;
        }
    }

    /// <summary>
    /// DIComponent的渲染函数
    /// </summary>
    /// <param name="setFilter"></param>
    /// <param name="hideJobBtn"></param>
    internal sealed class FolderPanelFactory : FSharpFunc<IComponentHook, Task<NodeRenderFragment>> {
        /// <summary>
        /// Forwarded to FirstRenderLoader so the loaded filter can be adjusted before the form is
        /// built.
        /// </summary>
        internal FSharpOption<FSharpFunc<CNCArchiveManager.NCFolderFilter, CNCArchiveManager.NCFolderFilter>> setFilter;

        /// <summary>
        /// Forwarded to DetailPanelView.
        /// </summary>
        internal FSharpOption<bool> hideJobBtn;

        internal FolderPanelFactory(FSharpOption<FSharpFunc<CNCArchiveManager.NCFolderFilter, CNCArchiveManager.NCFolderFilter>> setFilter, FSharpOption<bool> hideJobBtn) {
            this.setFilter = setFilter;
            this.hideJobBtn = hideJobBtn;
        }

        /// <summary>
        /// DIComponent calls this with the IComponentHook it provides. The first-render observer is
        /// added before the view is returned, so it is in place when the first after-render event
        /// fires.
        /// </summary>
        public override Task<NodeRenderFragment> Invoke(IComponentHook hook) {
            // 第一次渲染后，读取筛选条件
            CommonExtensions
                .AddToObservable<Unit>(hook.OnFirstAfterRender, new FirstRenderLoader(setFilter, hook));

            // AValModule.constant makes this outer view fixed. Changes in the panel come only from
            // the adaptive content bound inside DetailPanelView. The task is already completed, so
            // no asynchronous work happens here.
            return Task.FromResult(new DslAdaptive.AdaptiviewBuilder(FSharpOption<object>.None, FSharpOption<bool>.Some(true), FSharpOption<bool>.None).Run(AValModule.constant(new NodeRenderFragment(new DetailPanelView(hideJobBtn, hook).Invoke))));
        }
    }

    /// <summary>
    /// DIComponent组件
    /// </summary>
    /// <param name="setFilter"></param>
    /// <param name="hideJobBtn"></param>
    internal sealed class FolderPanelComponent {
        /// <summary>
        /// Passed through to FolderPanelFactory.
        /// </summary>
        public FSharpOption<FSharpFunc<CNCArchiveManager.NCFolderFilter, CNCArchiveManager.NCFolderFilter>> setFilter;

        /// <summary>
        /// Passed through to FolderPanelFactory.
        /// </summary>
        public FSharpOption<bool> hideJobBtn;

        public FolderPanelComponent(FSharpOption<FSharpFunc<CNCArchiveManager.NCFolderFilter, CNCArchiveManager.NCFolderFilter>> setFilter, FSharpOption<bool> hideJobBtn) {
            this.setFilter = setFilter;
            this.hideJobBtn = hideJobBtn;
        }

        /// <summary>
        /// Sequence use with index 0: the component takes 0, the key uses no number, RenderFn takes
        /// 1, IsStatic 2, and 3 is returned.
        /// </summary>
        internal int Invoke(IComponent comp, RenderTreeBuilder builder, int index) {
            builder.OpenComponent<DIComponent<IComponentHook>>(index);
            var index1 = index + 1;
            // A new GUID is made each time this fragment runs, so the key never matches the
            // previous render's key. Blazor's keyed diff then disposes the old DIComponent and
            // creates a new one, which runs FolderPanelFactory and its first-render load again.
            var index2 = new AttrRenderFragment(new KeyApplier("DIComponent-" + (Guid.NewGuid()).ToString()).Invoke).Invoke(comp, builder, index1);
            // RenderFn receives a factory carrying setFilter and hideJobBtn.
            // DIComponent<IComponentHook> supplies the hook it is called with.
            builder.AddAttribute(index2, "RenderFn", new FolderPanelFactory(setFilter, hideJobBtn));
            var index3 = index2 + 1;
            builder.AddAttribute(index3, "IsStatic", false);
            var index4 = index3 + 1;
            builder.CloseComponent();
            return index4;
        }
    }

    /// <summary>
    /// 给元素设置对比用的key
    /// </summary>
    /// <param name="key"></param>
    internal sealed class SectionKeyApplier {
        /// <summary>
        /// Key set on the open frame by Invoke, and hidden from debugger views.
        /// </summary>
        [System.Diagnostics.DebuggerBrowsableAttribute(System.Diagnostics.DebuggerBrowsableState.Never)]
        public string Key;

        public SectionKeyApplier(string key) {
            this.Key = key;
        }

        /// <summary>
        /// Same contract as KeyApplier.Invoke: it sets the key on the open frame, consumes no
        /// sequence number and returns index unchanged.
        /// </summary>
        internal int Invoke(IComponent comp, RenderTreeBuilder builder, int index) {
            {
                builder.SetKey(Key);
                return index;
            }
        }
    }

    /// <summary>
    /// 点击关闭按钮时调用onClose
    /// </summary>
    /// <param name="onClose"></param>
    internal sealed class CloseClickHandler {
        /// <summary>
        /// Runs on every click. The mouse event data is not passed on to it.
        /// </summary>
        public FSharpFunc<Unit, Unit> onClose;

        public CloseClickHandler(FSharpFunc<Unit, Unit> onClose) {
            this.onClose = onClose;
        }

        /// <summary>
        /// Adapts Blazor's mouse handler signature to the F# callback, with null as the unit
        /// argument.
        /// </summary>
        internal void Invoke(MouseEventArgs delegateArg0) {
            onClose.Invoke(null);
        }
    }

    /// <summary>
    /// 右上角的关闭按钮
    /// </summary>
    /// <param name="onClose"></param>
    internal sealed class CloseIconButton {
        /// <summary>
        /// Handed to CloseClickHandler for each render.
        /// </summary>
        public FSharpFunc<Unit, Unit> onClose;

        public CloseIconButton(FSharpFunc<Unit, Unit> onClose) {
            this.onClose = onClose;
        }

        /// <summary>
        /// Sequence use with index 0: the button component takes 0, style 1, Icon 2, OnClick 3, and
        /// 4 is returned.
        /// </summary>
        internal int Invoke(IComponent comp, RenderTreeBuilder builder, int index) {
            builder.OpenComponent<MudIconButton>(index);

            // 按钮的绝对定位和位移
            var index1 = index + 1;
            var index2 = stringBuilderPool.Get();
            try {
                var _0 = index2
                    .Append("position").Append(": ").Append("absolute").Append("; ")
                    .Append("top").Append(": ").Append(0).Append("px; ")
                    .Append("right").Append(": ").Append(0).Append("px; ")
                    .Append("background-color").Append(": ").Append("var(--mud-palette-background)").Append("; ");

                builder.AddAttribute(index1, "style", _0.ToString());
            } finally {
                stringBuilderPool.Return(index2);
            }

            // 按钮的形状
            var index3 = index1 + 1;
            builder.AddAttribute(index3, "Icon", "<path d=\"M0 0h24v24H0z\" fill=\"none\"/><path d=\"M19 6.41L17.59 5 12 10.59 6.41 5 5 6.41 10.59 12 5 17.59 6.41 19 12 13.41 17.59 19 19 17.59 13.41 12z\"/>");

            // 按钮点击事件
            var index4 = index3 + 1;
            // comp is the EventCallback receiver, so Blazor dispatches the click through that
            // component and can re-render it after onClose has run.
            builder.AddAttribute(index4, "OnClick", EventCallback.Factory.Create<MouseEventArgs>(comp, new System.Action<MouseEventArgs>(new CloseClickHandler(onClose).Invoke)));

            var index5 = index4 + 1;
            builder.CloseComponent();
            return index5;
        }
    }

    /// <summary>
    /// 用可选的组件渲染片段
    /// </summary>
    /// <param name="fragment"></param>
    /// <param name="comp"></param>
    internal sealed class OptionalComponentRenderer {
        /// <summary>
        /// Node fragment that Invoke runs on the builder it receives.
        /// </summary>
        [System.Diagnostics.DebuggerBrowsableAttribute(System.Diagnostics.DebuggerBrowsableState.Never)]
        public NodeRenderFragment fragment;

        /// <summary>
        /// When this is None, DefaultArg turns it into a null component for the fragment.
        /// </summary>
        [System.Diagnostics.DebuggerBrowsableAttribute(System.Diagnostics.DebuggerBrowsableState.Never)]
        public FSharpOption<IComponent> comp;

        public OptionalComponentRenderer(NodeRenderFragment fragment, FSharpOption<IComponent> comp) {
            this.fragment = fragment;
            this.comp = comp;
        }

        /// <summary>
        /// Turns a NodeRenderFragment into a one-argument builder action. The fragment always
        /// starts at sequence 0, and its returned index is discarded because nothing more is
        /// written to this builder here.
        /// </summary>
        internal void Invoke(RenderTreeBuilder tb) {
            var index = fragment(Operators.DefaultArg<IComponent>(comp, null), tb, 0);
        }
    }

    /// <summary>
    /// 构造器
    /// </summary>
    /// <param name="fragment"></param>
    internal sealed class FragmentHolder {
        /// <summary>
        /// Holds the fragment exactly as given. The constructor does no wrapping.
        /// </summary>
        [System.Diagnostics.DebuggerBrowsableAttribute(System.Diagnostics.DebuggerBrowsableState.Never)]
        public NodeRenderFragment fragment;

        public FragmentHolder(NodeRenderFragment fragment) {
            this.fragment = fragment;
        }
    }

    /// <summary>
    /// 转调属性渲染片段
    /// </summary>
    /// <param name="render2"></param>
    internal sealed class AttrRenderDelegate {
        /// <summary>
        /// Attribute fragment that Invoke calls directly.
        /// </summary>
        [System.Diagnostics.DebuggerBrowsableAttribute(System.Diagnostics.DebuggerBrowsableState.Never)]
        public AttrRenderFragment render2;

        public AttrRenderDelegate(AttrRenderFragment render2) {
            this.render2 = render2;
        }

        /// <summary>
        /// Plain pass-through: render2 gets the same component, builder and index, and its result
        /// is returned, so sequence numbers are used exactly as render2 uses them.
        /// </summary>
        internal int Invoke(IComponent comp, RenderTreeBuilder builder, int index) {
            return this.render2(comp, builder, index);
        }
    }

    /// <summary>
    /// 渲染内容
    /// </summary>
    /// <param name="content"></param>
    internal sealed class ContentRenderer {
        /// <summary>
        /// Passed to the object overload of AddContent, which writes it as a text frame.
        /// </summary>
        [System.Diagnostics.DebuggerBrowsableAttribute(System.Diagnostics.DebuggerBrowsableState.Never)]
        public object Content;

        public ContentRenderer(object content) {
            this.Content = content;
        }

        /// <summary>
        /// A text frame takes exactly one sequence number, so index 7 writes at 7 and returns 8.
        /// </summary>
        internal int Invoke(IComponent comp, RenderTreeBuilder builder, int index) {
            builder.AddContent(index, Content);
            return index + 1;
        }
    }

    /// <summary>
    /// 点击对话框的关闭按钮时调用onClose
    /// </summary>
    /// <param name="onClose"></param>
    internal sealed class DialogCloseHandler {
        /// <summary>
        /// Called for every click on the dialog close button.
        /// </summary>
        public FSharpFunc<Unit, Unit> onClose;

        public DialogCloseHandler(FSharpFunc<Unit, Unit> onClose) {
            this.onClose = onClose;
        }

        /// <summary>
        /// Ignores the mouse event and calls onClose with null as the unit value.
        /// </summary>
        internal void Invoke(MouseEventArgs delegateArg0) {
            onClose.Invoke(null);
        }
    }

    /// <summary>
    /// 对话框的标题和关闭按钮
    /// </summary>
    /// <param name="onClose"></param>
    /// <param name="title"></param>
    internal sealed class DialogTitleRenderer {
        /// <summary>
        /// Passed to DialogCloseHandler for the button's OnClick.
        /// </summary>
        public FSharpFunc<Unit, Unit> onClose;

        /// <summary>
        /// Fragment rendered inside the dialog-title div.
        /// </summary>
        [System.Diagnostics.DebuggerBrowsableAttribute(System.Diagnostics.DebuggerBrowsableState.Never)]
        public NodeRenderFragment title;

        public DialogTitleRenderer(FSharpFunc<Unit, Unit> onClose, NodeRenderFragment title) {
            this.onClose = onClose;
            this.title = title;
        }

        /// <summary>
        /// Everything is written inside a region, whose sequence numbers restart at 0, so the
        /// caller's numbering is used only once. The method returns sequence + 1 however many
        /// frames the title needs. For sequence 5: the region opens at 5, the div and its class use
        /// 0 and 1, the title starts at 2, and 6 is returned.
        /// </summary>
        internal int Invoke(IComponent comp, RenderTreeBuilder builder, int sequence) {
            builder.OpenRegion(sequence);

            // 提供标题
            builder.OpenElement(0, DslElements_generated.div.Name);
            builder.AddAttribute(1, "class", "dialog-title");
            // The title returns its next free number, and that number becomes the button's
            // sequence. The div is closed first, so the button is a sibling of the title div and
            // not a child of it.
            var index = title.Invoke(comp, builder, 2);
            builder.CloseElement();

            // 提供关闭按钮
            var index1 = index;
            builder.OpenComponent<MudIconButton>(index1);

            // 按钮的绝对定位和位移; its z-index puts it over the folder panel that follows it (a
            // positioned block whose grid reaches up under it once the dialog has no title bar).
            var index2 = index1 + 1;
            var index3 = stringBuilderPool.Get();
            try {
                var _0 = index3
                    .Append("position").Append(": ").Append("absolute").Append("; ")
                    .Append("top").Append(": ").Append(0).Append("px; ")
                    .Append("right").Append(": ").Append(0).Append("px; ")
                    .Append("z-index").Append(": ").Append(1).Append("; ")
                    .Append("background-color").Append(": ").Append("var(--mud-palette-background)").Append("; ");

                builder.AddAttribute(index2, "style", _0.ToString());
            } finally {
                stringBuilderPool.Return(index3);
            }

            // 按钮的形状
            var index4 = index2 + 1;
            builder.AddAttribute(index4, "Icon", "<path d=\"M0 0h24v24H0z\" fill=\"none\"/><path d=\"M19 6.41L17.59 5 12 10.59 6.41 5 5 6.41 10.59 12 5 17.59 6.41 19 12 13.41 17.59 19 19 17.59 13.41 12z\"/>");

            // 按钮点击事件
            var index5 = index4 + 1;
            // Same receiver rule as in CloseIconButton: the event is dispatched through comp after
            // onClose runs.
            builder.AddAttribute(index5, "OnClick", EventCallback.Factory.Create<MouseEventArgs>(comp, new System.Action<MouseEventArgs>(new DialogCloseHandler(onClose).Invoke)));

            builder.CloseComponent();

            // 结束
            builder.CloseRegion();
            return sequence + 1;
        }
    }

    /// <summary>
    /// 用可选的组件渲染片段
    /// </summary>
    /// <param name="fragment"></param>
    /// <param name="comp"></param>
    internal sealed class ComponentFragmentRunner {
        /// <summary>
        /// Node fragment run by Invoke starting at sequence 0.
        /// </summary>
        [System.Diagnostics.DebuggerBrowsableAttribute(System.Diagnostics.DebuggerBrowsableState.Never)]
        public NodeRenderFragment fragment;

        /// <summary>
        /// If this is None, the fragment receives a null component.
        /// </summary>
        [System.Diagnostics.DebuggerBrowsableAttribute(System.Diagnostics.DebuggerBrowsableState.Never)]
        public FSharpOption<IComponent> comp;

        public ComponentFragmentRunner(NodeRenderFragment fragment, FSharpOption<IComponent> comp) {
            this.fragment = fragment;
            this.comp = comp;
        }

        /// <summary>
        /// The fragment always starts at sequence 0, and its returned index is dropped.
        /// </summary>
        internal void Invoke(RenderTreeBuilder tb) {
            // comp 有值则使用，无则默认 null
            var index = this.fragment(Operators.DefaultArg<IComponent>(this.comp, null), tb, 0);
        }
    }

    /// <summary>
    /// 构造器
    /// </summary>
    /// <param name="fragment"></param>
    internal sealed class FragmentWrapper {
        /// <summary>
        /// Holds the fragment exactly as given.
        /// </summary>
        [System.Diagnostics.DebuggerBrowsableAttribute(System.Diagnostics.DebuggerBrowsableState.Never)]
        public NodeRenderFragment fragment;

        public FragmentWrapper(NodeRenderFragment fragment) {
            this.fragment = fragment;
        }
    }

    /// <summary>
    /// 转调属性渲染片段
    /// </summary>
    /// <param name="render2"></param>
    internal sealed class AttrRenderWrapper {
        /// <summary>
        /// Attribute fragment that Invoke forwards to unchanged.
        /// </summary>
        [System.Diagnostics.DebuggerBrowsableAttribute(System.Diagnostics.DebuggerBrowsableState.Never)]
        public AttrRenderFragment render2;

        public AttrRenderWrapper(AttrRenderFragment render2) {
            this.render2 = render2;
        }

        /// <summary>
        /// Returns render2's own result, so the wrapper adds no sequence numbers of its own.
        /// </summary>
        internal int Invoke(IComponent comp, RenderTreeBuilder builder, int index) {
            return this.render2(comp, builder, index);
        }
    }

    /// <summary>
    /// 用可选的组件渲染片段
    /// </summary>
    /// <param name="fragment"></param>
    /// <param name="comp"></param>
    internal sealed class ComponentFragmentInvoker {
        /// <summary>
        /// Node fragment run by Invoke starting at sequence 0.
        /// </summary>
        [System.Diagnostics.DebuggerBrowsableAttribute(System.Diagnostics.DebuggerBrowsableState.Never)]
        public NodeRenderFragment fragment;

        /// <summary>
        /// When this is None, DefaultArg passes null as the component.
        /// </summary>
        [System.Diagnostics.DebuggerBrowsableAttribute(System.Diagnostics.DebuggerBrowsableState.Never)]
        public FSharpOption<IComponent> comp;

        public ComponentFragmentInvoker(NodeRenderFragment fragment, FSharpOption<IComponent> comp) {
            this.fragment = fragment;
            this.comp = comp;
        }

        /// <summary>
        /// Runs the fragment from sequence 0 on the given builder and discards the index it
        /// returns.
        /// </summary>
        internal void Invoke(RenderTreeBuilder tb) {
            // comp 有值则使用，无则默认 null
            var index = this.fragment(Operators.DefaultArg<IComponent>(this.comp, null), tb, 0);
        }
    }

    /// <summary>
    /// 对话框渲染所需的状态
    /// </summary>
    /// <param name="onClose"></param>
    /// <param name="setFilter"></param>
    /// <param name="hideJobBtn"></param>
    /// <param name="i18n"></param>
    internal sealed partial class DialogState {
        /// <summary>
        /// Close callback carried from ShareStoreComponent through ShareStoreRenderFactory.
        /// </summary>
        public FSharpFunc<Unit, Unit> onClose;

        /// <summary>
        /// Filter transformer carried along with the other captured dialog inputs.
        /// </summary>
        public FSharpOption<FSharpFunc<CNCArchiveManager.NCFolderFilter, CNCArchiveManager.NCFolderFilter>> setFilter;

        public FSharpOption<bool> hideJobBtn;

        /// <summary>
        /// i18n value read from the share store at the moment ShareStoreRenderFactory runs.
        /// </summary>
        public Fun.Blazor.I18n.I18n i18n;

        public DialogState(FSharpFunc<Unit, Unit> onClose, FSharpOption<FSharpFunc<CNCArchiveManager.NCFolderFilter, CNCArchiveManager.NCFolderFilter>> setFilter, FSharpOption<bool> hideJobBtn, Fun.Blazor.I18n.I18n i18n) {
            this.onClose = onClose;
            this.setFilter = setFilter;
            this.hideJobBtn = hideJobBtn;
            this.i18n = i18n;
        }
    }

    /// <summary>
    /// 读取i18n后创建对话框的渲染片段
    /// </summary>
    /// <param name="onClose"></param>
    /// <param name="setFilter"></param>
    /// <param name="hideJobBtn"></param>
    internal sealed class ShareStoreRenderFactory : FSharpFunc<IShareStore, Task<NodeRenderFragment>> {
        /// <summary>
        /// Forwarded into DialogState along with the other captured arguments.
        /// </summary>
        public FSharpFunc<Unit, Unit> onClose;

        public FSharpOption<FSharpFunc<CNCArchiveManager.NCFolderFilter, CNCArchiveManager.NCFolderFilter>> setFilter;

        public FSharpOption<bool> hideJobBtn;

        [System.Diagnostics.DebuggerNonUserCode]
        internal ShareStoreRenderFactory(FSharpFunc<Unit, Unit> onClose, FSharpOption<FSharpFunc<CNCArchiveManager.NCFolderFilter, CNCArchiveManager.NCFolderFilter>> setFilter, FSharpOption<bool> hideJobBtn) {
            this.onClose = onClose;
            this.setFilter = setFilter;
            this.hideJobBtn = hideJobBtn;
        }

        /// <summary>
        /// Called by DIComponent with the injected IShareStore. i18n is read from the store at that
        /// moment and captured in DialogState, whose Invoke becomes the returned fragment. The task
        /// is already completed, so nothing here is asynchronous.
        /// </summary>
        public override Task<NodeRenderFragment> Invoke(IShareStore store) {
            var i18n = ShareStore.GetI18n(store).Value;
            return Task.FromResult(new NodeRenderFragment(new DialogState(onClose, setFilter, hideJobBtn, i18n).Invoke));
        }
    }

    /// <summary>
    /// 注入IShareStore的DIComponent组件
    /// </summary>
    /// <param name="onClose"></param>
    /// <param name="setFilter"></param>
    /// <param name="hideJobBtn"></param>
    internal sealed class ShareStoreComponent {
        public FSharpFunc<Unit, Unit> onClose;

        public FSharpOption<FSharpFunc<CNCArchiveManager.NCFolderFilter, CNCArchiveManager.NCFolderFilter>> setFilter;

        public FSharpOption<bool> hideJobBtn;

        /// <summary>
        /// 构造器
        /// </summary>
        /// <param name="onClose"></param>
        /// <param name="setFilter"></param>
        /// <param name="hideJobBtn"></param>
        public ShareStoreComponent(FSharpFunc<Unit, Unit> onClose, FSharpOption<FSharpFunc<CNCArchiveManager.NCFolderFilter, CNCArchiveManager.NCFolderFilter>> setFilter, FSharpOption<bool> hideJobBtn) {
            this.onClose = onClose;
            this.setFilter = setFilter;
            this.hideJobBtn = hideJobBtn;
        }

        // 内部添加dicomponent组件
        internal int Invoke(IComponent comp, RenderTreeBuilder builder, int index) {
            // Same layout as FolderPanelComponent: with index 0, the component takes 0, the key no
            // number, RenderFn 1, IsStatic 2, and 3 is returned.
            builder.OpenComponent<DIComponent<IShareStore>>(index);
            // key
            var index1 = index + 1;
            // A fresh GUID key on every run means each render is matched to a new DIComponent
            // instance, so the share store render function runs again and i18n is read anew.
            var index2 = new AttrRenderFragment(new SectionKeyApplier("DIComponent-" + (Guid.NewGuid()).ToString()).Invoke).Invoke(comp, builder, index1);

            // dicomponent组件的渲染函数
            builder.AddAttribute(index2, "RenderFn", new ShareStoreRenderFactory(this.onClose, this.setFilter, this.hideJobBtn));

            var index3 = index2 + 1;
            builder.AddAttribute(index3, "IsStatic", false);
            var index4 = index3 + 1;
            builder.CloseComponent();
            return index4;
        }
    }
}
