namespace LanriNor.Tests.Components;

/// An HTTP helper with no cookie or base address that drops response errors.
sealed class NoInspectHelper : AppHttpClientExtensions.IHttpClientHelper
{
   public string GetCookie() => "";
   public string GetBaseUrl() => "";
   public bool IsLightMode => false;
   public void InspectResponseError(AppHttpClientExtensions.HttpError error) { }
}
