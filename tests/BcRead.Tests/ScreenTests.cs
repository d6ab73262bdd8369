/*
 * Requests each screen through the shared fixture and checks the rendered HTML for form field
 * names, validation messages and search results. Data is seeded directly through MyDbContext or
 * AddItem. This class shares one fixture and database with JobTests through the "app" collection,
 * so it uses its own T- codes and ledger dates in 2031.
 */
using System.Linq;
using System.Net;
using System.Threading.Tasks;
using Xunit;
using BcRead.DataContext;
using BcRead.Models;
using static BcRead.Tests.AppFixture;

namespace BcRead.Tests
{
    /// <summary>
    /// The screens, rendered through their views.
    /// </summary>
    [Collection("app")]
    public class ScreenTests
    {
        private readonly AppFixture app;

        public ScreenTests(AppFixture app)
        {
            this.app = app;
        }

        [Fact]
        public async Task Login_BeforeLoginSendsThere_EmptyFieldShowsItsMessage()
        {
            var client = app.Client();
            // The anonymous client does not follow redirects, so the redirect to the login page
            // can be read directly.
            Assert.Equal("/Account/Login", (await client.GetAsync("/")).Headers.Location?.OriginalString);

            // An empty ID with a valid password shows the ID-specific message rather than the
            // wrong-pair one.
            var page = await client.PostAsync("/Account/Login", Form(("Sawon_ID", ""), ("Sawon_Pass", SawonPass)));
            Assert.Contains("사용자 ID 를 입력하세요.", await page.Content.ReadAsStringAsync());
        }

        [Fact]
        public async Task EachScreen_AfterLogin_RendersItsForm()
        {
            var client = await app.LoggedIn();
            // Each path is paired with a field that its form must contain as a name attribute.
            foreach (var (path, field) in new[] { ("/", "IT_Item"), ("/Inven/Index", "IvnDate1"), ("/Item/ItemView", "ItemName2"), ("/Item/ItemAdd", "Item_Name3") })
            {
                var res = await client.GetAsync(path);
                Assert.Equal(HttpStatusCode.OK, res.StatusCode);
                Assert.Contains($"name=\"{field}\"", await res.Content.ReadAsStringAsync());
            }
        }

        [Fact]
        public async Task LedgerSearch_ShowsRowsOfDatesAndGubunOnly()
        {
            AddItem("T-LED1", "원장하나");
            AddItem("T-LED2", "원장둘");
            AddItem("T-LED3", "원장셋");
            using (var db = new MyDbContext())
            {
                // Two January rows with gubun 0 and 1, and one February row outside the searched
                // range.
                db.AddRange(
                    new Inven_Mast { Ivn_Date = "2031-01-05", Ivn_Time = "09:00:00", Ivn_Item = "T-LED1", Ivn_Gubun = "0", Ivn_Quty = 1 },
                    new Inven_Mast { Ivn_Date = "2031-01-06", Ivn_Time = "09:00:00", Ivn_Item = "T-LED2", Ivn_Gubun = "1", Ivn_Quty = 1 },
                    new Inven_Mast { Ivn_Date = "2031-02-01", Ivn_Time = "09:00:00", Ivn_Item = "T-LED3", Ivn_Gubun = "0", Ivn_Quty = 1 });
                db.SaveChanges();
            }
            var client = await app.LoggedIn();

            var html = await client.GetStringAsync("/Inven/Index?IvnDate1=2031-01-01&IvnDate2=2031-01-31&IvnGubun=0");
            Assert.Contains("원장하나", html);
            Assert.DoesNotContain("원장둘", html);
            Assert.DoesNotContain("원장셋", html);

            // With IvnGubun=2, both the gubun 0 and gubun 1 January rows appear, while the
            // February row still falls outside the dates.
            html = await client.GetStringAsync("/Inven/Index?IvnDate1=2031-01-01&IvnDate2=2031-01-31&IvnGubun=2");
            Assert.Contains("원장하나", html);
            Assert.Contains("원장둘", html);
            Assert.DoesNotContain("원장셋", html);
        }

        [Fact]
        public async Task CatalogueSearch_ShowsItemsWhoseNameContainsText()
        {
            AddItem("T-CAT1", "카탈로그사과");
            AddItem("T-CAT2", "카탈로그배");
            var client = await app.LoggedIn();

            // "그사" spans the join inside "카탈로그사과" but does not occur in "카탈로그배", so only T-CAT1
            // matches.
            var html = await client.GetStringAsync("/Item/ItemView?ItemName=" + WebUtility.UrlEncode("그사") + "&ItemName2=&Sload=1");
            Assert.Contains("T-CAT1", html);
            Assert.DoesNotContain("T-CAT2", html);
        }

        [Fact]
        public async Task ItemAdd_SavesAndRedirects_MissingNameShowsMessageAndSavesNothing()
        {
            using (var db = new MyDbContext())
            {
                // Clearing both codes first lets the Single and Any checks below hold on a rerun.
                db.Code_Item.RemoveRange(db.Code_Item.Where(i => i.Item_Code == "T-ADD1" || i.Item_Code == "T-ADD2"));
                db.SaveChanges();
            }
            var client = await app.LoggedIn();

            var res = await client.PostAsync("/Item/ItemAdd", Form(("Item_Code", "T-ADD1"), ("Item_Name", "추가"), ("Item_Name2", "Add"),
                ("Item_Name3", "Them"), ("Item_Size", "1kg"), ("Item_Unit", "ea"), ("Item_Memo", "")));
            // The redirect target is the relative path "ItemView".
            Assert.Equal("ItemView", res.Headers.Location?.OriginalString);

            var page = await client.PostAsync("/Item/ItemAdd", Form(("Item_Code", "T-ADD2"), ("Item_Name", ""), ("Item_Name2", "Add"), ("Item_Name3", "Them")));
            // A blank Item_Name fails model validation, so the form is shown again with the
            // message and nothing is saved.
            Assert.Contains("The Item_Name field is required.", await page.Content.ReadAsStringAsync());

            using (var db = new MyDbContext())
            {
                Assert.Equal("추가", db.Code_Item.Single(i => i.Item_Code == "T-ADD1").Item_Name);
                Assert.False(db.Code_Item.Any(i => i.Item_Code == "T-ADD2"));
            }
        }

        [Fact]
        public async Task Logout_EndsTheSession()
        {
            var client = await app.LoggedIn();
            Assert.Null((await client.GetAsync("/")).Headers.Location);

            await client.GetAsync("/Account/Logout");
            // After logout, the same client is sent back to the login page.
            Assert.Equal("/Account/Login", (await client.GetAsync("/")).Headers.Location?.OriginalString);
        }

        [Fact]
        public async Task ErrorPage_RendersWithRequestId()
        {
            // GetStringAsync fails on a redirect, so this shows the error page is served without a
            // login.
            var html = await app.Client().GetStringAsync("/Home/Error");
            Assert.Contains("Request ID:", html);
        }
    }
}
