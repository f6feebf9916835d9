using System;
using System.Linq;
using System.Net.NetworkInformation;
using System.Security.Principal;
using static CalleTo.JEF.JEF.Security;

namespace CalleTo.JEF
{
    [System.Runtime.Versioning.SupportedOSPlatform("windows")]
    public static class UUIDExtentions
    {
        /// <summary>
        /// Builds 14 bytes, 8 of time and 6 of MAC, and writes each as two uppercase hex digits
        /// joined by dashes, giving 14 groups such as "1A-2B-..." rather than the 8-4-4-4-12
        /// layout.
        /// </summary>
        public static UUID GenerateV1(this UUID uuid) => uuid.GenerateTimeBased(0x10, null);

        /// <summary>
        /// Version 2 puts localId in place of the low 32 bits of the time.
        /// </summary>
        private static UUID GenerateTimeBased(this UUID uuid, byte version, uint? localId)
        {
            long time = DateTimeOffset.UtcNow.Ticks / 10000 + 0x01B21DD213814000;
            if (localId != null)
                time = (time & ~0xFFFFFFFFL) | localId.Value;
            // The 64-bit value is reversed on little-endian machines so the most significant byte
            // comes first in the text.
            byte[] timestamp = BitConverter.GetBytes(time);
            if (BitConverter.IsLittleEndian)
                Array.Reverse(timestamp);

            byte[] macAddress = GetMacAddressBytes();
            // These two steps replace the top nibble of the first byte with the version and keep
            // the low nibble; for example 0x3C becomes 0x1C for version 1.
            timestamp[0] &= 0x0F;
            timestamp[0] |= version;

            // These two steps force the top two bits of the first MAC byte to binary 10; for
            // example 0xFF becomes 0xBF and 0x00 becomes 0x80.
            macAddress[0] &= 0x3F;
            macAddress[0] |= 0x80;

            var bytes = timestamp.Concat(macAddress).ToArray();
            string id = string.Join("-", bytes.Select(b => b.ToString("X2")));

            uuid.ID = ConvertStringToSecure(id);
            return uuid;
        }

        /// <summary>
        /// Version 2 (DCE Security): as GenerateV1, with the version nibble 2 and the low four time
        /// bytes replaced by the local user id, the RID that ends the current user's SID.
        /// </summary>
        public static UUID GenerateV2(this UUID uuid)
        {
            string sid = WindowsIdentity.GetCurrent().User.Value;
            return uuid.GenerateTimeBased(0x20, uint.Parse(sid.Substring(sid.LastIndexOf('-') + 1)));
        }

        public static UUID GenerateV4(this UUID uuid)
        {
            // Groups of 8, 4, 4, 4 and 12 random hex digits give 32 digits and 36 characters in
            // all, and no digit is set to a fixed value.
            uuid.ID = ConvertStringToSecure($"{GenerateHex(8)}-{GenerateHex(4)}-{GenerateHex(4)}-{GenerateHex(4)}-{GenerateHex(12)}");
            return uuid;
        }

        public static UUID GenerateV5(this UUID uuid, string name)
        {
            string hash = SHA1Hash(name);
            // SHA-1 hex is 40 characters, so the last group takes all 20 characters from index 20
            // on, not 12.
            uuid.ID = ConvertStringToSecure($"{hash.Substring(0, 8)}-{hash.Substring(8, 4)}-{hash.Substring(12, 4)}-{hash.Substring(16, 4)}-{hash.Substring(20)}");
            return uuid;
        }

        /// <summary>
        /// Uses the first interface that is up and not loopback. With no such interface, or an
        /// address shorter than six bytes, it returns six zero bytes; a longer address is cut to
        /// its first six.
        /// </summary>
        private static byte[] GetMacAddressBytes()
        {
            var nic = NetworkInterface.GetAllNetworkInterfaces()
                .FirstOrDefault(nic => nic.OperationalStatus == OperationalStatus.Up &&
                                       nic.NetworkInterfaceType != NetworkInterfaceType.Loopback);
            if (nic != null)
            {
                byte[] macBytes = nic.GetPhysicalAddress().GetAddressBytes();
                if (macBytes.Length == 6)
                    return macBytes;
                else if (macBytes.Length > 6)
                    return macBytes.Take(6).ToArray();
                else
                    return new byte[6];
            }
            return new byte[6];
        }
    }
}
