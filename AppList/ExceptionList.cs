/*
 * Two shared string lists that start null, so each must be assigned before use.
 */
using System.Collections.Generic;

namespace AppList {
	public class ExceptionList {
			public static List<string> externalList {get; set; }
			public static List<string> internalList {get; set; }
	}
}
