/*
 * Holds the article list's render fragment, which runs SmartBookerHost.Invoke, and a builder for a
 * component injected with a hook and a share store.
 */
using System;
using Fun.Blazor;

namespace d.l.Client.Logistics.SmartBooker
{
	internal static class Articles
	{
		internal static readonly NodeRenderFragment ListFragment = new NodeRenderFragment(LanriNor.Client.Logistics.SmartBooker.Articles.SmartBookerHost.Invoke);

		internal static readonly ComponentWithChildBuilder<DIComponent<Tuple<IComponentHook, IShareStore>>> ArticlesShareComponent;
	}
}
