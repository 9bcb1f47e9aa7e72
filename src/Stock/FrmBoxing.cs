using System;
using System.Collections.Generic;
using System.Windows.Forms;
using Zenbenia.ControlEx;
using Zenbenia.Entity;

namespace Zenbenia.POS.Stock
{
    public class FrmBoxing : BaseForm
    {
        public List<tc_transferDt> fromDtList;
        public bool isExistsBox;

        public FrmBoxing(List<tc_transferDt> list, bool isBox, string refNo, string billTable, bool readOnly, string destId, string destName) { throw new NotImplementedException(); }
        public FrmBoxing(bool isBox, string refNo, string billTable, bool readOnly, string destId, string destName) { throw new NotImplementedException(); }
    }
}
