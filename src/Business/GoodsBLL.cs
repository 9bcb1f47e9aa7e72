using System;
using System.Collections.Generic;
using Zenbenia.Entity;

namespace Zenbenia.Business
{
    public static class GoodsBLL
    {
        public static List<goods> getGoodsInfo(string barcode) { throw new NotImplementedException(); }
        public static bool IsUseSkuOut() { throw new NotImplementedException(); }
    }
}
