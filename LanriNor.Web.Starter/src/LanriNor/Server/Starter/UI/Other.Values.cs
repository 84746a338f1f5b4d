/*
 * Handles the home page logo. ux saves an uploaded file as the external logo and updates three
 * changeable values: the data URL, the error list and the exists flag. LogoStringMapper turns the
 * data URL into an image preview, or into nothing. FileExistMapper picks between a remove button
 * and an add button from the flag. ux writes the shared values that these mappers render from.
 */
using System;
using System.IO;
using System.Threading.Tasks;
using FSharp.Data.Adaptive;
using Fun.Blazor;
using Microsoft.AspNetCore.Components.Forms;
using Microsoft.FSharp.Collections;
using Microsoft.FSharp.Core;

namespace LanriNor.Server.Starter.UI;

public static partial class Other
{
    internal static readonly NodeRenderFragment OtherFragment = new NodeRenderFragment(DIComponentRenderer.Invoke);
    internal static readonly ComponentWithChildBuilder<DIComponent<IComponentHook>> OtherBuilder = new ComponentWithChildBuilder<DIComponent<IComponentHook>>();

    /// <summary>
    /// Stores the chosen file as the external logo and shows it; a failure shows its message.
    /// </summary>
    internal static async Task<Unit> ux(ChangeableValue<string> fileBase64, ChangeableValue<FSharpList<string>> errors, ChangeableValue<bool> fileExist, InputFileChangeEventArgs args)
    {
        try
        {
            using MemoryStream memory = new MemoryStream();
            // OpenReadStream throws for a file over 10 MB (10 * 1024 * 1024 bytes). The catch
            // below takes that exception and shows its message.
            await using (Stream stream = args.File.OpenReadStream(10 * 1024 * 1024))
            {
                await stream.CopyToAsync(memory);
            }
            byte[] bytes = memory.ToArray();
            // The logo's folder is created first so the write does not fail when the folder is
            // missing. CreateDirectory does nothing when the folder already exists.
            Directory.CreateDirectory(Path.GetDirectoryName(SYS.externalLogoFile));
            await File.WriteAllBytesAsync(SYS.externalLogoFile, bytes);
            // All three values change in one transaction, so the preview, the button and the error
            // list update together rather than one after another.
            TransactionModule.transact(FuncConvert.FromFunc<Unit, Unit>(_ =>
            {
                errors.Value = FSharpList<string>.Empty;
                fileBase64.Value = "data:image/png;base64, " + Convert.ToBase64String(bytes);
                fileExist.Value = true;
                return null;
            }));
        }
        catch (Exception ex)
        {
            Common.logExn(ex, "Save home page logo failed");
            // On failure only the error list changes, to that one message. The previous data URL
            // and exists flag are kept.
            TransactionModule.transact(FuncConvert.FromFunc<Unit, Unit>(_ =>
            {
                errors.Value = FSharpList<string>.Cons(ex.Message, FSharpList<string>.Empty);
                return null;
            }));
        }
        return null;
    }

    internal sealed partial class LogoStringMapper
    {
        /// <summary>The logo preview; nothing while there is no logo.</summary>
        public override IAdaptiveValue<NodeRenderFragment> Invoke(string fileBase64)
        {
            // The test covers both null and an empty string. Any other value, even one that is not
            // a data URL, is handed to the image renderer.
            return AValModule.constant(string.IsNullOrEmpty(fileBase64)
                ? new NodeRenderFragment(NoOpRenderer.Invoke)
                : new NodeRenderFragment(new LogoImageRenderer(fileBase64).Invoke));
        }
    }

    internal sealed partial class FileExistMapper
    {
        /// <summary>With a logo the button removes it; without, it opens the file input.</summary>
        public override IAdaptiveValue<NodeRenderFragment> Invoke(bool fileExist)
        {
            if (fileExist)
            {
                return AValModule.constant(new NodeRenderFragment(new ButtonRenderer(new AttrRenderFragment(new RemoveButtonRenderer(fileBase64, fileExist0).Invoke), new NodeRenderFragment(new ContentRenderer(i18n.tran("Other.RemoveLogo")).Invoke)).Invoke));
            }
            return AValModule.constant(new NodeRenderFragment(new AttributedButtonRenderer(new AttrRenderFragment(AddFileLabelRenderer.Invoke), new NodeRenderFragment(new PlainTextRenderer(i18n.tran("Other.AddLogo")).Invoke)).Invoke));
        }
    }
}
