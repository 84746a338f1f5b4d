using FSharp.Data.Adaptive;

namespace LanriNor.Client.Logistics.SmartBooker.SimpleScanner
{
  public static partial class Hooks
  {
    internal sealed partial class ClearFirstStepAction
    {
      /// <summary>The caller hands over the steps store whose target it clears (the ctor was lost).</summary>
      internal ClearFirstStepAction(ChangeableValue<global::LanriNor.Client.Logistics.SmartBooker.Steps> steps) => this.@this = steps;
    }
  }
}
