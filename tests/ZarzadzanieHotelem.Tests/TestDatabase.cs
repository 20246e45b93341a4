using System;
using System.Data.Entity;
using System.Linq;
using System.Reflection;
using GalaSoft.MvvmLight.Messaging;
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
        /// <summary>
        /// Mono glue, not the program's: MVVM Light net40's RelayCommand names ICommand in PresentationCore (since
        /// .NET 4.5 it lives in System.dll), and its Messenger calls Dispatcher.BeginInvoke (not in Mono) unless its
        /// cleanup is marked as requested. Every test class starts here, before it runs a command.
        /// </summary>
        static TestDatabase()
        {
            AppDomain.CurrentDomain.AssemblyResolve += (s, e) => e.Name.StartsWith("PresentationCore,") ? typeof(System.Windows.Input.ICommand).Assembly : null;
            typeof(Messenger).GetField("_isCleanupRegistered", BindingFlags.NonPublic | BindingFlags.Instance).SetValue(Messenger.Default, true);
        }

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
