using System;

namespace Zenbenia.Entity
{
    public class goods
    {
        public string BarCode { get; set; }
        public string GoodsName { get; set; }
        public string StyleNo { get; set; }
        public string ColorName { get; set; }
        public string SizeName { get; set; }
        public int GdSum { get; set; }
    }
}
