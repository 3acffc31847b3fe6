/*
 * Uploads one branch envelope: the company's RUC and the envelope's text go to the service through
 * GxSoapClient, and the answer's outXML, SincErrorMsg and error come back as out parameters. As
 * with the query client, the numbered subclasses carry no code and the running type's name chooses
 * the service, so every class shares the one execute.
 */
using System;
using System.Xml;
using GeneXus.Application;
namespace GeneXus.Programs {
   /// <summary>
   /// Client of the web service WSSubirDocumentoExterno, which receives a branch's envelope. The
   /// numbered classes below are the same client for the services WSSubirDocumentoExterno2 to 15:
   /// each calls the service named like its class less "SdtO_".
   /// </summary>
   public class SdtO_WSSubirDocumentoExterno
   {
      /// <summary>
      /// The context is not kept, and the client holds no state between calls.
      /// </summary>
      public SdtO_WSSubirDocumentoExterno( IGxContext context )
      {
      }

      /// <summary>
      /// Inputs are by value here, unlike the query client: this answer is read only for its three
      /// outputs.
      /// </summary>
      public void execute( long aP0_EmpresaRUC ,
                           string aP1_ContenidoSobre ,
                           out string aP2_outXML ,
                           out string aP3_SincErrorMsg ,
                           out bool aP4_error )
      {
         // The envelope is set as the text of ContenidoSobre, so XElement escapes its markup (<
         // becomes &lt;) and the service receives it as one string. The name taken from GetType()
         // gives WSSubirDocumentoExterno for this class and WSSubirDocumentoExterno9 for
         // SdtO_WSSubirDocumentoExterno9.
         var result = GxSoapClient.execute( GetType().Name.Substring(5), ("EmpresaRUC", aP0_EmpresaRUC), ("ContenidoSobre", aP1_ContenidoSobre));
         aP2_outXML = result["outXML"];
         aP3_SincErrorMsg = result["SincErrorMsg"];
         // XmlConvert.ToBoolean accepts true, false, 1 and 0, with surrounding whitespace, and
         // throws FormatException on anything else. A missing element throws KeyNotFoundException
         // before that.
         aP4_error = XmlConvert.ToBoolean(result["error"]);
      }
   }

   /// <summary>
   /// Only the type name differs, and it makes execute call WSSubirDocumentoExterno2.
   /// </summary>
   public class SdtO_WSSubirDocumentoExterno2 : SdtO_WSSubirDocumentoExterno
   {
      public SdtO_WSSubirDocumentoExterno2( IGxContext context ) : base( context )
      {
      }
   }

   public class SdtO_WSSubirDocumentoExterno3 : SdtO_WSSubirDocumentoExterno
   {
      public SdtO_WSSubirDocumentoExterno3( IGxContext context ) : base( context )
      {
      }
   }

   public class SdtO_WSSubirDocumentoExterno4 : SdtO_WSSubirDocumentoExterno
   {
      public SdtO_WSSubirDocumentoExterno4( IGxContext context ) : base( context )
      {
      }
   }

   public class SdtO_WSSubirDocumentoExterno5 : SdtO_WSSubirDocumentoExterno
   {
      public SdtO_WSSubirDocumentoExterno5( IGxContext context ) : base( context )
      {
      }
   }

   public class SdtO_WSSubirDocumentoExterno6 : SdtO_WSSubirDocumentoExterno
   {
      public SdtO_WSSubirDocumentoExterno6( IGxContext context ) : base( context )
      {
      }
   }

   public class SdtO_WSSubirDocumentoExterno7 : SdtO_WSSubirDocumentoExterno
   {
      public SdtO_WSSubirDocumentoExterno7( IGxContext context ) : base( context )
      {
      }
   }

   public class SdtO_WSSubirDocumentoExterno8 : SdtO_WSSubirDocumentoExterno
   {
      public SdtO_WSSubirDocumentoExterno8( IGxContext context ) : base( context )
      {
      }
   }

   public class SdtO_WSSubirDocumentoExterno9 : SdtO_WSSubirDocumentoExterno
   {
      public SdtO_WSSubirDocumentoExterno9( IGxContext context ) : base( context )
      {
      }
   }

   public class SdtO_WSSubirDocumentoExterno10 : SdtO_WSSubirDocumentoExterno
   {
      public SdtO_WSSubirDocumentoExterno10( IGxContext context ) : base( context )
      {
      }
   }

   public class SdtO_WSSubirDocumentoExterno11 : SdtO_WSSubirDocumentoExterno
   {
      public SdtO_WSSubirDocumentoExterno11( IGxContext context ) : base( context )
      {
      }
   }

   public class SdtO_WSSubirDocumentoExterno12 : SdtO_WSSubirDocumentoExterno
   {
      public SdtO_WSSubirDocumentoExterno12( IGxContext context ) : base( context )
      {
      }
   }

   public class SdtO_WSSubirDocumentoExterno13 : SdtO_WSSubirDocumentoExterno
   {
      public SdtO_WSSubirDocumentoExterno13( IGxContext context ) : base( context )
      {
      }
   }

   public class SdtO_WSSubirDocumentoExterno14 : SdtO_WSSubirDocumentoExterno
   {
      public SdtO_WSSubirDocumentoExterno14( IGxContext context ) : base( context )
      {
      }
   }

   public class SdtO_WSSubirDocumentoExterno15 : SdtO_WSSubirDocumentoExterno
   {
      public SdtO_WSSubirDocumentoExterno15( IGxContext context ) : base( context )
      {
      }
   }

}
