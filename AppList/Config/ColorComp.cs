/*
 * Holds one process-wide string setting, which stays null until assigned.
 */
namespace AppList.Config {
	public class ColorComp {
		public static string EliColor { get; set;}
	}
}
