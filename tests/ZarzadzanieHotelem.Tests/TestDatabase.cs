using System.Data.Entity;
using System.Linq;
using Xunit;
using ZarzadzanieHotelem.Model.Database;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace ZarzadzanieHotelem.Tests
{
    /// <summary>
    /// The program's start as App does it: its initializer, and the first query creates and seeds the database.
    /// Recreate() drops it first, for a test that needs the seeded state and nothing else.
    /// </summary>
    public static class TestDatabase
    {
        public static void Start()
        {
            Database.SetInitializer(new HotelDatabaseInitializer());
            using (var db = new HotelDbContext())
            {
                db.DokumentyTozsamosci.ToList();
            }
        }

        public static void Recreate()
        {
            using (var db = new HotelDbContext())
            {
                db.Database.Delete();
            }
            Start();
        }
    }
}
