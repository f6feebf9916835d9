using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.Globalization;
using System.Linq;
using System.Net;
using System.Net.Http;
using System.Reflection;
using System.Runtime.InteropServices;
using System.Security;
using System.Security.Claims;
using System.Security.Cryptography;
using System.Security.Principal;
using System.Text;

namespace CalleTo.JEF
{
    public enum ServiceStartType
    {
        Boot = 0,
        System = 1,
        Auto = 2,
        Demand = 3,
        Disabled = 4,
        Delayed_Auto = 5,
    }

    public enum ServiceAccount
    {
        LocalService,
        NetworkService,
        LocalSystem,
        User
    }

    /// <summary>
    /// A Collection Of Functions And APIs
    /// </summary>
    [System.Runtime.Versioning.SupportedOSPlatform("windows")]
    public class JEF
    {
        /// <summary>
        /// The native side calls this for each top-level window, and a nonzero return tells it to
        /// keep enumerating.
        /// </summary>
        private delegate int EnumWindowsProc(IntPtr hwnd, int lParam);

        [DllImport("user32.Dll")]
        private static extern int EnumWindows(EnumWindowsProc lpEnumFunc, int lParam);

        [DllImport("user32.dll")]
        private static extern int GetWindowThreadProcessId(IntPtr handle, out int processId);

        [DllImport("user32.dll")]
        private static extern bool IsWindowVisible(IntPtr hWnd);

        [DllImport("kernel32.dll", ExactSpelling = true)]
        public static extern IntPtr GetConsoleWindow();

        /// <summary>
        /// Administrator Functions And Exceptions For System Level Required Functions
        /// </summary>
        public static class Administrator
        {
            /// <summary>
            /// Checks the Administrators role on the current process token, so an administrator
            /// running without elevation gets false here.
            /// </summary>
            public static bool IsElevated()
            {
                var identity = WindowsIdentity.GetCurrent();
                WindowsPrincipal principal = new(identity);
                return principal.IsInRole(WindowsBuiltInRole.Administrator);
            }

            public static bool IsUserAdministrator()
            {
                var principal = new WindowsPrincipal(WindowsIdentity.GetCurrent());
                // S-1-5-32-544 is the well-known SID of the built-in Administrators group, matched
                // against the claims of the current token.
                Claim? roleClaim = principal.Claims.FirstOrDefault(c => c.Value == "S-1-5-32-544");
                return roleClaim != null;
            }
        }

        /// <summary>
        /// Basic Disk Commands
        /// </summary>
        public static class Disk
        {
            /// <summary>
            /// Creates System Partition
            /// </summary>
            /// <param name="diskNumber"></param>
            /// <param name="PartitionSize"></param>
            /// <param name="driveLetter"></param>
            public static void CreatePartition(short diskNumber = 0, int PartitionSize = 1, char driveLetter = 'e')
            {
                // Only the drive letter is checked. diskNumber and PartitionSize go into the
                // PowerShell text as they are.
                if (!char.IsLetter(driveLetter))
                    throw new ArgumentOutOfRangeException(nameof(driveLetter));
                // The size is always taken in gigabytes; PartitionSize 1 becomes "-Size 1GB". The
                // output is discarded and the call does not wait.
                _ = CMD.ExecuteCommand($"Powershell -command \"New-Partition -DiskNumber {diskNumber} -DriveLetter {driveLetter} -Size {PartitionSize}GB\"");
            }
        }

        /// <summary>
        /// Advanced Service Controlling
        /// </summary>
        public static class Service
        {
            /// <summary>
            /// Creates Service With Custom Attributes
            /// </summary>
            /// <param name="ServiceName"></param>
            /// <param name="DisplayName"></param>
            /// <param name="Executable"></param>
            /// <param name="StartType"></param>
            /// <param name="ServiceAccount"></param>
            /// <param name="Description"></param>
            /// <param name="username"></param>
            /// <param name="password"></param>
            public static void CreateService(string ServiceName, string DisplayName, string Executable, ServiceStartType StartType, ServiceAccount ServiceAccount, string Description = null, string username = null, string password = null)
            {
                // sc expects a space after each "option=" token, which is why every option is
                // written as "name= value".
                StringBuilder sb = new("sc create " + QuoteArgument(ServiceName));
                sb.Append(" binPath= " + QuoteArgument(Executable));
                // Enum names map to sc start values: Delayed_Auto becomes "delayed-auto" and
                // Demand becomes "demand".
                sb.Append(" start= " + StartType.ToString().ToLower().Replace('_', '-'));
                // Built-in accounts are passed under the names sc takes, such as
                // "NT AUTHORITY\NetworkService"; for User the account is the username.
                if (ServiceAccount != ServiceAccount.User)
                {
                    sb.Append(" obj= " + (ServiceAccount == ServiceAccount.LocalSystem ? "LocalSystem" : QuoteArgument(@"NT AUTHORITY\" + ServiceAccount)));
                }
                if (!string.IsNullOrEmpty(username))
                {
                    sb.Append(" obj= " + QuoteArgument(username));
                }
                if (!string.IsNullOrEmpty(password))
                {
                    sb.Append(" password= " + QuoteArgument(password));
                }
                if (!string.IsNullOrEmpty(DisplayName))
                {
                    sb.Append(" DisplayName= " + QuoteArgument(DisplayName));
                }
                if (!string.IsNullOrEmpty(Description))
                {
                    // The cmd "&" runs the description command after the create command in the
                    // same shell, whether or not the create succeeded.
                    sb.Append(" & sc description " + QuoteArgument(ServiceName) + " " + QuoteArgument(Description));
                }
                // When already elevated the command runs with redirected output; otherwise it goes
                // through the runas prompt. Both paths wait for exit.
                if (Administrator.IsElevated())
                {
                    CMD.ExecuteCommand(sb.ToString(), false, true);
                }
                else
                {
                    CMD.ExecuteCommand(sb.ToString(), true, true);
                }
            }

            /// <summary>
            /// Add Description To Service
            /// </summary>
            /// <param name="ServiceName"></param>
            /// <param name="Description"></param>
            public static void AddDescription(string ServiceName, string Description)
            {
                if (Administrator.IsElevated())
                {
                    CMD.ExecuteCommand("sc description " + QuoteArgument(ServiceName) + " " + QuoteArgument(Description), false, true);
                }
                else
                {
                    CMD.ExecuteCommand("sc description " + QuoteArgument(ServiceName) + " " + QuoteArgument(Description), true, true);
                }
            }

            /// <summary>
            /// Deletes Service
            /// </summary>
            /// <param name="ServiceName"></param>
            public static void Delete(string ServiceName)
            {
                if (Administrator.IsElevated())
                {
                    CMD.ExecuteCommand("sc delete " + QuoteArgument(ServiceName), false, true);
                }
                else
                {
                    CMD.ExecuteCommand("sc delete " + QuoteArgument(ServiceName), true, true);
                }
            }

            /// <summary>
            /// Quoting has two stages. First comes Windows argument quoting with backslash
            /// handling, then a caret before each cmd metacharacter. For example, a"b becomes
            /// "a\"b" and then ^"a\^"b^". Null is treated as empty and gives ^"^".
            /// </summary>
            private static string QuoteArgument(string value)
            {
                StringBuilder quoted = new("\"");
                int backslashes = 0;
                foreach (char c in value ?? string.Empty)
                {
                    if (c == '\\')
                    {
                        // Backslashes are held back because their count only changes when a quote
                        // follows them or when they end the string.
                        backslashes++;
                        continue;
                    }
                    if (c == '"')
                    {
                        // A run of n backslashes before a quote becomes 2n+1, so they stay literal
                        // and the quote is escaped too.
                        quoted.Append('\\', backslashes * 2 + 1);
                    }
                    else
                    {
                        quoted.Append('\\', backslashes);
                    }
                    quoted.Append(c);
                    backslashes = 0;
                }
                // Trailing backslashes are doubled so the closing quote is not read as escaped;
                // for example, C:\dir\ ends as C:\dir\\".
                quoted.Append('\\', backslashes * 2);
                quoted.Append('"');

                StringBuilder escaped = new(quoted.Length * 2);
                foreach (char c in quoted.ToString())
                {
                    // A caret makes cmd take the next character literally, including the quotes
                    // added by the first stage.
                    if ("^&|<>()%!\"".IndexOf(c) >= 0)
                        escaped.Append('^');
                    escaped.Append(c);
                }
                return escaped.ToString();
            }
        }

        /// <summary>
        /// CMD Command Functions
        /// </summary>
        public static class CMD
        {
            /// <summary>
            /// Executes A Command In CMD
            /// </summary>
            /// <param name="Command"></param>
            /// <param name="Administrator"></param>
            /// <param name="WaitForExit"></param>
            /// <param name="username"></param>
            /// <param name="password"></param>
            public static string ExecuteCommand(string Command, bool Administrator = false, bool WaitForExit = false, string username = null, string password = null)
            {
                ProcessStartInfo procStartInfo = new("cmd.exe");
                Process proc = null;
                // /C makes cmd run the command and then exit, so WaitForExit waits for the whole
                // command line.
                procStartInfo.Arguments = "/C " + Command;
                procStartInfo.CreateNoWindow = true;
                procStartInfo.WindowStyle = ProcessWindowStyle.Hidden;
                // The runas verb only works through the shell, and shell execution cannot redirect
                // streams, so output is only captured when Administrator is false.
                procStartInfo.UseShellExecute = Administrator; // if false set output redirect else get error on admin
                procStartInfo.RedirectStandardOutput = !Administrator;

                // A user name or password only takes effect without shell execution, that is, when
                // Administrator is false.
                if (username != null)
                {
                    procStartInfo.UserName = username;
                }

                if (password != null)
                {
                    procStartInfo.Password = Security.ConvertStringToSecure(password);
                }

                if (Administrator)
                {
                    procStartInfo.Verb = "runas";
                }
                // Any failure to start, including a declined elevation prompt, is swallowed and
                // leads to a null return.
                try
                { 
                    proc = Process.Start(procStartInfo);
                }
                catch
                {

                }
                if (proc != null)
                {
                    // ReadToEnd blocks until cmd closes stdout. In elevated mode nothing is read
                    // and null is returned even when the command succeeds.
                    string output = !Administrator ? proc.StandardOutput.ReadToEnd() : null;
                    if (WaitForExit)
                    {
                        proc.WaitForExit();
                    }
                    proc.Dispose();
                    return output;
                }
                else
                {
                    return null;
                }
            }
        }


        /// <summary>
        /// Window Handling Such as Hide, Maximize, Minimize, And Window Threading
        /// </summary>
        public static class Windows
        {
            private const byte HIDE = 0;
            private const byte SHOW = 1;
            private const byte MAXIMIZE = 3;
            private const byte MINIMIZE = 6;
            private const byte RESTORE = 9;

            [DllImport("user32.dll", CharSet = CharSet.Auto, SetLastError = true)]
            private static extern bool ShowWindow(IntPtr hWnd, int nCmdShow);

            /// <summary>
            /// This list is shared by every call, so enumerations must not overlap or they would
            /// mix results.
            /// </summary>
            private static List<IntPtr> results = new();

            /// <summary>
            /// The argument travels to WindowEnum as lParam and is compared with each window's
            /// thread id.
            /// </summary>
            internal static IntPtr[] GetWindowHandlesForThread(int threadId)
            {
                results.Clear();
                EnumWindows(WindowEnum, threadId);

                return results.ToArray();
            }

            internal static int WindowEnum(IntPtr hWnd, int lParam)
            {
                int threadId = GetWindowThreadProcessId(hWnd, out _);

                // The thread id comes from the return value; the process id from the out parameter
                // is not used.
                if (threadId == lParam)
                {
                    results.Add(hWnd);
                }

                // Returning 1 continues the enumeration, so all top-level windows are visited.
                return 1;
            }

            internal static IntPtr WindowGet(Process pro)
            {
                return pro.MainWindowHandle;
            }
        }

        /// <summary>
        /// Basic Utils Such As File Managament
        /// </summary>
        public static class Utils
        {
            /// <summary>
            /// Current Company Name
            /// </summary>
            public static readonly string ApplicationCompany = ((AssemblyCompanyAttribute)Attribute.GetCustomAttribute(Assembly.GetEntryAssembly(), typeof(AssemblyCompanyAttribute), false)).Company;

            /// <summary>
            /// Current Process Name
            /// </summary>
            public static readonly string ApplicationName = AppDomain.CurrentDomain.FriendlyName;

            /// <summary>
            /// Applies Title Case To Input String
            /// </summary>
            /// <param name="str"></param>
            public static string DataCase(string str)
            {
                TextInfo textInfo = CultureInfo.CurrentCulture.TextInfo;
                // Lowercasing first is needed because ToTitleCase leaves all-caps words as they
                // are; for example, "HELLO world" becomes "Hello World".
                return textInfo.ToTitleCase(str.ToLower());
            }

            /// <summary>
            /// Checks If Value Is Inside Dictionary
            /// </summary>
            /// <typeparam name="T"></typeparam>
            /// <param name="Data"></param>
            /// <param name="value"></param>
            public static bool DictExist<T>(Dictionary<T, T> Data, T value)
            {
                bool exists = false;
                try
                {
                    // The value is looked up as a key. A missing key throws and is caught, and a
                    // stored null counts as absent; either way the result is false.
                    if (Data[value] != null)
                    {
                        exists = true;
                    }
                }
                catch { /*ignored*/ }
                return exists;
            }

            /// <summary>
            /// Downloads Bytes Instead Of A String
            /// </summary>
            /// <param name="uri"></param>
            /// <param name="fileData"></param>
            public static bool DownloadBytes(string uri, out byte[] fileData)
            {
                using (HttpClient client = new HttpClient())
                {
                    try
                    {
                        HttpResponseMessage response = client.GetAsync(uri).GetAwaiter().GetResult();
                        // A non-success status or any exception leaves fileData null and returns
                        // false.
                        if (response.IsSuccessStatusCode)
                        {
                            fileData = response.Content.ReadAsByteArrayAsync().GetAwaiter().GetResult();
                            return true;
                        }
                    }
                    catch
                    {
                    }
                }
                fileData = null;
                return false;
            }

            /// <summary>
            /// Downloads A File And Returns The Content Of The File
            /// </summary>
            /// <param name="uri"></param>
            /// <param name="Output"></param>
            public static void DownloadString(string uri, out string Output)
            {
                using (WebClient client = new WebClient())
                {
                    // Unlike DownloadBytes, errors here are not caught and reach the caller.
                    Output = client.DownloadString(uri);
                }
            }

            /// <summary>
            /// Folders Within Windows
            /// </summary>
            public static class Folders
            {
                /// <summary>
                /// AppData\Local
                /// </summary>
                public static readonly string LocalUserAppData = Environment.GetFolderPath(Environment.SpecialFolder.LocalApplicationData);

                /// <summary>
                /// AppData\Roaming
                /// </summary>
                public static readonly string RoamingAppData = Environment.GetFolderPath(Environment.SpecialFolder.ApplicationData);

                /// <summary>
                /// Users Desktop
                /// </summary>
                public static readonly string UserDesktop = Environment.GetFolderPath(Environment.SpecialFolder.DesktopDirectory);

                /// <summary>
                /// Users StartUp
                /// </summary>
                public static readonly string UserStartUp = Environment.GetFolderPath(Environment.SpecialFolder.Startup);

                /// <summary>
                /// Public Desktop Folder
                /// </summary>
                public static readonly string PublicDesktop = Environment.GetFolderPath(Environment.SpecialFolder.CommonDesktopDirectory);

                /// <summary>
                /// Public StartUp Folder
                /// </summary>
                public static readonly string PublicStartup = Environment.GetFolderPath(Environment.SpecialFolder.CommonStartup);
            }
        }

        /// <summary>
        /// Security Functions
        /// </summary>
        public static class Security
        {
            /// <summary>
            /// UUID Based Storage System
            /// </summary>
            public sealed class UUID : IDisposable
            {
                internal SecureString ID = new SecureString();

                /// <summary>
                /// Retrieves The UUID
                /// </summary>
                /// <returns></returns>
                public string Get()
                {
                    IntPtr unmanagedString = IntPtr.Zero;
                    try
                    {
                        // The unmanaged copy is zeroed and freed in finally, so only the returned
                        // managed string outlives the call.
                        unmanagedString = Marshal.SecureStringToGlobalAllocUnicode(ID);
                        return Marshal.PtrToStringUni(unmanagedString);
                    }
                    finally
                    {
                        Marshal.ZeroFreeGlobalAllocUnicode(unmanagedString);
                    }
                }

                /// <summary>
                /// Gets UUID Based Generation(V1)
                /// </summary>
                /// <returns></returns>
                public static UUID CreateV1() => new UUID().GenerateV1();

                /// <summary>
                /// Gets UUID Based Generation(V2)
                /// </summary>
                /// <returns></returns>
                public static UUID CreateV2() => new UUID().GenerateV2();

                /// <summary>
                /// Gets UUID Based Generation(V4)
                /// </summary>
                /// <returns></returns>
                public static UUID CreateV4() => new UUID().GenerateV4();

                /// <summary>
                /// Gets UUID Based Generation(V5)
                /// </summary>
                /// <returns></returns>
                public static UUID CreateV5(string name) => new UUID().GenerateV5(name);

                private bool disposed = false;

                protected void Close(bool disposing)
                {
                    // The disposed flag makes repeated disposal a no-op.
                    if (!disposed)
                    {
                        if (disposing)
                        {
                            ID?.Dispose();
                        }
                        disposed = true;
                    }
                }

                void IDisposable.Dispose()
                {
                    Close(true);
                    GC.SuppressFinalize(this);
                }
            }

            /// <summary>
            /// Generates SHA1 Hash From String
            /// </summary>
            /// <param name="input"></param>
            [Obsolete("Please Use ComputeHash Instead As These Functions Will Be Removed In 5.1.0")]
            public static string SHA1Hash(string input)
            {
                using (SHA1 sha1 = SHA1.Create()) // Create a SHA1 instance
                {
                    byte[] hashBytes = sha1.ComputeHash(Encoding.UTF8.GetBytes(input));

                    StringBuilder sb = new StringBuilder(hashBytes.Length * 2);
                    foreach (byte b in hashBytes)
                        sb.Append(b.ToString("x2"));

                    return sb.ToString();
                }
            }

            /// <summary>
            ///  Generates SHA256 Hash From String
            /// </summary>
            /// <param name="input"></param>
            [Obsolete("Please Use ComputeHash Instead As These Functions Will Be Removed In 5.1.0")]
            public static string SHA256Hash(string input)
            {
                using (SHA256 sha256 = SHA256.Create()) // Create a SHA256 instance
                {
                    byte[] hashBytes = sha256.ComputeHash(Encoding.UTF8.GetBytes(input));

                    StringBuilder sb = new StringBuilder(hashBytes.Length * 2);
                    foreach (byte b in hashBytes)
                        sb.Append(b.ToString("x2"));

                    return sb.ToString();
                }
            }

            /// <summary>
            ///  Generates SHA512 Hash From String
            /// </summary>
            /// <param name="input"></param>
            [Obsolete("Please Use ComputeHash Instead As These Functions Will Be Removed In 5.1.0")]
            public static string SHA512Hash(string input)
            {
                using (SHA512 sha512 = SHA512.Create()) // Create a SHA512 instance
                {
                    byte[] hashBytes = sha512.ComputeHash(Encoding.UTF8.GetBytes(input));

                    StringBuilder sb = new StringBuilder(hashBytes.Length * 2);
                    foreach (byte b in hashBytes)
                        sb.Append(b.ToString("x2"));

                    return sb.ToString();
                }
            }

            /// <summary>
            /// Generates SHA384 Hash From String
            /// </summary>
            /// <param name="input"></param>
            [Obsolete("Please Use ComputeHash Instead As These Functions Will Be Removed In 5.1.0")]
            public static string SHA384Hash(string input)
            {
                using (SHA384 sha384 = SHA384.Create()) // Create a SHA384 instance
                {
                    byte[] hashBytes = sha384.ComputeHash(Encoding.UTF8.GetBytes(input));

                    StringBuilder sb = new StringBuilder(hashBytes.Length * 2);
                    foreach (byte b in hashBytes)
                        sb.Append(b.ToString("x2"));

                    return sb.ToString();
                }
            }

            /// <summary>
            /// Generates MD5 Hash From String
            /// </summary>
            /// <param name="input"></param>
            [Obsolete("Please Use ComputeHash Instead As These Functions Will Be Removed In 5.1.0")]
            public static string MD5Hash(string input)
            {
                using (MD5 md5 = MD5.Create()) // Create a MD5 instance
                {
                    byte[] hashBytes = md5.ComputeHash(Encoding.UTF8.GetBytes(input));

                    StringBuilder sb = new StringBuilder(hashBytes.Length * 2);
                    foreach (byte b in hashBytes)
                        sb.Append(b.ToString("x2"));

                    return sb.ToString();
                }
            }

            /// <summary>
            /// Computes the hash of the input string using the specified hash algorithm..
            /// </summary>
            /// <param name="input">The input string to be hashed.</param>
            /// <param name="algorithm">The hash algorithm to use for computing the hash (e.g., MD5, SHA256, HMACSHA256).</param>
            /// <returns>A string representing the hexadecimal hash value of the input string computed using the specified hash algorithm.</returns>
            public static string ComputeHash(string input, HashAlgorithm algorithm)
            {
                // The caller owns the algorithm, and it is not disposed here. The hex is lowercase
                // at two characters per byte, so SHA256 gives 64 characters.
                byte[] hashBytes = algorithm.ComputeHash(Encoding.UTF8.GetBytes(input));

                StringBuilder sb = new StringBuilder(hashBytes.Length * 2);
                foreach (byte b in hashBytes)
                    sb.Append(b.ToString("x2"));

                return sb.ToString();
            }

            /// <summary>
            /// Encodes A String In Base64 Format 
            /// </summary>
            /// <param name="input"></param>
            public static string Base64Encode(string input)
            {
                var bytes = Encoding.UTF8.GetBytes(input);
                return Convert.ToBase64String(bytes);
            }

            /// <summary>
            /// Decodes A Base64 Encoded String Using UTF8
            /// </summary>
            /// <param name="input"></param>
            public static string Base64Decode(string input)
            {
                var bytes = Convert.FromBase64String(input);
                return Encoding.UTF8.GetString(bytes);
            }

            /// <summary>
            /// Generates Hex Based On Digits
            /// </summary>
            /// <param name="digits"></param>
            public static string GenerateHex(int digits)
            {
                // Odd lengths use digits/2 random bytes plus one random nibble; for example, 5
                // gives two bytes and then one digit. A length of 0 gives an empty string.
                byte[] bytes = new byte[digits / 2];
                RandomNumberGenerator.Fill(bytes);

                string hex = string.Concat(bytes.Select(x => x.ToString("X2")));
                if (digits % 2 == 0) return hex;
                else return hex + RandomNumberGenerator.GetInt32(16).ToString("X");
            }

            /// <summary>
            /// Converts A String To A Secure Representation
            /// </summary>
            /// <param name="password"></param>
            /// <exception cref="ArgumentNullException"></exception>
            public static SecureString ConvertStringToSecure(string password)
            {
                if (password == null)
                    throw new ArgumentNullException("password");

                var securePassword = new SecureString();
                foreach (char c in password)
                    securePassword.AppendChar(c);
                // Once it is read-only, any later change to the returned SecureString throws.
                securePassword.MakeReadOnly();

                return securePassword;
            }
        }

        /// <summary>
        /// C# List Based Functions
        /// </summary>
        public static class Lists
        {
            /// <summary>
            /// Checks If The Value Is Inside Of The List
            /// </summary>
            /// <typeparam name="T"></typeparam>
            /// <param name="array"></param>
            /// <param name="value"></param>
            /// <param name="defaultValue"></param>
            public static bool IsInList<T>(List<T> array, T value, bool defaultValue = false)
            {
                foreach (T val in array)
                {
                    // Values match by their ToString text, so 1 and "1" in a List<object> are
                    // equal. A null element or value throws.
                    if (val.ToString() == value.ToString())
                        return true;
                }
                return defaultValue;
            }

            /// <summary>
            /// Retrieves The Value Associated With A Specified Key From A List
            /// </summary>
            /// <param name="array"></param>
            /// <param name="key"></param>
            /// <param name="defaultValue"></param>
            public static string GetValueFromListKey<T>(List<T> array, string key, string defaultValue = null)
            {
                foreach (T val in array)
                {
                    // Returns the first element that contains key, with every occurrence of key
                    // removed; for example, "port=80" with key "port=" gives "80".
                    if (val.ToString().Contains(key.ToString()))
                        return val.ToString().Replace(key, "");
                }
                return defaultValue;
            }

            /// <summary>
            /// Check If Key Starts With Specified Characters
            /// </summary>
            /// <typeparam name="T"></typeparam>
            /// <param name="list"></param>
            /// <param name="include"></param>
            /// <param name="defaultValue"></param>
            public static bool DoesKeyStartWith<T>(List<T> list, string include, bool defaultValue = false)
            {
                for (int i = 0; i < list.Count; i++)
                {
                    // StartsWith with a string argument uses the current culture for the
                    // comparison.
                    if (list[i].ToString().StartsWith(include)) return true;
                }
                return defaultValue;
            }
        }
    }
}
