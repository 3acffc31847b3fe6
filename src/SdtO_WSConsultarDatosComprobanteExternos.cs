/*
 * Sends the company's RUC and a collection of invoice IDs to a branch's query service through
 * GxSoapClient, and copies each element of the answer back into the ref and out parameters. The
 * numbered subclasses add no code: the running type's name alone picks the service, so all fifteen
 * classes share the one execute. No instance holds state, and each call is one blocking HTTP
 * request over the client that GxSoapClient shares.
 */
using System;
using GeneXus.Application;
namespace GeneXus.Programs {
   /// <summary>
   /// Client of the web service WSConsultarDatosComprobanteExternos, which answers what it holds of
   /// the documents asked about (SdtConsultarDatosCFE). The numbered classes below are the same
   /// client for the services WSConsultarDatosComprobanteExternos2 to 15: each calls the service
   /// named like its class less "SdtO_".
   /// </summary>
   public class SdtO_WSConsultarDatosComprobanteExternos
   {
      /// <summary>
      /// The context is not kept, and nothing here uses it.
      /// </summary>
      public SdtO_WSConsultarDatosComprobanteExternos( IGxContext context )
      {
      }

      /// <summary>
      /// Both inputs are ref because the service sends them back. After the call they hold the
      /// echoed EmpresaRUC and ColFEFacturaIdUnico, not necessarily what was sent.
      /// </summary>
      public void execute( ref long aP0_EmpresaRUC ,
                           ref string aP1_ColFEFacturaIdUnico ,
                           out string aP2_outXML ,
                           out short aP3_errorN ,
                           out string aP4_SincErrorMsg )
      {
         // GetType().Name is the runtime class. On a SdtO_WSConsultarDatosComprobanteExternos7
         // instance, dropping the first five characters, "SdtO_", gives
         // WSConsultarDatosComprobanteExternos7, which GxSoapClient appends to the WebServices
         // setting to form the URL.
         var result = GxSoapClient.execute( GetType().Name.Substring(5), ("EmpresaRUC", aP0_EmpresaRUC), ("ColFEFacturaIdUnico", aP1_ColFEFacturaIdUnico));
         // Each lookup throws KeyNotFoundException when the answer lacks that element. long.Parse
         // and short.Parse throw FormatException on text that is not a number, an empty errorN
         // included. An HTTP error status has already thrown inside GxSoapClient, so no out value
         // is set in that case.
         aP0_EmpresaRUC = long.Parse(result["EmpresaRUC"]);
         aP1_ColFEFacturaIdUnico = result["ColFEFacturaIdUnico"];
         // The value is the element's text. XML that the service sent escaped arrives as the XML
         // string, but child elements would be flattened to their concatenated text.
         aP2_outXML = result["outXML"];
         aP3_errorN = short.Parse(result["errorN"]);
         aP4_SincErrorMsg = result["SincErrorMsg"];
      }
   }

   /// <summary>
   /// Adds nothing but its name, which routes execute to WSConsultarDatosComprobanteExternos2.
   /// Renaming any of these classes changes the service it calls.
   /// </summary>
   public class SdtO_WSConsultarDatosComprobanteExternos2 : SdtO_WSConsultarDatosComprobanteExternos
   {
      public SdtO_WSConsultarDatosComprobanteExternos2( IGxContext context ) : base( context )
      {
      }
   }

   public class SdtO_WSConsultarDatosComprobanteExternos3 : SdtO_WSConsultarDatosComprobanteExternos
   {
      public SdtO_WSConsultarDatosComprobanteExternos3( IGxContext context ) : base( context )
      {
      }
   }

   public class SdtO_WSConsultarDatosComprobanteExternos4 : SdtO_WSConsultarDatosComprobanteExternos
   {
      public SdtO_WSConsultarDatosComprobanteExternos4( IGxContext context ) : base( context )
      {
      }
   }

   public class SdtO_WSConsultarDatosComprobanteExternos5 : SdtO_WSConsultarDatosComprobanteExternos
   {
      public SdtO_WSConsultarDatosComprobanteExternos5( IGxContext context ) : base( context )
      {
      }
   }

   public class SdtO_WSConsultarDatosComprobanteExternos6 : SdtO_WSConsultarDatosComprobanteExternos
   {
      public SdtO_WSConsultarDatosComprobanteExternos6( IGxContext context ) : base( context )
      {
      }
   }

   public class SdtO_WSConsultarDatosComprobanteExternos7 : SdtO_WSConsultarDatosComprobanteExternos
   {
      public SdtO_WSConsultarDatosComprobanteExternos7( IGxContext context ) : base( context )
      {
      }
   }

   public class SdtO_WSConsultarDatosComprobanteExternos8 : SdtO_WSConsultarDatosComprobanteExternos
   {
      public SdtO_WSConsultarDatosComprobanteExternos8( IGxContext context ) : base( context )
      {
      }
   }

   public class SdtO_WSConsultarDatosComprobanteExternos9 : SdtO_WSConsultarDatosComprobanteExternos
   {
      public SdtO_WSConsultarDatosComprobanteExternos9( IGxContext context ) : base( context )
      {
      }
   }

   public class SdtO_WSConsultarDatosComprobanteExternos10 : SdtO_WSConsultarDatosComprobanteExternos
   {
      public SdtO_WSConsultarDatosComprobanteExternos10( IGxContext context ) : base( context )
      {
      }
   }

   public class SdtO_WSConsultarDatosComprobanteExternos11 : SdtO_WSConsultarDatosComprobanteExternos
   {
      public SdtO_WSConsultarDatosComprobanteExternos11( IGxContext context ) : base( context )
      {
      }
   }

   public class SdtO_WSConsultarDatosComprobanteExternos12 : SdtO_WSConsultarDatosComprobanteExternos
   {
      public SdtO_WSConsultarDatosComprobanteExternos12( IGxContext context ) : base( context )
      {
      }
   }

   public class SdtO_WSConsultarDatosComprobanteExternos13 : SdtO_WSConsultarDatosComprobanteExternos
   {
      public SdtO_WSConsultarDatosComprobanteExternos13( IGxContext context ) : base( context )
      {
      }
   }

   public class SdtO_WSConsultarDatosComprobanteExternos14 : SdtO_WSConsultarDatosComprobanteExternos
   {
      public SdtO_WSConsultarDatosComprobanteExternos14( IGxContext context ) : base( context )
      {
      }
   }

   public class SdtO_WSConsultarDatosComprobanteExternos15 : SdtO_WSConsultarDatosComprobanteExternos
   {
      public SdtO_WSConsultarDatosComprobanteExternos15( IGxContext context ) : base( context )
      {
      }
   }

}
