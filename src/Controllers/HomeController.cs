/*
 * Records stock movements in two steps: each POST to Index stages one line in Inven_Temp,
 * completed with the item's code, name, size and unit from Code_Item, and SaveAll then copies
 * every staged line into Inven_Mast under new sequential numbers and the signed-in employee,
 * removing each staged line once copied. Every action but Error needs USE_LOGIN_KEY in session.
 */
using Microsoft.AspNetCore.Mvc;
using Microsoft.AspNetCore.Http;
using Microsoft.Extensions.Logging;
using System;
using System.Diagnostics;
using BcRead.Models;
using BcRead.DataContext;
using System.Linq;

namespace BcRead.Controllers
{
    public class HomeController : Controller
    {
        private readonly ILogger<HomeController> _logger;

        public HomeController(ILogger<HomeController> logger)
        {
            _logger = logger;
        }

        public IActionResult Index()
        {
            if (HttpContext.Session.GetInt32("USE_LOGIN_KEY") == null)
            {
                return RedirectToAction("Login", "Account");
            }
            ViewData["BodyTitle"] = "입출고입력";

            return View();
        }

        [HttpPost]
        public IActionResult Index(Inven_Temp model)
        {
            if (HttpContext.Session.GetInt32("USE_LOGIN_KEY") == null)
            {
                return RedirectToAction("Login", "Account");
            }
            using (var dbCtx = new MyDbContext())
            {

                // An unknown item code leaves item null, so nothing is stored and the form comes
                // back with the posted values.
                var item = dbCtx.Code_Item.FirstOrDefault(u => u.Item_Code.Equals(model.IT_Item));
                if (item != null)
                {
                    // The time is kept as text, for example 14:05:09.
                    model.IT_Time = DateTime.Now.ToString("HH:mm:ss");
                    model.IT_Item = item.Item_Code;
                    model.IT_ItemName = item.Item_Name;
                    model.IT_Size = item.Item_Size;
                    model.IT_Unit = item.Item_Unit;
                    dbCtx.Add(model);
                    // Redirecting after a save keeps a browser refresh from posting the same line
                    // twice.
                    if (dbCtx.SaveChanges() > 0)
                        return RedirectToAction("Index", "Home");
                }
                
            }

            return View(model);
        } 

        [HttpGet]
        public string SaveAll(Inven_Mast model)
        {
            if (HttpContext.Session.GetInt32("USE_LOGIN_KEY") == null)
            {
                // This action returns text rather than a view, so a missing login yields an empty
                // string instead of a redirect.
                return "";
            }
            using (var dbCtx = new MyDbContext())
            {
                var list = dbCtx.Inven_Temp.ToList();
                // The int? cast makes Max return null instead of throwing on an empty table, so
                // numbering starts at 1; with a highest Ivn_No of 41 and three staged lines, they
                // get 42, 43 and 44.
                var Max = dbCtx.Inven_Mast.Max(n => (int?)n.Ivn_No) ?? 0;
                foreach (var item in list)
                {
                    Max += 1;
                    model.Ivn_Date = item.IT_Date;
                    model.Ivn_Gubun = item.IT_Gubun;
                    model.Ivn_Item = item.IT_Item;
                    model.Ivn_Quty = item.IT_Quty;
                    model.Ivn_Sawon = HttpContext.Session.GetInt32("USE_LOGIN_KEY").Value;
                    model.Ivn_Ticket = 0;
                    model.Ivn_Time = item.IT_Time;
                    model.Ivn_No = Max;
                    dbCtx.Add(model);
                    // Each copied row is saved before its staged line is removed and saved, so a
                    // failure part way leaves earlier lines moved and later ones still staged.
                    dbCtx.SaveChanges();
                    dbCtx.Inven_Temp.Remove(item);
                    dbCtx.SaveChanges();
                }
                return "success";

             }
        }

        [ResponseCache(Duration = 0, Location = ResponseCacheLocation.None, NoStore = true)]
        public IActionResult Error()
        {
            return View(new ErrorViewModel { RequestId = Activity.Current?.Id ?? HttpContext.TraceIdentifier });
        }
    }
}
