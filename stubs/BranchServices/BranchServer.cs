// Stand-in for the branch web services WSSubirDocumentoExterno and
// WSConsultarDatosComprobanteExternos, and their numbered copies 2 to 15: SOAP 1.1 on HttpListener
// at the prefix given as the first argument (http://127.0.0.1:8090/). The two services of one
// number are one branch's: it keeps what is uploaded to it, and answers queries from that alone.
using System;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.Linq;
using System.Net;
using System.Text.RegularExpressions;
using System.Threading;
using System.Xml;
using System.Xml.Linq;

namespace BranchServices
{
   public class BranchServer
   {
      static readonly XNamespace soap = "http://schemas.xmlsoap.org/soap/envelope/";
      static readonly XNamespace cfe = "cfe.facturacionElectronica.com.uy";
      static readonly Regex services = new Regex(@"^(WSSubirDocumentoExterno|WSConsultarDatosComprobanteExternos)([2-9]|1[0-5])?$");

      readonly HttpListener listener = new HttpListener();

      /// <summary>Each CFE_Adenda uploaded, under its branch's number ("" for the base services), RUC and FEIDUnico.</summary>
      public ConcurrentDictionary<(string branch, string ruc, string id), string> Held { get; } = new();

      public static void Main( string[] args )
      {
         new BranchServer(args[0]);
         Console.WriteLine("Branch web services at " + args[0]);
         Thread.Sleep(Timeout.Infinite);
      }

      public BranchServer( string prefix )
      {
         listener.Prefixes.Add(prefix);
         listener.Start();
         new Thread(serve) { IsBackground = true }.Start();
      }

      public void Stop( ) => listener.Close();

      void serve( )
      {
         while ( true )
         {
            HttpListenerContext http;
            try
            {
               http = listener.GetContext();
            }
            catch ( Exception e ) when ( e is HttpListenerException || e is ObjectDisposedException )
            {
               return;
            }
            try
            {
               answer(http);
            }
            catch ( Exception e )
            {
               Console.Error.WriteLine(e);
               http.Response.StatusCode = 500;
            }
            http.Response.Close();
         }
      }

      void answer( HttpListenerContext http )
      {
         string service = http.Request.Url.AbsolutePath.Trim('/');
         Match match = services.Match(service);
         if ( !match.Success )
         {
            http.Response.StatusCode = 404;
            return;
         }
         XElement input = XDocument.Load(http.Request.InputStream).Descendants(cfe + (service + ".Execute")).Single();
         string ruc = input.Element(cfe + "EmpresaRUC").Value;
         IEnumerable<(string, object)> outputs = match.Groups[1].Value == "WSSubirDocumentoExterno"
            ? upload(match.Groups[2].Value, ruc, input.Element(cfe + "ContenidoSobre").Value)
            : query(match.Groups[2].Value, ruc, input.Element(cfe + "ColFEFacturaIdUnico").Value);
         XElement response = new XElement(cfe + (service + ".ExecuteResponse"), outputs.Select( o => new XElement(cfe + o.Item1, o.Item2)));
         http.Response.ContentType = "text/xml; charset=utf-8";
         new XDocument(new XElement(soap + "Envelope", new XElement(soap + "Body", response))).Save(http.Response.OutputStream);
      }

      (string, object)[] upload( string branch, string ruc, string envelope )
      {
         XElement parsed;
         try
         {
            parsed = XElement.Parse(envelope);
         }
         catch ( XmlException e )
         {
            return new (string, object)[] { ("outXML", ""), ("SincErrorMsg", e.Message), ("error", true) };
         }
         List<XElement> documents = parsed.Elements("CFE_Adenda").ToList();
         foreach ( XElement document in documents )
            Held[(branch, ruc, document.Element("FEIDUnico").Value)] = document.ToString(SaveOptions.DisableFormatting);
         string received = new XElement("Recibidos", documents.Select( d => d.Element("FEIDUnico"))).ToString(SaveOptions.DisableFormatting);
         return new (string, object)[] { ("outXML", received), ("SincErrorMsg", ""), ("error", false) };
      }

      (string, object)[] query( string branch, string ruc, string collection )
      {
         XElement answer = new XElement(cfe + "ConsultarDatosCFE", XElement.Parse(collection).Elements().Select( item =>
            new XElement(cfe + "Comprobante", new XElement(cfe + "FEIDUnico", item.Value), new XElement(cfe + "Existe", Held.ContainsKey((branch, ruc, item.Value))))));
         return new (string, object)[] { ("EmpresaRUC", ruc), ("ColFEFacturaIdUnico", collection), ("outXML", answer.ToString(SaveOptions.DisableFormatting)),
                                         ("errorN", 0), ("SincErrorMsg", "") };
      }
   }
}
