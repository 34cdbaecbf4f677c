/*
 * Supplies two lazily created resources: one shared instance of k, wrapped in a new DynamicInvoker
 * on each call, and an embedded manifest resource stream opened once per thread.
 */
using System;
using System.IO;
using System.Runtime.CompilerServices;

internal sealed class ResourceProvider
{
    private static k sharedInstance;

    /// <summary>
    /// ThreadStatic: each thread caches its own stream, so no stream is shared across threads.
    /// </summary>
    [ThreadStatic]
    private static Stream resourceStream;

    /// <summary>
    /// Synchronized on the type, so concurrent first calls create only one k; each caller still
    /// gets its own DynamicInvoker wrapper around that shared instance.
    /// </summary>
    [MethodImpl(MethodImplOptions.Synchronized)]
    public static DynamicInvoker GetSharedInstance()
    {
        if (ResourceProvider.sharedInstance != null)
        {
            return new DynamicInvoker(ResourceProvider.sharedInstance);
        }
        ResourceProvider.sharedInstance = new k();
        return new DynamicInvoker(ResourceProvider.sharedInstance);
    }

    public static Stream GetResourceStream()
    {
        if (ResourceProvider.resourceStream != null)
        {
            return ResourceProvider.resourceStream;
        }
        // If the resource is missing, the call gives null, nothing is cached, and the next call
        // looks it up again.
        ResourceProvider.resourceStream = typeof(ResourceProvider).Assembly.GetManifestResourceStream("9116bd437d254e7caac62eb7dbaefc0b");
        return ResourceProvider.resourceStream;
    }
}
