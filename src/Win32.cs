using System;
using System.Collections;
using System.Drawing;
using System.Runtime.InteropServices;
using System.Windows.Forms;

namespace ExifDataChanger
{
   /// <summary>
   /// The window functions that ThumbNail, FormMain and FlatDateTimePicker call. They work on the
   /// program's own windows through Windows Forms, so no user32.dll is needed.
   /// </summary>
   public class Win32
   {
      public const int wmPaint = 0x000F;
      public const int wmNcPaint = 0x0085;
      public const int wmPrint = 0x0317;

      /// <summary>
      /// Data of a WM_COPYDATA message. The string is marshalled as Unicode, so a path with any
      /// letters arrives unchanged.
      /// </summary>
      [StructLayout(LayoutKind.Sequential, CharSet = CharSet.Unicode)]
      public struct COPYDATASTRUCT
      {
         public int dwData;
         public int cbData;
         public string lpData;
      }

      /// <summary>
      /// Graphics of each device context handed out by GetWindowDC, until ReleaseDC.
      /// </summary>
      private static Hashtable m_hashDCs = Hashtable.Synchronized(new Hashtable());

      /// <summary>
      /// Delivers the message to the window's own procedure and returns its result once it has
      /// been handled. A handle that is no window of this program gets IntPtr.Zero.
      /// </summary>
      public static IntPtr SendMessage(IntPtr hWnd, int nMsg, IntPtr wParam, IntPtr lParam)
      {
         Control control = Control.FromHandle(hWnd);
         if (control == null)
            return IntPtr.Zero;

         Message m = Message.Create(hWnd, nMsg, wParam, lParam);
         control.WindowTarget.OnMessage(ref m);
         return m.Result;
      }

      /// <summary>
      /// The structure is copied to unmanaged memory for the call, so the receiver reads it from
      /// lParam, and freed after it.
      /// </summary>
      public static IntPtr SendMessage(IntPtr hWnd, int nMsg, int wParam, ref COPYDATASTRUCT pData)
      {
         IntPtr lParam = Marshal.AllocHGlobal(Marshal.SizeOf(typeof(COPYDATASTRUCT)));
         try
         {
            Marshal.StructureToPtr(pData, lParam, false);
            return SendMessage(hWnd, nMsg, new IntPtr(wParam), lParam);
         }
         finally
         {
            Marshal.DestroyStructure(lParam, typeof(COPYDATASTRUCT));
            Marshal.FreeHGlobal(lParam);
         }
      }

      public static IntPtr GetWindowDC(IntPtr hWnd)
      {
         Graphics g = Graphics.FromHwnd(hWnd);
         IntPtr hdc = g.GetHdc();
         m_hashDCs[hdc] = g;
         return hdc;
      }

      public static int ReleaseDC(IntPtr hWnd, IntPtr hdc)
      {
         Graphics g = (Graphics)m_hashDCs[hdc];
         m_hashDCs.Remove(hdc);
         g.ReleaseHdc(hdc);
         g.Dispose();
         return 1;
      }
   }
}
