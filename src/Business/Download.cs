using System;

namespace Zenbenia.Business
{
    public class Download
    {
        public void DownloadDetail() { throw new NotImplementedException(); }
        public void InitializeData(bool arg) { throw new NotImplementedException(); }
        public bool CheckWaitingUpdate(string tableName) { throw new NotImplementedException(); }
    }
}
