using System.Linq;
using Android;
using Android.Widget;
using Xunit;

namespace ERP.Tests
{
    public class Web_Menu_Permission_Tests : Phone_Test
    {
        static bool[] Ticks()
        {
            return S<ListView>("lv_permission").Children.Select(r => r.FindViewById<CheckBox>(Phone.Id("chk_menu")).Checked).ToArray();
        }

        static void Tick(int row)
        {
            Phone.Do(() => S<ListView>("lv_permission").Children[row].FindViewById<CheckBox>(Phone.Id("chk_menu")).PerformClick());
        }

        [Fact]
        public void Ticks_saved_for_an_officer_come_back_for_that_officer_only()
        {
            Start(typeof(LT_Permission_Web_Menu_Activity));
            Assert.Equal(new[] { "Please select", "Karim Ahmed", "Nadia Islam", "Rafiq Hasan" }, S<Spinner>("spinner_user").Children.Select(r => ((TextView)r).Text));
            Assert.Equal(5, Ticks().Length);
            Click("btn_send");
            Assert.Equal("Please select officer.", Message());

            Select("spinner_user", 3);
            Phone.Do(() => S<CheckBox>("chk_box_all").Checked = true);
            Assert.All(Ticks(), Assert.True);
            Phone.Do(() => S<CheckBox>("chk_box_all").Checked = false);
            Tick(0);
            Tick(2);
            Assert.Equal(new[] { true, false, true, false, false }, Ticks());
            Click("btn_send");
            Click("btn_yes");
            Assert.Equal("Record has been sent successfully.", Message());

            Select("spinner_user", 2);
            Assert.DoesNotContain(true, Ticks());
            Select("spinner_user", 3);
            Assert.Equal(new[] { true, false, true, false, false }, Ticks());
        }
    }
}
