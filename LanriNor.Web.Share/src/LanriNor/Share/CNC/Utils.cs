/*
 * Classifies file names by extension. GetExtensionName pulls out a lowercase extension without its
 * dot, and each test builds on it. A test returns Some() on a match and null otherwise, which F#
 * reads as None.
 */
using System.Linq;
using Comparers;
using Microsoft.FSharp.Core;
using Microsoft.FSharp.Collections;

namespace LanriNor.Share.CNC
{
    
    [AutoOpen]
    public static class Utils
    {
        /// <summary>
        /// 可选的图片文件类型
        /// </summary>
        public static FSharpList<string> availableNCFileImageTypes => MediaFormats.ImageExtensions;

        /// <summary>
        /// 可选的视频文件类型
        /// </summary>
        public static FSharpList<string> availableNCFileVideoTypes => MediaFormats.VideoExtensions;

        public static FSharpOption<Unit> TryMatchImageType(string fileName)
        {
            FSharpOption<string> extension = GetExtensionName(fileName);
            // The comparison is exact and ordinal against the lowercased extension, so only list
            // entries written in lowercase and without a dot can match.
            if (extension != null && availableNCFileImageTypes.Any(type => string.Equals(extension.Value, type)))
            {
                // Some with a null payload is Some() for Unit, while a plain null return is None.
                return FSharpOption<Unit>.Some(null);
            }
            return null;
        }

        public static FSharpOption<Unit> TryMatchVideoType(string fileName)
        {
            FSharpOption<string> extension = GetExtensionName(fileName);
            if (extension != null && availableNCFileVideoTypes.Any(type => string.Equals(extension.Value, type)))
            {
                return FSharpOption<Unit>.Some(null);
            }
            return null;
        }

        public static FSharpOption<string> GetExtensionName(string fileName)
        {
            if (string.IsNullOrEmpty(fileName))
            {
                return null;
            }
            // Only the final suffix counts, so "Part.Tar.GZ" gives "gz".
            int dotIndex = fileName.LastIndexOf('.');
            // A name with no dot, or with a trailing dot as in "file.", yields None. A leading dot
            // as in ".nc" yields "nc".
            if (dotIndex >= 0 && dotIndex < fileName.Length - 1)
            {
                return FSharpOption<string>.Some(fileName.Substring(dotIndex).ToLower().Substring(1));
            }
            return null;
        }

        /// <summary>An NC program by its extension (.nc); the file explorer edits it as text.</summary>
        public static FSharpOption<Unit> isNcFile(string fileName)
        {
            FSharpOption<string> extension = GetExtensionName(fileName);
            // The test is case-insensitive because the extension is already lowercased, so
            // "PROG.NC" matches.
            return extension != null && extension.Value == "nc" ? FSharpOption<Unit>.Some(null) : null;
        }

        /// <summary>A settings file by its extension (.ini); the file explorer edits it as text.</summary>
        public static FSharpOption<Unit> isIniFile(string fileName)
        {
            FSharpOption<string> extension = GetExtensionName(fileName);
            return extension != null && extension.Value == "ini" ? FSharpOption<Unit>.Some(null) : null;
        }
    }

}
