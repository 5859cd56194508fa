/*
 * Holds one shared static startup flag, which reads false until set.
 */
namespace AppList.Config {
	public class starter {
		public static bool startup { get; set; }
	}
}
