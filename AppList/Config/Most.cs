/*
 * Holds one shared static flag, which reads false until it is set.
 */
namespace AppList.Config {
    public class Most {
        public static bool Top { get; set;}
    }
}
