/*
 * Signs employees in and out through session state: a successful login stores the employee's
 * Sawon_No under USE_LOGIN_KEY and Sawon_Level under USE_LOGIN_LEVEL, and the other controllers
 * send any request lacking USE_LOGIN_KEY back to Login.
 */
using Microsoft.AspNetCore.Mvc;
using Microsoft.AspNetCore.Http;
using BcRead.ViewModel;
using BcRead.DataContext;
using System.Linq;

namespace BcRead.Controllers
{
    public class AccountController : Controller
    {
        [HttpGet]
        public IActionResult Login()
        {
            ViewData["BodyTitle"] = "로그인";
            return View();
        }

        [HttpPost]
        public IActionResult Login(LoginViewModel model)
        {
            if (ModelState.IsValid)
            {
                using (var dbCtx = new MyDbContext())
                {

                    // Both ID and password must match one Code_Sawon row exactly; FirstOrDefault
                    // yields null otherwise, which falls through to the form error below.
                    var member = dbCtx.Code_Sawon.FirstOrDefault(u => u.Sawon_ID.Equals(model.Sawon_ID) && u.Sawon_Pass.Equals(model.Sawon_Pass));
                    if (member != null)
                    {
                        HttpContext.Session.SetInt32("USE_LOGIN_KEY", member.Sawon_No);
                        HttpContext.Session.SetString("USE_LOGIN_LEVEL", member.Sawon_Level);
                        return RedirectToAction("Index", "Home");
                    }
                }
                ModelState.AddModelError(string.Empty, "사용자 ID 혹은 비밀번호가 올바르지 않습니다.");
            }
            return View(model);
        }

        public IActionResult Logout()
        {
            // Removing both keys ends the login; Home/Index then redirects to Login.
            HttpContext.Session.Remove("USE_LOGIN_KEY");
            HttpContext.Session.Remove("USE_LOGIN_LEVEL");

            return RedirectToAction("Index", "Home");
        }

    }
}
