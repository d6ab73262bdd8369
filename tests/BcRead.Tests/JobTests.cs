/*
 * Drives the app over HTTP through the shared AppFixture, then reads the database directly through
 * MyDbContext to check what each request left behind. Each test uses a client from LoggedIn for
 * the allowed path and a fresh anonymous client from Client() for the same request without a
 * session, which must change nothing or be redirected. All classes in the "app" collection share
 * one fixture and one database, so each test works on its own T- item codes. The SaveAll test
 * empties Inven_Mast and Inven_Temp outright.
 */
using System;
using System.IO;
using System.Linq;
using System.Net;
using System.Net.Http;
using System.Threading.Tasks;
using Microsoft.AspNetCore.Hosting;
using Microsoft.Extensions.DependencyInjection;
using OfficeOpenXml;
using Xunit;
using BcRead.DataContext;
using static BcRead.Tests.AppFixture;

namespace BcRead.Tests
{
    /// <summary>
    /// The jobs that answer without a view: log in, stage, save all, import, export.
    /// </summary>
    [Collection("app")]
    public class JobTests
    {
        /// <summary>
        /// One instance, built once by xUnit and shared with ScreenTests, so database rows persist
        /// between tests.
        /// </summary>
        private readonly AppFixture app;

        public JobTests(AppFixture app)
        {
            this.app = app;
        }

        /// <summary>
        /// The date and gubun are fixed, and the SaveAll test checks the fixed date "2026-12-01" on
        /// every moved row.
        /// </summary>
        private static Task<HttpResponseMessage> Stage(HttpClient client, string code, int quty) =>
            client.PostAsync("/Home/Index", Form(("IT_Date", "2026-12-01"), ("IT_Gubun", "1"), ("IT_Item", code), ("IT_Quty", quty.ToString())));

        [Fact]
        public async Task Login_RightPairGetsSessionAndRedirect_WrongPasswordNone()
        {
            var client = app.Client();
            // Clients from Client() do not follow redirects, so the Location header of each
            // response can be read directly.
            var page = await client.PostAsync("/Account/Login", Form(("Sawon_ID", SawonId), ("Sawon_Pass", "wrong")));
            Assert.Contains("사용자 ID 혹은 비밀번호가 올바르지 않습니다.", await page.Content.ReadAsStringAsync());
            // A failed login sets no session, so the home page still sends this client to the
            // login screen.
            Assert.Equal("/Account/Login", (await client.GetAsync("/")).Headers.Location?.OriginalString);

            var res = await client.PostAsync("/Account/Login", Form(("Sawon_ID", SawonId), ("Sawon_Pass", SawonPass)));
            Assert.Equal(HttpStatusCode.Redirect, res.StatusCode);
            Assert.Equal("/", res.Headers.Location.OriginalString);
            // No Location means "/" was served rather than redirected, which shows the session
            // from the successful post is kept.
            Assert.Null((await client.GetAsync("/")).Headers.Location);
        }

        [Fact]
        public async Task Stage_KnownCodeCopiesItem_UnknownCodeOrNoLoginAddsNoRow()
        {
            AddItem("T-STAGE", "스테이지", "10kg", "box");
            var client = await app.LoggedIn();

            var res = await Stage(client, "T-STAGE", 4);
            Assert.Equal("/", res.Headers.Location?.OriginalString);
            // The unknown code's response is not checked here; the query below asserts that no
            // T-NONE row exists.
            await Stage(client, "T-NONE", 1);
            // Quantity 5 is used only by this anonymous post, so any row with quantity 5 below
            // would mean it was staged.
            Assert.Equal("/Account/Login", (await Stage(app.Client(), "T-STAGE", 5)).Headers.Location?.OriginalString);

            using (var db = new MyDbContext())
            {
                // Earlier runs can leave older T-STAGE rows, so the row with the highest IT_No is
                // taken as the one this run staged.
                var row = db.Inven_Temp.Where(t => t.IT_Item == "T-STAGE").OrderBy(t => t.IT_No).Last();
                Assert.Equal(("스테이지", "10kg", "box", 4), (row.IT_ItemName, row.IT_Size, row.IT_Unit, row.IT_Quty));
                Assert.Matches(@"^\d\d:\d\d:\d\d$", row.IT_Time);
                Assert.False(db.Inven_Temp.Any(t => t.IT_Item == "T-NONE" || t.IT_Quty == 5));
            }
        }

        [Fact]
        public async Task SaveAll_NumbersFromOneOnEmptyLedgerThenAfterHighest_NoLoginMovesNothing()
        {
            using (var db = new MyDbContext())
            {
                // Emptying both tables lets the numbering start at 1 and lets the final Inven_Temp
                // emptiness check hold.
                db.Inven_Mast.RemoveRange(db.Inven_Mast);
                db.Inven_Temp.RemoveRange(db.Inven_Temp);
                db.SaveChanges();
            }
            AddItem("T-SAVE", "저장");
            var client = await app.LoggedIn();

            await Stage(client, "T-SAVE", 1);
            // An anonymous SaveAll returns an empty body, not a redirect, and leaves the staged
            // row in place for the next call.
            Assert.Equal("", await app.Client().GetStringAsync("/Home/SaveAll"));
            Assert.Equal("success", await client.GetStringAsync("/Home/SaveAll"));
            await Stage(client, "T-SAVE", 2);
            await Stage(client, "T-SAVE", 3);
            // Quantities 1, 2 and 3 end up as Ivn_No 1, 2 and 3: the first save numbers from 1 on
            // the empty ledger, and the second continues after the highest number.
            Assert.Equal("success", await client.GetStringAsync("/Home/SaveAll"));

            using (var db = new MyDbContext())
            {
                var rows = db.Inven_Mast.OrderBy(m => m.Ivn_No).ToList();
                Assert.Equal(new[] { (1, 1), (2, 2), (3, 3) }, rows.Select(m => (m.Ivn_No, m.Ivn_Quty)));
                Assert.All(rows, m => Assert.Equal((app.SawonNo, 0, "T-SAVE", "2026-12-01"), (m.Ivn_Sawon, m.Ivn_Ticket, m.Ivn_Item, m.Ivn_Date)));
                Assert.Empty(db.Inven_Temp);
            }
        }

        [Fact]
        public async Task Import_AddsRowsAndReplacesExistingOrRepeatedCode_BadFileAnswersError_NoLoginImportsNothing()
        {
            AddItem("T-IMP1", "옛이름");
            // The workbook's full local path is passed to the import as sFileName.
            var path = Path.Combine(Path.GetTempPath(), "bcread-import-test.xlsx");
            using (var package = new ExcelPackage())
            {
                var sheet = package.Workbook.Worksheets.Add("BarCode");
                sheet.Cells["A1"].Value = "상품코드";
                // Data starts below the header. T-IMP1 exists already with the old name, and
                // T-IMP2 appears twice with different names. Rows shorter than seven cells leave
                // the later columns empty.
                sheet.Cells["A2"].LoadFromArrays(new[]
                {
                    new object[] { "T-IMP1", "새이름", "New", "Moi", "2kg", "box", "메모" },
                    new object[] { "T-IMP2", "첫째" },
                    new object[] { "T-IMP2", "둘째", "Second", "Hai" },
                });
                package.SaveAs(new FileInfo(path));
            }
            var client = await app.LoggedIn();
            var url = "/Import?sFileName=" + Uri.EscapeDataString(path);

            // GetStringAsync fails on any non-2xx status, so this shows an anonymous import
            // answers with an empty body and imports nothing.
            Assert.Equal("", await app.Client().GetStringAsync(url));
            using (var db = new MyDbContext())
            {
                Assert.Equal("옛이름", db.Code_Item.Single(i => i.Item_Code == "T-IMP1").Item_Name);
            }
            Assert.Equal("success", await client.GetStringAsync(url));
            using (var db = new MyDbContext())
            {
                var first = db.Code_Item.Single(i => i.Item_Code == "T-IMP1");
                Assert.Equal(("새이름", "New", "Moi", "2kg", "box", "메모"), (first.Item_Name, first.Item_Name2, first.Item_Name3, first.Item_Size, first.Item_Unit, first.Item_Memo));
                var second = db.Code_Item.Single(i => i.Item_Code == "T-IMP2");
                // Single shows the repeated code produced one row; the later line "둘째" won, and
                // missing cells were stored as "".
                Assert.Equal(("둘째", "", ""), (second.Item_Name, second.Item_Size, second.Item_Memo));
            }

            var error = await client.GetStringAsync("/Import?sFileName=" + Uri.EscapeDataString(path + ".missing"));
            Assert.StartsWith("Some error occured while importing.", error);
        }

        [Fact]
        public async Task ExportThenDownload_GivesEveryItemAndRemovesFile_NoLoginSentToLogin()
        {
            AddItem("T-EXP", "내보내기");
            var client = await app.LoggedIn();
            // Without a session the export is redirected instead of writing the file.
            Assert.Equal(HttpStatusCode.Redirect, (await app.Client().PostAsync("/Item/ExportExcel", null)).StatusCode);

            var json = await (await client.PostAsync("/Item/ExportExcel", null)).Content.ReadAsStringAsync();
            Assert.Contains("\"fileName\":\"ItemList.xlsx\"", json);
            // An anonymous download is also redirected, so the file survives until the logged-in
            // client fetches it.
            Assert.Equal(HttpStatusCode.Redirect, (await app.Client().GetAsync("/Item/Download")).StatusCode);
            var res = await client.GetAsync("/Item/Download");

            using (var package = new ExcelPackage(await res.Content.ReadAsStreamAsync()))
            using (var db = new MyDbContext())
            {
                var sheet = package.Workbook.Worksheets.First();
                Assert.Equal("상품코드", sheet.Cells["A1"].Value);
                // One header row plus one row per item. For example, 40 items give 41 rows.
                Assert.Equal(db.Code_Item.Count() + 1, sheet.Dimension.Rows);
                // Searches data rows 2 to the last row; Single also fails if T-EXP appears more
                // than once.
                var row = Enumerable.Range(2, sheet.Dimension.Rows - 1).Single(r => (string)sheet.Cells[r, 1].Value == "T-EXP");
                Assert.Equal("내보내기", sheet.Cells[row, 2].Value);
            }
            var webRoot = app.Services.GetRequiredService<IWebHostEnvironment>().WebRootPath;
            // After the download, ItemList.xlsx must no longer exist in the web root.
            Assert.False(File.Exists(Path.Combine(webRoot, "ItemList.xlsx")));
        }
    }
}
