using System;
using System.Collections.Generic;
using Zenbenia.Entity;

namespace Zenbenia.Business
{
    public partial class LocalQuery
    {
        public int UploadTransfer() { throw new NotImplementedException(); }
        public int UploadSales() { throw new NotImplementedException(); }
    }
}
