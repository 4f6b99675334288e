/*
 * P/Invoke declarations for user32's system metrics, window rectangle and window move calls.
 */
using System;
using System.Runtime.InteropServices;

namespace JALRAVIO.MediaManager.MediaManager
{
    /// <summary>
    /// The user32 calls Globals uses to cascade windows.
    /// </summary>
    internal static class Win32APIs
    {
        public enum SystemMetric
        {
            /// <summary>
            /// These values are the user32 SM_ indexes for caption height and sizing frame height
            /// in pixels.
            /// </summary>
            SM_CYCAPTION = 4,
            SM_CYFRAME = 33
        }

        [StructLayout(LayoutKind.Sequential)]
        public struct RECT
        {
            /// <summary>
            /// Right and Bottom are the screen coordinates of the far edges, so width is Right
            /// minus Left.
            /// </summary>
            public int Left;
            public int Top;
            public int Right;
            public int Bottom;
        }

        [DllImport("user32.dll")]
        public static extern int GetSystemMetrics(SystemMetric smIndex);

        /// <summary>
        /// HandleRef keeps the owning object alive during the call; when it returns false,
        /// Marshal.GetLastWin32Error gives the cause.
        /// </summary>
        [DllImport("user32.dll", SetLastError = true)]
        [return: MarshalAs(UnmanagedType.Bool)]
        public static extern bool GetWindowRect(HandleRef hWnd, out RECT lpRect);

        [DllImport("user32.dll", SetLastError = true)]
        [return: MarshalAs(UnmanagedType.Bool)]
        public static extern bool MoveWindow(IntPtr hWnd, int x, int y, int nWidth, int nHeight, [MarshalAs(UnmanagedType.Bool)] bool bRepaint);
    }
}
