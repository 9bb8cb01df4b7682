/*
 * String helpers: PlusStrings joins the strings given, in order.
 */
namespace HUM_StringControl
{
    public static class Func
    {
        public static string PlusStrings(params string[] strs)
        {
            return string.Concat(strs);
        }
    }
}
