/*
 * Builds a fragment for a page the user cannot open, passing the listed missing rights to
 * MissingRightsFragment.
 */
using System;
using Fun.Blazor;
using Microsoft.FSharp.Core;
using LanriNor.Share;

namespace LanriNor.Client.Components
{
  [Serializable]
  [CompilationMapping(SourceConstructFlags.ObjectType)]
  public class NoPermissionAlert
  {
    public static NodeRenderFragment NoPermissionToPage(params SystemRight[] missingRights)
    {
      return new NodeRenderFragment(new RenderFragments.FragmentFactories.MissingRightsFragment(missingRights).Invoke);
    }
  }
}
