using System;
using System.Collections;
using System.Linq;
using Microsoft.FSharp.Collections;
using Microsoft.FSharp.Core;
using Microsoft.Web.Administration;
using LanriNor.Server;
using Binding = Microsoft.Web.Administration.Binding;
using Site = Microsoft.Web.Administration.Site;
using Unit = Microsoft.FSharp.Core.Unit;

namespace LanriNor.Server.StarterUtils;
/// <summary>
/// Utility functions for managing IIS (Internet Information Services) sites and application pools
/// </summary>
public static partial class IISUtils
{
    /// <summary>
    /// Represents possible errors that can occur during IIS setup operations
    /// </summary>
    public abstract class IISSetupError : IEquatable<IISSetupError>, IStructuralEquatable, IComparable<IISSetupError>, IComparable, IStructuralComparable
    {
        /// <summary>
        /// The tag identifies the case: 0 GetPoolError, 1 GetSiteError, 2 SetupPoolError, 3
        /// SetupSiteError, 4 ApplyWebConfigError, 5 StartWebError. Ordering, equality and hashing
        /// all depend on these values.
        /// </summary>
        internal readonly int _tag;

        internal IISSetupError(int _tag)
        {
            this._tag = _tag;
        }

        public int Tag => _tag;

        /// <summary>
        /// Cases are built only through these factories, because the constructors are internal.
        /// </summary>
        public static IISSetupError NewGetPoolError(string item) => new GetPoolError(item);

        public bool IsGetPoolError => Tag == 0;

        public static IISSetupError NewGetSiteError(string item) => new GetSiteError(item);

        public bool IsGetSiteError => Tag == 1;

        public static IISSetupError NewSetupPoolError(string item) => new SetupPoolError(item);

        public bool IsSetupPoolError => Tag == 2;

        public static IISSetupError NewSetupSiteError(string item) => new SetupSiteError(item);

        public bool IsSetupSiteError => Tag == 3;

        public static IISSetupError NewApplyWebConfigError(string item) => new ApplyWebConfigError(item);

        public bool IsApplyWebConfigError => Tag == 4;

        public static IISSetupError NewStartWebError(string item) => new StartWebError(item);

        public bool IsStartWebError => Tag == 5;

        /// <summary>
        /// Quotes the message. mapIISSetupError formats the same cases without quotes.
        /// </summary>
        public override string ToString() =>
            this switch
            {
                GetPoolError c => $"GetPoolError \"{c.item}\"",
                GetSiteError c => $"GetSiteError \"{c.item}\"",
                SetupPoolError c => $"SetupPoolError \"{c.item}\"",
                SetupSiteError c => $"SetupSiteError \"{c.item}\"",
                ApplyWebConfigError c => $"ApplyWebConfigError \"{c.item}\"",
                StartWebError c => $"StartWebError \"{c.item}\"",
                _ => base.ToString()
            };

        /// <summary>
        /// A null argument sorts before any instance, so this returns 1.
        /// </summary>
        public int CompareTo(IISSetupError obj) =>
            obj != null ? CompareSetupErrors(this, obj, null) : 1;

        /// <summary>
        /// An argument that is not an IISSetupError throws InvalidCastException.
        /// </summary>
        public int CompareTo(object obj) => CompareTo((IISSetupError)obj);

        public int CompareTo(object obj, IComparer comp)
        {
            IISSetupError other = (IISSetupError)obj;
            return other != null ? CompareSetupErrorsStructural(this, other, null) : 1;
        }

        public int GetHashCode(IEqualityComparer comp) => HashSetupError(this, null);

        /// <summary>
        /// This is sealed so that subclasses cannot break agreement with Equals.
        /// </summary>
        public sealed override int GetHashCode() => GetHashCode(LanguagePrimitives.GenericEqualityComparer);

        public bool Equals(IISSetupError obj, IEqualityComparer comp) => EqualSetupErrors(this, obj, null);

        public bool Equals(object obj, IEqualityComparer comp) => obj is IISSetupError other && Equals(other, comp);

        public bool Equals(IISSetupError obj) => EqualSetupErrors(this, obj, null);

        public sealed override bool Equals(object obj) => obj is IISSetupError other && Equals(other);

        /// <summary>
        /// Error when getting application pool
        /// </summary>
        public class GetPoolError : IISSetupError
        {
            internal readonly string item;

            /// <param name="item">Error message</param>
            internal GetPoolError(string item) : base(0)
            {
                this.item = item;
            }

            public string Item => item;
        }

        /// <summary>
        /// Error when getting website
        /// </summary>
        public class GetSiteError : IISSetupError
        {
            internal readonly string item;

            /// <param name="item">Error message</param>
            internal GetSiteError(string item) : base(1)
            {
                this.item = item;
            }

            public string Item => item;
        }

        /// <summary>
        /// Error when setting up application pool
        /// </summary>
        public class SetupPoolError : IISSetupError
        {
            internal readonly string item;

            /// <param name="item">Error message</param>
            internal SetupPoolError(string item) : base(2)
            {
                this.item = item;
            }

            public string Item => item;
        }

        /// <summary>
        /// Error when setting up website
        /// </summary>
        public class SetupSiteError : IISSetupError
        {
            internal readonly string item;

            /// <param name="item">Error message</param>
            internal SetupSiteError(string item) : base(3)
            {
                this.item = item;
            }

            public string Item => item;
        }

        /// <summary>
        /// Error when applying web.config changes
        /// </summary>
        public class ApplyWebConfigError : IISSetupError
        {
            internal readonly string item;

            /// <param name="item">Error message</param>
            internal ApplyWebConfigError(string item) : base(4)
            {
                this.item = item;
            }

            public string Item => item;
        }

        /// <summary>
        /// Error when starting website
        /// </summary>
        public class StartWebError : IISSetupError
        {
            internal readonly string item;

            /// <param name="item">Error message</param>
            internal StartWebError(string item) : base(5)
            {
                this.item = item;
            }

            public string Item => item;
        }
    }

    internal static int CompareSetupErrors(IISSetupError @this, IISSetupError obj, Unit unitVar)
    {
        int a = @this._tag;
        int b = obj._tag;
        // Different cases order by tag alone, so every GetPoolError sorts before every
        // StartWebError. Within one case, messages compare ordinally.
        if (a != b)
            return a - b;

        return @this switch
        {
            IISSetupError.GetPoolError c => string.CompareOrdinal(c.item, ((IISSetupError.GetPoolError)obj).item),
            IISSetupError.GetSiteError c => string.CompareOrdinal(c.item, ((IISSetupError.GetSiteError)obj).item),
            IISSetupError.SetupPoolError c => string.CompareOrdinal(c.item, ((IISSetupError.SetupPoolError)obj).item),
            IISSetupError.SetupSiteError c => string.CompareOrdinal(c.item, ((IISSetupError.SetupSiteError)obj).item),
            IISSetupError.ApplyWebConfigError c => string.CompareOrdinal(c.item, ((IISSetupError.ApplyWebConfigError)obj).item),
            IISSetupError.StartWebError c => string.CompareOrdinal(c.item, ((IISSetupError.StartWebError)obj).item),
            _ => 0
        };
    }

    internal static int CompareSetupErrorsStructural(IISSetupError @this, IISSetupError objTemp, Unit unitVar)
    {
        int a = @this._tag;
        int b = objTemp._tag;
        // Different cases order by tag alone, and within one case messages compare ordinally, as
        // in CompareSetupErrors. The comparer argument is not used.
        if (a != b)
            return a - b;

        return @this switch
        {
            IISSetupError.GetPoolError c => string.CompareOrdinal(c.item, ((IISSetupError.GetPoolError)objTemp).item),
            IISSetupError.GetSiteError c => string.CompareOrdinal(c.item, ((IISSetupError.GetSiteError)objTemp).item),
            IISSetupError.SetupPoolError c => string.CompareOrdinal(c.item, ((IISSetupError.SetupPoolError)objTemp).item),
            IISSetupError.SetupSiteError c => string.CompareOrdinal(c.item, ((IISSetupError.SetupSiteError)objTemp).item),
            IISSetupError.ApplyWebConfigError c => string.CompareOrdinal(c.item, ((IISSetupError.ApplyWebConfigError)objTemp).item),
            IISSetupError.StartWebError c => string.CompareOrdinal(c.item, ((IISSetupError.StartWebError)objTemp).item),
            _ => 0
        };
    }

    internal static int HashSetupError(IISSetupError @this, Unit unitVar)
    {
        string item = @this switch
        {
            IISSetupError.GetPoolError c => c.item,
            IISSetupError.GetSiteError c => c.item,
            IISSetupError.SetupPoolError c => c.item,
            IISSetupError.SetupSiteError c => c.item,
            IISSetupError.ApplyWebConfigError c => c.item,
            IISSetupError.StartWebError c => c.item,
            _ => null
        };
        int a = @this._tag;
        int itemHash = item == null ? 0 : item.GetHashCode();
        // The hash mixes the message hash with the shifted tag, so equal errors hash equally, as
        // equality requires. A null message contributes 0.
        return -1640531527 + (itemHash + ((a << 6) + (a >> 2)));
    }

    internal static bool EqualSetupErrors(IISSetupError @this, IISSetupError obj, Unit unitVar)
    {
        // A null never equals an instance, and different tags are never equal, even when the
        // messages match.
        if (obj == null)
            return false;
        if (@this._tag != obj._tag)
            return false;

        return @this switch
        {
            IISSetupError.GetPoolError c => string.Equals(c.item, ((IISSetupError.GetPoolError)obj).item),
            IISSetupError.GetSiteError c => string.Equals(c.item, ((IISSetupError.GetSiteError)obj).item),
            IISSetupError.SetupPoolError c => string.Equals(c.item, ((IISSetupError.SetupPoolError)obj).item),
            IISSetupError.SetupSiteError c => string.Equals(c.item, ((IISSetupError.SetupSiteError)obj).item),
            IISSetupError.ApplyWebConfigError c => string.Equals(c.item, ((IISSetupError.ApplyWebConfigError)obj).item),
            IISSetupError.StartWebError c => string.Equals(c.item, ((IISSetupError.StartWebError)obj).item),
            _ => false
        };
    }

    /// <summary>
    /// Maps IIS setup errors to human-readable messages
    /// </summary>
    /// <param name="_arg1">The error to map</param>
    /// <returns>A formatted error message</returns>
    public static string mapIISSetupError(IISSetupError _arg1) =>
        _arg1 switch
        {
            IISSetupError.GetPoolError e => $"GetPoolError {e.item}",
            IISSetupError.GetSiteError e => $"GetSiteError {e.item}",
            IISSetupError.SetupPoolError e => $"SetupPoolError {e.item}",
            IISSetupError.SetupSiteError e => $"SetupSiteError {e.item}",
            IISSetupError.ApplyWebConfigError e => $"ApplyWebConfigError {e.item}",
            IISSetupError.StartWebError e => $"StartWebError {e.item}",
            _ => throw new ArgumentNullException(nameof(_arg1))
        };

    /// <summary>
    /// Gets an IIS site by name
    /// </summary>
    /// <param name="server">The IIS ServerManager instance</param>
    /// <param name="siteName">The name of the site to get</param>
    /// <returns>A Result containing either the Site option or an error message</returns>
    public static FSharpResult<FSharpOption<Site>, string> getSite(ServerManager server, string siteName)
    {
        try
        {
            var sites = server.Sites;
            // Site names match case-insensitively, and the first match wins. If no site matches,
            // the result is Ok with None (null), not an Error.
            return FSharpResult<FSharpOption<Site>, string>.NewOk(SeqModule.TryFind(FuncConvert.FromFunc<Site, bool>(site => string.Equals(site.Name, siteName, StringComparison.OrdinalIgnoreCase)), sites));
        }
        catch (Exception e)
        {
            // Any exception while enumerating sites comes back as Error with its full text,
            // including the stack trace.
            return FSharpResult<FSharpOption<Site>, string>.NewError(e.ToString());
        }
    }

    /// <summary>
    /// Sets up an application pool with specified configuration
    /// </summary>
    /// <param name="poolName">Name of the application pool</param>
    /// <param name="account">Optional service account name</param>
    /// <param name="password">Optional service account password</param>
    /// <param name="server">IIS ServerManager instance</param>
    /// <param name="pool">Application pool instance</param>
    /// <returns>Result containing either the configured application pool or an error</returns>
    internal static FSharpResult<ApplicationPool, IISSetupError> ConfigurePool(string poolName, FSharpOption<string> account, FSharpOption<string> password, ServerManager server, ApplicationPool pool) {
        // AutoStart, AlwaysRunning and a zero idle timeout together keep the worker process up
        // from service start onward, so it is never shut down for inactivity.
        pool.AutoStart = true;
        pool.StartMode = StartMode.AlwaysRunning;
        pool.ProcessModel.IdleTimeout = TimeSpan.FromSeconds(0.0);

        // Every branch below yields Ok, so configuration itself never produces an IISSetupError
        // here.
        FSharpResult<Unit, IISSetupError> found;
        if (account != null) {
            // A service account switches the pool to a specific-user identity. Loading the profile
            // gives that account its own user profile inside the worker process.
            pool.ProcessModel.IdentityType = ProcessModelIdentityType.SpecificUser;
            pool.ProcessModel.UserName = account.Value;
            pool.ProcessModel.LoadUserProfile = true;
            // If an account is given without a password, the user name is still set and any
            // password already stored on the pool is left unchanged.
            if (password != null) {
                pool.ProcessModel.Password = password.Value;
                found = FSharpResult<Unit, IISSetupError>.NewOk((Unit)null);
            } else
                found = FSharpResult<Unit, IISSetupError>.NewOk((Unit)null);
        } else
            found = FSharpResult<Unit, IISSetupError>.NewOk((Unit)null);

        var result = found;
        if (result.Tag != 0) {
            return FSharpResult<ApplicationPool, IISSetupError>.NewError(result.ErrorValue);
        }

        return FinishPoolSetup(poolName, server, null);
    }

    /// <summary>
    /// Gets the application pool by name, stopping it if it exists or creating it otherwise, then configures it
    /// </summary>
    /// <param name="poolName">Name of the application pool</param>
    /// <param name="account">Optional service account name</param>
    /// <param name="password">Optional service account password</param>
    /// <param name="server">IIS ServerManager instance</param>
    /// <returns>Result containing either the configured application pool or an error</returns>
    internal static FSharpResult<ApplicationPool, IISSetupError> GetOrCreatePool(string poolName, FSharpOption<string> account, FSharpOption<string> password, ServerManager server) {
        var patternInput = getAppPool(server, poolName);
        FSharpResult<ApplicationPool, IISSetupError> found;
        // Tag 1 is the Error case of FSharpResult. Lookup failures are wrapped as GetPoolError.
        if (patternInput.Tag == 1) {
            string error = patternInput.ErrorValue;
            found = FSharpResult<ApplicationPool, IISSetupError>.NewError(IISSetupError.NewGetPoolError(error));
        } else if (patternInput.ResultValue != null) {
            FSharpOption<ApplicationPool> opt = patternInput.ResultValue;
            ApplicationPool value = opt.Value;
            try {
                // An existing pool is stopped before it is reconfigured. Any failure here, for
                // example when the pool is already stopped, is swallowed so that setup continues.
                value.Stop();
            } catch (Exception) {
            }
            found = FSharpResult<ApplicationPool, IISSetupError>.NewOk(value);
        } else {
            // A missing pool is created under poolName.
            found = FSharpResult<ApplicationPool, IISSetupError>.NewOk(server.ApplicationPools.Add(poolName));
        }

        var result = found;
        if (result.Tag != 0) {
            return FSharpResult<ApplicationPool, IISSetupError>.NewError(result.ErrorValue);
        }

        return ConfigurePool(poolName, account, password, server, result.ResultValue);
    }

    /// <summary>
    /// Sets up an application pool with specified configuration
    /// </summary>
    /// <param name="poolName">Name of the application pool</param>
    /// <param name="account">Optional service account name</param>
    /// <param name="password">Optional service account password</param>
    /// <returns>Result containing either the configured application pool or an error</returns>
    public static FSharpResult<ApplicationPool, IISSetupError> setupAppPool(string poolName, FSharpOption<string> account, FSharpOption<string> password)
    {
        // Every exception from opening the ServerManager or from setup becomes SetupPoolError. The
        // ServerManager is disposed on both paths.
        try
        {
            using ServerManager server = new ServerManager();
            return GetOrCreatePool(poolName, account, password, server);
        }
        catch (Exception e)
        {
            return FSharpResult<ApplicationPool, IISSetupError>.NewError(IISSetupError.NewSetupPoolError(e.ToString()));
        }
    }

    /// <summary>
    /// Finds a binding in a site that matches the given protocol and binding information
    /// </summary>
    /// <param name="protocal">The protocol to match</param>
    /// <param name="bindingInfo">The binding information to match</param>
    /// <param name="s">The IIS site</param>
    /// <returns>Option containing the matching binding if found</returns>
    internal static FSharpOption<Binding> FindHttpBinding(string protocal, string bindingInfo, Site s, Unit unitVar0) {
        var bindings = s.Bindings;
        return SeqModule.TryFind(FuncConvert.FromFunc<Binding, bool>(x => string.Equals(x.BindingInformation, bindingInfo) || (string.Equals(x.Protocol, protocal) && string.IsNullOrWhiteSpace(x.Host) && x.BindingInformation.Contains("*"))), bindings);
    }

    /// <summary>
    /// Sets up a new IIS website with specified configuration
    /// </summary>
    /// <param name="sourceDir">Source directory for website content</param>
    /// <param name="siteName">Name of the site</param>
    /// <param name="protocal">Protocol (http/https)</param>
    /// <param name="bindingInfo">Binding information (IP:Port)</param>
    /// <param name="server">IIS ServerManager instance</param>
    /// <returns>Result containing either the configured site or an error</returns>
    internal static FSharpResult<Site, IISSetupError> ConfigureSite(string sourceDir, string siteName, string protocal, string bindingInfo, ServerManager server) {
        var patternInput = getSite(server, siteName);
        FSharpResult<Site, IISSetupError> found;
        // A failed lookup is wrapped as GetSiteError. Only a successful lookup reaches the binding
        // or creation steps.
        if (patternInput.Tag == 1) {
            string error = patternInput.ErrorValue;
            found = FSharpResult<Site, IISSetupError>.NewError(IISSetupError.NewGetSiteError(error));
        } else if (patternInput.ResultValue != null) {
            FSharpOption<Site> opt = patternInput.ResultValue;
            Site value = opt.Value;
            FSharpOption<Binding> binding = FindHttpBinding(protocal, bindingInfo, value, null);
            // Search again after each removal, because removing changes the collection. The loop
            // ends once no binding has the exact binding information and no host-less wildcard
            // binding of the same protocol remains, so only the new binding below serves this
            // address.
            while (binding != null) {
                Binding old = binding.Value;
                Common.logInfo("Remove http binding: " + old.BindingInformation);
                value.Bindings.Remove(old);
                binding = FindHttpBinding(protocal, bindingInfo, value, null);
            }
            Common.logInfo($"Set IIS binding: {bindingInfo}");
            // The binding is added only after the loop, so the loop cannot find and remove it.
            value.Bindings.Add(bindingInfo, protocal);
            found = FSharpResult<Site, IISSetupError>.NewOk(value);
        } else {
            Common.logInfo("Add IIS site");
            // A new site is created with this single binding and sourceDir as its physical path.
            found = FSharpResult<Site, IISSetupError>.NewOk(server.Sites.Add(siteName, protocal, bindingInfo, sourceDir));
        }

        var result = found;
        if (result.Tag != 0) {
            return FSharpResult<Site, IISSetupError>.NewError(result.ErrorValue);
        }

        return FinishSiteSetup(sourceDir, siteName, server, result.ResultValue);
    }

    /// <summary>
    /// Sets up a new IIS website with specified configuration
    /// </summary>
    /// <param name="sourceDir">Source directory for website content</param>
    /// <param name="siteName">Name of the site</param>
    /// <param name="protocal">Protocol (http/https)</param>
    /// <param name="bindingInfo">Binding information (IP:Port)</param>
    /// <returns>Result containing either the configured site or an error</returns>
    public static FSharpResult<Site, IISSetupError> setupWebsite(string sourceDir, string siteName, string protocal, string bindingInfo)
    {
        // Every exception becomes SetupSiteError. The ServerManager is disposed when this returns.
        try
        {
            using ServerManager server = new ServerManager();
            return ConfigureSite(sourceDir, siteName, protocal, bindingInfo, server);
        }
        catch (Exception e)
        {
            return FSharpResult<Site, IISSetupError>.NewError(IISSetupError.NewSetupSiteError(e.ToString()));
        }
    }

    /// <summary>
    /// Starts an IIS site and its application pool
    /// </summary>
    /// <param name="site">The IIS site to start</param>
    /// <param name="pool">The application pool to start</param>
    /// <returns>Result indicating success or failure with error message</returns>
    internal static FSharpResult<Unit, IISSetupError> StartSiteAndPool(Site site, ApplicationPool pool)
    {
        Common.logInfo("Start site and pool");
        try { 
            // The site is started before the pool. If starting the site throws, the pool is not
            // started, and the exception text comes back as StartWebError.
            ObjectState __ = site.Start();
            __ = pool.Start();
            return FSharpResult<Unit, IISSetupError>.NewOk((Unit)null);
        }
        catch (Exception e)
        {
            return FSharpResult<Unit, IISSetupError>.NewError(IISSetupError.NewStartWebError(e.ToString()));
        }
    }

    /// <summary>
    /// Sets up website and application pool with specified credentials
    /// </summary>
    /// <param name="siteName">Name of the site</param>
    /// <param name="account">Service account username</param>
    /// <param name="password">Service account password</param>
    /// <param name="site">IIS site to configure</param>
    /// <returns>Result indicating success or failure</returns>
    internal static FSharpResult<Unit, IISSetupError> SetupPoolAndStart(string siteName, string account, string password, Site site) {
        // The pool is named after the site, and both the account and the password are always
        // supplied here.
        var patternInput = setupAppPool(siteName, FSharpOption<string>.Some(account), FSharpOption<string>.Some(password));
        if (patternInput.Tag == 0) {
            var item = patternInput.ResultValue;
            return StartSiteAndPool(site, item);
        }
        else
            return FSharpResult<Unit, IISSetupError>.NewError(patternInput.ErrorValue);
    }

    /// <summary>
    /// Configures IIS website with HTTPS/HTTP bindings
    /// </summary>
    /// <param name="schema">IIS binding schema (http/https)</param>
    /// <param name="ip">IP address or host name to bind to</param>
    /// <param name="port">Port number</param>
    /// <param name="siteName">Name of the IIS site</param>
    /// <param name="account">Service account username</param>
    /// <param name="password">Service account password</param>
    /// <returns>Result indicating success or failure with error details</returns>
    public static FSharpResult<Unit, IISSetupError> setMyWebsite(string schema, string ip, int port, string siteName, string account, string password) {
        var ipTuple = ip.Split('.', StringSplitOptions.None);
        bool isValidIP;
        bool found;
        if (ipTuple.Length == 4) {
            found = ipTuple.Select(x => int.TryParse(x, out _)).Aggregate((e1, e2) => e1 && e2);
        }
        else
            found = false;

        isValidIP = found;

        // Host matching is lower-case, so "LocalHost" and "*" are treated as no host header.
        string host = string.IsNullOrEmpty(ip) ? null : ip.ToLower();
        string hostHeader;
        if (host != null && (string.Equals(host, "*") || string.Equals(host, "localhost")))
            hostHeader = "";
        else
            hostHeader = isValidIP ? "" : ip;

        var ipPortStr = $"{(isValidIP ? ip : "*")}:{port}:{hostHeader}";

        // The site must exist before the pool is set up and started. A site failure returns its
        // error, and no pool is touched.
        var patternInput = setupWebsite(ServerUtils.serverDir, siteName, schema, ipPortStr);
        if (patternInput.Tag == 0) {
            return SetupPoolAndStart(siteName, account, password, patternInput.ResultValue);
        }

        return FSharpResult<Unit, IISSetupError>.NewError(patternInput.ErrorValue);
    }

    /// <summary>
    /// Stops an IIS site and its application pool
    /// </summary>
    /// <param name="pool">The application pool to stop</param>
    /// <param name="site">The IIS site to stop</param>
    /// <returns>Always a success result; failures while stopping are ignored</returns>
    internal static FSharpResult<Unit, string> StopSiteAndPool(ApplicationPool pool, Site site)
    {
        try
        {
            // The pool is stopped before the site. If stopping the pool throws, the site stays
            // running, yet Ok is still returned.
            ObjectState __ = pool.Stop();
            __ = site.Stop();
            return FSharpResult<Unit, string>.NewOk((Unit)null);
        }
        catch (Exception)
        {
            return FSharpResult<Unit, string>.NewOk((Unit)null);
        }
    }


    /// <summary>
    /// Stops a website and its associated application pool
    /// </summary>
    /// <param name="siteName">Name of the site to stop</param>
    /// <param name="server">IIS ServerManager instance</param>
    /// <param name="pool">Application pool to stop</param>
    /// <returns>Result indicating success or failure with error message</returns>
    internal static FSharpResult<Unit, string> StopPoolForSite(string siteName, ServerManager server, ApplicationPool pool) {
        var patternInput = getSite(server, siteName);
        // This message is used when the lookup succeeds but no site has the name.
        string notFound = $"Website {siteName} not found";
        FSharpResult<Site, string> found;
        if (patternInput.Tag != 0) {
            found = FSharpResult<Site, string>.NewError(patternInput.ErrorValue);
        } else {
            var opt = patternInput.ResultValue;
            found = opt == null
                ? FSharpResult<Site, string>.NewError(notFound)
                : FSharpResult<Site, string>.NewOk(opt.Value);
        }

        var result = found;
        if (result.Tag != 0) {
            return FSharpResult<Unit, string>.NewError(result.ErrorValue);
        }

        return StopSiteAndPool(pool, result.ResultValue);
    }

    /// <summary>
    /// Stops an application pool and its associated website by name
    /// </summary>
    /// <param name="siteName">Name of the site/pool to stop</param>
    /// <param name="server">IIS ServerManager instance</param>
    /// <returns>Result indicating success or failure with error message</returns>
    internal static FSharpResult<Unit, string> StopAppPoolForSite(string siteName, ServerManager server) {
        // The pool must exist, and so must a site of the same name. Missing either one gives an
        // Error message rather than an exception.
        var patternInput = getAppPool(server, siteName);
        string notFound = $"AppPool {siteName} not found";
        FSharpResult<ApplicationPool, string> found;
        if (patternInput.Tag != 0) {
            found = FSharpResult<ApplicationPool, string>.NewError(patternInput.ErrorValue);
        } else {
            var opt = patternInput.ResultValue;
            found = opt == null
                ? FSharpResult<ApplicationPool, string>.NewError(notFound)
                : FSharpResult<ApplicationPool, string>.NewOk(opt.Value);
        }

        var result = found;
        if (result.Tag != 0) {
            return FSharpResult<Unit, string>.NewError(result.ErrorValue);
        }

        return StopPoolForSite(siteName, server, result.ResultValue);
    }

    /// <summary>
    /// Stops an IIS website and its application pool
    /// </summary>
    /// <param name="siteName">Name of the site to stop</param>
    /// <returns>Result indicating success or failure with error message</returns>
    public static FSharpResult<Unit, string> stopIISHost(string siteName)
    {
        using ServerManager server = new ServerManager();
        return StopAppPoolForSite(siteName, server);
    }
}
