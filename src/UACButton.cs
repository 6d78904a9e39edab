/*
 * A button that shows the Windows shield icon by sending a message to its own native window as
 * soon as the button is created.
 */
using System;
using System.Runtime.InteropServices;
using System.Windows.Forms;

namespace smartUpdate
{
    public class UACButton:
        Button
    {
        [DllImport("user32.dll", CharSet = CharSet.Auto, SetLastError = true)]
        private static extern int SendMessage(HandleRef hWnd, int msg, IntPtr wParam, IntPtr lParam);

        public UACButton() {

            this.Font = new System.Drawing.Font("Segoe UI", 9F);
            // Runs in the constructor, so the native handle is created at this point rather than
            // when the form is shown.
            AddShieldToButton(this);
        }

        public static void AddShieldToButton(Button btn)
        {
            // The shield is drawn only by the system-rendered native button, so other flat styles
            // would not show it.
            btn.FlatStyle = System.Windows.Forms.FlatStyle.System;
            // Reading Handle forces the native window to exist, and HandleRef keeps the button
            // alive until the native call returns.
            var hRef = new HandleRef(btn, btn.Handle);
            SendMessage(hRef, 5644, IntPtr.Zero, (IntPtr)1);
        }
    }
   }
