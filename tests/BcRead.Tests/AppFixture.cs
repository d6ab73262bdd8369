using System.Collections.Generic;
using System.Linq;
using System.Net.Http;
using System.Threading.Tasks;
using Microsoft.AspNetCore.Mvc.Testing;
using Xunit;
using BcRead.DataContext;
using BcRead.Models;

namespace BcRead.Tests
{
    [CollectionDefinition("app")]
    public class AppCollection : ICollectionFixture<AppFixture> { }

    /// <summary>
    /// The app as Program and Startup join it, against the database that ConnectionStrings__BcRead
    /// names (.ci/run starts a throwaway MariaDB); one staff login of the tests' own.
    /// </summary>
    public class AppFixture : WebApplicationFactory<Startup>
    {
        public const string SawonId = "test_sawon";
        public const string SawonPass = "test_pass";

        public int SawonNo { get; }

        public AppFixture()
        {
            // Building the host runs Startup, which hands the connection string to MyDbContext.
            CreateClient().Dispose();
            using (var db = new MyDbContext())
            {
                var sawon = db.Code_Sawon.FirstOrDefault(s => s.Sawon_ID == SawonId);
                if (sawon == null)
                {
                    sawon = new Code_Sawon { Sawon_ID = SawonId, Sawon_Name = "테스트", Sawon_Level = "1", Sawon_Pass = SawonPass };
                    db.Add(sawon);
                    db.SaveChanges();
                }
                SawonNo = sawon.Sawon_No;
            }
        }

        public HttpClient Client() =>
            CreateClient(new WebApplicationFactoryClientOptions { AllowAutoRedirect = false });

        public async Task<HttpClient> LoggedIn()
        {
            var client = Client();
            await client.PostAsync("/Account/Login", Form(("Sawon_ID", SawonId), ("Sawon_Pass", SawonPass)));
            return client;
        }

        public static FormUrlEncodedContent Form(params (string Key, string Value)[] fields) =>
            new FormUrlEncodedContent(fields.Select(f => new KeyValuePair<string, string>(f.Key, f.Value)));

        /// <summary>
        /// Puts the item into Code_Item, replacing one with the same code.
        /// </summary>
        public static void AddItem(string code, string name, string size = "1kg", string unit = "ea")
        {
            using (var db = new MyDbContext())
            {
                db.Code_Item.RemoveRange(db.Code_Item.Where(i => i.Item_Code == code));
                db.SaveChanges();
                db.Add(new Code_Item { Item_Code = code, Item_Name = name, Item_Name2 = name, Item_Name3 = name, Item_Size = size, Item_Unit = unit });
                db.SaveChanges();
            }
        }
    }
}
