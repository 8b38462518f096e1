/*
 * Thin Win32 wrappers: a screen-saver switch, a low-level keyboard hook that swallows chosen keys,
 * a display-resolution change and a wave-out volume setter. The hook reads its switches,
 * IsLockedSpaceKey and SysParas.IsWinKeyLocked, on every key event. Once HookStart has installed
 * it, flipping either switch takes effect on the next key.
 */
using System;
using System.Runtime.InteropServices;

namespace ZenneVio.RenmeVex.Utils
{
    public static class WinLock
    {
        public const int SPI_SETSCREENSAVEACTIVE = 0x0011;

        [DllImport("user32.dll")]
        public static extern bool SystemParametersInfoW(int uAction, int uParam, IntPtr lpvParam, int fuWinIni);
    }

    /// <summary>
    /// The global keyboard hook: swallows the Windows keys while SysParas.WinKeyLock is on and the
    /// space key while IsLockedSpaceKey is set.
    /// </summary>
    public static class KeyBordHook
    {
        private delegate IntPtr HookProc(int nCode, IntPtr wParam, IntPtr lParam);

        [DllImport("user32.dll")]
        private static extern IntPtr SetWindowsHookEx(int idHook, HookProc lpfn, IntPtr hMod, int dwThreadId);
        [DllImport("user32.dll")]
        private static extern IntPtr CallNextHookEx(IntPtr hhk, int nCode, IntPtr wParam, IntPtr lParam);

        private const int WH_KEYBOARD_LL = 13;
        private const int VK_SPACE = 0x20;
        private const int VK_LWIN = 0x5B;
        private const int VK_RWIN = 0x5C;

        private static IntPtr _hook;
        /// <summary>
        /// Holding the delegate in a static field keeps it referenced for as long as the hook
        /// exists, so the callback passed to SetWindowsHookEx is not collected.
        /// </summary>
        private static HookProc _proc = KeyboardProc;

        public static bool IsLockedSpaceKey { get; set; }

        public static void HookStart()
        {
            // The hook is installed only once, and later calls leave it in place. WH_KEYBOARD_LL
            // with thread id 0 makes the hook global.
            if (_hook == IntPtr.Zero)
                _hook = SetWindowsHookEx(WH_KEYBOARD_LL, _proc, IntPtr.Zero, 0);
        }

        private static IntPtr KeyboardProc(int nCode, IntPtr wParam, IntPtr lParam)
        {
            // A negative nCode is passed straight on to the next hook without being examined.
            if (nCode >= 0)
            {
                // lParam points to a KBDLLHOOKSTRUCT, whose first field is the virtual-key code.
                int vkCode = Marshal.ReadInt32(lParam);
                // Returning nonzero without calling CallNextHookEx discards the key. wParam is not
                // checked, so both key-down and key-up are swallowed.
                if ((IsLockedSpaceKey && vkCode == VK_SPACE) || (SysParas.IsWinKeyLocked && (vkCode == VK_LWIN || vkCode == VK_RWIN)))
                    return (IntPtr)1;
            }
            return CallNextHookEx(_hook, nCode, wParam, lParam);
        }
    }

    public static class CResolution
    {
        [StructLayout(LayoutKind.Sequential, CharSet = CharSet.Ansi)]
        private struct DEVMODE
        {
            [MarshalAs(UnmanagedType.ByValTStr, SizeConst = 32)]
            public string dmDeviceName;
            public short dmSpecVersion;
            public short dmDriverVersion;
            public short dmSize;
            public short dmDriverExtra;
            public int dmFields;
            public int dmPositionX;
            public int dmPositionY;
            public int dmDisplayOrientation;
            public int dmDisplayFixedOutput;
            public short dmColor;
            public short dmDuplex;
            public short dmYResolution;
            public short dmTTOption;
            public short dmCollate;
            [MarshalAs(UnmanagedType.ByValTStr, SizeConst = 32)]
            public string dmFormName;
            public short dmLogPixels;
            public int dmBitsPerPel;
            public int dmPelsWidth;
            public int dmPelsHeight;
            public int dmDisplayFlags;
            public int dmDisplayFrequency;
        }

        [DllImport("user32.dll")]
        private static extern int EnumDisplaySettings(string deviceName, int modeNum, ref DEVMODE devMode);
        [DllImport("user32.dll")]
        private static extern int ChangeDisplaySettings(ref DEVMODE devMode, int flags);

        private const int ENUM_CURRENT_SETTINGS = -1;
        private const int CDS_UPDATEREGISTRY = 0x01;
        private const int DISP_CHANGE_SUCCESSFUL = 0;

        /// <summary>
        /// Switches the display to width x height; false when the display refuses.
        /// </summary>
        public static bool SetResolution(int width, int height)
        {
            DEVMODE dm = new DEVMODE();
            // dmSize must be set before EnumDisplaySettings fills the structure.
            dm.dmSize = (short)Marshal.SizeOf(typeof(DEVMODE));
            if (EnumDisplaySettings(null, ENUM_CURRENT_SETTINGS, ref dm) == 0)
                return false;
            // Only width and height change; bit depth, frequency and the other fields come from
            // the current mode read above. CDS_UPDATEREGISTRY also stores the new mode for later
            // sessions.
            dm.dmPelsWidth = width;
            dm.dmPelsHeight = height;
            return ChangeDisplaySettings(ref dm, CDS_UPDATEREGISTRY) == DISP_CHANGE_SUCCESSFUL;
        }
    }

    public static class VolumeControl
    {
        [DllImport("winmm.dll")]
        private static extern int waveOutSetVolume(IntPtr hwo, uint dwVolume);

        /// <summary>
        /// Sets the wave output volume (0..65535) on both channels.
        /// </summary>
        public static void SetVolume(int volume)
        {
            try
            {
                // The low word sets the left channel and the high word the right, so 0x8000
                // becomes 0x80008000. Only the low 16 bits are kept, so 70000 acts as 4464 and -1
                // as 65535.
                waveOutSetVolume(IntPtr.Zero, (uint)(volume & 0xFFFF) | ((uint)(volume & 0xFFFF) << 16));
            }
            catch (DllNotFoundException ex)
            {
                // Only a missing winmm.dll is caught; it is logged and the call returns quietly.
                Trace.Error("SetVolume", ex);
            }
        }
    }
}
