using System;
using System.Collections.Generic;

namespace Zenbenia.Business
{
    public class InOutBLL
    {
        public void GetBillMonthDate(string origId, string destId, List<string> result) { throw new NotImplementedException(); }
    }
}
