using System;

namespace LanriNor.Client.CNC;

/// <summary>
/// A value under a name; the folder render state (CncFileRenderers.FolderRenderState) carries its
/// labels in one.
/// </summary>
[Serializable]
public sealed record NamedValue<TName, TValue>(TName Name, TValue Value);
