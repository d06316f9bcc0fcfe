#pragma warning disable 1591
namespace ERP
{
	[global::System.CodeDom.Compiler.GeneratedCodeAttribute("Xamarin.Android.Build.Tasks", "1.0.0.0")]
	public partial class Resource
	{
		public partial class Id
		{
			public const int btn_camera = 2131230721;
			public const int btn_delete = 2131230722;
			public const int btn_download = 2131230723;
			public const int btn_gallery = 2131230724;
			public const int btn_loc_2 = 2131230725;
			public const int btn_loc_delete = 2131230726;
			public const int btn_no = 2131230727;
			public const int btn_remove = 2131230728;
			public const int btn_rotate = 2131230729;
			public const int btn_save = 2131230730;
			public const int btn_search = 2131230731;
			public const int btn_send = 2131230732;
			public const int btn_yes = 2131230733;
			public const int button_camera = 2131230734;
			public const int button_delete = 2131230735;
			public const int button_download = 2131230736;
			public const int button_gallery = 2131230737;
			public const int button_remove = 2131230738;
			public const int button_rotate = 2131230739;
			public const int button_send = 2131230740;
			public const int chk_box_all = 2131230741;
			public const int chk_menu = 2131230742;
			public const int cv_cust_view = 2131230743;
			public const int cv_customer_type = 2131230744;
			public const int cv_distance_setup = 2131230745;
			public const int cv_image_setup = 2131230746;
			public const int cv_sales_location = 2131230747;
			public const int cv_visit_image = 2131230748;
			public const int et_contact_person_desig = 2131230749;
			public const int et_contact_person_email = 2131230750;
			public const int et_contact_person_mobile = 2131230751;
			public const int et_contact_person_name = 2131230752;
			public const int et_customer_address = 2131230753;
			public const int et_customer_email = 2131230754;
			public const int et_customer_mobile = 2131230755;
			public const int et_customer_name = 2131230756;
			public const int et_latitude = 2131230757;
			public const int et_longitude = 2131230758;
			public const int et_remark = 2131230759;
			public const int et_search = 2131230760;
			public const int footer_button_close = 2131230761;
			public const int footer_button_delete = 2131230762;
			public const int footer_button_edit = 2131230763;
			public const int footer_button_new = 2131230764;
			public const int footer_button_send = 2131230765;
			public const int footer_button_undo = 2131230766;
			public const int header_userphoto = 2131230767;
			public const int imageView = 2131230768;
			public const int image_view = 2131230769;
			public const int imageview_left_user_image = 2131230770;
			public const int img_cust_photo = 2131230771;
			public const int img_shop_photo = 2131230772;
			public const int lbl_head = 2131230773;
			public const int lbl_msg = 2131230774;
			public const int llout_setup = 2131230775;
			public const int lout_header_container = 2131230776;
			public const int lout_photo = 2131230777;
			public const int lout_photo_container = 2131230778;
			public const int lv_customer = 2131230779;
			public const int lv_permission = 2131230780;
			public const int map = 2131230781;
			public const int prof_iv_user_image = 2131230782;
			public const int rl_parent = 2131230783;
			public const int root_layout = 2131230784;
			public const int spinner_customer_location = 2131230785;
			public const int spinner_customer_type = 2131230786;
			public const int spinner_officer = 2131230787;
			public const int spinner_status = 2131230788;
			public const int spinner_user = 2131230789;
			public const int tv_cid = 2131230790;
			public const int tv_header_text = 2131230791;
			public const int tv_menu_name = 2131230792;
			public const int tv_msg = 2131230793;
			public const int txt_cust_image = 2131230794;
			public const int txt_cust_view = 2131230795;
			public const int txt_customer_type = 2131230796;
			public const int txt_distance_setup = 2131230797;
			public const int txt_image_setup = 2131230798;
			public const int txt_visit_setup = 2131230799;
			public const int user_image = 2131230800;
		}
		public partial class Layout
		{
			public const int ActivityLT_MainMenu_Sub_Visit_Setup = 2131427329;
			public const int ActivityLT_Web_Menu_Permission = 2131427330;
			public const int AlertLayout_YesNo = 2131427331;
			public const int LT_AdapterPermissionWebMenu = 2131427332;
			public const int LT_Customer_Entry_Layout_2 = 2131427333;
			public const int LT_Customer_Search_Layout = 2131427334;
			public const int LT_Location_LatLng_On_Map_Layout = 2131427335;
			public const int PictureCaptureUpload_Layout = 2131427336;
			public const int Picture_Capture_Upload_SalesOrder_Layout = 2131427337;
			public const int PopUp_YesNo = 2131427338;
		}
	}
}
