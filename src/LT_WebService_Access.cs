/*
 * Wraps the calls to the ERP web service: every public method hands its object and method name to
 * Post, which does the HTTP exchange. Post_Result and Post_List turn any failure into a value, so
 * no exception reaches the callers. They get a failed Result_BO or an empty list instead.
 */
using System;
using System.Collections.Generic;
using System.Net.Http;
using System.Text;
using System.Threading.Tasks;
using BO;
using BusinessObject;
using Newtonsoft.Json;

namespace ERP
{
    /// <summary>
    /// The company's ERP web service: each method posts its object as JSON to &lt;_base_url&gt;api/&lt;method name&gt;.
    /// </summary>
    public class LT_WebService_Access
    {
        /// <summary>
        /// The app's one setting: where the web service is.
        /// </summary>
        public static string _base_url = "http://localhost:5080/";

        /// <summary>
        /// One client is shared by all instances and all calls.
        /// </summary>
        private static readonly HttpClient _client = new HttpClient();

        private async Task<T> Post<T>(string method, object bo)
        {
            StringContent content = new StringContent(JsonConvert.SerializeObject(bo), Encoding.UTF8, "application/json");
            HttpResponseMessage response = await _client.PostAsync(_base_url + "api/" + method, content);
            // A non-success status throws here, and the two wrappers below catch it.
            response.EnsureSuccessStatusCode();
            // Fields missing from the reply stay at their default values.
            return JsonConvert.DeserializeObject<T>(await response.Content.ReadAsStringAsync());
        }

        private async Task<Result_BO> Post_Result(string method, object bo)
        {
            try
            {
                return await Post<Result_BO>(method, bo);
            }
            catch (Exception ex)
            {
                return new Result_BO { _Result = false, _Message = ex.Message };
            }
        }

        private async Task<List<T>> Post_List<T>(string method, object bo)
        {
            try
            {
                // A body of JSON null also gives an empty list, so callers cannot tell a failure
                // from no matching rows.
                return await Post<List<T>>(method, bo) ?? new List<T>();
            }
            catch (Exception ex)
            {
                return new List<T>();
            }
        }

        public Task<List<LT_Customer_BO>> Get_Lt_Customer_Info_New(LT_Customer_BO bo)
        {
            return Post_List<LT_Customer_BO>("Get_Lt_Customer_Info_New", bo);
        }

        public Task<Result_BO> Set_LT_Customer_Ins_Upd_Del(LT_Customer_BO bo)
        {
            return Post_Result("Set_LT_Customer_Ins_Upd_Del", bo);
        }

        public Task<Result_BO> Set_Customer_Photos(Client_Photo_BO bo)
        {
            return Post_Result("Set_Customer_Photos", bo);
        }

        public Task<Result_BO> Set_SalesOrder_Photos(Client_Photo_BO bo)
        {
            return Post_Result("Set_SalesOrder_Photos", bo);
        }

        public Task<List<Master_BO>> Get_Web_Menu_Permission(LT_User_BO bo)
        {
            return Post_List<Master_BO>("Get_Web_Menu_Permission", bo);
        }

        public Task<Result_BO> Set_Web_Menu_Permission(User_Access_BO bo)
        {
            return Post_Result("Set_Web_Menu_Permission", bo);
        }
    }
}
