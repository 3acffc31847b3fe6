using System;
using System.Collections.Generic;
using System.Linq;
using System.Net.Http;
using System.Text;
using System.Xml.Linq;
using GeneXus.Application;
namespace GeneXus.Programs {
   /// <summary>
   /// SOAP 1.1 call to one of the branch web services, at the location that the settings give
   /// (WebServices) followed by the service's name: a body element Service.Execute with one
   /// element per input, answered by Service.ExecuteResponse with one element per output.
   /// </summary>
   public static class GxSoapClient
   {
      static readonly HttpClient client = new HttpClient();
      static readonly XNamespace soap = "http://schemas.xmlsoap.org/soap/envelope/";
      static readonly XNamespace cfe = "cfe.facturacionElectronica.com.uy";

      public static Dictionary<string, string> execute( string service ,
                                                        params (string name, object value)[] inputs )
      {
         XElement body = new XElement(cfe + (service + ".Execute"), inputs.Select( p => new XElement(cfe + p.name, p.value)));
         HttpRequestMessage request = new HttpRequestMessage(HttpMethod.Post, Config.GetValue("WebServices") + service);
         request.Content = new StringContent(new XElement(soap + "Envelope", new XElement(soap + "Body", body)).ToString(SaveOptions.DisableFormatting), Encoding.UTF8, "text/xml");
         request.Headers.Add("SOAPAction", cfe.NamespaceName + "action/A" + service.ToUpperInvariant() + ".Execute");
         using HttpResponseMessage response = client.Send(request);
         response.EnsureSuccessStatusCode();
         return XDocument.Load(response.Content.ReadAsStream()).Descendants(cfe + (service + ".ExecuteResponse")).Single()
            .Elements().ToDictionary( e => e.Name.LocalName, e => e.Value);
      }
   }

}
