/*
 * Checks rules the server keeps for customer records through LT_WebService_Access. A record
 * inserted with _op "1" gets a reference and is stored with _st "UNLOCK", while the _st that was
 * sent comes back in _st_a.
 */
using BO;
using Xunit;

namespace ERP.Tests
{
    public class Server_Rules_Tests : Phone_Test
    {
        [Fact]
        public void Unknown_customer_and_operation_are_refused_and_a_new_customer_starts_unlocked()
        {
            var ws = new LT_WebService_Access();
            var saved = ws.Set_LT_Customer_Ins_Upd_Del(new LT_Customer_BO { _cc = "01", _cnm = "Rule Shop", _st = "3", _op = "1" }).Result;
            Assert.True(saved._Result);
            var stored = ws.Get_Lt_Customer_Info_New(new LT_Customer_BO { _cc = "01", _cid = saved._Ref_No }).Result[0];
            Assert.Equal((saved._Ref_No, "UNLOCK", "3"), (stored._ref, stored._st, stored._st_a));
            // The same id asked for under company code "02" returns nothing, so lookups are kept
            // to the _cc they were saved with.
            Assert.Empty(ws.Get_Lt_Customer_Info_New(new LT_Customer_BO { _cc = "02", _cid = saved._Ref_No }).Result);

            // An unknown customer id and an unknown _op value are both refused with a false
            // _Result.
            Assert.False(ws.Set_LT_Customer_Ins_Upd_Del(new LT_Customer_BO { _cc = "01", _cid = "C99999", _op = "2" }).Result._Result);
            Assert.False(ws.Set_LT_Customer_Ins_Upd_Del(new LT_Customer_BO { _cc = "01", _cid = saved._Ref_No, _op = "9" }).Result._Result);

            // Nothing answers on port 9 of the loopback address, so both calls must end with a
            // false result and an empty list instead of throwing.
            LT_WebService_Access._base_url = "http://127.0.0.1:9/";
            try
            {
                Assert.False(ws.Set_LT_Customer_Ins_Upd_Del(stored).Result._Result);
                Assert.Empty(ws.Get_Lt_Customer_Info_New(stored).Result);
            }
            finally
            {
                // _base_url is shared static state, so it is put back even when an assert fails,
                // which keeps later tests on the real server.
                LT_WebService_Access._base_url = Server_Url;
            }
        }
    }
}
