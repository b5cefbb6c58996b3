/*
 * Decides the license state before the main window opens. CheckLicense either writes a first-run
 * record after the user accepts LicenseForm, or reads the stored record, updates its version, and
 * judges it by registration code or by days since install. Any exception from the check ends Main
 * before any window runs. If the state is not Registered, AboutForm runs first as its own message
 * loop, then MainForm runs with the DateStampedStore created at the start.
 */
using System;
using System.Windows.Forms;

internal static class Program
{
    /// <summary>
    /// アプリケーションのエントリ ポイント
    /// </summary>
    [STAThread]
    private static void Main()
    {
        IRecordStore store = new DateStampedStore();
        Application.EnableVisualStyles();
        Application.SetCompatibleTextRenderingDefault( false );

        try
        {
            LicenseStore.CurrentState = CheckLicense();
        }
        catch
        {
            // CheckLicense has already shown the error before rethrowing, so Main just stops.
            return;
        }

        if( LicenseStore.CurrentState != LicenseState.Registered )
        {
            var about = new AboutForm();
            // Application.Run blocks until AboutForm closes; only then does the main window start.
            Application.Run( about );
        }
        Application.Run( new MainForm( store ) );
    }

    /// <summary>
    /// 利用情報から現在の利用状態を決める
    /// </summary>
    private static LicenseState CheckLicense()
    {
        LicenseState state = LicenseState.Expired;
        try
        {
            if( !LicenseStore.HasRecord() )
            {
                var licenseForm = new LicenseForm();
                licenseForm.ShowDialog();
                if( licenseForm.Tag.ToString() != "OK" )
                {
                    Application.Exit();
                }
                // A first run records today's date as the install date, an empty code and the
                // current product version, which starts the trial.
                LicenseStore.SaveRecord( DateTime.Today.ToShortDateString(), string.Empty, string.Empty, string.Empty, string.Empty, Application.ProductVersion );
                state = LicenseState.Trial;
            }
            else
            {
                string installDate, code, extra1, extra2, extra3, version;
                LicenseStore.LoadRecord( out installDate, out code, out extra1, out extra2, out extra3, out version );
                // A record written by a different product version is rewritten with the current
                // version, keeping the other fields.
                if( version != Application.ProductVersion )
                {
                    LicenseStore.SaveRecord( installDate, code, extra1, extra2, extra3, Application.ProductVersion );
                }

                // A stored code overrides the install date: an invalid code gives Expired whatever
                // the date.
                if( code.Length > 0 )
                {
                    var licenseStore = new LicenseStore();
                    if( licenseStore.IsValidCode( code ) )
                    {
                        state = LicenseState.Registered;
                    }
                    else
                    {
                        state = LicenseState.Expired;
                    }
                }
                else if( installDate.Length > 0 )
                {
                    DateTime installed = Convert.ToDateTime( installDate );
                    DateTime now = DateTime.Now;
                    TimeSpan span = now.Subtract( installed );
                    double days = span.TotalDays;
                    // Only more than 31 days expires the trial: 20 days gives Trial, exactly 31
                    // still gives Trial, 31.5 gives Expired.
                    if( days > 31d )
                    {
                        state = LicenseState.Expired;
                    }
                    else
                    {
                        state = LicenseState.Trial;
                    }
                }
                else
                {
                    state = LicenseState.Expired;
                }
            }
        }
        catch( Exception ex )
        {
            var alert = new MessageAlert( StringResources.GetString( 696945511 ) + ex.Message, MessageKind.Error );
            alert.ShowMessage();
            // Rethrowing lets Main's catch end the application.
            throw;
        }
        return state;
    }
}
