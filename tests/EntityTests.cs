using Xunit;
using Zenbenia.Entity;

namespace Zenbenia.POS.Tests
{
    public class EntityTests
    {
        [Fact]
        public void PendingAndPostedStatesShareOneValueEach()
        {
            Assert.Equal(tc_transfer.BillState.Incomplete, tc_transfer.BillState.已审状态);
            Assert.Equal(tc_transfer.BillState.Temp, tc_transfer.BillState.Return);
            Assert.Equal(tc_transfer.BillState.Completed, tc_transfer.BillState.已记账);
            Assert.Equal(tc_transfer.BillState.Billed, tc_transfer.BillState.Returned);
            Assert.NotEqual(tc_transfer.BillState.Incomplete, tc_transfer.BillState.Completed);
        }
    }
}
