global using Fun.Blazor;
global using Microsoft.FSharp.Core;
