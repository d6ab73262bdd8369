/*
 * Maintains the Code_Item table: searching and listing items, adding one, importing a spreadsheet
 * with EPPlus and exporting the table to one. Export and download run as a pair over a single file
 * under the web root: ExportExcel writes ItemList.xlsx and returns its name as JSON, and Download
 * then reads, deletes and sends it, so each export can be downloaded once. Import reads the same
 * seven columns that export writes, and each sheet row replaces any item with the same code. Every
 * action except the GET ItemAdd checks USE_LOGIN_KEY in session first.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Microsoft.AspNetCore.Mvc;
using Microsoft.AspNetCore.Mvc.Rendering;
using Microsoft.AspNetCore.Http;
using System.Net;
using System.IO;

using OfficeOpenXml;

using BcRead.DataContext;
using BcRead.Models;
using BcRead.ViewModel;
using Microsoft.AspNetCore.Hosting;


namespace BcRead.Controllers
{
    public class ItemController : Controller
    {
        [Obsolete]
        public readonly IHostingEnvironment _hostingEnvironment;
        /// <summary>
        /// Set in the constructor to the same values for every instance, so all requests write and
        /// read one shared file.
        /// </summary>
        public string _fileName;
        public string _filePath;

        [Obsolete]
        public ItemController(IHostingEnvironment hostingEnvironment)
        {
            _hostingEnvironment = hostingEnvironment;
            _fileName = "ItemList.xlsx";
            _filePath = string.Format("{0}/{1}", _hostingEnvironment.WebRootPath, _fileName);
        }


        public IActionResult ItemView(string ItemName, string ItemName2, string Sload)
        {
            ViewData["BodyTitle"] = "상품코드관리";
            if (HttpContext.Session.GetInt32("USE_LOGIN_KEY") == null)
            {
                return RedirectToAction("Login", "Account");
            }
            // A non-null Sload runs the search; without it the page opens with no list.
            if (Sload != null)
            {
                using (var dbCtx = new MyDbContext())
                {
                    // Filters are added to the database query, so only matching rows are fetched,
                    // sorted by item code.
                    var q = dbCtx.Code_Item.Select(m => m);

                    if (!String.IsNullOrEmpty(ItemName))
                    {
                        q = q.Where(s => s.Item_Name.Contains(ItemName));
                    }
                    if (!String.IsNullOrEmpty(ItemName2))
                    {
                        q = q.Where(s => s.Item_Name2.Contains(ItemName2));
                    }
                    q = q.OrderBy(s => s.Item_Code);

                    // ItemViews is materialized here, while dbCtx is still open.
                    var vm = new CodeItemView()
                    {
                        ItemLists = new SelectList(q),
                        ItemViews = q.ToList()
                    };

                    return View(vm);
                }
            }
            else { return View(); }
        }

        /// <summary>
        /// The GET form itself does not check the session; the POST below does.
        /// </summary>
        public IActionResult ItemAdd()
        {
            ViewData["BodyTitle"] = "상품코드추가";
            return View();
        }

        [HttpPost]
        public IActionResult ItemAdd(Code_Item model)
        {
            if (HttpContext.Session.GetInt32("USE_LOGIN_KEY") == null)
            {
                return RedirectToAction("Login", "Account");
            }
            if (ModelState.IsValid)
            {
                using (var dbCtx = new MyDbContext())
                {
                    dbCtx.Add(model);
                    // The relative redirect resolves against the current /Item/ path, landing on
                    // ItemView with no search parameters.
                    if (dbCtx.SaveChanges() > 0)
                        return Redirect("ItemView");
                    // Reached only when SaveChanges reports no rows written; invalid input skips
                    // straight to redisplaying the form.
                    ModelState.AddModelError(string.Empty, "게시물을 저장할 수 없습니다.");
                }
            }
            return View(model);
        }


        /// <summary>
        /// The attribute route maps this action to /Import at the site root rather than under
        /// /Item.
        /// </summary>
        [HttpGet]
        [Route("Import")]
        public string Import(string sFileName, Code_Item model)
        {
            if (HttpContext.Session.GetInt32("USE_LOGIN_KEY") == null)
            {
                return "";
            }
            // sFileName is a backslash-separated path: every segment but the last is URL-decoded
            // and rejoined with backslashes as the directory, and the last is the file name as
            // given; for example a%20b\c\Items.xlsx gives directory a b\c and file Items.xlsx.
            string sFileDir = "";
            if (sFileName != null)
            {
                var pathParts = sFileName.Split('\\');
                for (int i = 0; i < pathParts.Length - 1; i++)
                {
                    if (i == 0)
                    {
                        sFileDir = WebUtility.UrlDecode(pathParts[i]);
                    }
                    else
                    {
                        sFileDir = sFileDir + "\\" + WebUtility.UrlDecode(pathParts[i]);
                    }
                }
                // With no backslash the loop does nothing, sFileDir stays empty and Path.Combine
                // returns the bare file name, resolved against the process's current directory.
                string sFile = pathParts[pathParts.Length - 1];
                var file = new FileInfo(Path.Combine(sFileDir, sFile));
                try
                {
                    using (ExcelPackage package = new ExcelPackage(file))
                    {
                        // Only the first worksheet is read; a workbook without sheets throws here
                        // and the error text is returned below.
                        var worksheet = package.Workbook.Worksheets.First();

                        // Dimension is the used range; the loop treats its row count as the last
                        // row number, which matches when the used range starts at row 1, and an
                        // empty sheet has no Dimension and ends in the catch.
                        int rowCount = worksheet.Dimension.Rows;

                        using (var dbCtx = new MyDbContext())
                        {
                            // Row 1 holds the headers, as ExportExcel writes them.
                            for (int row = 2; row <= rowCount; row++)
                            {
                                // A fresh entity per row keeps each row its own insert.
                                model = new Code_Item();
                                // Columns 1 to 7 map to code, three names, size, unit and memo,
                                // the order ExportExcel uses.
                                for (int col = 1; col <= 7; col++)
                                {
                                    if (col == 1)
                                    {
                                        // The code cell is read without a null check, so a blank
                                        // code throws, ending the import with an error while
                                        // earlier rows stay saved.
                                        var sItem = worksheet.Cells[row, col].Value.ToString();
                                        // SingleOrDefault throws if the code occurs more than
                                        // once; a single existing row is marked for deletion so
                                        // this row replaces it at SaveChanges.
                                        var item = dbCtx.Code_Item.SingleOrDefault(n => n.Item_Code == sItem);
                                        if (item != null)
                                            dbCtx.Code_Item.Remove(item);
                                        model.Item_Code = worksheet.Cells[row, col].Value.ToString();
                                    }
                                    else if (col == 2)
                                    {
                                        // Blank cells in columns 2 to 7 become empty strings, not
                                        // null.
                                        if (worksheet.Cells[row, col].Value == null)
                                        {
                                            model.Item_Name = "";
                                        }
                                        else
                                        {
                                            model.Item_Name = worksheet.Cells[row, col].Value.ToString();
                                        }
                                    }
                                    else if (col == 3)
                                    {
                                        if (worksheet.Cells[row, col].Value == null)
                                        {
                                            model.Item_Name2 = "";
                                        }
                                        else
                                        {
                                            model.Item_Name2 = worksheet.Cells[row, col].Value.ToString();
                                        }
                                    }
                                    else if (col == 4)
                                    {
                                        if (worksheet.Cells[row, col].Value == null)
                                        {
                                            model.Item_Name3 = "";
                                        }
                                        else
                                        {
                                            model.Item_Name3 = worksheet.Cells[row, col].Value.ToString();
                                        }
                                    }
                                    else if (col == 5)
                                    {
                                        if (worksheet.Cells[row, col].Value == null)
                                        {
                                            model.Item_Size = "";
                                        }
                                        else
                                        {
                                            model.Item_Size = worksheet.Cells[row, col].Value.ToString();
                                        }
                                    }
                                    else if (col == 6)
                                    {
                                        if (worksheet.Cells[row, col].Value == null)
                                        {
                                            model.Item_Unit = "";
                                        }
                                        else
                                        {
                                            model.Item_Unit = worksheet.Cells[row, col].Value.ToString();
                                        }
                                    }
                                    else if (col == 7)
                                    {
                                        if (worksheet.Cells[row, col].Value == null)
                                        {
                                            model.Item_Memo = "";
                                        }
                                        else
                                        {
                                            model.Item_Memo = worksheet.Cells[row, col].Value.ToString();
                                        }
                                    }

                                }
                                dbCtx.Add(model);
                                // Saving each row on its own commits rows one by one, so a failure
                                // leaves the earlier ones in the table.
                                dbCtx.SaveChanges();
                            }

                            return "success";
                        }
                    }
                }
                catch (Exception ex)
                {
                    // Errors come back as text in a normal response rather than as an error
                    // status.
                    return "Some error occured while importing." + ex.Message;
                }
            }
            // A missing sFileName returns an empty string, the same as no login.
            return "";
        }

        [HttpPost]
        public ActionResult ExportExcel()
        {
            if (HttpContext.Session.GetInt32("USE_LOGIN_KEY") == null)
            {
                return RedirectToAction("Login", "Account");
            }
            using (var dbCtx = new MyDbContext())
            {
                var codeItems = dbCtx.Code_Item.ToList();
                // Header texts for columns A to G, in the order the import reads them.
                var columnsDefination = new List<string>()
                {
                    "상품코드","상품명(한국어)","상품명(영어)","상품명(베트남어)","규격","단위","메모"
                };

                using (var package = new ExcelPackage())
                {
                    var worksheet = package.Workbook.Worksheets.Add("BarCode");

                    // Bold, solid white fill on the header row, A1 to G1 for the seven headers.
                    using (var range = worksheet.Cells[1, 1, 1, columnsDefination.Count])
                    {

                        range.Style.Font.Bold = true;
                        range.Style.Fill.PatternType = OfficeOpenXml.Style.ExcelFillStyle.Solid;
                        range.Style.Fill.BackgroundColor.SetColor(System.Drawing.Color.White);
                    }
                    for (int i = 0; i < columnsDefination.Count(); i++)
                    {
                        worksheet.Cells[1, i + 1].Value = columnsDefination[i];
                    }

                    // Item rows start below the header, one per Code_Item row in the order they
                    // were loaded.
                    int irow = 2;

                    foreach (var x in codeItems)
                    {
                        worksheet.Cells["A" + irow.ToString()].Value = x.Item_Code;
                        worksheet.Cells["B" + irow.ToString()].Value = x.Item_Name;
                        worksheet.Cells["C" + irow.ToString()].Value = x.Item_Name2;
                        worksheet.Cells["D" + irow.ToString()].Value = x.Item_Name3;
                        worksheet.Cells["E" + irow.ToString()].Value = x.Item_Size;
                        worksheet.Cells["F" + irow.ToString()].Value = x.Item_Unit;
                        worksheet.Cells["G" + irow.ToString()].Value = x.Item_Memo;

                        irow += 1;
                    }

                    // FileMode.Create overwrites any earlier export at the same path.
                    using (var fs = new FileStream(_filePath, FileMode.Create, FileAccess.ReadWrite))
                    {
                        package.SaveAs(fs);
                    }

                    string result = "you can return the errors here!";

                    // The JSON carries only the file name; the file itself is sent by Download.
                    return Json(new { fileName = _fileName, errorMessage = result });
                }
            }
        }

        [HttpGet]
        public ActionResult Download()
        {
            if (HttpContext.Session.GetInt32("USE_LOGIN_KEY") == null)
            {
                return RedirectToAction("Login", "Account");
            }
            // The file is read fully into memory and deleted before sending, so a second Download
            // without a new export fails because the file no longer exists.
            byte[] fileBytes = System.IO.File.ReadAllBytes(_filePath);
            System.IO.File.Delete(_filePath);
            // Sent with the older Excel MIME type and ItemList.xlsx as the download name.
            return File(fileBytes, "application/vnd.ms-excel", _fileName);
        }

    }
}
