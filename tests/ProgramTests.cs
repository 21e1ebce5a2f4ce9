/*
 * Checks that when no network adapter's description contains "Transmitter", both
 * Program.SetPrivate and the program's entry point return 1, and the stub network file, holding
 * one public network, stays byte-for-byte unchanged.
 */
using System;
using System.IO;
using System.Net.NetworkInformation;
using Xunit;

namespace SetPrivNet.Tests
{
    public class ProgramTests
    {
        [Fact]
        public void SetPrivate_WithoutTransmitterAdapter_ReturnsOneAndLeavesNetworksAlone()
        {
            Assert.DoesNotContain(NetworkInterface.GetAllNetworkInterfaces(), n => n.Description.Contains("Transmitter"));
            string path = Path.GetTempFileName();
            File.WriteAllText(path, "NLM_NETWORK_CATEGORY_PUBLIC 3f2504e0-4f89-11d3-9a0c-0305e82c3301 Office LAN\n");
            byte[] before = File.ReadAllBytes(path);
            Environment.SetEnvironmentVariable("NETWORKLIST_FILE", path);

            Assert.Equal(1, Program.SetPrivate());
            // Main is invoked with an empty argument array, and its boxed result must equal 1.
            Assert.Equal(1, typeof(Program).Assembly.EntryPoint.Invoke(null, new object[] { new string[0] }));
            Assert.Equal(before, File.ReadAllBytes(path));
            File.Delete(path);
        }
    }
}
