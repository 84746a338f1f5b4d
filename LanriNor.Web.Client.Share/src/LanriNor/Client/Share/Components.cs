/*
 * Wraps MudBlazor and Fun.Blazor rendering behind F#-style builder operations and static factories
 * for several controls: autocomplete, toolbar, pagination, file upload, chart, and photo viewing
 * and capture. Every operation or factory stores its arguments in a closure object and returns a
 * fragment delegate bound to that object's Invoke, so the work is deferred until the fragment is
 * invoked. InputFileData and PhotoTakenResult carry names and raw bytes, with equality, hashing
 * and ordering over every field, byte contents included. PaginationBundle packs paging numbers
 * with a page-change callback and reaches its fragment wrapped in an adaptive value.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Threading.Tasks;
using MudBlazor;
using MudBlazor.DslInternals;
using Fun.Blazor;
using FSharp.Data.Adaptive;
using Microsoft.FSharp.Core;
using AutocompleteRendering;

namespace LanriNor.Client.Share
{
    /// <summary>
    /// Each custom operation takes the attribute fragment built so far plus one value and returns a
    /// new fragment whose closure holds both, so chained operations compose by nesting one closure
    /// inside the next.
    /// </summary>
    public class AutocompleteBuilder<T> : MudBaseInputBuilder<Autocomplete<T>, FSharpOption<T>>
    {
        [CustomOperation("MaxHeight")]
        public AttrRenderFragment MaxHeight([InlineIfLambda] AttrRenderFragment render, int x)
        {
            // The height is passed on as a plain int; no range check is made here.
            return new AttrRenderFragment(new AutocompleteClosures.MaxHeightRenderer(render, x).Invoke);
        }

        [CustomOperation("Clearable")]
        public AttrRenderFragment Clearable([InlineIfLambda] AttrRenderFragment render, bool x)
        {
            // The flag is passed on unchanged. Whether a clear button appears is up to the
            // closure, not this method.
            return new AttrRenderFragment(new AutocompleteClosures.ClearableRenderer(render, x).Invoke);
        }

        [CustomOperation("OnClearButtonClick")]
        public AttrRenderFragment OnClearButtonClick([InlineIfLambda] AttrRenderFragment render, FSharpFunc<Unit, Unit> x)
        {
            // The callback takes and returns unit, so it gets no information about what was
            // cleared.
            return new AttrRenderFragment(new AutocompleteClosures.ClearButtonClickRenderer(render, x).Invoke);
        }

        /// <summary>
        /// The search function maps a string to a task producing candidate items of type T, so the
        /// lookup can be asynchronous.
        /// </summary>
        [CustomOperation("SearchFunc")]
        public AttrRenderFragment SearchFunc([InlineIfLambda] AttrRenderFragment render, FSharpFunc<string, Task<IEnumerable<T>>> x)
        {
            return new AttrRenderFragment(new AutocompleteClosures.SearchFuncRenderer<T>(render, x).Invoke);
        }

        [CustomOperation("ToStringFunc")]
        public AttrRenderFragment ToStringFunc([InlineIfLambda] AttrRenderFragment render, FSharpFunc<T, string> x)
        {
            // Supplies the text form of each item as a function from T to string.
            return new AttrRenderFragment(new AutocompleteClosures.ToStringFuncRenderer<T>(render, x).Invoke);
        }

        [CustomOperation("ItemTemplate")]
        public AttrRenderFragment ItemTemplate([InlineIfLambda] AttrRenderFragment render, FSharpFunc<T, NodeRenderFragment> x)
        {
            // Each item of type T is mapped to its own node fragment, so the item's look is set
            // per value.
            return new AttrRenderFragment(new AutocompleteClosures.ItemTemplateAttributeRenderer<T>(render, x).Invoke);
        }

        [CustomOperation("Key")]
        public AttrRenderFragment Key([InlineIfLambda] AttrRenderFragment render, FSharpFunc<T, object> x)
        {
            // The key function maps each item to an object; it returns object rather than T, so
            // any value can act as the key.
            return new AttrRenderFragment(new AutocompleteClosures.KeyAttributeRenderer<T>(render, x).Invoke);
        }
    }

    public class Toolbar
    {
        /// <summary>
        /// The sequence is captured by the closure as given, so nothing is enumerated or copied at
        /// this point.
        /// </summary>
        public static NodeRenderFragment Wrapper(IEnumerable<NodeRenderFragment> items)
        {
            return new NodeRenderFragment(new MenuRenderers.PaperFragment(items).Invoke);
        }
    }

    /// <summary>
    /// Public members are read-only, so outside code cannot change a bundle once it is built.
    /// Paging moves through the SetPage callback, never by mutating these fields.
    /// </summary>
    public sealed class PaginationBundle
    {
        internal int total;
        internal int pageSize;
        internal int page;
        internal FSharpFunc<int, Unit> setPage;

        /// <summary>
        /// The values are stored as given, without range checks, so page and pageSize are used
        /// exactly as the caller computed them.
        /// </summary>
        public PaginationBundle(int total, int pageSize, int page, FSharpFunc<int, Unit> setPage)
        {
            this.total = total;
            this.pageSize = pageSize;
            this.page = page;
            this.setPage = setPage;
        }

        public int Total => total;
        public int PageSize => pageSize;
        public int Page => page;
        public FSharpFunc<int, Unit> SetPage => setPage;

        public override string ToString()
        {
            // Uses the F# %+A structured printer, so the output lists the field values of this
            // bundle.
            return ExtraTopLevelOperators.PrintFormatToString<FSharpFunc<PaginationBundle, string>>(
                new PrintfFormat<FSharpFunc<PaginationBundle, string>, Unit, string, string, PaginationBundle>("%+A")).Invoke(this);
        }
    }

    public class Pagination
    {
        /// <summary>
        /// Takes an adaptive value rather than a plain bundle, so the fragment works from whatever
        /// bundle the adaptive value currently holds.
        /// </summary>
        public static NodeRenderFragment Create(IAdaptiveValue<PaginationBundle> bundle)
        {
            return new NodeRenderFragment(new RenderHelpers.BundleDivFragment(bundle).Invoke);
        }
    }

    /// <summary>
    /// Equality, hashing and ordering all cover file name, content type and the byte array. The
    /// bytes are compared by content through the F# generic helpers, so two separate arrays holding
    /// the same bytes count as equal.
    /// </summary>
    public sealed class InputFileData : IEquatable<InputFileData>, IStructuralEquatable, IComparable<InputFileData>, IComparable, IStructuralComparable
    {
        internal string fileName;
        internal string contentType;
        internal byte[] data;

        public InputFileData(string name, string contentType, byte[] data)
        {
            fileName = name;
            this.contentType = contentType;
            this.data = data;
        }

        public string Name => fileName;
        public string ContentType => contentType;
        public byte[] Data => data;

        public override string ToString()
        {
            return ExtraTopLevelOperators.PrintFormatToString<FSharpFunc<InputFileData, string>>(
                new PrintfFormat<FSharpFunc<InputFileData, string>, Unit, string, string, InputFileData>("%+A")).Invoke(this);
        }

        public int CompareTo(InputFileData obj)
        {
            // Orders with the F# generic comparer as the default when the caller supplies none.
            return CompareTo(obj, LanguagePrimitives.GenericComparer);
        }

        public int CompareTo(object obj)
        {
            // The cast throws for objects of any other type. A null argument becomes a null
            // InputFileData, which the private overload ranks below this instance.
            return CompareTo((InputFileData)obj);
        }

        public int CompareTo(object obj, IComparer comp)
        {
            return CompareTo((InputFileData)obj, comp);
        }

        /// <summary>
        /// Orders by file name, then content type, both ordinal, and compares the data only when
        /// both names match. For example, "a.png" sorts before "b.png" whatever their bytes, and a
        /// null other gives 1.
        /// </summary>
        private int CompareTo(InputFileData other, IComparer comp)
        {
            if (other == null)
            {
                return 1;
            }
            int result = string.CompareOrdinal(fileName, other.fileName);
            if (result != 0)
            {
                return result;
            }
            result = string.CompareOrdinal(contentType, other.contentType);
            if (result != 0)
            {
                return result;
            }
            return LanguagePrimitives.HashCompare.GenericComparisonWithComparerIntrinsic<byte[]>(comp, data, other.data);
        }

        /// <summary>
        /// Shifts the running hash left by 6 and right by 2, then adds the next value and a fixed
        /// constant. Int arithmetic wraps on overflow here. Example: hash 0 with value 5 gives
        /// -1640531522.
        /// </summary>
        private static int Mix(int hash, int value)
        {
            return -1640531527 + (value + ((hash << 6) + (hash >> 2)));
        }

        /// <summary>
        /// Folds data first, then content type, then file name, and a null string adds 0. Changing
        /// this order changes every hash, though equal records still hash alike as long as the
        /// comparer hashes arrays by content.
        /// </summary>
        public int GetHashCode(IEqualityComparer comp)
        {
            int hash = 0;
            hash = Mix(hash, LanguagePrimitives.HashCompare.GenericHashWithComparerIntrinsic<byte[]>(comp, data));
            hash = Mix(hash, contentType == null ? 0 : contentType.GetHashCode());
            hash = Mix(hash, fileName == null ? 0 : fileName.GetHashCode());
            return hash;
        }

        public override int GetHashCode()
        {
            return GetHashCode(LanguagePrimitives.GenericEqualityComparer);
        }

        /// <summary>
        /// The byte arrays are compared through the supplied comparer, while both strings always
        /// use ordinal string equality.
        /// </summary>
        public bool Equals(InputFileData obj, IEqualityComparer comp)
        {
            return obj != null
                && string.Equals(fileName, obj.fileName)
                && string.Equals(contentType, obj.contentType)
                && LanguagePrimitives.HashCompare.GenericEqualityWithComparerIntrinsic<byte[]>(comp, data, obj.data);
        }

        public bool Equals(object obj, IEqualityComparer comp)
        {
            // Returns false for null or for any other type, so it never throws.
            return obj is InputFileData other && Equals(other, comp);
        }

        public bool Equals(InputFileData obj)
        {
            // Same fields as the comparer overload, but the bytes use the F# default
            // element-by-element equality.
            return obj != null
                && string.Equals(fileName, obj.fileName)
                && string.Equals(contentType, obj.contentType)
                && LanguagePrimitives.HashCompare.GenericEqualityERIntrinsic<byte[]>(data, obj.data);
        }

        public override bool Equals(object obj)
        {
            return obj is InputFileData other && Equals(other);
        }
    }

    public class InputFile
    {
        /// <summary>
        /// Every optional parameter is an F# option passed straight to the fragment, with no
        /// defaults applied here. The upload function gets the file and returns a task of an F#
        /// Result: unit on success or a string on failure.
        /// </summary>
        public static NodeRenderFragment Upload(
            string inputId,
            FSharpFunc<InputFileData, Task<FSharpResult<Unit, string>>> upload,
            [OptionalArgument] FSharpOption<string> label,
            [OptionalArgument] FSharpOption<string> startIcon,
            [OptionalArgument] FSharpOption<Size> size,
            [OptionalArgument] FSharpOption<bool> fullwidth,
            [OptionalArgument] FSharpOption<Variant> variant,
            [OptionalArgument] FSharpOption<FSharpFunc<Exception, Unit>> onError,
            [OptionalArgument] FSharpOption<bool> isDisabled,
            [OptionalArgument] FSharpOption<long> maxSize,
            [OptionalArgument] FSharpOption<bool> preview,
            [OptionalArgument] FSharpOption<string> confirmBtnLabel,
            [OptionalArgument] FSharpOption<AttrRenderFragment> containerStyle)
        {
            return new NodeRenderFragment(new FileUploadRenderers.DIComponentFragment(
                inputId, upload, label, startIcon, size, fullwidth, variant, onError, isDisabled, maxSize, preview, confirmBtnLabel, containerStyle).Invoke);
        }
    }

    public class ChartJs
    {
        public static NodeRenderFragment Create(string chartConfig)
        {
            // The chart configuration string is passed through unparsed.
            return new NodeRenderFragment(new ChartRenderers.ChartComponentFragment(chartConfig).Invoke);
        }
    }

    /// <summary>
    /// Follows the same pattern as InputFileData over two fields. Title and photo bytes both take
    /// part in equality, hashing and ordering, and the bytes are compared by content.
    /// </summary>
    public sealed class PhotoTakenResult : IEquatable<PhotoTakenResult>, IStructuralEquatable, IComparable<PhotoTakenResult>, IComparable, IStructuralComparable
    {
        internal string title;
        internal byte[] photo;

        public PhotoTakenResult(string title, byte[] photo)
        {
            this.title = title;
            this.photo = photo;
        }

        public string Title => title;
        public byte[] Photo => photo;

        public override string ToString()
        {
            return ExtraTopLevelOperators.PrintFormatToString<FSharpFunc<PhotoTakenResult, string>>(
                new PrintfFormat<FSharpFunc<PhotoTakenResult, string>, Unit, string, string, PhotoTakenResult>("%+A")).Invoke(this);
        }

        public int CompareTo(PhotoTakenResult obj)
        {
            return CompareTo(obj, LanguagePrimitives.GenericComparer);
        }

        public int CompareTo(object obj)
        {
            // The cast throws for objects of any other type. A null argument reaches the private
            // overload, which returns 1.
            return CompareTo((PhotoTakenResult)obj);
        }

        public int CompareTo(object obj, IComparer comp)
        {
            return CompareTo((PhotoTakenResult)obj, comp);
        }

        /// <summary>
        /// Compares titles ordinally first and compares the photo bytes only when the titles are
        /// equal.
        /// </summary>
        private int CompareTo(PhotoTakenResult other, IComparer comp)
        {
            if (other == null)
            {
                return 1;
            }
            int result = string.CompareOrdinal(title, other.title);
            if (result != 0)
            {
                return result;
            }
            return LanguagePrimitives.HashCompare.GenericComparisonWithComparerIntrinsic<byte[]>(comp, photo, other.photo);
        }

        private static int Mix(int hash, int value)
        {
            return -1640531527 + (value + ((hash << 6) + (hash >> 2)));
        }

        /// <summary>
        /// Folds the photo bytes before the title, and a null title adds 0. Mix and its constant
        /// match InputFileData, so hashes combine the same way in both records.
        /// </summary>
        public int GetHashCode(IEqualityComparer comp)
        {
            int hash = 0;
            hash = Mix(hash, LanguagePrimitives.HashCompare.GenericHashWithComparerIntrinsic<byte[]>(comp, photo));
            hash = Mix(hash, title == null ? 0 : title.GetHashCode());
            return hash;
        }

        public override int GetHashCode()
        {
            return GetHashCode(LanguagePrimitives.GenericEqualityComparer);
        }

        public bool Equals(PhotoTakenResult obj, IEqualityComparer comp)
        {
            return obj != null
                && string.Equals(title, obj.title)
                && LanguagePrimitives.HashCompare.GenericEqualityWithComparerIntrinsic<byte[]>(comp, photo, obj.photo);
        }

        public bool Equals(object obj, IEqualityComparer comp)
        {
            return obj is PhotoTakenResult other && Equals(other, comp);
        }

        public bool Equals(PhotoTakenResult obj)
        {
            return obj != null
                && string.Equals(title, obj.title)
                && LanguagePrimitives.HashCompare.GenericEqualityERIntrinsic<byte[]>(photo, obj.photo);
        }

        public override bool Equals(object obj)
        {
            return obj is PhotoTakenResult other && Equals(other);
        }
    }

    public class Photo
    {
        public static NodeRenderFragment Panzoom(string imgSrc)
        {
            // The element id is derived from the image source. For example, "a.jpg" yields
            // "image-panzoom-a.jpg", so two fragments built for one source share the same id.
            string panzoomId = "image-panzoom-" + imgSrc;
            return new NodeRenderFragment(new ComponentFragments.PhotoDialogHost(imgSrc, panzoomId).Invoke);
        }

        public static NodeRenderFragment Dialog(string imgSrc, FSharpFunc<Unit, Unit> onClose)
        {
            // The onClose callback is captured together with the source for the dialog fragment.
            return new NodeRenderFragment(new ComponentFragments.PhotoDialogRenderer2(imgSrc, onClose).Invoke);
        }

        public static NodeRenderFragment Viewer(
            string imgSrc,
            int side,
            int sideMobile,
            [OptionalArgument] FSharpOption<int> maxWidth,
            [OptionalArgument] FSharpOption<int> maxHeight,
            [OptionalArgument] FSharpOption<int> elevation,
            [OptionalArgument] FSharpOption<string> imgClass,
            [OptionalArgument] FSharpOption<string> fallbackImageUrl)
        {
            // Both side and sideMobile are required ints, while the size limits, elevation, class
            // and fallback image URL are options forwarded unchanged.
            return new NodeRenderFragment(new ComponentFragments.ImageComponentBuilder(
                imgSrc, side, sideMobile, maxWidth, maxHeight, elevation, imgClass, fallbackImageUrl).Invoke);
        }

        public static NodeRenderFragment Camera(
            FSharpFunc<byte[], Unit> onPhotoTaken,
            [OptionalArgument] FSharpOption<string> buttonStyle,
            [OptionalArgument] FSharpOption<string> containerStyle)
        {
            // The callback receives the raw photo bytes with no title attached, unlike TakerBtn,
            // which hands back a PhotoTakenResult.
            return new NodeRenderFragment(new ComponentFragments.PhotoTakerComponent(onPhotoTaken, buttonStyle, containerStyle).Invoke);
        }

        public static NodeRenderFragment TakerBtn(
            string label,
            FSharpFunc<PhotoTakenResult, Unit> onSelect,
            [OptionalArgument] FSharpOption<Variant> variant,
            [OptionalArgument] FSharpOption<bool> useFilePicker,
            [OptionalArgument] FSharpOption<string> helperText,
            [OptionalArgument] FSharpOption<FSharpFunc<string, Tuple<bool, string>>> isTitleValid,
            [OptionalArgument] FSharpOption<bool> ignoreTitleInput)
        {
            // onSelect receives a PhotoTakenResult that pairs a title with the bytes. isTitleValid
            // maps the title text to a bool and a string, and all options are forwarded as given.
            return new NodeRenderFragment(new ComponentFragments.DIComponentRenderer(
                label, onSelect, variant, useFilePicker, helperText, isTitleValid, ignoreTitleInput).Invoke);
        }
    }
}
