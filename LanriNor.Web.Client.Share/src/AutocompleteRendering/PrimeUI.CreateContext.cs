/*
 * Holds builder instances for MudBlazor components that are shared across the whole process, plus
 * two small wrappers for Fun.Blazor attribute fragments. The static readonly fields are created
 * once, in declaration order, before the class is first used, and callers then share those
 * instances. TaggedAttributeFragment and UserAttributeFragment each hold an AttrRenderFragment and
 * one extra value. Their Invoke runs the held fragment on a RenderTreeBuilder, then appends one
 * more attribute at the sequence number that fragment returned. Because each Invoke takes a
 * starting sequence number and returns the next free one, wrappers can be nested or chained
 * without reusing a number.
 */
using System;
using System.Collections.Generic;
using MudBlazor;
using MudBlazor.Charts;
using FSharp.Data.Adaptive;
using Fun.Blazor;
using Microsoft.AspNetCore.Components;
using Microsoft.AspNetCore.Components.Rendering;
using Microsoft.FSharp.Core;
using Fun.Blazor.Operators;
using Microsoft.AspNetCore.Components.Web;
using System.Linq.Expressions;
using System.Net.Http.Json;
namespace AutocompleteRendering
{
    static internal partial class FragmentBuilders
    {
        /// <summary>
        /// One builder instance per component type, created once when the class is first used and
        /// shared by every caller for the life of the process. Callers reach these fields instead
        /// of creating builders of their own.
        /// </summary>
        internal static readonly MudBlazor.DslCE.apu MudBuilder1 = new MudBlazor.DslCE.apu();
        /// <summary>
        /// The number in each field name follows declaration order, not the type name. Static
        /// initializers run in this textual order, so an initializer that read a field declared
        /// later would see null at that point.
        /// </summary>
        internal static readonly MudBlazor.DslCE.apv MudBuilder2 = new MudBlazor.DslCE.apv();
        internal static readonly MudBlazor.DslCE.apw MudBuilder3 = new MudBlazor.DslCE.apw();
        internal static readonly MudBlazor.DslCE.apx MudBuilder4 = new MudBlazor.DslCE.apx();
        internal static readonly MudBlazor.DslCE.apy MudBuilder5 = new MudBlazor.DslCE.apy();
        internal static readonly MudBlazor.DslCE.apz MudBuilder6 = new MudBlazor.DslCE.apz();
        internal static readonly MudBlazor.DslCE.aqa MudBuilder7 = new MudBlazor.DslCE.aqa();
        internal static readonly MudBlazor.DslCE.aqb MudBuilder8 = new MudBlazor.DslCE.aqb();
        internal static readonly MudBlazor.DslCE.aqc MudBuilder9 = new MudBlazor.DslCE.aqc();
        /// <summary>
        /// The numbers rise by one even where the type names skip a step. MudBuilder9 is aqc and
        /// MudBuilder10 is aqe, so neither a field's number nor its type name can be worked out
        /// from the other.
        /// </summary>
        internal static readonly MudBlazor.DslCE.aqe MudBuilder10 = new MudBlazor.DslCE.aqe();
        internal static readonly MudBlazor.DslCE.aqf MudBuilder11 = new MudBlazor.DslCE.aqf();
        internal static readonly MudBlazor.DslCE.aqg MudBuilder12 = new MudBlazor.DslCE.aqg();
        internal static readonly MudBlazor.DslCE.aqi MudBuilder13 = new MudBlazor.DslCE.aqi();
        internal static readonly MudBlazor.DslCE.aqj MudBuilder14 = new MudBlazor.DslCE.aqj();
        internal static readonly MudBlazor.DslCE.aqk MudBuilder15 = new MudBlazor.DslCE.aqk();
        internal static readonly MudBlazor.DslCE.aql MudBuilder16 = new MudBlazor.DslCE.aql();
        /// <summary>
        /// The same holds here: MudBuilder16 is aql, MudBuilder17 is aqp, and MudBuilder18 jumps
        /// again to aqx. Looking a builder up by counting type names would land on the wrong field.
        /// </summary>
        internal static readonly MudBlazor.DslCE.aqp MudBuilder17 = new MudBlazor.DslCE.aqp();
        internal static readonly MudBlazor.DslCE.aqx MudBuilder18 = new MudBlazor.DslCE.aqx();
        internal static readonly MudBlazor.DslCE.aqz MudBuilder19 = new MudBlazor.DslCE.aqz();
        internal static readonly MudBlazor.DslCE.arh MudBuilder20 = new MudBlazor.DslCE.arh();
        internal static readonly MudBlazor.DslCE.ari MudBuilder21 = new MudBlazor.DslCE.ari();
        internal static readonly MudBlazor.DslCE.arj MudBuilder22 = new MudBlazor.DslCE.arj();
        internal static readonly MudBlazor.DslCE.ark MudBuilder23 = new MudBlazor.DslCE.ark();
        internal static readonly MudBlazor.DslCE.arl MudBuilder24 = new MudBlazor.DslCE.arl();
        internal static readonly MudBlazor.DslCE.arn MudBuilder25 = new MudBlazor.DslCE.arn();
        internal static readonly MudBlazor.DslCE.aro MudBuilder26 = new MudBlazor.DslCE.aro();
        internal static readonly MudBlazor.DslCE.arp MudBuilder27 = new MudBlazor.DslCE.arp();
        internal static readonly MudBlazor.DslCE.arq MudBuilder28 = new MudBlazor.DslCE.arq();
        internal static readonly MudBlazor.DslCE.arr MudBuilder29 = new MudBlazor.DslCE.arr();
        internal static readonly MudBlazor.DslCE.ars MudBuilder30 = new MudBlazor.DslCE.ars();
        internal static readonly MudBlazor.DslCE.art MudBuilder31 = new MudBlazor.DslCE.art();
        internal static readonly MudBlazor.DslCE.aru MudBuilder32 = new MudBlazor.DslCE.aru();
        internal static readonly MudBlazor.DslCE.arv MudBuilder33 = new MudBlazor.DslCE.arv();
        internal static readonly MudBlazor.DslCE.arw MudBuilder34 = new MudBlazor.DslCE.arw();
        internal static readonly MudBlazor.DslCE.arx MudBuilder35 = new MudBlazor.DslCE.arx();
        internal static readonly MudBlazor.DslCE.ary MudBuilder36 = new MudBlazor.DslCE.ary();
        /// <summary>
        /// readonly only fixes which instance each field refers to, so the field cannot be
        /// reassigned once initialized. It does not stop that instance's own state from changing.
        /// </summary>
        internal static readonly MudBlazor.DslCE.arz MudBuilder37 = new MudBlazor.DslCE.arz();
        internal static readonly MudBlazor.DslCE.asa MudBuilder38 = new MudBlazor.DslCE.asa();
        internal static readonly MudBlazor.DslCE.asb MudBuilder39 = new MudBlazor.DslCE.asb();
        internal static readonly MudBlazor.DslCE.asc MudBuilder40 = new MudBlazor.DslCE.asc();
        internal static readonly MudBlazor.DslCE.asd MudBuilder41 = new MudBlazor.DslCE.asd();
        internal static readonly MudBlazor.DslCE.ase MudBuilder42 = new MudBlazor.DslCE.ase();
        internal static readonly MudBlazor.DslCE.asn MudBuilder43 = new MudBlazor.DslCE.asn();
        internal static readonly MudBlazor.DslCE.aso MudBuilder44 = new MudBlazor.DslCE.aso();
        internal static readonly MudBlazor.DslCE.asp MudBuilder45 = new MudBlazor.DslCE.asp();
        internal static readonly MudBlazor.DslCE.asq MudBuilder46 = new MudBlazor.DslCE.asq();
        internal static readonly MudBlazor.DslCE.asu MudBuilder47 = new MudBlazor.DslCE.asu();
        internal static readonly MudBlazor.DslCE.asv MudBuilder48 = new MudBlazor.DslCE.asv();
        internal static readonly MudBlazor.DslCE.asw MudBuilder49 = new MudBlazor.DslCE.asw();
        internal static readonly MudBlazor.DslCE.asx MudBuilder50 = new MudBlazor.DslCE.asx();
        internal static readonly MudBlazor.DslCE.asy MudBuilder51 = new MudBlazor.DslCE.asy();
        internal static readonly MudBlazor.DslCE.asz MudBuilder52 = new MudBlazor.DslCE.asz();
        internal static readonly MudBlazor.DslCE.ata MudBuilder53 = new MudBlazor.DslCE.ata();
        internal static readonly MudBlazor.DslCE.atb MudBuilder54 = new MudBlazor.DslCE.atb();
        internal static readonly MudBlazor.DslCE.atc MudBuilder55 = new MudBlazor.DslCE.atc();
        internal static readonly MudBlazor.DslCE.atd MudBuilder56 = new MudBlazor.DslCE.atd();
        internal static readonly MudBlazor.DslCE.ate MudBuilder57 = new MudBlazor.DslCE.ate();
        internal static readonly MudBlazor.DslCE.atf MudBuilder58 = new MudBlazor.DslCE.atf();
        internal static readonly MudBlazor.DslCE.atg MudBuilder59 = new MudBlazor.DslCE.atg();
        internal static readonly MudBlazor.DslCE.ath MudBuilder60 = new MudBlazor.DslCE.ath();
        internal static readonly MudBlazor.DslCE.ati MudBuilder61 = new MudBlazor.DslCE.ati();
        internal static readonly MudBlazor.DslCE.atj MudBuilder62 = new MudBlazor.DslCE.atj();
        internal static readonly MudBlazor.DslCE.atk MudBuilder63 = new MudBlazor.DslCE.atk();
        internal static readonly MudBlazor.DslCE.atl MudBuilder64 = new MudBlazor.DslCE.atl();
        internal static readonly MudBlazor.DslCE.atm MudBuilder65 = new MudBlazor.DslCE.atm();
        internal static readonly MudBlazor.DslCE.atn MudBuilder66 = new MudBlazor.DslCE.atn();
        internal static readonly MudBlazor.DslCE.ato MudBuilder67 = new MudBlazor.DslCE.ato();
        internal static readonly MudBlazor.DslCE.atp MudBuilder68 = new MudBlazor.DslCE.atp();
        internal static readonly MudBlazor.DslCE.atq MudBuilder69 = new MudBlazor.DslCE.atq();
        internal static readonly MudBlazor.DslCE.atr MudBuilder70 = new MudBlazor.DslCE.atr();
        internal static readonly MudBlazor.DslCE.ats MudBuilder71 = new MudBlazor.DslCE.ats();
        internal static readonly MudBlazor.DslCE.att MudBuilder72 = new MudBlazor.DslCE.att();
        internal static readonly MudBlazor.DslCE.atu MudBuilder73 = new MudBlazor.DslCE.atu();
        internal static readonly MudBlazor.DslCE.atw MudBuilder74 = new MudBlazor.DslCE.atw();
        internal static readonly MudBlazor.DslCE.atx MudBuilder75 = new MudBlazor.DslCE.atx();
        internal static readonly MudBlazor.DslCE.aty MudBuilder76 = new MudBlazor.DslCE.aty();
        /// <summary>
        /// Everything in this list is initialized at once, so adding more builders here adds to the
        /// work done on first use of FragmentBuilders, even for callers that need only one of them.
        /// </summary>
        internal static readonly MudBlazor.DslCE.atz MudBuilder77 = new MudBlazor.DslCE.atz();
        internal static readonly MudBlazor.DslCE.aua MudBuilder78 = new MudBlazor.DslCE.aua();
        internal static readonly MudBlazor.DslCE.auc MudBuilder79 = new MudBlazor.DslCE.auc();
        internal static readonly MudBlazor.DslCE.aud MudBuilder80 = new MudBlazor.DslCE.aud();
        internal static readonly MudBlazor.DslCE.aue MudBuilder81 = new MudBlazor.DslCE.aue();
        internal static readonly MudBlazor.DslCE.auf MudBuilder82 = new MudBlazor.DslCE.auf();
        internal static readonly MudBlazor.DslCE.aug MudBuilder83 = new MudBlazor.DslCE.aug();
        internal static readonly MudBlazor.DslCE.aui MudBuilder84 = new MudBlazor.DslCE.aui();
        internal static readonly MudBlazor.DslCE.auk MudBuilder85 = new MudBlazor.DslCE.auk();
        internal static readonly MudBlazor.DslCE.aul MudBuilder86 = new MudBlazor.DslCE.aul();
        internal static readonly MudBlazor.DslCE.aum MudBuilder87 = new MudBlazor.DslCE.aum();
        internal static readonly MudBlazor.DslCE.aun MudBuilder88 = new MudBlazor.DslCE.aun();
        internal static readonly MudBlazor.DslCE.auo MudBuilder89 = new MudBlazor.DslCE.auo();
        internal static readonly MudBlazor.DslCE.aup MudBuilder90 = new MudBlazor.DslCE.aup();
        internal static readonly MudBlazor.DslCE.aus MudBuilder91 = new MudBlazor.DslCE.aus();
        internal static readonly MudBlazor.DslCE.auv MudBuilder92 = new MudBlazor.DslCE.auv();
        internal static readonly MudBlazor.DslCE.auw MudBuilder93 = new MudBlazor.DslCE.auw();
        internal static readonly MudBlazor.DslCE.auy MudBuilder94 = new MudBlazor.DslCE.auy();
        internal static readonly MudBlazor.DslCE.auz MudBuilder95 = new MudBlazor.DslCE.auz();
        internal static readonly MudBlazor.DslCE.ava MudBuilder96 = new MudBlazor.DslCE.ava();
        internal static readonly MudBlazor.DslCE.avb MudBuilder97 = new MudBlazor.DslCE.avb();
        internal static readonly MudBlazor.DslCE.avc MudBuilder98 = new MudBlazor.DslCE.avc();
        internal static readonly MudBlazor.DslCE.avd MudBuilder99 = new MudBlazor.DslCE.avd();
        internal static readonly MudBlazor.DslCE.ave MudBuilder100 = new MudBlazor.DslCE.ave();
        internal static readonly MudBlazor.DslCE.avf MudBuilder101 = new MudBlazor.DslCE.avf();
        internal static readonly MudBlazor.DslCE.avg MudBuilder102 = new MudBlazor.DslCE.avg();
        internal static readonly MudBlazor.DslCE.avl MudBuilder103 = new MudBlazor.DslCE.avl();
        internal static readonly MudBlazor.DslCE.avm MudBuilder104 = new MudBlazor.DslCE.avm();
        internal static readonly MudBlazor.DslCE.avo MudBuilder105 = new MudBlazor.DslCE.avo();
        internal static readonly MudBlazor.DslCE.avp MudBuilder106 = new MudBlazor.DslCE.avp();
        internal static readonly MudBlazor.DslCE.avr MudBuilder107 = new MudBlazor.DslCE.avr();
        internal static readonly MudBlazor.DslCE.avs MudBuilder108 = new MudBlazor.DslCE.avs();
        internal static readonly MudBlazor.DslCE.avt MudBuilder109 = new MudBlazor.DslCE.avt();
        internal static readonly MudBlazor.DslCE.avu MudBuilder110 = new MudBlazor.DslCE.avu();
        internal static readonly MudBlazor.DslCE.avv MudBuilder111 = new MudBlazor.DslCE.avv();
        internal static readonly MudBlazor.DslCE.avw MudBuilder112 = new MudBlazor.DslCE.avw();
        /// <summary>
        /// MudBuilder113 ends the component list, and a new component builder would take
        /// MudBuilder114. Callers reach these fields by name, so renumbering existing ones would
        /// break every reference to them.
        /// </summary>
        internal static readonly MudBlazor.DslCE.avx MudBuilder113 = new MudBlazor.DslCE.avx();
        /// <summary>
        /// Chart builders sit in their own namespace, separate from the component builders above,
        /// and are numbered separately.
        /// </summary>
        internal static readonly MudBlazor.Charts.DslCE.apn ChartBuilder1 = new MudBlazor.Charts.DslCE.apn();
        /// <summary>
        /// Chart numbering starts again from 1. ChartBuilder2 and MudBuilder2 are unrelated fields
        /// of different types, and the shared number means nothing.
        /// </summary>
        internal static readonly MudBlazor.Charts.DslCE.apo ChartBuilder2 = new MudBlazor.Charts.DslCE.apo();
        internal static readonly MudBlazor.Charts.DslCE.app ChartBuilder3 = new MudBlazor.Charts.DslCE.app();
        internal static readonly MudBlazor.Charts.DslCE.apq ChartBuilder4 = new MudBlazor.Charts.DslCE.apq();
        internal static readonly MudBlazor.Charts.DslCE.apr ChartBuilder5 = new MudBlazor.Charts.DslCE.apr();
        internal static readonly MudBlazor.Charts.DslCE.aps ChartBuilder6 = new MudBlazor.Charts.DslCE.aps();
        /// <summary>
        /// ChartBuilder7 closes the chart list of seven builders, and any added chart builder
        /// continues from 8.
        /// </summary>
        internal static readonly MudBlazor.Charts.DslCE.apt ChartBuilder7 = new MudBlazor.Charts.DslCE.apt();
        /// <summary>
        /// There is a single builder for the internal namespace, so it has no number suffix.
        /// </summary>
        internal static readonly MudBlazor.Internal.DslCE.apm InternalBuilder = new MudBlazor.Internal.DslCE.apm();
        /// <summary>
        /// The two snackbar builders come from the snackbar internal-components namespace. Like the
        /// chart builders, they keep their own count starting from 1.
        /// </summary>
        internal static readonly MudBlazor.Components.Snackbar.InternalComponents.DslCE.apk SnackbarBuilder1 = new MudBlazor.Components.Snackbar.InternalComponents.DslCE.apk();
        internal static readonly MudBlazor.Components.Snackbar.InternalComponents.DslCE.apl SnackbarBuilder2 = new MudBlazor.Components.Snackbar.InternalComponents.DslCE.apl();
        /// <summary>
        /// Unlike every field above, this one is neither readonly nor initialized, so it starts at
        /// 0 and any code in the assembly can overwrite it. As a single static field it is shared
        /// by every caller in the process.
        /// </summary>
        internal static int InstanceCount;

        /// <summary>
        /// Neither attribute changes how Invoke runs. CompilationMapping with the Closure flag is
        /// metadata that F# reflection reads, and Serializable marks the type for serializers that
        /// look for it.
        /// </summary>
        [global::Microsoft.FSharp.Core.CompilationMapping(global::Microsoft.FSharp.Core.SourceConstructFlags.Closure)]
        [global::System.Serializable]
        internal sealed class TaggedAttributeFragment
        {
            /// <summary>
            /// Kept as a public mutable field. Reassigning it after construction changes what later
            /// Invoke calls render.
            /// </summary>
            public Fun.Blazor.AttrRenderFragment render;
            /// <summary>
            /// Passed to the component as it is, with no copy or conversion. Any object, including
            /// null, is forwarded unchanged.
            /// </summary>
            public object Tag;

            /// <summary>
            /// Neither argument is checked. A null render is accepted here and fails only when
            /// Invoke calls it, while a null tag is carried through and written as the attribute's
            /// value.
            /// </summary>
            public TaggedAttributeFragment(Fun.Blazor.AttrRenderFragment render, object tag)
            {
                this.render = render;
                // Tag is held by reference, so a mutable object changed after construction reaches
                // the component in its changed state on the next Invoke.
                this.Tag = tag;
            }

            /// <summary>
            /// The index passed in is the sequence number where writing starts. The return value is
            /// the next free sequence number, so fragments can be chained.
            /// </summary>
            internal int Invoke(Microsoft.AspNetCore.Components.IComponent comp, Microsoft.AspNetCore.Components.Rendering.RenderTreeBuilder builder, int index)
            {
                // The wrapped fragment must run first. It returns the sequence number after its
                // own last one, and the added attribute depends on that number.
                int res = render.Invoke(comp, builder, index);
                // The attribute takes the first number the wrapped fragment left free, so its
                // sequence never collides with the fragment's own.
                builder.AddAttribute(res, "Tag", Tag);
                // Reports one extra slot used. For example, with index 5, if render writes at 5
                // through 7 and returns 8, "Tag" is written at 8 and this returns 9. Returning res
                // instead would let the next fragment reuse 8.
                return res + 1;
            }
        }

        /// <summary>
        /// Same layout as TaggedAttributeFragment, except that the extra value is a string-keyed
        /// dictionary added under the name UserAttributes instead of a single object under Tag.
        /// </summary>
        [global::Microsoft.FSharp.Core.CompilationMapping(global::Microsoft.FSharp.Core.SourceConstructFlags.Closure)]
        [global::System.Serializable]
        internal sealed class UserAttributeFragment
        {
            /// <summary>
            /// Public and mutable as in TaggedAttributeFragment. Whichever fragment is stored here
            /// when Invoke runs is the one that writes first and sets where the dictionary lands.
            /// </summary>
            public Fun.Blazor.AttrRenderFragment render;
            /// <summary>
            /// The dictionary reference itself is handed to the component, not a copy. Changes made
            /// to it after construction are seen by later renders.
            /// </summary>
            public System.Collections.Generic.Dictionary<string, object> Attributes;
            /// <summary>
            /// No argument is checked here either. A null dictionary is stored and later added as
            /// the attribute's value unchanged, and a null render fails only once Invoke calls it.
            /// </summary>
            public UserAttributeFragment(Fun.Blazor.AttrRenderFragment render, System.Collections.Generic.Dictionary<string, object> attributes)
            {
                this.render = render;
                // Storing the caller's dictionary rather than a copy means keys added or removed
                // through another reference show up in the next render that runs this fragment.
                this.Attributes = attributes;
            }

            /// <summary>
            /// The sequence rule is the same as in TaggedAttributeFragment.Invoke: the wrapped
            /// fragment writes first, then the dictionary goes at the first free number, and that
            /// number plus one is returned.
            /// </summary>
            internal int Invoke(Microsoft.AspNetCore.Components.IComponent comp, Microsoft.AspNetCore.Components.Rendering.RenderTreeBuilder builder, int index)
            {
                // The value render returns is taken as the first free sequence number without any
                // check. The attribute below is placed at exactly that number, whatever the
                // wrapped fragment wrote before it.
                int res = render.Invoke(comp, builder, index);
                // The dictionary is added as a single attribute value, so its entries are not
                // split into separate attributes at this point. An empty dictionary is still
                // added.
                builder.AddAttribute(res, "UserAttributes", Attributes);
                // For example, with index 0 and a render that writes nothing and returns 0,
                // UserAttributes goes at 0 and this returns 1. With render writing 0 through 2 and
                // returning 3, the attribute goes at 3 and this returns 4.
                return res + 1;
            }
        }
    }
}
