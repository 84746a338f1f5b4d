// Stand-in for one more MudBlazor.DslCE builder type (hash-named in the compiled code): the
// booking history module keeps an instance of it as a module value (012 d.l Histories.ValueSlot).
using System;

namespace MudBlazor.DslCE
{
    [Serializable] public class __n4a7d9b544acfec3a7200540e<T> { }
}
