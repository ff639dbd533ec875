// Stand-in for the key-container part of the host's utility library. It lists the CryptoAPI key
// containers of this machine through advapi32, so it works on Windows only.

using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Runtime.InteropServices;
using System.Text;

namespace AutoMate.Utilities.v10.KeyContainer
{
    /// <summary>
    /// The key store a container lives in: the user's or the machine's (one level under two names).
    /// </summary>
    public enum ContainerLevel
    {
        User,
        Machine,
        CL_User = User,
        CL_Machine = Machine
    }

    public static class ContainerManager
    {
        private const uint ProvRsaFull = 1;
        private const uint CryptVerifyContext = 0xF0000000;
        private const uint CryptMachineKeySet = 0x20;
        private const uint PpEnumContainers = 2;
        private const uint CryptFirst = 1;
        private const uint CryptNext = 2;
        private const int ErrorNoMoreItems = 259;

        /// <summary>
        /// Lists the names of the key containers at the given level.
        /// </summary>
        public static List<string> EnumerateKeyContainers(ContainerLevel level)
        {
            IntPtr provider;
            var flags = CryptVerifyContext | (level == ContainerLevel.Machine ? CryptMachineKeySet : 0);
            if (!CryptAcquireContext(out provider, null, null, ProvRsaFull, flags))
                throw new Win32Exception();
            try
            {
                var names = new List<string>();
                var buffer = new byte[1024];
                for (var next = CryptFirst; ; next = CryptNext)
                {
                    var length = (uint)buffer.Length;
                    if (!CryptGetProvParam(provider, PpEnumContainers, buffer, ref length, next))
                    {
                        if (Marshal.GetLastWin32Error() == ErrorNoMoreItems)
                            return names;
                        throw new Win32Exception();
                    }
                    names.Add(Encoding.ASCII.GetString(buffer, 0, (int)length).TrimEnd('\0'));
                }
            }
            finally
            {
                CryptReleaseContext(provider, 0);
            }
        }

        [DllImport("advapi32.dll", CharSet = CharSet.Ansi, SetLastError = true)]
        private static extern bool CryptAcquireContext(out IntPtr provider, string container, string providerName, uint providerType, uint flags);

        [DllImport("advapi32.dll", SetLastError = true)]
        private static extern bool CryptGetProvParam(IntPtr provider, uint parameter, byte[] data, ref uint length, uint flags);

        [DllImport("advapi32.dll", SetLastError = true)]
        private static extern bool CryptReleaseContext(IntPtr provider, uint flags);
    }
}
