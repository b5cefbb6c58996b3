// Stand-in for the program's hidden string table: GetString returns the id's own digits.
// It holds no table and decodes nothing.
using System.Globalization;

public static class StringResources
{
    public static string GetString( int id )
    {
        return id.ToString( CultureInfo.InvariantCulture );
    }
}
