namespace Fenbemex.ExMethod
{
    /// <summary>
    /// String helpers.
    /// </summary>
    public static class StringExMethod
    {
        /// <summary>
        /// The message translated into the current language, as MoeOfLegends.Util._ does, written
        /// after the text: "Close"._()
        /// </summary>
        public static string _(this string msg)
        {
            return MoeOfLegends.Util._(msg);
        }
    }
}
