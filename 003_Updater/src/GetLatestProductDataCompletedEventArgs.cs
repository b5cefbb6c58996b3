namespace Updater
{
    /// <summary>
    /// Arguments of the GetLatestProductDataCompleted event: the listing the service returned.
    /// </summary>
    public class GetLatestProductDataCompletedEventArgs : System.ComponentModel.AsyncCompletedEventArgs
    {
        private object[] results;

        public GetLatestProductDataCompletedEventArgs(object[] results, System.Exception exception, bool cancelled, object userState)
            : base(exception, cancelled, userState)
        {
            this.results = results;
        }

        public ProductListing Result
        {
            get
            {
                this.RaiseExceptionIfNecessary();
                return ((ProductListing)(this.results[0]));
            }
        }
    }
}
