using System;
using Fun.Blazor;
using Microsoft.FSharp.Collections;
using Microsoft.FSharp.Core;

namespace LanriNor.Client.Share
{
    // A form check the process part's job form calls (Fields.AtLeast; missing from the first commit,
    // written from its callers): a value below the minimum gives the message (or "Validation.AtLeast").
    public static partial class Fields
    {
        public static FSharpFunc<AdaptiveForm<TModel, string>, FSharpFunc<TValue, FSharpList<string>>> AtLeast<TValue, TModel>(Fun.Blazor.I18n.I18n i18n, TValue min, FSharpOption<string> message)
            where TValue : IComparable<TValue> =>
            FSharpFunc<AdaptiveForm<TModel, string>, FSharpFunc<TValue, FSharpList<string>>>.FromConverter(_ =>
                FSharpFunc<TValue, FSharpList<string>>.FromConverter(value =>
                    value.CompareTo(min) < 0
                        ? ListModule.Singleton(message != null ? message.Value : i18n.tran("Validation.AtLeast", new object[] { min }))
                        : FSharpList<string>.Empty));
    }
}
