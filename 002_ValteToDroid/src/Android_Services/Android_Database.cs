/*
 * Registers with Xamarin.Forms' DependencyService, through the assembly attribute below, an
 * Android IValteToDatabase that opens a SQLite connection to a fixed database file.
 */
using System;
using System.IO;
using Android.App;
using Android.Content;
using Android.OS;
using Android.Runtime;
using Android.Views;
using Android.Widget;
using SQLite;
using ValteTo.Constants;
using ValteTo.Droid.Android_Services;
using ValteTo.Interfaces;

[assembly: Xamarin.Forms.Dependency(typeof(ValteTo.Droid.Android_Services.Android_Database))]
namespace ValteTo.Droid.Android_Services
{
   public class Android_Database :IValteToDatabase
    {
        public SQLiteConnection DbConnection()
        {
            var _databaseName = "ValteToDB.db3";
            var path = Path.Combine(System.Environment.GetFolderPath(System.Environment.SpecialFolder.Personal), _databaseName);

            // Each call returns a new connection that the caller must dispose; sqlite-net creates
            // the file if missing, and the true argument stores DateTime values as ticks.
            var conn = new SQLite.SQLiteConnection(path, true);

            return conn;
        }
    }
}
