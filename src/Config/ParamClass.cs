/*
 * Holds a shop name and user name in static properties shared process-wide.
 */
using System;

namespace Zenbenia.Config
{
    public static class ParamClass
    {
        public static string ShopName { get; set; }
        public static string UserName { get; set; }
    }
}
