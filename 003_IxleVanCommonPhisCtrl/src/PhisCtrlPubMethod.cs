/*
 * Switches a control's input method from full-width to half-width shape through the Windows IMM
 * API. PhisPictureEdit and PhisTreeList call SetImeHalf from their Enter handlers.
 */
using System;
using System.Windows.Forms;
using System.Runtime.InteropServices;

namespace IxleVan.Common.PhisCtrl
{
    class PhisCtrlPubMethod
    {
        const int IME_CMODE_FULLSHAPE = 0x0008;

        const int IME_CHOTKEY_SHAPE_TOGGLE = 0x11;

        [DllImport("imm32.dll ")]

        public static extern IntPtr ImmGetContext(IntPtr hwnd);

        [DllImport("imm32.dll ")]

        public static extern Boolean ImmGetOpenStatus(IntPtr himc);

        [DllImport("imm32.dll ")]

        public static extern Boolean ImmSetOpenStatus(IntPtr himc, Boolean b);

        [DllImport("imm32.dll ")]

        public static extern Boolean ImmGetConversionStatus(IntPtr himc, ref int lpdw, ref int lpdw2);

        [DllImport("imm32.dll ")]

        public static extern int ImmSimulateHotKey(IntPtr hwnd, int lngHotkey);

        [DllImport("imm32.dll ")]

        public static extern Boolean ImmReleaseContext(IntPtr hwnd, IntPtr himc);

        /// <summary>
        /// sender must be a Control, or the Handle access throws a NullReferenceException. Example:
        /// a conversion mode of 0x0009 has bit 0x0008 set, so the shape toggle hotkey is sent,
        /// while 0x0001 leaves the mode alone. Nothing is toggled when the IME is closed or its
        /// status cannot be read.
        /// </summary>
        public static void SetImeHalf(object sender)
        {
            IntPtr imeContext = ImmGetContext((sender as Control).Handle);

            if (ImmGetOpenStatus(imeContext) == true)
            {

                int iMode = 0;

                int iSentence = 0;

                bool bSuccess = ImmGetConversionStatus(imeContext, ref iMode, ref iSentence);

                if (bSuccess)
                {
                    if ((iMode & IME_CMODE_FULLSHAPE) > 0)
                        ImmSimulateHotKey((sender as Control).Handle, IME_CHOTKEY_SHAPE_TOGGLE);

                }

            }

            // Runs on every path, so the context obtained above is released.
            ImmReleaseContext((sender as Control).Handle, imeContext);

        }
    }
}
