/*
 * Shows the app's messages: titled alert dialogs with one OK button, short toasts, and a custom
 * yes / no layout handed back as a builder.
 */
using System;
using Android.App;
using Android.Content;
using Android.Views;
using Android.Widget;

namespace ERP
{
    public class MyMessageForm
    {
        public void Information_Message(Context context, string message)
        {
            Show_Message(context, "Information", message);
        }

        public void Succesfull_Message(Context context, string message)
        {
            Show_Message(context, "Successful", message);
        }

        private void Show_Message(Context context, string title, string message)
        {
            try
            {
                // The OK handler is empty, because the dialog's own button closes it. Any failure,
                // such as a context that cannot host a dialog, is swallowed.
                new AlertDialog.Builder(context).SetTitle(title).SetMessage(message).SetPositiveButton("OK", (s, e) => { }).Show();
            }
            catch (Exception ex)
            {
            }
        }

        public void Information_Message_Toast(Context context, string message)
        {
            // Not guarded like the dialogs, so failures reach the caller.
            Toast.MakeText(context, message, ToastLength.Short).Show();
        }

        /// <summary>
        /// A yes / no dialog of layout PopUp_YesNo: the caller creates it and wires btn_yes and btn_no.
        /// </summary>
        public AlertDialog.Builder PopUp_YesNo(Activity activity, string title, string message)
        {
            AlertDialog.Builder builder = new AlertDialog.Builder(activity);
            // Inflated without a parent, so the layout's root size settings are not applied from
            // the dialog.
            View view = activity.LayoutInflater.Inflate(Resource.Layout.PopUp_YesNo, null);
            view.FindViewById<TextView>(Resource.Id.tv_header_text).Text = title;
            view.FindViewById<TextView>(Resource.Id.tv_msg).Text = message;
            builder.SetView(view);
            return builder;
        }
    }
}
