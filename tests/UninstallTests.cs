using System;
using System.IO;
using System.Linq;
using Microsoft.Win32;
using Xunit;

namespace Tests
{
    /// <summary>003 UninstallVirtulPrinter: the product's registry keys are deleted.</summary>
    public class UninstallTests
    {
        private readonly string eventLog = Environment.GetEnvironmentVariable("MONO_EVENTLOG_TYPE").Substring("local:".Length);

        public UninstallTests()
        {
            TestEnv.Reset();
            if (Directory.Exists(eventLog))
                Directory.Delete(eventLog, true);
        }

        private static bool Exists(RegistryKey root, string name)
        {
            using (RegistryKey key = root.OpenSubKey(name))
                return key != null;
        }

        [Fact]
        public void DeletesTheThreeKeysAndLogsTheErrorWhenOneIsMissing()
        {
            foreach (RegistryKey root in new[] { Registry.LocalMachine, Registry.CurrentUser })
                using (RegistryKey key = root.CreateSubKey("Software\\WelsaRix IP Printer"))
                    key.SetValue("OutputFolder", TestEnv.Jobs);
            TestEnv.SetTempValues("True", "False", 0);

            Assert.Equal(0, TestEnv.Run("UninstallVirtulPrinter.exe"));

            Assert.False(Exists(Registry.LocalMachine, "Software\\WelsaRix IP Printer"));
            Assert.False(Exists(Registry.CurrentUser, TestEnv.TempValues));
            Assert.False(Exists(Registry.CurrentUser, "Software\\WelsaRix IP Printer"));
            Assert.False(Directory.Exists(eventLog) && Directory.EnumerateFiles(eventLog, "*", SearchOption.AllDirectories).Any());

            Assert.Equal(0, TestEnv.Run("UninstallVirtulPrinter.exe"));

            string entry = File.ReadAllText(Directory.GetFiles(eventLog, "*.log", SearchOption.AllDirectories).Single());
            Assert.Contains("Source: WelsaRix IP Printer", entry);
            Assert.Contains("EntryType: 1", entry);
            Assert.Contains("subkey does not exist", entry);
        }
    }
}
