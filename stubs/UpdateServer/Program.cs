// Stand-in for the update web service that UpdateCheck calls: answers the SOAP 1.1
// GetLatestProductData request on loopback with the listing from products.xml beside it.
using System;
using System.IO;
using System.Net;
using System.Text;
using System.Threading;
using System.Xml;

namespace UpdateServer
{
    public static class Server
    {
        private const string Ns = "http://tempuri.org/";

        private static readonly string[] Fields = { "IsSupported", "IsActive", "ProductGUID", "UpdateDate", "Version", "ProductName" };

        public static void Main(string[] args)
        {
            Start(int.Parse(args[0]));
            Console.WriteLine("UpdateServer listening on http://localhost:" + args[0] + "/");
            Thread.Sleep(Timeout.Infinite);
        }

        /// <summary>
        /// Listens on loopback (localhost and 127.0.0.1) at the port and answers on a background thread until the returned listener is closed.
        /// </summary>
        public static HttpListener Start(int port)
        {
            HttpListener listener = new HttpListener();
            listener.Prefixes.Add("http://localhost:" + port + "/");
            listener.Prefixes.Add("http://127.0.0.1:" + port + "/");
            listener.Start();
            Thread thread = new Thread(() =>
            {
                try
                {
                    while (true)
                    {
                        Answer(listener.GetContext());
                    }
                }
                catch (Exception) when (!listener.IsListening)
                {
                }
            });
            thread.IsBackground = true;
            thread.Start();
            return listener;
        }

        private static void Answer(HttpListenerContext context)
        {
            XmlDocument request = new XmlDocument();
            request.Load(context.Request.InputStream);
            string guid = request.GetElementsByTagName("ProductGUID", Ns)[0].InnerText;

            XmlDocument data = new XmlDocument();
            data.Load(Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "products.xml"));
            XmlElement product = null;
            foreach (XmlElement candidate in data.DocumentElement.GetElementsByTagName("Product"))
            {
                if (string.Equals(candidate.GetAttribute("ProductGUID"), guid, StringComparison.OrdinalIgnoreCase))
                {
                    product = candidate;
                }
            }

            context.Response.ContentType = "text/xml; charset=utf-8";
            using (XmlWriter writer = XmlWriter.Create(context.Response.OutputStream, new XmlWriterSettings { Encoding = new UTF8Encoding(false) }))
            {
                writer.WriteStartElement("soap", "Envelope", "http://schemas.xmlsoap.org/soap/envelope/");
                writer.WriteStartElement("soap", "Body", "http://schemas.xmlsoap.org/soap/envelope/");
                writer.WriteStartElement("GetLatestProductDataResponse", Ns);
                if (product != null)
                {
                    writer.WriteStartElement("GetLatestProductDataResult", Ns);
                    foreach (string field in Fields)
                    {
                        writer.WriteElementString(field, Ns, product.GetAttribute(field));
                    }
                    writer.WriteEndElement();
                }
                writer.WriteEndDocument();
            }
            context.Response.Close();
        }
    }
}
