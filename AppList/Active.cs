/*
 * Static state shared process-wide: a window handle and a title string; Title stays null until
 * assigned.
 */
using System;

namespace AppList {
	public class active {
			public static IntPtr HWND { get; set; }
			public static string Title { get; set; }
	}
}
