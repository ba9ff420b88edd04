using System;
using System.IO;
using System.Runtime.CompilerServices;
using Xunit;

// Mono's runtime at times crashes when two test classes load their first types at once: they run one at a time.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace System.Runtime.CompilerServices
{
    [AttributeUsage(AttributeTargets.Method)]
    internal sealed class ModuleInitializerAttribute : Attribute
    {
    }
}

namespace MiveVik.Common.Tests
{
    public class RegistryTests
    {
        /// <summary>
        /// Runs before any code of this test assembly: Mono keeps the LocalMachine registry in the
        /// folder that MONO_REGISTRY_PATH names, so the tests read and write one of their own.
        /// </summary>
        [ModuleInitializer]
        internal static void UseAFolderOfTheTests()
        {
            string folder = Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "registry");
            Directory.CreateDirectory(folder);
            Environment.SetEnvironmentVariable("MONO_REGISTRY_PATH", folder);
        }

        [Fact]
        public void TheQuickPasswordComesFromTheMachineRegistry()
        {
            Microsoft.Win32.Registry.LocalMachine.DeleteSubKeyTree(@"SOFTWARE\GalteVia", false);
            Assert.Throws<InvalidOperationException>(() => Registry.GetQuickEncryptionPassword());
            Assert.Null(Microsoft.Win32.Registry.LocalMachine.OpenSubKey(@"SOFTWARE\GalteVia\"));
            Microsoft.Win32.Registry.LocalMachine.CreateSubKey(@"SOFTWARE\GalteVia\").Close();
            Assert.Null(Registry.GetQuickEncryptionPassword());

            using (var key = Microsoft.Win32.Registry.LocalMachine.CreateSubKey(@"SOFTWARE\GalteVia\"))
            {
                key.SetValue("QuickPassword", "quick-from-registry");
            }
            Assert.Equal("quick-from-registry", Registry.GetQuickEncryptionPassword());
        }
    }
}
