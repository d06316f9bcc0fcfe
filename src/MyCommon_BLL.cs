using System;
using System.Data;
using System.IO;
using Android.App;
using Android.Content;
using Android.Widget;
using BO;

namespace ERP
{
    public class MyCommon_BLL
    {
        /// <summary>
        /// Shows the logged-in user's photo from the local user row; a user with no photo leaves the view as it is.
        /// </summary>
        public void Set_Login_User_Image(ImageView image_view)
        {
            try
            {
                LT_User_Access_BO _me = new DataBase().LT_User_Own_Info_Select();
                if (_me._user_photo != null && _me._user_photo.Length > 0)
                {
                    new ImageHelper().Set_Image_Byte_To_ImageView(_me._user_photo, image_view);
                }
            }
            catch (Exception ex)
            {
            }
        }

        /// <summary>
        /// "1" or "true" in any letter case is true; anything else, null included, is false.
        /// </summary>
        public bool Convert_Bool_Value(string value)
        {
            return value != null && (value.Trim() == "1" || value.Trim().Equals("true", StringComparison.OrdinalIgnoreCase));
        }

        public int Convert_Integer_Value(string value)
        {
            int result;
            return int.TryParse(value, out result) ? result : 0;
        }

        public ProgressDialog Get_ProgressDialog(Context context, string message)
        {
            ProgressDialog prodialog = new ProgressDialog(context);
            prodialog.SetMessage(message);
            prodialog.SetCancelable(false);
            return prodialog;
        }

        /// <summary>
        /// The server's address of customer picture image_no, e.g. "C15_1" gives ".../Images/Customer/C15_1.JPG".
        /// </summary>
        public string Get_Customer_Image_URL(string image_no)
        {
            return LT_WebService_Access._base_url + "Images/Customer/" + image_no + ".JPG";
        }

        /// <summary>
        /// The table's rows as the XML text that DataTable.WriteXml writes, which the server reads back.
        /// </summary>
        public string Get_XmlString_From_DataTable(DataTable dt)
        {
            if (string.IsNullOrEmpty(dt.TableName))
            {
                dt.TableName = "dt";
            }
            using (StringWriter sw = new StringWriter())
            {
                dt.WriteXml(sw);
                return sw.ToString();
            }
        }
    }
}
