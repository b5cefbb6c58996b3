using System;
using System.Web.Services;

namespace Updater
{
    [System.CodeDom.Compiler.GeneratedCodeAttribute("wsdl", "2.0.50727.3038")]
    public delegate void GetLatestProductDataCompletedEventHandler(object sender, GetLatestProductDataCompletedEventArgs e);

    [System.CodeDom.Compiler.GeneratedCodeAttribute("wsdl", "2.0.50727.3038")]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Web.Services.WebServiceBindingAttribute(Name="UpdateCheckSoap", Namespace="http://tempuri.org/")]
    public class UpdateCheck : System.Web.Services.Protocols.SoapHttpClientProtocol
    {

        private System.Threading.SendOrPostCallback GetLatestProductDataOperationCompleted;

        public event GetLatestProductDataCompletedEventHandler GetLatestProductDataCompleted;


        public UpdateCheck()
        {
            this.Url = "http://www.updates.example/UpdateCheck.asmx";
        }


        [System.Web.Services.Protocols.SoapDocumentMethodAttribute("http://tempuri.org/GetLatestProductData", RequestNamespace = "http://tempuri.org/", ResponseNamespace = "http://tempuri.org/", Use = System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle = System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
        public ProductListing GetLatestProductData(string ProductGUID)
        {
            object[] results = this.Invoke("GetLatestProductData", new object[] {
                        ProductGUID});
            return ((ProductListing)(results[0]));
        }

        public System.IAsyncResult BeginGetLatestProductData(string ProductGUID, System.AsyncCallback callback, object asyncState)
        {
            return this.BeginInvoke("GetLatestProductData", new object[] {
                        ProductGUID}, callback, asyncState);
        }

        public ProductListing EndGetLatestProductData(System.IAsyncResult asyncResult)
        {
            object[] results = this.EndInvoke(asyncResult);
            return ((ProductListing)(results[0]));
        }

        public void GetLatestProductDataAsync(string ProductGUID)
        {
            this.GetLatestProductDataAsync(ProductGUID, null);
        }

        public void GetLatestProductDataAsync(string ProductGUID, object userState)
        {
            if ((this.GetLatestProductDataOperationCompleted == null))
            {
                this.GetLatestProductDataOperationCompleted = new System.Threading.SendOrPostCallback(this.OnGetLatestProductDataOperationCompleted);
            }
            this.InvokeAsync("GetLatestProductData", new object[] {
                        ProductGUID}, this.GetLatestProductDataOperationCompleted, userState);
        }

        private void OnGetLatestProductDataOperationCompleted(object arg)
        {
            if ((this.GetLatestProductDataCompleted != null))
            {
                System.Web.Services.Protocols.InvokeCompletedEventArgs invokeArgs = ((System.Web.Services.Protocols.InvokeCompletedEventArgs)(arg));
                this.GetLatestProductDataCompleted(this, new GetLatestProductDataCompletedEventArgs(invokeArgs.Results, invokeArgs.Error, invokeArgs.Cancelled, invokeArgs.UserState));
            }
        }

        public new void CancelAsync(object userState)
        {
            base.CancelAsync(userState);
        }
    }
    [System.CodeDom.Compiler.GeneratedCodeAttribute("wsdl", "2.0.50727.3038")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace = "http://tempuri.org/")]
    public class ProductListing
    {

        private bool isSupportedField;

        private bool isActiveField;

        private string productGUIDField;

        private System.DateTime updateDateField;

        private string versionField;

        private string productNameField;

        public bool IsSupported
        {
            get
            {
                return this.isSupportedField;
            }
            set
            {
                this.isSupportedField = value;
            }
        }

        public bool IsActive
        {
            get
            {
                return this.isActiveField;
            }
            set
            {
                this.isActiveField = value;
            }
        }

        public string ProductGUID
        {
            get
            {
                return this.productGUIDField;
            }
            set
            {
                this.productGUIDField = value;
            }
        }

        public System.DateTime UpdateDate
        {
            get
            {
                return this.updateDateField;
            }
            set
            {
                this.updateDateField = value;
            }
        }

        public string Version
        {
            get
            {
                return this.versionField;
            }
            set
            {
                this.versionField = value;
            }
        }

        public string ProductName
        {
            get
            {
                return this.productNameField;
            }
            set
            {
                this.productNameField = value;
            }
        }
    }
}
