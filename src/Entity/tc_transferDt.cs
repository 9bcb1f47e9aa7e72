using System;

namespace Zenbenia.Entity
{
    public class tc_transferDt
    {
        public string Sku { get; set; }
        public string StyleNo { get; set; }
        public string Pname { get; set; }
        public string ColorName { get; set; }
        public string SizeName { get; set; }
        public string Attrib { get; set; }
        public string Orig { get; set; }
        public int Qty { get; set; }
        public int Sendqty { get; set; }
        public int Receiveqty { get; set; }
        public int StockQty { get; set; }
        public int Line { get; set; }
        /// <summary>The box a line is packed in (boxing screen).</summary>
        public string BoxNo { get; set; }
    }
}
