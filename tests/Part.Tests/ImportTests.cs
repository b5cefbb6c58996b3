using System;
using System.Data;
using System.IO;
using Mono.Data.Sqlite;
using Xunit;

public sealed class ImportTests : IDisposable
{
    private readonly string _folder = Directory.CreateDirectory( Path.Combine( Path.GetTempPath(), "import-" + Guid.NewGuid().ToString( "N" ) ) ).FullName;

    public void Dispose()
    {
        Directory.Delete( _folder, true );
    }

    [Fact]
    public void CsvTableTakesNamesFromFirstLineAndLimitsRows()
    {
        string path = Path.Combine( _folder, "in.csv" );
        File.WriteAllLines( path, new[] { "area,phone", "212,5550001", "310", "415,5550004" } );

        DataTable top = new CsvTable( path, 2, ',' ).CopyDataTable();
        DataTable all = new CsvTable( path, ',' ).CopyDataTable();

        Assert.Equal( "phone", top.Columns[1].ColumnName );
        Assert.Equal( 2, top.Rows.Count );
        Assert.Equal( "5550001", top.Rows[0]["phone"] );
        Assert.Equal( DBNull.Value, top.Rows[1]["phone"] );
        Assert.Equal( 3, all.Rows.Count );
    }

    [Fact]
    public void SqliteStoreCreatesTableAndKeepsEveryLine()
    {
        string path = Path.Combine( _folder, "history.db" );
        new SqliteStore( path ).InsertValueList( "696957909", new[] { "a'b", "c" } );
        new SqliteStore( path ).InsertValueList( "696957909", new[] { "d" } );

        using( var connection = new SqliteConnection( "Data Source=" + path ) )
        {
            connection.Open();
            var command = connection.CreateCommand();
            command.CommandText = "SELECT group_concat(Value, '|') FROM \"696957909\"";
            Assert.Equal( "a'b|c|d", command.ExecuteScalar() );
        }
    }

    [Fact]
    public void TableWriterWritesHeaderAndWrappedValues()
    {
        var table = new DataTable();
        table.Columns.Add( "name" );
        table.Columns.Add( "phone" );
        table.Rows.Add( "x", "2125550001" );
        string path = Path.Combine( _folder, "out.csv" );
        File.WriteAllText( path, "old" );

        new TableWriter( table, ',', path ).WriteFile();

        string q = StringResources.GetString( 696949584 );
        string h = StringResources.GetString( 696949571 );
        Assert.Equal( new[] { h + "," + h, q + "x" + q + "," + q + "2125550001" + q }, File.ReadAllLines( path ) );
    }

    [Fact]
    public void FileImporterTakesDateFromFileName()
    {
        var importer = new FileImporter( new DateStampedStore() );
        string dated = Path.Combine( _folder, "2026-03-05_list.csv" );
        File.WriteAllText( dated, "" );
        Exception refusal = Assert.ThrowsAny<Exception>( () => importer.Write( dated ) );
        Assert.Equal( StringResources.GetString( 696948957 ), refusal.Message );
        Assert.Equal( new DateTime( 2026, 3, 5 ), importer.GetFileDate() );

        string plain = Path.Combine( _folder, "list.csv" );
        File.WriteAllText( plain, "" );
        File.SetLastWriteTime( plain, new DateTime( 2025, 1, 2, 3, 4, 5 ) );
        Assert.ThrowsAny<Exception>( () => importer.Write( plain ) );
        Assert.Equal( new DateTime( 2025, 1, 2, 3, 4, 5 ), importer.GetFileDate() );

        string bad = Path.Combine( _folder, "2026-x-05_list.csv" );
        File.WriteAllText( bad, "" );
        Assert.Equal( StringResources.GetString( 696949736 ), Assert.ThrowsAny<Exception>( () => importer.Write( bad ) ).Message );
    }

    [Fact]
    public void LicenseCodeNeedsEveryPartToFit()
    {
        var store = new LicenseStore();
        Assert.True( store.IsValidCode( "9014AB0308" ) );
        Assert.False( store.IsValidCode( "9014AB030" ) );
        Assert.False( store.IsValidCode( "1014AB0308" ) );
        Assert.False( store.IsValidCode( "9015AB0308" ) );
        Assert.False( store.IsValidCode( "90141B0308" ) );
        Assert.False( store.IsValidCode( "9014AB0408" ) );
        Assert.False( store.IsValidCode( "9014AB0309" ) );
    }

    [Fact]
    public void PhoneNeedsExactlyTenDigits()
    {
        Assert.True( PhoneUtil.IsValidPhone( "2125550001" ) );
        Assert.False( PhoneUtil.IsValidPhone( "212555000" ) );
        Assert.False( PhoneUtil.IsValidPhone( "21255500011" ) );
    }
}
