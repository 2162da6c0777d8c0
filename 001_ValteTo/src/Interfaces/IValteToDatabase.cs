/*
 * Platform service that supplies the app's SQLite connection.
 */
namespace ValteTo.Interfaces
{
    public interface IValteToDatabase
    {
        SQLite.SQLiteConnection DbConnection();
    }
}
