/*
 * Declares the Win32 structures, constants and user32/kernel32 imports that the controls use for
 * painting outside the client area, mouse-leave tracking and a thread-local mouse hook. Sequential
 * layout keeps each struct's fields in declared order, so they match the native layout when
 * marshalled.
 */
using System;
using System.Drawing;
using System.Runtime.InteropServices;

namespace Garvibex.Win32
{
	/// <summary>
	/// Window rectangle as GetWindowRect fills it.
	/// </summary>
	[StructLayout(LayoutKind.Sequential)]
	public struct RECT
	{
		/// <summary>
		/// GetWindowRect fills these in screen coordinates, so the width is right minus left.
		/// </summary>
		public int left;
		public int top;
		public int right;
		public int bottom;
	}

	/// <summary>
	/// Request passed to TrackMouseEvent.
	/// </summary>
	[StructLayout(LayoutKind.Sequential)]
	public struct TRACKMOUSEEVENTS
	{
		/// <summary>
		/// TrackMouseEvent expects cbSize to hold the struct's own byte size, as given by
		/// Marshal.SizeOf.
		/// </summary>
		public uint cbSize;
		public uint dwFlags;
		public IntPtr hWnd;
		public uint dwHoverTime;
	}

	/// <summary>
	/// Flags of TRACKMOUSEEVENTS.dwFlags.
	/// </summary>
	public enum TRACKMOUSEEVENT : uint
	{
		/// <summary>
		/// Asks for a single leave message once the pointer leaves hWnd, so the request has to be
		/// made again after every leave.
		/// </summary>
		TME_LEAVE = 0x00000002
	}

	/// <summary>
	/// What a WH_MOUSE hook procedure receives in lParam.
	/// </summary>
	[StructLayout(LayoutKind.Sequential)]
	public struct MOUSEHOOKSTRUCT
	{
		/// <summary>
		/// For a WH_MOUSE hook, pt is in screen coordinates.
		/// </summary>
		public Point pt;
		public IntPtr hwnd;
		public uint wHitTestCode;
		public IntPtr dwExtraInfo;
	}

	/// <summary>
	/// user32.dll and kernel32.dll functions used by the controls.
	/// </summary>
	public class WindowsAPI
	{
		/// <summary>
		/// The delegate passed to SetWindowsHookEx has to stay referenced while the hook is
		/// installed, or the garbage collector can free it while native code still calls it.
		/// </summary>
		public delegate IntPtr HookProc(int code, IntPtr wParam, IntPtr lParam);

		public const int WH_MOUSE = 7;
		public const int WM_LBUTTONDOWN = 0x0201;
		public const int WM_LBUTTONUP = 0x0202;
		public const int WM_RBUTTONDOWN = 0x0204;
		public const int WM_RBUTTONUP = 0x0205;
		/// <summary>
		/// The NC messages are presses and releases over the non-client area, such as the border or
		/// caption.
		/// </summary>
		public const int WM_NCLBUTTONDOWN = 0x00A1;
		public const int WM_NCLBUTTONUP = 0x00A2;

		[DllImport("user32.dll")]
		public static extern bool GetWindowRect(IntPtr hWnd, ref RECT rect);

		/// <summary>
		/// Returns a DC for the whole window, border included, and it has to be handed back with
		/// ReleaseDC.
		/// </summary>
		[DllImport("user32.dll")]
		public static extern IntPtr GetWindowDC(IntPtr hWnd);

		[DllImport("user32.dll")]
		public static extern int ReleaseDC(IntPtr hWnd, IntPtr hDC);

		[DllImport("user32.dll")]
		public static extern bool TrackMouseEvent(ref TRACKMOUSEEVENTS tme);

		[DllImport("user32.dll")]
		public static extern IntPtr GetDlgItem(IntPtr hDlg, int nIDDlgItem);

		/// <summary>
		/// With hMod set to IntPtr.Zero and dwThreadId from GetCurrentThreadId, the hook only sees
		/// mouse messages of that thread.
		/// </summary>
		[DllImport("user32.dll")]
		public static extern IntPtr SetWindowsHookEx(int idHook, HookProc lpfn, IntPtr hMod, int dwThreadId);

		[DllImport("user32.dll")]
		public static extern bool UnhookWindowsHookEx(IntPtr hhk);

		/// <summary>
		/// Passes the message on to the next hook in the chain.
		/// </summary>
		[DllImport("user32.dll")]
		public static extern IntPtr CallNextHookEx(IntPtr hhk, int nCode, IntPtr wParam, IntPtr lParam);

		[DllImport("user32.dll")]
		public static extern IntPtr SetFocus(IntPtr hWnd);

		[DllImport("kernel32.dll")]
		public static extern int GetCurrentThreadId();
	}
}
