using System;
using System.Collections.Generic;

namespace AppList {
	public class Task {
			public static Dictionary<int, Dictionary<string, IntPtr>> bar {get; set; }
			public static Dictionary<int, Dictionary<string, int>> screen {get; set; }
	}
}
