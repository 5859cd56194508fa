using System;
using System.Collections.Generic;

namespace AppList {
	public class Task {
			/// <summary>
			/// Keyed by process id, or by window handle for Explorer windows, then by title.
			/// </summary>
			public static Dictionary<int, Dictionary<string, IntPtr>> bar {get; set; }
			public static Dictionary<int, Dictionary<string, int>> screen {get; set; }
			// Held while bar and screen are read or changed: a process's Exited event removes from them on a pool thread
			public static readonly object sync = new object();
	}
}
