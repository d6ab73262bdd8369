/*
 * Searches stock movement history: Index joins every Inven_Mast row to its Code_Item row by item
 * code and narrows the result by each search field that was filled in, ordering by date then
 * movement number. Both tables are loaded whole, so the join, filters and sort run in memory.
 */
using System;
using System.Linq;
using Microsoft.AspNetCore.Mvc;
using Microsoft.AspNetCore.Http;
using BcRead.DataContext;
using System.Data;
using BcRead.Models;
using BcRead.ViewModel;

namespace BcRead.Controllers
{
    public class InvenController : Controller
    {

        public IActionResult Index(string IvnDate1, string IvnDate2, string IvnItem, string IvnItemName, string IvnSize, string IvnUnit, string IvnGubun)
        {
            ViewData["BodyTitle"] = "상품코드관리";
            if (HttpContext.Session.GetInt32("USE_LOGIN_KEY") == null)
            {
                return RedirectToAction("Login", "Account");
            }
            // With neither date given the page opens without results and runs no query, even if
            // other fields were filled.
            if (IvnDate1 == null && IvnDate2 == null) { return View(); }
            using (var dbCtx = new MyDbContext())
            {
                var invenMasts = dbCtx.Inven_Mast.ToList();
                var codeItems = dbCtx.Code_Item.ToList();

                // Movements whose item code has no Code_Item row are left out by this inner join.
                var q = invenMasts.Join(codeItems, m => m.Ivn_Item, c => c.Item_Code, (m, c) => new InvenView() { InvenMast = m, CodeItem = c });

                if (!string.IsNullOrEmpty(IvnDate1))
                {
                    // Dates are compared as text, so the bounds must be written in the same format
                    // as Ivn_Date for the range to hold.
                    q = q.Where(s => s.InvenMast.Ivn_Date.CompareTo(IvnDate1) >= 0);
                }
                if (!string.IsNullOrEmpty(IvnDate2))
                {
                    q = q.Where(s => s.InvenMast.Ivn_Date.CompareTo(IvnDate2) <= 0);
                }
                if (!string.IsNullOrEmpty(IvnItem))
                {
                    q = q.Where(s => s.InvenMast.Ivn_Item.Contains(IvnItem));
                }
                if (!string.IsNullOrEmpty(IvnItemName))
                {
                    q = q.Where(s => s.CodeItem.Item_Name.Contains(IvnItemName));
                }
                if (!string.IsNullOrEmpty(IvnSize))
                {
                    q = q.Where(s => s.CodeItem.Item_Size.Contains(IvnSize));
                }
                if (!string.IsNullOrEmpty(IvnUnit))
                {
                    q = q.Where(s => s.CodeItem.Item_Unit.Contains(IvnUnit));
                }
                // A Gubun of "2" applies no filter here, so all Ivn_Gubun values are listed.
                if (!string.IsNullOrEmpty(IvnGubun) && IvnGubun != "2")
                {
                    q = q.Where(s => s.InvenMast.Ivn_Gubun == IvnGubun);
                }
                q = q.OrderBy(s => s.InvenMast.Ivn_Date)
                     .ThenBy(s => s.InvenMast.Ivn_No);


                // q is enumerated by the view after dbCtx is disposed, which works because both
                // sources were already loaded into lists.
                return View(q);
            }
        }
    }
}
