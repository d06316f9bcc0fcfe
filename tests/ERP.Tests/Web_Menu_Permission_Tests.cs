/*
 * Tests the screen that sets web menu permissions per officer. The first test ticks rows for one
 * officer, sends them, and checks that they come back for that officer and not for another. The
 * second test starts a local ASP.NET Core server on a free port that holds back its answer for
 * E300. An officer switch made during that wait must win over the late reply.
 */
using System.Linq;
using System.Threading;
using System.Threading.Tasks;
using Android;
using Android.Widget;
using BO;
using Microsoft.AspNetCore.Builder;
using Xunit;

namespace ERP.Tests
{
    public class Web_Menu_Permission_Tests : Phone_Test
    {
        static bool[] Ticks()
        {
            // Reads the chk_menu checkbox of every list row, in row order, so the result compares
            // directly with a bool array.
            return Screen_View<ListView>("lv_permission").Children.Select(r => r.FindViewById<CheckBox>(Phone.Id("chk_menu")).Checked).ToArray();
        }

        static void Tick(int row)
        {
            Phone.Do(() => Screen_View<ListView>("lv_permission").Children[row].FindViewById<CheckBox>(Phone.Id("chk_menu")).PerformClick());
        }

        [Fact]
        public void Ticks_saved_for_an_officer_come_back_for_that_officer_only()
        {
            Start(typeof(LT_Permission_Web_Menu_Activity));
            // The first spinner entry is a prompt, so officers begin at index 1.
            Assert.Equal(new[] { "Please select", "Karim Ahmed", "Nadia Islam", "Rafiq Hasan" }, Screen_View<Spinner>("spinner_user").Children.Select(r => ((TextView)r).Text));
            Assert.Equal(5, Ticks().Length);
            Click("btn_send");
            // Sending while the prompt is still selected is refused with a message.
            Assert.Equal("Please select officer.", Message());

            Select("spinner_user", 3);
            Phone.Do(() => Screen_View<CheckBox>("chk_box_all").Checked = true);
            Assert.All(Ticks(), Assert.True);
            // Clearing the select-all box clears every row, so only rows 0 and 2 are ticked
            // afterwards.
            Phone.Do(() => Screen_View<CheckBox>("chk_box_all").Checked = false);
            Tick(0);
            Tick(2);
            Assert.Equal(new[] { true, false, true, false, false }, Ticks());
            Click("btn_send");
            Click("btn_yes");
            Assert.Equal("Record has been sent successfully.", Message());

            Select("spinner_user", 2);
            // Another officer shows no ticks; going back to index 3 brings the saved pattern
            // again.
            Assert.DoesNotContain(true, Ticks());
            Select("spinner_user", 3);
            Assert.Equal(new[] { true, false, true, false, false }, Ticks());
        }

        [Fact]
        public void A_list_that_comes_back_after_another_officer_is_picked_is_dropped()
        {
            // A server whose answer for Rafiq Hasan (E300, all ticked) comes back late.
            var asked = new ManualResetEventSlim();
            // Port 0 lets the system pick a free port, read back from slow.Urls.
            var slow = WebApplication.Create(new[] { "--urls", "http://127.0.0.1:0" });
            slow.MapPost("/api/Get_Web_Menu_Permission", async (LT_User_BO u) =>
            {
                // asked is set before the one-second delay, so the test knows the E300 request is
                // waiting on the server.
                if (u._id == "E300") { asked.Set(); await Task.Delay(1000); }
                // One row, ticked only in the E300 answer, so a ticked box would show that the
                // late answer was used.
                return new[] { new Master_BO { _Code = "1", _Name = "Customer Report", _Yes = (u._id == "E300").ToString() } };
            });
            slow.StartAsync().Wait();
            LT_WebService_Access._base_url = slow.Urls.First() + "/";
            try
            {
                Start(typeof(LT_Permission_Web_Menu_Activity));
                lock (Phone.Ui) Screen_View<Spinner>("spinner_user").SetSelection(3);
                // Waits at most 5 s for the E300 request, so that the second selection is made
                // while its answer is still pending.
                Assert.True(asked.Wait(5000));
                lock (Phone.Ui) Screen_View<Spinner>("spinner_user").SetSelection(2);
                Phone.Settle();
                // One unticked row is the answer for the officer picked second, so the late E300
                // list was dropped.
                Assert.Equal(new[] { false }, Ticks());
            }
            finally
            {
                // The URL is restored before the local server stops, so later tests never point at
                // a stopped server.
                LT_WebService_Access._base_url = Server_Url;
                slow.StopAsync().Wait();
            }
        }
    }
}
