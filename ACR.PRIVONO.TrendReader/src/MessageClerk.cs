/*
 * Exposes the Win32 SendMessage call from user32.dll for sending window messages.
 */
using System;
using System.Runtime.InteropServices;
namespace ACR.PRIVONO.TrendReader;

internal class MessageClerk
{
	[DllImport("user32.dll")]
	public static extern int SendMessage(nint hWnd, int wMsg, int wParam, int lParam);
}
