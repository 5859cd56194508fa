/*
 * Stores top and left doubles statically; both read zero until assigned.
 */
namespace AppList.Config {
	public class LocationComp {
		public static double _top { get; set;}
		public static double _left { get; set;}
	}
}
