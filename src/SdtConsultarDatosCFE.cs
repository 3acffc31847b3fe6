using System;
using System.Collections.Generic;
using System.Linq;
using System.Xml;
using System.Xml.Linq;
using GeneXus.Application;
namespace GeneXus.Programs {
   /// <summary>
   /// The answer of WSConsultarDatosComprobanteExternos: one Comprobante per document asked about,
   /// with its FEIDUnico and whether the service holds it (Existe).
   /// </summary>
   public class SdtConsultarDatosCFE
   {
      public SdtConsultarDatosCFE( IGxContext context )
      {
      }

      public List<SdtConsultarDatosCFE_Comprobante> gxTpr_Comprobantes { get; } = new List<SdtConsultarDatosCFE_Comprobante>();

      public string ToXml( bool includeHeader ,
                           bool includeState ,
                           string sName ,
                           string sNameSpace )
      {
         XNamespace ns = sNameSpace;
         return new XElement(ns + sName, gxTpr_Comprobantes.Select( c => new XElement(ns + "Comprobante",
            new XElement(ns + "FEIDUnico", c.gxTpr_Feidunico), new XElement(ns + "Existe", c.gxTpr_Existe)))).ToString(SaveOptions.DisableFormatting);
      }

      /// <summary>
      /// Replaces the content with the one that the XML holds, whatever its root's name and
      /// namespace; false, and no content, when it does not parse.
      /// </summary>
      public bool FromXml( string sXML ,
                           string sName )
      {
         gxTpr_Comprobantes.Clear();
         XElement root;
         try
         {
            root = XElement.Parse(sXML);
         }
         catch ( XmlException )
         {
            return false;
         }
         foreach ( XElement c in root.Elements().Where( e => e.Name.LocalName == "Comprobante") )
         {
            gxTpr_Comprobantes.Add(new SdtConsultarDatosCFE_Comprobante {
               gxTpr_Feidunico = c.Elements().Single( e => e.Name.LocalName == "FEIDUnico").Value,
               gxTpr_Existe = XmlConvert.ToBoolean(c.Elements().Single( e => e.Name.LocalName == "Existe").Value) });
         }
         return true;
      }
   }

   public class SdtConsultarDatosCFE_Comprobante
   {
      public string gxTpr_Feidunico { get; set; }
      public bool gxTpr_Existe { get; set; }
   }

}
