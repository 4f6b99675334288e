/*
 * Remembers, for each monitor arrangement, which screen the form last used, stored in the current
 * user's registry under a fixed key. The value name is the layout ID built from all screens and
 * the value data is one screen's ID. Reading falls back to the primary screen when nothing is
 * saved or the saved screen no longer exists.
 */
using Microsoft.Win32;
using System;
using System.Linq;
using System.Text;
using System.Windows.Forms;

namespace Dalrilio.Conduit.Client
{
    class ScreenHelper
    {
        private const string RegistryRoot = "Software\\DorreNix\\AppShell";

        public static Screen GetStartupScreen()
        {
            // CreateSubKey opens the key, creating it if it is missing, so a first run still gets
            // a key to read from.
            using (RegistryKey root = Registry.CurrentUser.CreateSubKey(RegistryRoot))
            {
                var screenId = root.GetValue(GetCurrentScreenLayoutId()) as string;
                if (screenId != null)
                {
                    // The saved ID must match a current screen's bounds and primary flag exactly,
                    // or the primary screen is used.
                    return GetScreenById(screenId) ?? Screen.PrimaryScreen;
                }
                return Screen.PrimaryScreen;
            }
        }

        public static void SetStartupScreen(Screen screen)
        {
            using (RegistryKey root = Registry.CurrentUser.CreateSubKey(RegistryRoot))
            {
                root.SetValue(GetCurrentScreenLayoutId(), GetScreenId(screen));
            }
        }

        private static Screen GetScreenById(string screenId)
        {
            foreach (Screen screen in Screen.AllScreens)
            {
                if (GetScreenId(screen) == screenId)
                {
                    return screen;
                }
            }
            return null;
        }

        /// <summary>
        /// Screens are sorted by left, then top, so the ID does not depend on AllScreens order. For
        /// example, a primary screen at 0,0-1920,1080 and another at 1920,0-3840,1080 give
        /// "Monitor_p0.0_1920.1080;1920.0_3840.1080;".
        /// </summary>
        public static string GetCurrentScreenLayoutId()
        {
            var screenLayoutId = new StringBuilder();
            screenLayoutId.Append(@"Monitor_");
            foreach (var screen in Screen.AllScreens.ToList().OrderBy(a => a.Bounds.Left).ThenBy(a => a.Bounds.Top))
            {
                screenLayoutId.Append(GetScreenId(screen));
            }
            return screenLayoutId.ToString();
        }

        private static string GetScreenId(Screen screen)
        {
            return String.Format(@"{0}{1}.{2}_{3}.{4};",
                screen.Primary ? "p" : "",
                screen.Bounds.Left,
                screen.Bounds.Top,
                screen.Bounds.Right,
                screen.Bounds.Bottom);
        }
    }
}
