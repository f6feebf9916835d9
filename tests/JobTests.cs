/*
 * xUnit checks for the JEF helpers: elevation, shell commands, service registry entries, partition
 * commands, text and dictionary helpers, HTTP downloads, special folders, hashes, Base64, hex,
 * secure strings, UUID layouts and list lookups. The tests read real machine state, such as HKLM
 * service keys, environment variables and a temp log, so they need an elevated Windows-like host.
 * The download test serves replies from its own loopback listener, so it needs no network access.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Net;
using System.Net.Sockets;
using System.Security.Cryptography;
using System.Text;
using System.Threading.Tasks;
using Microsoft.Win32;
using Xunit;
using static CalleTo.JEF.JEF;

namespace CalleTo.JEF.Tests
{
    public class JobTests
    {
        [Fact]
        public void IsElevatedUnderWine()
        {
            // The test host is expected to run with administrator rights; the service test below
            // also depends on them.
            Assert.True(Administrator.IsElevated());
        }

        [Fact]
        public void ExecuteCommandReturnsOutput()
        {
            Assert.Equal("one", CMD.ExecuteCommand("echo one").Trim());
            // No space before "&", so the first line is exactly "one"; output lines are split on
            // CRLF with empty entries dropped.
            Assert.Equal(new[] { "one", "two" }, CMD.ExecuteCommand("echo one& echo two").Split("\r\n", StringSplitOptions.RemoveEmptyEntries));
            // With both extra arguments true, the call returns null instead of the command's
            // output.
            Assert.Null(CMD.ExecuteCommand("echo one", true, true));
        }

        [Fact]
        public void ServiceIsCreatedDescribedAndDeleted()
        {
            const string name = "JEF Test Service";
            string keyPath = @"SYSTEM\CurrentControlSet\Services\" + name;
            // The service's registry key is read back directly to confirm what CreateService
            // stored.
            Service.CreateService(name, "JEF Test", @"C:\windows\system32\notepad.exe", ServiceStartType.Demand, ServiceAccount.LocalSystem, "First description");
            using (RegistryKey key = Registry.LocalMachine.OpenSubKey(keyPath))
            {
                Assert.Equal(@"C:\windows\system32\notepad.exe", key.GetValue("ImagePath"));
                // A Demand start type is stored as Start value 3.
                Assert.Equal(3, key.GetValue("Start"));
                Assert.Equal("JEF Test", key.GetValue("DisplayName"));
                Assert.Equal("First description", key.GetValue("Description"));
            }
            Service.AddDescription(name, "Second description");
            using (RegistryKey key = Registry.LocalMachine.OpenSubKey(keyPath))
                Assert.Equal("Second description", key.GetValue("Description"));
            // Deleting the service removes its key, so OpenSubKey returns null; each later create
            // reuses the name, so it must be deleted first.
            Service.Delete(name);
            Assert.Null(Registry.LocalMachine.OpenSubKey(keyPath));
            // A null display name and the NetworkService account are stored under ObjectName as
            // "NT AUTHORITY\NetworkService".
            Service.CreateService(name, null, @"C:\windows\system32\notepad.exe", ServiceStartType.Demand, ServiceAccount.NetworkService);
            using (RegistryKey key = Registry.LocalMachine.OpenSubKey(keyPath))
                Assert.Equal(@"NT AUTHORITY\NetworkService", key.GetValue("ObjectName"));
            Service.Delete(name);
            // For a user account, the given account name is stored as ObjectName.
            Service.CreateService(name, null, @"C:\windows\system32\notepad.exe", ServiceStartType.Demand, ServiceAccount.User, null, @".\jef", "secret");
            using (RegistryKey key = Registry.LocalMachine.OpenSubKey(keyPath))
                Assert.Equal(@".\jef", key.GetValue("ObjectName"));
            Service.Delete(name);
        }

        [Fact]
        public void CreatePartitionRunsNewPartition()
        {
            string record = Path.Combine(Path.GetTempPath(), "Powershell.log");
            // The log is deleted first so that a stale record cannot satisfy either check below.
            File.Delete(record);
            // '1' is not a drive letter, so the call throws before any PowerShell command is
            // recorded.
            Assert.Throws<ArgumentOutOfRangeException>(() => Disk.CreatePartition(1, 2, '1'));
            Assert.False(File.Exists(record));
            Disk.CreatePartition(1, 2, 'f');
            // Disk 1, size 2 and letter 'f' become "-DiskNumber 1 -DriveLetter f -Size 2GB", with
            // the letter's case kept.
            Assert.Equal("-command \"New-Partition -DiskNumber 1 -DriveLetter f -Size 2GB\"", File.ReadAllText(record).Trim());
        }

        [Fact]
        public void DataCaseAndDictExist()
        {
            // Each word is capitalised and the rest lowered: "HELLO world" becomes "Hello World".
            Assert.Equal("Hello World", Utils.DataCase("HELLO world"));
            var data = new Dictionary<string, string> { ["a"] = "1", ["b"] = null };
            Assert.True(Utils.DictExist(data, "a"));
            Assert.False(Utils.DictExist(data, "c"));
            // A key that is present with a null value counts as absent.
            Assert.False(Utils.DictExist(data, "b"));
        }

        [Fact]
        public async Task DownloadsFromLocalServer()
        {
            using TcpListener listener = new(IPAddress.Loopback, 0);
            // Port 0 lets the OS pick a free port, which is then read back to build the base URL.
            listener.Start();
            string root = "http://127.0.0.1:" + ((IPEndPoint)listener.LocalEndpoint).Port;
            Task server = Task.Run(() =>
            {
                // Serves exactly four connections, one for each download call below. Any other
                // number leaves the server waiting or a client unanswered.
                for (int i = 0; i < 4; i++)
                {
                    using TcpClient client = listener.AcceptTcpClient();
                    using NetworkStream stream = client.GetStream();
                    using StreamReader reader = new(stream);
                    // The path is the second token of the request line, as in "GET /file
                    // HTTP/1.1".
                    string path = reader.ReadLine().Split(' ')[1];
                    // Header lines are read until the blank line before replying.
                    while (!string.IsNullOrEmpty(reader.ReadLine())) { }
                    // Content-Length 7 matches "payload". Connection: close ends each exchange
                    // after one reply.
                    stream.Write(Encoding.ASCII.GetBytes(path == "/file"
                        ? "HTTP/1.1 200 OK\r\nContent-Length: 7\r\nConnection: close\r\n\r\npayload"
                        : "HTTP/1.1 404 Not Found\r\nContent-Length: 0\r\nConnection: close\r\n\r\n"));
                }
            });
            Assert.True(Utils.DownloadBytes(root + "/file", out byte[] bytes));
            Assert.Equal("payload"u8.ToArray(), bytes);
            Utils.DownloadString(root + "/file", out string text);
            Assert.Equal("payload", text);
            // On a 404, DownloadBytes returns false and sets bytes to null rather than throwing.
            Assert.False(Utils.DownloadBytes(root + "/missing", out bytes));
            Assert.Null(bytes);
            // DownloadString does throw WebException on the same 404.
            Assert.Throws<WebException>(() => Utils.DownloadString(root + "/missing", out text));
            // Waits up to 10 seconds for the server loop to finish all four replies.
            await server.WaitAsync(TimeSpan.FromSeconds(10), TestContext.Current.CancellationToken);
        }

        [Fact]
        public void FoldersAndApplicationAreWines()
        {
            string appData = Environment.GetEnvironmentVariable("APPDATA");
            Assert.Equal(Environment.GetEnvironmentVariable("LOCALAPPDATA"), Utils.Folders.LocalUserAppData);
            Assert.Equal(appData, Utils.Folders.RoamingAppData);
            Assert.Equal(Environment.GetEnvironmentVariable("USERPROFILE") + @"\Desktop", Utils.Folders.UserDesktop);
            // The start-up paths are compared without case, since the folder's letter case can
            // vary.
            Assert.Equal(appData + @"\Microsoft\Windows\Start Menu\Programs\StartUp", Utils.Folders.UserStartUp, ignoreCase: true);
            Assert.Equal(Environment.GetEnvironmentVariable("PUBLIC") + @"\Desktop", Utils.Folders.PublicDesktop);
            Assert.Equal(Environment.GetEnvironmentVariable("ProgramData") + @"\Microsoft\Windows\Start Menu\Programs\StartUp", Utils.Folders.PublicStartup, ignoreCase: true);
            Assert.Equal("JEF.Tests", Utils.ApplicationName);
            Assert.Equal("CalleTo", Utils.ApplicationCompany);
        }

        [Fact]
        public void HashesGiveKnownDigests()
        {
            Assert.Equal("a9993e364706816aba3e25717850c26c9cd0d89d", Security.SHA1Hash("abc"));
            Assert.Equal("ba7816bf8f01cfea414140de5dae2223b00361a396177a9cb410ff61f20015ad", Security.SHA256Hash("abc"));
            Assert.Equal("cb00753f45a35e8bb5a03d699ac65007272c32ab0eded1631a8b605a43ff5bed8086072ba1e7cc2358baeca134c825a7", Security.SHA384Hash("abc"));
            Assert.Equal("ddaf35a193617abacc417349ae20413112e6fa4e89a97ea20a9eeee64b55d39a2192992a274fc1a836ba3c23a3feebbd454d4423643ce80e2a9ac94fa54ca49f", Security.SHA512Hash("abc"));
            Assert.Equal("900150983cd24fb0d6963f7d28e17f72", Security.MD5Hash("abc"));
            using SHA256 sha256 = SHA256.Create();
            // ComputeHash with a caller's SHA256 instance gives the same lowercase hex as
            // SHA256Hash.
            Assert.Equal("ba7816bf8f01cfea414140de5dae2223b00361a396177a9cb410ff61f20015ad", Security.ComputeHash("abc", sha256));
        }

        [Fact]
        public void Base64RoundTripsUtf8()
        {
            // "é" is two UTF-8 bytes, so the six bytes encode to eight Base64 characters with no
            // padding.
            Assert.Equal("aMOpbGxv", Security.Base64Encode("h\u00e9llo"));
            Assert.Equal("h\u00e9llo", Security.Base64Decode("aMOpbGxv"));
        }

        [Fact]
        public void GenerateHexGivesHexDigitsOfTheLength()
        {
            Assert.Matches("^[0-9A-F]{6}$", Security.GenerateHex(6));
            // An odd length still gives exactly that many uppercase hex digits.
            Assert.Matches("^[0-9A-F]{5}$", Security.GenerateHex(5));
        }

        [Fact]
        public void ConvertStringToSecureIsReadOnly()
        {
            using var secure = Security.ConvertStringToSecure("pw");
            // The returned SecureString is already read-only and holds one character per input
            // character.
            Assert.True(secure.IsReadOnly());
            Assert.Equal(2, secure.Length);
            Assert.Throws<ArgumentNullException>(() => Security.ConvertStringToSecure(null));
        }

        [Fact]
        public void UuidsHaveTheirLayouts()
        {
            string[] v1 = Security.UUID.CreateV1().Get().Split('-');
            // A V1 result is 14 dash-separated two-digit uppercase hex groups, and the first
            // starts with the version digit 1.
            Assert.Equal(14, v1.Length);
            Assert.All(v1, group => Assert.Matches("^[0-9A-F]{2}$", group));
            Assert.StartsWith("1", v1[0]);
            // The top two bits of group 8 must be binary 10, the standard UUID variant.
            Assert.Equal(0x80, Convert.ToByte(v1[8], 16) & 0xC0);
            Assert.Matches("^[0-9A-F]{8}-[0-9A-F]{4}-[0-9A-F]{4}-[0-9A-F]{4}-[0-9A-F]{12}$", Security.UUID.CreateV4().Get());
            // The expected V5 text is the full 40-digit SHA-1 hex of "abc" from the hash test,
            // split 8-4-4-4 with the last 20 digits together. Equal inputs give equal V5 values.
            Assert.Equal("a9993e36-4706-816a-ba3e-25717850c26c9cd0d89d", Security.UUID.CreateV5("abc").Get());
            Assert.Equal(Security.UUID.CreateV5("abc").Get(), Security.UUID.CreateV5("abc").Get());
        }

        [Fact]
        public void UuidV2HoldsTheUserRid()
        {
            string[] v2 = Security.UUID.CreateV2().Get().Split('-');
            Assert.Equal(14, v2.Length);
            Assert.StartsWith("2", v2[0]);
            // Groups 4 to 7 hold 0x000003E8, which is 1000, as big-endian bytes.
            Assert.Equal("00-00-03-E8", string.Join("-", v2[4..8]));
            // From group 8 on, V2 matches a freshly made V1, so that tail is stable between calls.
            Assert.Equal(Security.UUID.CreateV1().Get().Split('-')[8..], v2[8..]);
        }

        [Fact]
        public void ListsMatchByText()
        {
            var values = new List<object> { 1, "a" };
            // Items are compared by their text, so the int 1 matches "1".
            Assert.True(Lists.IsInList(values, "1"));
            Assert.False(Lists.IsInList(values, "b"));
            // With the third argument true, a value absent from the list still yields true.
            Assert.True(Lists.IsInList(values, "b", true));
            var pairs = new List<string> { "host=a", "port=80", "port=81" };
            // Returns the text after the first entry starting with "port=", so "80" wins over
            // "81".
            Assert.Equal("80", Lists.GetValueFromListKey(pairs, "port="));
            Assert.Equal("none", Lists.GetValueFromListKey(pairs, "user=", "none"));
            Assert.True(Lists.DoesKeyStartWith(pairs, "po"));
            Assert.False(Lists.DoesKeyStartWith(pairs, "user"));
            // With the third argument true, a missing prefix still yields true.
            Assert.True(Lists.DoesKeyStartWith(pairs, "user", true));
        }
    }
}
