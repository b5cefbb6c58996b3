using System;
using System.Collections.Generic;
using System.Data;
using System.IO;
using Xunit;

public sealed class StoreTests : IDisposable
{
    private readonly string _folder = Path.Combine( Path.GetTempPath(), "store-" + Guid.NewGuid().ToString( "N" ) );
    private readonly DateStampedStore _store = new DateStampedStore();

    public StoreTests()
    {
        _store.ConfigureQuarantineFilePath( _folder );
    }

    public void Dispose()
    {
        Directory.Delete( _folder, true );
    }

    private static List<ImportEntry> Entries( QuarantineActionType kind, params string[] codes )
    {
        var entries = new List<ImportEntry>();
        foreach( string code in codes )
        {
            var entry = new ImportEntry();
            entry.SetCode( code );
            entry.SetKind( kind );
            entries.Add( entry );
        }
        return entries;
    }

    private void ImportNumbers( params string[] numbers )
    {
        var processor = new NameGroupProcessor( _store );
        processor.SetNames( new List<string>( numbers ) );
        processor.Flush();
    }

    [Fact]
    public void ImportNumbersFillsOwnListPerPrefix()
    {
        ImportNumbers( "3105550003", "2125550002", "2125550001" );

        Assert.Equal( new[] { "5550001", "5550002" }, _store.ListEntries( "212", ConnectionContext.Archive ) );
        Assert.Equal( new[] { "5550003" }, _store.ListEntries( "310", ConnectionContext.Archive ) );
        Assert.Equal( CheckStatus.Archived, _store.DetermineQuarantineStatus( "2125550002" ) );
        Assert.Equal( CheckStatus.NotQuarantined, _store.DetermineQuarantineStatus( "2125550003" ) );
        Assert.Equal( 2, _store.QuarantineLogs().Length );
    }

    [Fact]
    public void DuplicateInOneImportIsStoredOnceAndOneRemoveTakesItOff()
    {
        ImportNumbers( "2125550001", "2125550002" );
        ImportNumbers( "2125550000", "2125550000" );
        Assert.Equal( new[] { "5550000", "5550001", "5550002" }, _store.ListEntries( "212", ConnectionContext.Archive ) );

        _store.Archive( ConnectionContext.Archive, "2125550000", DateTime.Today );
        Assert.Equal( CheckStatus.NotQuarantined, _store.DetermineQuarantineStatus( "2125550000" ) );
    }

    [Fact]
    public void PublishReplacesOrMergesAndSkipsOlderDateAndMissingList()
    {
        DateTime date = DateTime.Today.AddDays( -5 );
        _store.Publish( ConnectionContext.Fileserver, Entries( QuarantineActionType.Remove, "5550002", "5550001" ), date, "212", true );
        Assert.Equal( new[] { "5550001", "5550002" }, _store.ListEntries( "212", ConnectionContext.Fileserver ) );

        var changes = Entries( QuarantineActionType.Add, "5550003" );
        changes.AddRange( Entries( QuarantineActionType.Remove, "5550001" ) );
        _store.Publish( ConnectionContext.Fileserver, changes, date, "212", false );
        Assert.Equal( new[] { "5550002", "5550003" }, _store.ListEntries( "212", ConnectionContext.Fileserver ) );

        _store.Publish( ConnectionContext.Fileserver, Entries( QuarantineActionType.Add, "5550009" ), date.AddDays( -1 ), "212", true );
        _store.Publish( ConnectionContext.Fileserver, Entries( QuarantineActionType.Add, "5550009" ), date, "415", false );
        Assert.Equal( new[] { "5550002", "5550003" }, _store.ListEntries( "212", ConnectionContext.Fileserver ) );
        Assert.False( Directory.Exists( Path.Combine( _folder, "415" ) ) );
        Assert.Equal( 4, _store.QuarantineLogs().Length );
    }

    [Fact]
    public void StatusFollowsListsAndThirtyDayAge()
    {
        _store.Publish( ConnectionContext.Fileserver, Entries( QuarantineActionType.Add, "5550001" ), DateTime.Today.AddDays( -29 ), "212", true );
        _store.Publish( ConnectionContext.Fileserver, Entries( QuarantineActionType.Add, "5550001" ), DateTime.Today.AddDays( -30 ), "310", true );
        _store.Record( ConnectionContext.Archive, "3105550002", DateTime.Today );

        Assert.Equal( CheckStatus.Quarantined, _store.DetermineQuarantineStatus( "2125550001" ) );
        Assert.Equal( CheckStatus.Released, _store.DetermineQuarantineStatus( "2125550002" ) );
        Assert.Equal( CheckStatus.Requarantined, _store.DetermineQuarantineStatus( "3105550001" ) );
        Assert.Equal( CheckStatus.Deleted, _store.DetermineQuarantineStatus( "3105550003" ) );
        Assert.Equal( CheckStatus.Archived, _store.DetermineQuarantineStatus( "3105550002" ) );
        Assert.Equal( CheckStatus.NotQuarantined, _store.DetermineQuarantineStatus( "4155550001" ) );
        Assert.Throws<ImportException>( () => _store.DetermineQuarantineStatus( "212555000" ) );
    }

    [Fact]
    public void RecordAndArchiveChangeOnlyTheOwnList()
    {
        _store.Record( ConnectionContext.Archive, "2125559999", DateTime.Today );
        _store.Record( ConnectionContext.Archive, "2125559999", DateTime.Today );
        Assert.Equal( new[] { "5559999" }, _store.ListEntries( "212", ConnectionContext.Archive ) );

        _store.Archive( ConnectionContext.Archive, "2125559999", DateTime.Today );
        Assert.Empty( _store.ListEntries( "212", ConnectionContext.Archive ) );
        Assert.Equal( CheckStatus.NotQuarantined, _store.DetermineQuarantineStatus( "2125559999" ) );

        Assert.ThrowsAny<Exception>( () => _store.Record( ConnectionContext.Fileserver, "2125559999", DateTime.Today ) );
        Assert.ThrowsAny<Exception>( () => _store.Archive( ConnectionContext.Fileserver, "2125559999", DateTime.Today ) );
        Assert.Throws<ImportException>( () => _store.Record( ConnectionContext.Archive, "21255599x9", DateTime.Today ) );
    }

    [Fact]
    public void CountsAndDeleteFollowTheHeldLists()
    {
        _store.Publish( ConnectionContext.Fileserver, Entries( QuarantineActionType.Add, "5550001" ), DateTime.Today.AddDays( -10 ), "212", true );
        _store.Record( ConnectionContext.Archive, "3105550003", DateTime.Today );

        Assert.Equal( new Dictionary<string, int> { { "212", 10 } }, _store.Counts( ConnectionContext.Fileserver ) );
        Assert.Equal( new Dictionary<string, int> { { "310", int.MaxValue } }, _store.Counts( ConnectionContext.Archive ) );

        _store.Delete( ConnectionContext.Fileserver, "212" );
        _store.Delete( ConnectionContext.Archive, "310" );
        _store.Delete( ConnectionContext.Archive, "212" );
        Assert.Empty( _store.Counts( ConnectionContext.Fileserver ) );
        Assert.Empty( _store.Counts( ConnectionContext.Archive ) );
        Assert.False( Directory.Exists( Path.Combine( _folder, "212" ) ) );
    }

    [Fact]
    public void CorruptListFileThrows()
    {
        _store.Record( ConnectionContext.Archive, "2125550001", DateTime.Today );
        string list = Directory.GetFiles( Path.Combine( _folder, "212" ) )[0];
        File.AppendAllText( list, "1" );

        Assert.ThrowsAny<Exception>( () => _store.ListEntries( "212", ConnectionContext.Archive ) );
    }

    [Fact]
    public void FilterMarksEachRowAndCountsThem()
    {
        _store.Publish( ConnectionContext.Fileserver, Entries( QuarantineActionType.Add, "5550001" ), DateTime.Today.AddDays( -3 ), "212", true );
        _store.Record( ConnectionContext.Archive, "3105550003", DateTime.Today );
        var table = new DataTable();
        table.Columns.Add( "area" );
        table.Columns.Add( "phone" );
        table.Rows.Add( "", "2125550001" );
        table.Rows.Add( "", "2125550002" );
        table.Rows.Add( "310", "5550003" );
        table.Rows.Add( "", "5550004" );
        table.Rows.Add( "", "55x" );

        QueryStats stats;
        DataTable result = _store.Filter( table, "415", "area", "phone", FilterOptions.None, out stats );

        Assert.Equal( 4, result.Columns.Count );
        Assert.Equal( 5, result.Rows.Count );
        Assert.Equal( "310", result.Rows[2][0] );
        string status = StringResources.GetString( 696948721 );
        Assert.Equal( StringResources.GetString( 696951904 ), result.Rows[0][status] );
        Assert.Equal( StringResources.GetString( 696951987 ), result.Rows[1][status] );
        Assert.Equal( StringResources.GetString( 696951904 ), result.Rows[2][status] );
        Assert.Equal( StringResources.GetString( 696948699 ), result.Rows[3][status] );
        Assert.Equal( StringResources.GetString( 696948686 ), result.Rows[4][status] );
        Assert.Equal( DateTime.Today.AddDays( -3 ).ToShortDateString(), result.Rows[0][3] );
        Assert.Equal( new[] { 2, 1, 1, 0, 1 }, new[] { stats.QuarantinedCount, stats.NotQuarantinedCount, stats.ReleasedCount, stats.OtherCount, stats.InvalidCount } );
    }
}
