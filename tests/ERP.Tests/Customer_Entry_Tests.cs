/*
 * Exercises the customer entry screen end to end. Each test starts the activity on the phone that
 * Phone_Test sets up, then clicks, types and picks list entries as a user would. It checks what
 * the screen shows and what the ERP server then holds. Stored reads a record straight from the
 * server to confirm that saves, locks and photo flags arrived. The server's data lasts for the
 * whole run, so tests tell their customers apart by the reference each insert returns or by a name
 * no other test uses. Master lists and the user come from Phone_Test unless a test replaces them
 * with Set_User or Fill.
 */
using System;
using System.Linq;
using Android;
using Android.Gms.Maps;
using Android.Gms.Maps.Model;
using Android.Views;
using Android.Widget;
using BO;
using Newtonsoft.Json;
using Xunit;

namespace ERP.Tests
{
    public class Customer_Entry_Tests : Phone_Test
    {
        /// <summary>
        /// Fixed order of the footer buttons; Visible_Footer keeps this order, so expected arrays
        /// must list the buttons in it.
        /// </summary>
        static readonly string[] Footer = { "footer_button_new", "footer_button_edit", "footer_button_send", "footer_button_delete", "footer_button_undo", "footer_button_close" };

        static string[] Visible_Footer()
        {
            return Footer.Where(b => Screen_View<Button>(b).Visibility == ViewStates.Visible).ToArray();
        }

        static string Text(string id) { return Screen_View<TextView>(id).Text; }

        /// <summary>A new customer sent from the screen, as a user does; answers its reference.</summary>
        static string Save_New(string name)
        {
            // Needs the entry screen to be started already; Send followed by the confirming yes
            // inserts the customer, and Message reads and closes the photo reminder that follows,
            // leaving tv_cid showing the new reference.
            Click("footer_button_new");
            Type("et_customer_name", name);
            Click("footer_button_send");
            Click("btn_yes");
            Assert.Contains("Please upload customers photos.", Message());
            return Text("tv_cid");
        }

        static LT_Customer_BO Stored(string cid)
        {
            // The server returns a record only when both _cc and _cid match, so this finds
            // customers saved under company code "01" and gives null when none is left, as after a
            // delete; references count up, so no two records share one.
            return new LT_WebService_Access().Get_Lt_Customer_Info_New(new LT_Customer_BO { _cid = cid, _cc = "01" }).Result.SingleOrDefault();
        }

        [Fact]
        public void Entry_opens_with_the_lists_and_the_buttons_of_the_user()
        {
            Start(typeof(LT_Customer_Entry_Activity));
            // Location names come from the list Fill gave in Phone_Test; the officer, status and
            // customer type counts equal the 3, 2 and 2 entries filled there.
            Assert.Equal(new[] { "Dhaka North", "Dhaka South" }, Screen_View<Spinner>("spinner_customer_location").Children.Select(r => ((TextView)r).Text));
            Assert.Equal(3, Screen_View<Spinner>("spinner_officer").Adapter.Count);
            Assert.Equal(2, Screen_View<Spinner>("spinner_status").Adapter.Count);
            Assert.Equal(2, Screen_View<Spinner>("spinner_customer_type").Adapter.Count);
            // Before New, only New and Edit are offered.
            Assert.Equal(new[] { "footer_button_new", "footer_button_edit" }, Visible_Footer());
            // The default user is an admin with customer image "1", which shows the location
            // delete button and the photo row; a restart after Set_User("0", "0") hides both.
            Assert.Equal(ViewStates.Visible, Screen_View<Button>("btn_loc_delete").Visibility);
            Assert.Equal(ViewStates.Visible, Screen_View<LinearLayout>("lout_photo").Visibility);
            // Comes from the 8 by 8 JPEG stored as the user's photo.
            Assert.NotNull(Picture("header_userphoto"));

            Set_User("0", "0");
            Start(typeof(LT_Customer_Entry_Activity));
            Assert.Equal(ViewStates.Gone, Screen_View<Button>("btn_loc_delete").Visibility);
            Assert.Equal(ViewStates.Gone, Screen_View<LinearLayout>("lout_photo").Visibility);
        }

        [Fact]
        public void New_fills_the_position_and_its_address_or_asks_for_gps()
        {
            Start(typeof(LT_Customer_Entry_Activity));
            Click("footer_button_new");
            // The phone's position and the first Places entry give these values.
            Assert.Equal(("23.7808", "90.4152", "House 12, Road 7, Gulshan, Dhaka"), (Text("et_latitude"), Text("et_longitude"), Text("et_customer_address")));
            // While a new entry is open, only Send and Undo are offered.
            Assert.Equal(new[] { "footer_button_send", "footer_button_undo" }, Visible_Footer());

            // With GPS off, New opens the settings screen instead, and coming back from it leaves
            // the no-location message.
            Phone.GpsOn = false;
            Click("footer_button_undo");
            Click("footer_button_new");
            Assert.Equal("settings", Phone.Open.Kind);
            Back();
            Assert.StartsWith("No Location Found.", Message());
        }

        [Fact]
        public void Send_inserts_then_edit_finds_loads_and_updates_the_customer()
        {
            Start(typeof(LT_Customer_Entry_Activity));
            Click("footer_button_new");
            Type("et_customer_name", "Edit Me Traders");
            // Positions 1, 2, 1 and 1 pick Dhaka South ("11"), Rafiq Hasan ("E300"), Inactive
            // ("2") and Wholesaler ("W"), the codes checked in the stored record below.
            Select("spinner_customer_location", 1);
            Select("spinner_officer", 2);
            Select("spinner_status", 1);
            Select("spinner_customer_type", 1);
            Click("footer_button_send");
            Click("btn_yes");
            string message = Message();
            string cid = Text("tv_cid");
            // The server numbers inserts as "C" followed by a counter, and its save message
            // includes that reference.
            Assert.Matches("^C[0-9]+$", cid);
            Assert.Contains(cid, message);
            // The address filled in from GPS is stored as _full_address.
            Assert.Equal("House 12, Road 7, Gulshan, Dhaka", Stored(cid)._full_address);

            Click("footer_button_edit");
            Assert.IsType<LT_Customer_Search_Activity>(Phone.Current);
            // The search matches part of the name, ignoring case, so "edit me" finds the record.
            Type("et_search", "edit me");
            Click("btn_search");
            Assert.Equal("Edit Me Traders (" + cid + ")", ((TextView)Screen_View<ListView>("lv_customer").Children.Single()).Text);
            Row("lv_customer", 0);
            Assert.IsType<LT_Customer_Entry_Activity>(Phone.Current);
            Assert.Equal(("Edit Me Traders", cid, "23.7808"), (Text("et_customer_name"), Text("tv_cid"), Text("et_latitude")));
            // Loading the record restores the list positions chosen before the insert.
            Assert.Equal(new[] { 1, 2, 1, 1 }, new[] { "spinner_customer_location", "spinner_officer", "spinner_status", "spinner_customer_type" }.Select(s => Screen_View<Spinner>(s).SelectedItemPosition));

            Type("et_customer_mobile", "01711000000");
            Click("footer_button_send");
            Click("btn_yes");
            Assert.StartsWith("Record has been updated", Message());
            var stored = Stored(cid);
            // An update writes _st_a from the status sent, so "2" is the status picked; the other
            // values are the codes chosen above.
            Assert.Equal(("01711000000", "11", "E300", "2", "W"), (stored._cmo, stored._lid, stored._oid, stored._st_a, stored._ctype));

            Click("footer_button_edit");
            Type("et_search", "nobody of that name");
            Click("btn_search");
            // A search with no match ends in a toast, not a dialog.
            Assert.Equal("No record found.", Phone.Toasts.Last());
        }

        [Fact]
        public void Option_2_loads_the_given_customer_which_locks_unlocks_and_deletes()
        {
            // Inserting through the web service skips the screen; the server always stores a new
            // customer as "UNLOCK", so the close button offers Lock.
            var rbo = new LT_WebService_Access().Set_LT_Customer_Ins_Upd_Del(new LT_Customer_BO { _cc = "01", _cnm = "Lock Me Store", _st = "1", _lid = "10", _oid = "E100", _ctype = "R", _op = "1" }).Result;
            string cid = rbo._Ref_No;
            // Option 2 with a customer that holds only _cid makes the screen load the rest from
            // the server.
            Start(typeof(LT_Customer_Entry_Activity), ("option", 2), ("LT_Customer_BO", Json(new LT_Customer_BO { _cid = cid })));
            Assert.Equal("Lock Me Store", Text("et_customer_name"));
            Assert.Equal("Lock", Text("footer_button_close"));

            Click("footer_button_close");
            Assert.Equal("Do you want to lock ?", Phone.Find<TextView>("tv_msg").Text);
            Click("btn_yes");
            Assert.StartsWith("Record has been locked", Message());
            Assert.Equal("LOCK", Stored(cid)._st);

            // Each restart reloads the record, so the button now reflects the locked state.
            Start(typeof(LT_Customer_Entry_Activity), ("option", 2), ("LT_Customer_BO", Json(new LT_Customer_BO { _cid = cid })));
            Assert.Equal("Unlock", Text("footer_button_close"));
            Click("footer_button_close");
            Assert.Equal("Do you want to unlock ?", Phone.Find<TextView>("tv_msg").Text);
            Click("btn_yes");
            Assert.StartsWith("Record has been unlocked", Message());
            Assert.Equal("UNLOCK", Stored(cid)._st);

            Start(typeof(LT_Customer_Entry_Activity), ("option", 2), ("LT_Customer_BO", Json(new LT_Customer_BO { _cid = cid })));
            Click("footer_button_delete");
            Click("btn_yes");
            Assert.StartsWith("Record has been deleted", Message());
            // Delete removes the record, so the lookup gives null.
            Assert.Null(Stored(cid));
        }

        [Fact]
        public void Gps_button_opens_the_map_whose_tapped_position_comes_back_with_its_address()
        {
            Start(typeof(LT_Customer_Entry_Activity));
            Click("footer_button_new");
            Type("et_customer_name", "Map Shop");
            // With the latitude field cleared, the map still opens with its marker at the phone's
            // position 23.7808, 90.4152, titled with the typed name.
            Type("et_latitude", "");
            Click("btn_loc_2");
            var map = Phone.All(Phone.Current.ContentView).OfType<MapView>().Single().Map;
            Assert.Equal(("Map Shop", 23.7808, 90.4152), (map.Markers[0].Title, map.Markers[0].Position.Latitude, map.Markers[0].Position.Longitude));

            // A tap moves the marker; 22.36, 91.78 is near but not equal to the Places entry
            // 22.3569, 91.7832, yet that entry's address is filled in after saving.
            Phone.Do(() => map.Tap(new LatLng(22.36, 91.78)));
            Assert.Equal(22.36, map.Markers[0].Position.Latitude);
            Click("btn_save");
            Assert.Equal(("22.36", "91.78", "Agrabad C/A, Chattogram"), (Text("et_latitude"), Text("et_longitude"), Text("et_customer_address")));

            // Reopening the map starts the marker at the saved position.
            Click("btn_loc_2");
            map = Phone.All(Phone.Current.ContentView).OfType<MapView>().Single().Map;
            Assert.Equal(22.36, map.Markers[0].Position.Latitude);
        }

        [Fact]
        public void Photo_sent_after_saving_shows_on_the_entry_and_again_when_loaded_but_not_on_another_customer_and_a_delete_clears_it()
        {
            Start(typeof(LT_Customer_Entry_Activity));
            // A customer without a photo is saved first, so the test can show that a photo does
            // not carry over to another record.
            Save_New("Plain Shop");
            Click("footer_button_undo");
            string cid = Save_New("Photo Shop");
            Click("img_cust_photo");
            var photo = JsonConvert.DeserializeObject<Client_Photo_BO>(Phone.Current.Intent.GetStringExtra("Client_Photo_BO"));
            // The client photo file is named after the reference with the suffix _1.JPG.
            Assert.Equal(cid + "_1.JPG", photo._image_file_nm);
            Click("button_camera");
            // The camera answers with a 64 by 48 picture, which the entry then shows at that
            // width.
            Camera(64, 48);
            Click("button_send");
            Click("btn_yes");
            Assert.IsType<LT_Customer_Entry_Activity>(Phone.Current);
            Assert.Equal(64, Picture("img_cust_photo").Width);
            // Saving a client photo sets the flag "1" on the customer; a delete sets "2", as
            // checked at the end.
            Assert.Equal("1", Stored(cid)._img_client_photo);

            Click("footer_button_edit");
            Type("et_search", "plain shop");
            Click("btn_search");
            Row("lv_customer", 0);
            Assert.Equal("Plain Shop", Text("et_customer_name"));
            // Plain Shop has no picture.
            Assert.Null(Picture("img_cust_photo"));

            Start(typeof(LT_Customer_Entry_Activity), ("option", 2), ("LT_Customer_BO", Json(new LT_Customer_BO { _cid = cid })));
            // Reloading by option 2 brings the same 64 by 48 picture back, and the shop photo
            // stays empty.
            Assert.Equal((64, 48), (Picture("img_cust_photo").Width, Picture("img_cust_photo").Height));
            Assert.Null(Picture("img_shop_photo"));

            Click("img_cust_photo");
            // The photo screen opens on the stored picture.
            Assert.Equal(64, Picture("imageView").Width);
            Click("button_delete");
            Click("btn_yes");
            Assert.IsType<LT_Customer_Entry_Activity>(Phone.Current);
            Assert.Null(Picture("img_cust_photo"));
            Assert.Equal("2", Stored(cid)._img_client_photo);
        }

        [Fact]
        public void Send_checks_gps_for_a_non_admin_then_the_name_then_each_list_in_turn()
        {
            // A non-admin user and no phone latitude: New leaves the position empty, so Send first
            // asks for GPS.
            Set_User("0", "1");
            Phone.Latitude = null;
            string[] lists = { "LT_Sales_Location", "LT_Officer", "LT_Status", "LT_Customer_Type" };
            // Every list is emptied so that each check can fail in turn.
            foreach (var list in lists) Fill(list);
            Start(typeof(LT_Customer_Entry_Activity));
            Click("footer_button_new");
            Click("footer_button_send");
            Assert.Equal("Please add GPS location for customer from GPS button.", Message());
            // Once a latitude is typed, Send asks for confirmation before the name is checked.
            Type("et_latitude", "23.7");
            Click("footer_button_send");
            Click("btn_yes");
            Assert.Equal("Please eneter customer name.", Message());

            string[] messages = { "Please select customer location.", "Please select officer.", "Please select customer status.", "Please select customer type." };
            // Each round fails on list i, then gives that list one entry, so the next round passes
            // it and stops at list i + 1; round 0 stops at location and round 1 at officer.
            for (int i = 0; i < lists.Length; i++)
            {
                Start(typeof(LT_Customer_Entry_Activity));
                Click("footer_button_new");
                Type("et_customer_name", "Check Shop");
                Type("et_latitude", "23.7");
                Click("footer_button_send");
                Click("btn_yes");
                Assert.Equal(messages[i], Message());
                Fill(lists[i], "1", "One");
            }
        }
    }
}
