// Stand-in for the company's ERP web service: a working replacement (not the real service), data kept in memory.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text.Json;
using System.Text.Json.Nodes;
using System.Xml.Linq;
using Microsoft.AspNetCore.Builder;
using Microsoft.AspNetCore.Http;

Program.Create(args).Run();

public partial class Program
{
    // The server's own web menus (code, name).
    static readonly (string Code, string Name)[] WebMenus =
    {
        ("1", "Customer Report"), ("2", "Visit Report"), ("3", "Sales Order"), ("4", "Collection"), ("5", "Dashboard"),
    };

    // Fields of a customer that an update (_op "2") must not overwrite.
    static readonly HashSet<string> KeptOnUpdate = new HashSet<string>
    {
        "_cid", "_ref", "_st", "_st_a", "_img_client_photo", "_img_shop_photo", "_byte_client_photo", "_byte_shop_photo",
    };

    public static WebApplication Create(string[] args)
    {
        var app = WebApplication.CreateBuilder(args).Build();

        // In-memory data, one set per app.
        var gate = new object();
        var customers = new List<JsonObject>();
        int lastRef = 0;
        var customerImages = new Dictionary<string, byte[]>(StringComparer.OrdinalIgnoreCase);
        var salesOrderImages = new Dictionary<string, byte[]>(StringComparer.OrdinalIgnoreCase);
        var permissions = new Dictionary<string, HashSet<string>>();

        app.MapPost("/api/Set_LT_Customer_Ins_Upd_Del", (JsonObject c) =>
        {
            lock (gate)
            {
                string op = Field(c, "_op");
                if (op == "1")
                {
                    string refNo = "C" + (++lastRef);
                    var rec = (JsonObject)c.DeepClone();
                    rec["_cid"] = refNo;
                    rec["_ref"] = refNo;
                    rec["_st_a"] = Field(c, "_st");
                    rec["_st"] = "UNLOCK";
                    rec["_img_client_photo"] = "2";
                    rec["_img_shop_photo"] = "2";
                    rec["_byte_client_photo"] = null;
                    rec["_byte_shop_photo"] = null;
                    customers.Add(rec);
                    return Result(true, "Record has been saved successfully. Ref No: " + refNo, refNo);
                }
                if (op != "2" && op != "3" && op != "4" && op != "5")
                    return Result(false, "Unknown operation.");

                string cid = Field(c, "_cid");
                var found = customers.FirstOrDefault(r => Field(r, "_cid") == cid);
                if (found == null)
                    return Result(false, "Customer not found.", cid);

                switch (op)
                {
                    case "2":
                        foreach (var p in c.Where(p => !KeptOnUpdate.Contains(p.Key)).ToList())
                            found[p.Key] = p.Value?.DeepClone();
                        found["_st_a"] = Field(c, "_st");
                        return Result(true, "Record has been updated successfully.", cid);
                    case "3":
                        customers.Remove(found);
                        return Result(true, "Record has been deleted successfully.", cid);
                    case "4":
                        found["_st"] = "LOCK";
                        return Result(true, "Record has been locked successfully.", cid);
                    default:
                        found["_st"] = "UNLOCK";
                        return Result(true, "Record has been unlocked successfully.", cid);
                }
            }
        });

        app.MapPost("/api/Get_Lt_Customer_Info_New", (JsonObject key) =>
        {
            lock (gate)
            {
                string cc = Field(key, "_cc") ?? "", cid = Field(key, "_cid"), name = Field(key, "_cnm") ?? "";
                var list = customers.Where(r => (Field(r, "_cc") ?? "") == cc).Where(r => string.IsNullOrWhiteSpace(cid)
                    ? (Field(r, "_cnm") ?? "").Contains(name, StringComparison.OrdinalIgnoreCase)
                    : Field(r, "_cid") == cid);
                return Results.Json(new JsonArray(list.Select(r => (JsonNode)r.DeepClone()).ToArray()));
            }
        });

        app.MapPost("/api/Set_Customer_Photos", (JsonObject p) =>
        {
            lock (gate)
            {
                var answer = SavePhoto(p, customerImages, out string flag);
                string field = Field(p, "_image_id") switch { "1" => "_img_client_photo", "2" => "_img_shop_photo", _ => null };
                var customer = customers.FirstOrDefault(r => Field(r, "_cid") == Field(p, "_cid"));
                if (flag != null && field != null && customer != null)
                    customer[field] = flag;
                return answer;
            }
        });

        app.MapPost("/api/Set_SalesOrder_Photos", (JsonObject p) =>
        {
            lock (gate) return SavePhoto(p, salesOrderImages, out _);
        });

        app.MapGet("/Images/Customer/{file}", (string file) => { lock (gate) return Picture(customerImages, file); });
        app.MapGet("/Images/SalesOrder/{file}", (string file) => { lock (gate) return Picture(salesOrderImages, file); });

        app.MapPost("/api/Get_Web_Menu_Permission", (JsonObject u) =>
        {
            lock (gate)
            {
                permissions.TryGetValue(Field(u, "_id") ?? "", out var allowed);
                var menus = WebMenus.Select(m => (JsonNode)new JsonObject
                {
                    ["_Code"] = m.Code,
                    ["_Name"] = m.Name,
                    ["_Yes"] = allowed != null && allowed.Contains(m.Code) ? "True" : "False",
                });
                return Results.Json(new JsonArray(menus.ToArray()));
            }
        });

        app.MapPost("/api/Set_Web_Menu_Permission", (JsonObject a) =>
        {
            string xml = Field(a, "_xml_str");
            var codes = new HashSet<string>();
            if (!string.IsNullOrWhiteSpace(xml))
            {
                try
                {
                    foreach (var uc in XDocument.Parse(xml).Descendants().Where(e => e.Name.LocalName == "uc"))
                        codes.Add(uc.Value.Trim());
                }
                catch (System.Xml.XmlException e)
                {
                    return Result(false, "Permission list could not be read: " + e.Message);
                }
            }
            lock (gate) permissions[Field(a, "_User_Id") ?? ""] = codes;
            return Result(true, "Permission has been saved successfully.");
        });

        return app;
    }

    // Stores (_photo_yesno "1") or deletes ("2") a picture; flag is the customer flag to set, or null on failure.
    static IResult SavePhoto(JsonObject p, Dictionary<string, byte[]> store, out string flag)
    {
        flag = null;
        string file = Field(p, "_image_file_nm");
        if (string.IsNullOrWhiteSpace(file))
            return Result(false, "Image file name is missing.");
        switch (Field(p, "_photo_yesno"))
        {
            case "1":
                byte[] bytes;
                try { bytes = string.IsNullOrEmpty(Field(p, "_img_byte")) ? null : Convert.FromBase64String(Field(p, "_img_byte")); }
                catch (FormatException) { bytes = null; }
                if (bytes == null || bytes.Length == 0)
                    return Result(false, "No picture was sent.");
                store[file] = bytes;
                flag = "1";
                return Result(true, "Picture has been saved successfully.");
            case "2":
                store.Remove(file);
                flag = "2";
                return Result(true, "Picture has been deleted successfully.");
            default:
                return Result(false, "Unknown photo option.");
        }
    }

    static IResult Picture(Dictionary<string, byte[]> store, string file) =>
        store.TryGetValue(file, out var bytes) ? Results.File(bytes, "image/jpeg") : Results.NotFound();

    static IResult Result(bool ok, string message, string refNo = null) =>
        Results.Json(new JsonObject { ["_Result"] = ok, ["_Message"] = message, ["_Ref_No"] = refNo });

    // A field as a string (numbers and booleans as their JSON text); null when null or absent.
    static string Field(JsonObject o, string key) => o[key] is JsonValue v
        ? (v.GetValueKind() == JsonValueKind.String ? v.GetValue<string>() : v.ToJsonString())
        : null;
}
