using System;
using System.IO;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace System.Runtime.CompilerServices
{
    [AttributeUsage(AttributeTargets.Method)]
    internal sealed class ModuleInitializerAttribute : Attribute
    {
    }
}

namespace galmeTo.Tests
{
    /// <summary>
    /// Runs before any test: the placeholder strings of stubs/strings.txt, and a fresh home folder so
    /// no real user file is touched.
    /// </summary>
    internal static class TestSetup
    {
        [System.Runtime.CompilerServices.ModuleInitializer]
        internal static void Run()
        {
            Environment.SetEnvironmentVariable("GALMETO_STRINGS", Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "strings.txt"));
            UseTempHome();
        }

        /// <summary>A fresh, empty home folder: the app-support folder under it starts empty.</summary>
        internal static void UseTempHome()
        {
            string home = Path.Combine(Path.GetTempPath(), "galmeTo-tests-" + Guid.NewGuid().ToString("N"));
            Directory.CreateDirectory(home);
            Environment.SetEnvironmentVariable("HOME", home);
            Environment.SetEnvironmentVariable("XDG_CONFIG_HOME", home);
        }

        /// <summary>A fresh home folder and the default settings.</summary>
        internal static void UseTempAppSupport()
        {
            UseTempHome();
            AppPaths.Settings = new ZalsaTia.Settings.Config();
            AppPaths.Settings.Reset();
        }
    }
}
