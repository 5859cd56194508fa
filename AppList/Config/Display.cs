/*
 * Holds a shared static integer, zero until some code assigns it.
 */
namespace AppList.Config{
	public class Display {
		public static int Number { get; set; }
	}
}
