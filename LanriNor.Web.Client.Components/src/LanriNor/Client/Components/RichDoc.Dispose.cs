using System;
using System.Threading.Tasks;
using Microsoft.FSharp.Core;

namespace LanriNor.Client.Components
{
  public partial class RichDoc
  {
    /// <summary>
    /// The self reference the iframe fragment reads (RenderFragments4.RichDocIframeFragment) and the
    /// id that keys the frame; the F# constructor that set them was lost.
    /// </summary>
    internal FSharpRef<RichDoc> @this;

    public RichDoc()
    {
      this.@this = new FSharpRef<RichDoc>(null);
      this.@this.contents = this;
      this.uniqueId = Random.Shared.Next();
    }

    /// <summary>
    /// Releases the reference handed to script in OnInitialized; missing from the first commit.
    /// </summary>
    public ValueTask DisposeAsync()
    {
      this.objRef?.Dispose();
      return ValueTask.CompletedTask;
    }
  }
}
