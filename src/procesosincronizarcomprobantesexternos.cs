/*
 * Sends one company's electronic documents to external web services and then queries their status,
 * one branch at a time. executePrivate walks the Sucursal rows through the cursor that the helper
 * class at the end defines. For each row of the requested company it gets the RUC, the envelope
 * and the id collection from obtenerfacturasexternasasicnronizar, uploads the envelope through a
 * branch-specific client, and queries the same kind of client with the ids. It parses the reply
 * and passes it to actualizarfacturassincronizadas. initialize must run before executePrivate,
 * because it builds the cursor provider, its row buffers and every client. Steps share their
 * results through instance fields.
 */
using System;
using GeneXus.Application;
using GeneXus.Procedure;
using GeneXus.Data;
using GeneXus.Data.NTier;
using GeneXus.Data.NTier.ADO;
using GeneXus.Utils;
namespace GeneXus.Programs {
   /// <summary>
   /// One instance handles one run for one company id. The outputs of each web service call land in
   /// shared fields that every later row reuses, so each row must reset them before use.
   /// </summary>
   public class procesosincronizarcomprobantesexternos : GXProcedure
   {
      /// <summary>
      /// Stand-alone entry: builds its own context and loads the data stores. IsMain is true, so
      /// cleanup closes the connections when the run ends.
      /// </summary>
      public procesosincronizarcomprobantesexternos( )
      {
         context = new GxContext( );
         DataStoreUtil.LoadDataStores( context);
         dsCouldAPP = context.GetDataStore("CouldAPP");
         dsDefault = context.GetDataStore("Default");
         IsMain = true;
         context.SetDefaultTheme("Classic");
      }

      /// <summary>
      /// Nested entry: reuses the caller's context and connections. IsMain is false, so cleanup
      /// leaves the connections open for the caller, including the recursive restart in
      /// executePrivate.
      /// </summary>
      public procesosincronizarcomprobantesexternos( IGxContext context )
      {
         this.context = context;
         IsMain = false;
         dsCouldAPP = context.GetDataStore("CouldAPP");
         dsDefault = context.GetDataStore("Default");
      }

      /// <summary>
      /// The command line must hold the company id as args[0]. A missing or non-numeric argument
      /// throws inside the try, gets logged, and the process returns 1 instead of 0.
      /// </summary>
      public static int Main( string[] args )
      {
         try
         {
            // long.Parse runs before any database work, so a bad argument never opens a cursor.
            new procesosincronizarcomprobantesexternos().execute( long.Parse( args[0])) ;
            return 0 ;
         }
         catch ( Exception e )
         {
            GXUtil.SaveToEventLog( "Design", e);
            return 1 ;
         }
      }

      public void release( )
      {
      }

      /// <summary>
      /// Runs synchronously on the calling thread. The id must be stored before initialize and
      /// executePrivate run, because the cursor loop filters rows by AV8empresaid.
      /// </summary>
      public void execute( long aP0_empresaid )
      {
         this.AV8empresaid = aP0_empresaid;
         initialize();
         executePrivate();
      }

      /// <summary>
      /// Returns at once: a fresh instance, built with the parameterless constructor and therefore
      /// IsMain true, is configured and initialized here. A thread-pool thread then runs
      /// executePrivate on that instance, so this object's own fields stay untouched.
      /// </summary>
      public void executeSubmit( long aP0_empresaid )
      {
         procesosincronizarcomprobantesexternos objprocesosincronizarcomprobantesexternos;
         objprocesosincronizarcomprobantesexternos = new procesosincronizarcomprobantesexternos();
         objprocesosincronizarcomprobantesexternos.AV8empresaid = aP0_empresaid;
         // The new instance has its own GxContext, so it copies the submitting context's settings
         // before initialize creates its clients with that context.
         objprocesosincronizarcomprobantesexternos.context.SetSubmitInitialConfig(context);
         objprocesosincronizarcomprobantesexternos.initialize();
         // The callback is this object's method, but the state argument is the new instance, and
         // that instance is the one that runs.
         System.Threading.ThreadPool.QueueUserWorkItem(new System.Threading.WaitCallback(executePrivateCatch), objprocesosincronizarcomprobantesexternos);
      }

      /// <summary>
      /// Thread-pool wrapper. A failure is logged under the same source as Main and then rethrown
      /// on the worker thread, where none of the code here catches it.
      /// </summary>
      private void executePrivateCatch( Object stateInfo )
      {
         try
         {
            ((procesosincronizarcomprobantesexternos)stateInfo).executePrivate();
         }
         catch ( Exception e )
         {
            GXUtil.SaveToEventLog("Design", e);
            throw ;
         }
      }

      /// <summary>
      /// Runs once per stored company id. Its work repeats for each matching Sucursal row, and it
      /// can call a whole new run of the process from inside the loop.
      /// </summary>
      void executePrivate( )
      {
         /* Using cursor P00CE2 */
         pr_default.execute(0);
         // The cursor reads every Sucursal row, ordered by EmpresaId then SucursalId; the rows
         // of other companies are skipped below, so the body runs once per branch of AV8empresaid.
         while ( (pr_default.getStatus(0) != 101) )
         {
            // The provider fills index 0 of each buffer with the current row, so these copies must
            // be taken before readNext overwrites them.
            A320SucursalCodDgiSuc = P00CE2_A320SucursalCodDgiSuc[0];
            A51SucursalId = P00CE2_A51SucursalId[0];
            A1EmpresaId = P00CE2_A1EmpresaId[0];
            // readNext must come before continue. Without it the loop would test the same row
            // again forever.
            if ( A1EmpresaId != AV8empresaid )
            {
               pr_default.readNext(0);
               continue;
            }
            // A320SucursalCodDgiSuc is passed by ref: the callee filters its query by the value
            // just read from the cursor and hands it back unchanged for the routing below.
            new obtenerfacturasexternasasicnronizar(context ).execute(  AV8empresaid, ref  AV11EmpresaRUC, ref  A320SucursalCodDgiSuc, ref  AV10ContenidoSobre, ref  AV23ColFEFacturaIdUnico, ref  AV13existe) ;
            // StringUtil.Str with length 12 and no decimals prints the RUC as a 12-character
            // number, so 218861920010 prints with no padding and shorter values are padded to 12.
            System.Console.WriteLine("EmpresaRUC :");
            System.Console.WriteLine(StringUtil.Str( AV11EmpresaRUC, 12, 0));
            // Uploading and querying happen only when the previous call reports that documents
            // exist. Otherwise the row only writes the debug lines below.
            if ( AV13existe )
            {
               // AV96Pgmname is the tag for every debug-file entry of this process.
               new prcdebugfile(context ).execute(  AV96Pgmname,  "Existe") ;
               // For this one RUC, the upload endpoint is chosen by SucursalId, 2 through 15, each
               // with its own client object; any other SucursalId sends nothing, and the outputs
               // keep the blank values set here.
               AV12error = false;
               AV19outXML = "";
               AV20SincErrorMsg = "";
               // One fixed RUC value selects routing by SucursalId; every other RUC is routed by
               // the branch's DGI code in the else branch.
               if ( AV11EmpresaRUC == 218861920010L )
               {
                  if ( A51SucursalId == 2 )
                  {
                     // The client in AV37 also serves other RUCs whose branch code is 3, so this
                     // one client carries traffic from both routing rules.
                     AV37O_WSSubirDocumentoExterno2.execute(  AV11EmpresaRUC,  AV10ContenidoSobre, out  AV19outXML, out  AV20SincErrorMsg, out  AV12error) ;
                  }
                  else if ( A51SucursalId == 3 )
                  {
                     AV64O_WSSubirDocumentoExterno3.execute(  AV11EmpresaRUC,  AV10ContenidoSobre, out  AV19outXML, out  AV20SincErrorMsg, out  AV12error) ;
                  }
                  else if ( A51SucursalId == 4 )
                  {
                     AV65O_WSSubirDocumentoExterno4.execute(  AV11EmpresaRUC,  AV10ContenidoSobre, out  AV19outXML, out  AV20SincErrorMsg, out  AV12error) ;
                  }
                  else if ( A51SucursalId == 5 )
                  {
                     AV66O_WSSubirDocumentoExterno5.execute(  AV11EmpresaRUC,  AV10ContenidoSobre, out  AV19outXML, out  AV20SincErrorMsg, out  AV12error) ;
                  }
                  else if ( A51SucursalId == 6 )
                  {
                     AV67O_WSSubirDocumentoExterno6.execute(  AV11EmpresaRUC,  AV10ContenidoSobre, out  AV19outXML, out  AV20SincErrorMsg, out  AV12error) ;
                  }
                  else if ( A51SucursalId == 7 )
                  {
                     AV68O_WSSubirDocumentoExterno7.execute(  AV11EmpresaRUC,  AV10ContenidoSobre, out  AV19outXML, out  AV20SincErrorMsg, out  AV12error) ;
                  }
                  else if ( A51SucursalId == 8 )
                  {
                     AV69O_WSSubirDocumentoExterno8.execute(  AV11EmpresaRUC,  AV10ContenidoSobre, out  AV19outXML, out  AV20SincErrorMsg, out  AV12error) ;
                  }
                  else if ( A51SucursalId == 9 )
                  {
                     AV70O_WSSubirDocumentoExterno9.execute(  AV11EmpresaRUC,  AV10ContenidoSobre, out  AV19outXML, out  AV20SincErrorMsg, out  AV12error) ;
                  }
                  else if ( A51SucursalId == 10 )
                  {
                     AV71O_WSSubirDocumentoExterno10.execute(  AV11EmpresaRUC,  AV10ContenidoSobre, out  AV19outXML, out  AV20SincErrorMsg, out  AV12error) ;
                  }
                  else if ( A51SucursalId == 11 )
                  {
                     AV72O_WSSubirDocumentoExterno11.execute(  AV11EmpresaRUC,  AV10ContenidoSobre, out  AV19outXML, out  AV20SincErrorMsg, out  AV12error) ;
                  }
                  else if ( A51SucursalId == 12 )
                  {
                     AV73O_WSSubirDocumentoExterno12.execute(  AV11EmpresaRUC,  AV10ContenidoSobre, out  AV19outXML, out  AV20SincErrorMsg, out  AV12error) ;
                  }
                  else if ( A51SucursalId == 13 )
                  {
                     AV74O_WSSubirDocumentoExterno13.execute(  AV11EmpresaRUC,  AV10ContenidoSobre, out  AV19outXML, out  AV20SincErrorMsg, out  AV12error) ;
                  }
                  else if ( A51SucursalId == 14 )
                  {
                     AV75O_WSSubirDocumentoExterno14.execute(  AV11EmpresaRUC,  AV10ContenidoSobre, out  AV19outXML, out  AV20SincErrorMsg, out  AV12error) ;
                  }
                  else if ( A51SucursalId == 15 )
                  {
                     AV76O_WSSubirDocumentoExterno15.execute(  AV11EmpresaRUC,  AV10ContenidoSobre, out  AV19outXML, out  AV20SincErrorMsg, out  AV12error) ;
                  }
               }
               else
               {
                  // For RUCs other than the fixed one, code 2 goes to the unnumbered client and
                  // code 3 to the numbered-2 client; any other code sends nothing. For example,
                  // code 3 with SucursalId 7 uploads through AV37 and not AV68.
                  if ( A320SucursalCodDgiSuc == 2 )
                  {
                     AV18O_WSSubirDocumentoExterno.execute(  AV11EmpresaRUC,  AV10ContenidoSobre, out  AV19outXML, out  AV20SincErrorMsg, out  AV12error) ;
                  }
                  else if ( A320SucursalCodDgiSuc == 3 )
                  {
                     AV37O_WSSubirDocumentoExterno2.execute(  AV11EmpresaRUC,  AV10ContenidoSobre, out  AV19outXML, out  AV20SincErrorMsg, out  AV12error) ;
                  }
               }
               // The RUC is printed again so the log shows which company the upload result below
               // belongs to.
               System.Console.WriteLine("EmpresaRUC2 :");
               System.Console.WriteLine(StringUtil.Str( AV11EmpresaRUC, 12, 0));
               // AV12error, AV19outXML and AV20SincErrorMsg are fields, so they are blanked before
               // the routing above; otherwise a row that no branch matched would show the previous
               // row's results.
               if ( ! AV12error )
               {
                  // Success path: logs the outcome to the debug file and prints the XML the upload
                  // returned.
                  new prcdebugfile(context ).execute(  AV96Pgmname,  "Sincronizando en forma correcta") ;
                  System.Console.WriteLine(AV19outXML);
               }
               else
               {
                  // Error path: prints the message the client returned. Nothing stops the run
                  // here, so the query step below still runs for this row.
                  System.Console.WriteLine("Error en sincronización");
                  System.Console.WriteLine(AV20SincErrorMsg);
               }
            }
            // Reset to true on every row before actualizarfacturassincronizadas gets it by ref.
            // Only the value that call leaves behind decides whether the process restarts.
            AV22pendientes = true;
            // These three debug entries are written for every row of the company, whether or not
            // documents exist.
            new prcdebugfile(context ).execute(  AV96Pgmname,  "WSConsulta Comprobantes") ;
            new prcdebugfile(context ).execute(  AV96Pgmname,  "Collecion Comprobantes") ;
            // The id collection is serialized as XML under a root named Collection. The query
            // calls below send this same form.
            new prcdebugfile(context ).execute(  AV96Pgmname,  AV23ColFEFacturaIdUnico.ToXml(false, true, "Collection", ""));
            // Querying needs the same existing-documents condition as the upload, so a row with
            // nothing to send queries nothing.
            if ( AV13existe )
            {
               System.Console.WriteLine("EmpresaRUC3 :");
               System.Console.WriteLine(StringUtil.Str( AV11EmpresaRUC, 12, 0));
               // The query endpoint is chosen by the same rules as the upload above, so a document
               // is queried on the same branch service it was sent to; a row that no rule matches
               // keeps the blank response set before the upload, and parses no earlier answer.
               if ( AV11EmpresaRUC == 218861920010L )
               {
                  if ( A51SucursalId == 2 )
                  {
                     // The XML goes through GXt_char1 because the client takes that argument by
                     // ref, and ref needs a variable, not a method result.
                     GXt_char1 = AV23ColFEFacturaIdUnico.ToXml(false, true, "Collection", "");
                     // AV11EmpresaRUC is also passed by ref, so the client may replace it. The
                     // prints and the fixed-RUC checks on later rows see whatever value comes
                     // back.
                     AV38O_WSConsultarDatosComprobanteExternos2.execute( ref  AV11EmpresaRUC, ref  GXt_char1, out  AV19outXML, out  AV27errorN, out  AV20SincErrorMsg) ;
                  }
                  else if ( A51SucursalId == 3 )
                  {
                     GXt_char1 = AV23ColFEFacturaIdUnico.ToXml(false, true, "Collection", "");
                     AV90O_WSConsultarDatosComprobanteExternos3.execute( ref  AV11EmpresaRUC, ref  GXt_char1, out  AV19outXML, out  AV27errorN, out  AV20SincErrorMsg) ;
                  }
                  else if ( A51SucursalId == 4 )
                  {
                     GXt_char1 = AV23ColFEFacturaIdUnico.ToXml(false, true, "Collection", "");
                     AV79O_WSConsultarDatosComprobanteExternos4.execute( ref  AV11EmpresaRUC, ref  GXt_char1, out  AV19outXML, out  AV27errorN, out  AV20SincErrorMsg) ;
                  }
                  else if ( A51SucursalId == 5 )
                  {
                     GXt_char1 = AV23ColFEFacturaIdUnico.ToXml(false, true, "Collection", "");
                     AV80O_WSConsultarDatosComprobanteExternos5.execute( ref  AV11EmpresaRUC, ref  GXt_char1, out  AV19outXML, out  AV27errorN, out  AV20SincErrorMsg) ;
                  }
                  else if ( A51SucursalId == 6 )
                  {
                     GXt_char1 = AV23ColFEFacturaIdUnico.ToXml(false, true, "Collection", "");
                     AV81O_WSConsultarDatosComprobanteExternos6.execute( ref  AV11EmpresaRUC, ref  GXt_char1, out  AV19outXML, out  AV27errorN, out  AV20SincErrorMsg) ;
                  }
                  else if ( A51SucursalId == 7 )
                  {
                     GXt_char1 = AV23ColFEFacturaIdUnico.ToXml(false, true, "Collection", "");
                     AV82O_WSConsultarDatosComprobanteExternos7.execute( ref  AV11EmpresaRUC, ref  GXt_char1, out  AV19outXML, out  AV27errorN, out  AV20SincErrorMsg) ;
                  }
                  else if ( A51SucursalId == 8 )
                  {
                     GXt_char1 = AV23ColFEFacturaIdUnico.ToXml(false, true, "Collection", "");
                     AV83O_WSConsultarDatosComprobanteExternos8.execute( ref  AV11EmpresaRUC, ref  GXt_char1, out  AV19outXML, out  AV27errorN, out  AV20SincErrorMsg) ;
                  }
                  else if ( A51SucursalId == 9 )
                  {
                     GXt_char1 = AV23ColFEFacturaIdUnico.ToXml(false, true, "Collection", "");
                     AV84O_WSConsultarDatosComprobanteExternos9.execute( ref  AV11EmpresaRUC, ref  GXt_char1, out  AV19outXML, out  AV27errorN, out  AV20SincErrorMsg) ;
                  }
                  else if ( A51SucursalId == 10 )
                  {
                     GXt_char1 = AV23ColFEFacturaIdUnico.ToXml(false, true, "Collection", "");
                     AV85O_WSConsultarDatosComprobanteExternos10.execute( ref  AV11EmpresaRUC, ref  GXt_char1, out  AV19outXML, out  AV27errorN, out  AV20SincErrorMsg) ;
                  }
                  else if ( A51SucursalId == 11 )
                  {
                     GXt_char1 = AV23ColFEFacturaIdUnico.ToXml(false, true, "Collection", "");
                     AV86O_WSConsultarDatosComprobanteExternos11.execute( ref  AV11EmpresaRUC, ref  GXt_char1, out  AV19outXML, out  AV27errorN, out  AV20SincErrorMsg) ;
                  }
                  else if ( A51SucursalId == 12 )
                  {
                     GXt_char1 = AV23ColFEFacturaIdUnico.ToXml(false, true, "Collection", "");
                     AV87O_WSConsultarDatosComprobanteExternos12.execute( ref  AV11EmpresaRUC, ref  GXt_char1, out  AV19outXML, out  AV27errorN, out  AV20SincErrorMsg) ;
                  }
                  else if ( A51SucursalId == 13 )
                  {
                     GXt_char1 = AV23ColFEFacturaIdUnico.ToXml(false, true, "Collection", "");
                     AV91O_WSConsultarDatosComprobanteExternos13.execute( ref  AV11EmpresaRUC, ref  GXt_char1, out  AV19outXML, out  AV27errorN, out  AV20SincErrorMsg) ;
                  }
                  else if ( A51SucursalId == 14 )
                  {
                     GXt_char1 = AV23ColFEFacturaIdUnico.ToXml(false, true, "Collection", "");
                     AV88O_WSConsultarDatosComprobanteExternos14.execute( ref  AV11EmpresaRUC, ref  GXt_char1, out  AV19outXML, out  AV27errorN, out  AV20SincErrorMsg) ;
                  }
                  else if ( A51SucursalId == 15 )
                  {
                     GXt_char1 = AV23ColFEFacturaIdUnico.ToXml(false, true, "Collection", "");
                     AV92O_WSConsultarDatosComprobanteExternos15.execute( ref  AV11EmpresaRUC, ref  GXt_char1, out  AV19outXML, out  AV27errorN, out  AV20SincErrorMsg) ;
                  }
               }
               else
               {
                  // Same rule as the upload in the else branch: code 2 uses the unnumbered query
                  // client, and code 3 uses the numbered-2 client that the fixed RUC uses for
                  // SucursalId 2.
                  if ( A320SucursalCodDgiSuc == 2 )
                  {
                     GXt_char1 = AV23ColFEFacturaIdUnico.ToXml(false, true, "Collection", "");
                     AV26O_WSConsultarDatosComprobanteExterno.execute( ref  AV11EmpresaRUC, ref  GXt_char1, out  AV19outXML, out  AV27errorN, out  AV20SincErrorMsg) ;
                  }
                  else if ( A320SucursalCodDgiSuc == 3 )
                  {
                     GXt_char1 = AV23ColFEFacturaIdUnico.ToXml(false, true, "Collection", "");
                     AV38O_WSConsultarDatosComprobanteExternos2.execute( ref  AV11EmpresaRUC, ref  GXt_char1, out  AV19outXML, out  AV27errorN, out  AV20SincErrorMsg) ;
                  }
               }
               // These prints show the RUC after the query, the id collection sent, the raw reply
               // and the current ConsultarDatosCFE XML, in that order.
               System.Console.WriteLine("EmpresaRUC4 :");
               System.Console.WriteLine(StringUtil.Str( AV11EmpresaRUC, 12, 0));
               System.Console.WriteLine("Consulta :");
               System.Console.WriteLine(AV23ColFEFacturaIdUnico.ToXml(false, true, "Collection", ""));
               System.Console.WriteLine("OUTXML");
               System.Console.WriteLine(AV19outXML);
               System.Console.WriteLine("ConsultaDATOSCFE");
               // The object is serialized with root ConsultarDatosCFE in the namespace shown,
               // before the reply below is parsed into it.
               System.Console.WriteLine(AV77ConsultarDatosCFE.ToXml(false, true, "ConsultarDatosCFE", "cfe.facturacionElectronica.com.uy"));
               // If no branch above matched, AV19outXML is blank, nothing parses and nothing is
               // updated.
               AV77ConsultarDatosCFE.FromXml(AV19outXML, "");
               // The parsed reply and the pending flag both go by ref. The parsed object can come
               // back changed, and the flag it returns drives the restart check just below.
               new actualizarfacturassincronizadas(context ).execute(  AV8empresaid, ref  AV77ConsultarDatosCFE, ref  AV22pendientes) ;
               // The restart runs before this loop reads its next row, so the outer cursor stays
               // open while the nested run opens its own cursor on the same context.
               if ( ! AV22pendientes )
               {
                  // The whole process restarts in the same context when nothing is pending, and
                  // each restart again walks every branch row of the company; this is a recursive
                  // call with no depth limit, so it only ends once a run sees no existing documents
                  // or still-pending ones.
                  new procesosincronizarcomprobantesexternos(context ).execute(  AV8empresaid) ;
               }
            }
            // Advances after a row is fully processed, including any nested restart it caused.
            pr_default.readNext(0);
         }
         // The cursor is closed only after the status reads 101, which ends the loop, and before
         // cleanup releases the context.
         pr_default.close(0);
         cleanup();
      }

      /// <summary>
      /// Always ends the run through exitApplication. Only a stand-alone instance closes the
      /// context's connections, so nested and restarted runs leave them to their caller.
      /// </summary>
      public void cleanup( )
      {
         CloseOpenCursors();
         if ( IsMain )
         {
            context.CloseConnections();
         }
         exitApplication();
      }

      protected void CloseOpenCursors( )
      {
      }

      /// <summary>
      /// Must run before executePrivate, because it creates the row buffers, the collection and
      /// every client with the current context. Each call builds fresh objects, so nothing carries
      /// over from an earlier run of the same instance.
      /// </summary>
      public override void initialize( )
      {
         // One-element buffers. getResults writes only index 0, and executePrivate copies that
         // value out per row.
         P00CE2_A320SucursalCodDgiSuc = new short[1] ;
         P00CE2_A51SucursalId = new short[1] ;
         P00CE2_A1EmpresaId = new long[1] ;
         AV10ContenidoSobre = "";
         // Starts empty. The by-ref call in executePrivate is what fills it for each row.
         AV23ColFEFacturaIdUnico = new GxSimpleCollection();
         AV96Pgmname = "";
         AV37O_WSSubirDocumentoExterno2 = new SdtO_WSSubirDocumentoExterno2(context);
         AV19outXML = "";
         AV20SincErrorMsg = "";
         AV64O_WSSubirDocumentoExterno3 = new SdtO_WSSubirDocumentoExterno3(context);
         AV65O_WSSubirDocumentoExterno4 = new SdtO_WSSubirDocumentoExterno4(context);
         AV66O_WSSubirDocumentoExterno5 = new SdtO_WSSubirDocumentoExterno5(context);
         AV67O_WSSubirDocumentoExterno6 = new SdtO_WSSubirDocumentoExterno6(context);
         AV68O_WSSubirDocumentoExterno7 = new SdtO_WSSubirDocumentoExterno7(context);
         AV69O_WSSubirDocumentoExterno8 = new SdtO_WSSubirDocumentoExterno8(context);
         AV70O_WSSubirDocumentoExterno9 = new SdtO_WSSubirDocumentoExterno9(context);
         AV71O_WSSubirDocumentoExterno10 = new SdtO_WSSubirDocumentoExterno10(context);
         AV72O_WSSubirDocumentoExterno11 = new SdtO_WSSubirDocumentoExterno11(context);
         AV73O_WSSubirDocumentoExterno12 = new SdtO_WSSubirDocumentoExterno12(context);
         AV74O_WSSubirDocumentoExterno13 = new SdtO_WSSubirDocumentoExterno13(context);
         AV75O_WSSubirDocumentoExterno14 = new SdtO_WSSubirDocumentoExterno14(context);
         AV76O_WSSubirDocumentoExterno15 = new SdtO_WSSubirDocumentoExterno15(context);
         AV18O_WSSubirDocumentoExterno = new SdtO_WSSubirDocumentoExterno(context);
         AV38O_WSConsultarDatosComprobanteExternos2 = new SdtO_WSConsultarDatosComprobanteExternos2(context);
         AV90O_WSConsultarDatosComprobanteExternos3 = new SdtO_WSConsultarDatosComprobanteExternos3(context);
         AV79O_WSConsultarDatosComprobanteExternos4 = new SdtO_WSConsultarDatosComprobanteExternos4(context);
         AV80O_WSConsultarDatosComprobanteExternos5 = new SdtO_WSConsultarDatosComprobanteExternos5(context);
         AV81O_WSConsultarDatosComprobanteExternos6 = new SdtO_WSConsultarDatosComprobanteExternos6(context);
         AV82O_WSConsultarDatosComprobanteExternos7 = new SdtO_WSConsultarDatosComprobanteExternos7(context);
         AV83O_WSConsultarDatosComprobanteExternos8 = new SdtO_WSConsultarDatosComprobanteExternos8(context);
         AV84O_WSConsultarDatosComprobanteExternos9 = new SdtO_WSConsultarDatosComprobanteExternos9(context);
         AV85O_WSConsultarDatosComprobanteExternos10 = new SdtO_WSConsultarDatosComprobanteExternos10(context);
         AV86O_WSConsultarDatosComprobanteExternos11 = new SdtO_WSConsultarDatosComprobanteExternos11(context);
         AV87O_WSConsultarDatosComprobanteExternos12 = new SdtO_WSConsultarDatosComprobanteExternos12(context);
         AV91O_WSConsultarDatosComprobanteExternos13 = new SdtO_WSConsultarDatosComprobanteExternos13(context);
         AV88O_WSConsultarDatosComprobanteExternos14 = new SdtO_WSConsultarDatosComprobanteExternos14(context);
         AV92O_WSConsultarDatosComprobanteExternos15 = new SdtO_WSConsultarDatosComprobanteExternos15(context);
         AV26O_WSConsultarDatosComprobanteExterno = new SdtO_WSConsultarDatosComprobanteExternos(context);
         GXt_char1 = "";
         AV77ConsultarDatosCFE = new SdtConsultarDatosCFE(context);
         // The provider pairs the helper's single cursor with one buffer set. The buffers must
         // stay in SELECT column order, because getResults writes to buf[0], buf[1] and buf[2] in
         // that order.
         pr_default = new DataStoreProvider(context, new procesosincronizarcomprobantesexternos__default(),
            new Object[][] {
                new Object[] {
               P00CE2_A320SucursalCodDgiSuc, P00CE2_A51SucursalId, P00CE2_A1EmpresaId
               }
            }
         );
         // Overwrites the empty value set above. This name is the tag passed to prcdebugfile on
         // every debug entry.
         AV96Pgmname = "ProcesoSincronizarComprobantesExternos";
         // Clears any error code left on a shared context before the run starts.
         context.Gx_err = 0;
      }

      /// <summary>
      /// Current row's DGI branch code, which picks the client for RUCs other than the fixed one.
      /// </summary>
      private short A320SucursalCodDgiSuc ;
      /// <summary>
      /// Current row's branch id, which picks the client for the fixed RUC.
      /// </summary>
      private short A51SucursalId ;
      private short AV27errorN ;
      /// <summary>
      /// Company id given by the caller; rows of any other EmpresaId are skipped.
      /// </summary>
      private long AV8empresaid ;
      private long A1EmpresaId ;
      /// <summary>
      /// Filled per row by obtenerfacturasexternasasicnronizar and possibly changed by the query
      /// clients, since they take it by ref.
      /// </summary>
      private long AV11EmpresaRUC ;
      private String AV96Pgmname ;
      private String GXt_char1 ;
      /// <summary>
      /// Set per row by obtenerfacturasexternasasicnronizar. It gates both the upload and the
      /// query.
      /// </summary>
      private bool AV13existe ;
      private bool AV12error ;
      /// <summary>
      /// Forced to true before each update call and read right after it to decide whether to
      /// restart the whole process.
      /// </summary>
      private bool AV22pendientes ;
      private String AV10ContenidoSobre ;
      /// <summary>
      /// Shared reply buffer: written by the upload, then overwritten by the query, then parsed. It
      /// is reset to empty only when documents exist.
      /// </summary>
      private String AV19outXML ;
      private String AV20SincErrorMsg ;
      private SdtConsultarDatosCFE AV77ConsultarDatosCFE ;
      private IGxDataStore dsCouldAPP ;
      private IGxDataStore dsDefault ;
      private IDataStoreProvider pr_default ;
      private short[] P00CE2_A320SucursalCodDgiSuc ;
      private short[] P00CE2_A51SucursalId ;
      private long[] P00CE2_A1EmpresaId ;
      [ObjectCollection(ItemType=typeof( String ))]
      private IGxCollection AV23ColFEFacturaIdUnico ;
      private SdtO_WSSubirDocumentoExterno3 AV64O_WSSubirDocumentoExterno3 ;
      private SdtO_WSSubirDocumentoExterno4 AV65O_WSSubirDocumentoExterno4 ;
      private SdtO_WSSubirDocumentoExterno5 AV66O_WSSubirDocumentoExterno5 ;
      private SdtO_WSSubirDocumentoExterno6 AV67O_WSSubirDocumentoExterno6 ;
      private SdtO_WSSubirDocumentoExterno7 AV68O_WSSubirDocumentoExterno7 ;
      private SdtO_WSConsultarDatosComprobanteExternos AV26O_WSConsultarDatosComprobanteExterno ;
      private SdtO_WSConsultarDatosComprobanteExternos2 AV38O_WSConsultarDatosComprobanteExternos2 ;
      private SdtO_WSSubirDocumentoExterno AV18O_WSSubirDocumentoExterno ;
      private SdtO_WSSubirDocumentoExterno10 AV71O_WSSubirDocumentoExterno10 ;
      private SdtO_WSSubirDocumentoExterno11 AV72O_WSSubirDocumentoExterno11 ;
      private SdtO_WSSubirDocumentoExterno12 AV73O_WSSubirDocumentoExterno12 ;
      private SdtO_WSSubirDocumentoExterno13 AV74O_WSSubirDocumentoExterno13 ;
      private SdtO_WSSubirDocumentoExterno14 AV75O_WSSubirDocumentoExterno14 ;
      private SdtO_WSSubirDocumentoExterno15 AV76O_WSSubirDocumentoExterno15 ;
      private SdtO_WSSubirDocumentoExterno2 AV37O_WSSubirDocumentoExterno2 ;
      private SdtO_WSSubirDocumentoExterno8 AV69O_WSSubirDocumentoExterno8 ;
      private SdtO_WSSubirDocumentoExterno9 AV70O_WSSubirDocumentoExterno9 ;
      private SdtO_WSConsultarDatosComprobanteExternos4 AV79O_WSConsultarDatosComprobanteExternos4 ;
      private SdtO_WSConsultarDatosComprobanteExternos5 AV80O_WSConsultarDatosComprobanteExternos5 ;
      private SdtO_WSConsultarDatosComprobanteExternos6 AV81O_WSConsultarDatosComprobanteExternos6 ;
      private SdtO_WSConsultarDatosComprobanteExternos7 AV82O_WSConsultarDatosComprobanteExternos7 ;
      private SdtO_WSConsultarDatosComprobanteExternos8 AV83O_WSConsultarDatosComprobanteExternos8 ;
      private SdtO_WSConsultarDatosComprobanteExternos9 AV84O_WSConsultarDatosComprobanteExternos9 ;
      private SdtO_WSConsultarDatosComprobanteExternos10 AV85O_WSConsultarDatosComprobanteExternos10 ;
      private SdtO_WSConsultarDatosComprobanteExternos11 AV86O_WSConsultarDatosComprobanteExternos11 ;
      private SdtO_WSConsultarDatosComprobanteExternos12 AV87O_WSConsultarDatosComprobanteExternos12 ;
      private SdtO_WSConsultarDatosComprobanteExternos14 AV88O_WSConsultarDatosComprobanteExternos14 ;
      private SdtO_WSConsultarDatosComprobanteExternos3 AV90O_WSConsultarDatosComprobanteExternos3 ;
      private SdtO_WSConsultarDatosComprobanteExternos13 AV91O_WSConsultarDatosComprobanteExternos13 ;
      private SdtO_WSConsultarDatosComprobanteExternos15 AV92O_WSConsultarDatosComprobanteExternos15 ;
   }

   /// <summary>
   /// Supplies the SQL for the one cursor executePrivate uses and copies each fetched row into the
   /// buffers initialize registered.
   /// </summary>
   public class procesosincronizarcomprobantesexternos__default : DataStoreHelperBase, IDataStoreHelper
   {
      /// <summary>
      /// Builds the definitions on first use and wraps the only one as a forward-only
      /// ForEachCursor, which pr_default.execute(0) opens.
      /// </summary>
      public ICursor[] getCursors( )
      {
         cursorDefinitions();
         return new Cursor[] {
          new ForEachCursor(def[0])
         };
      }

      /// <summary>
      /// Static, so all instances of the helper share one definition array that is built once.
      /// </summary>
      private static CursorDef[] def;
      private void cursorDefinitions( )
      {
         // The null check skips rebuilding once the array exists.
         if ( def == null )
         {
            Object[] prmP00CE2;
            prmP00CE2 = new Object[] {
            } ;
            // The NOLOCK hint makes SQL Server read Sucursal without shared locks, so rows that
            // other transactions have not yet committed can appear. The query takes no parameters,
            // so the parameter array stays empty.
            def = new CursorDef[] {
                new CursorDef("P00CE2", "SELECT [SucursalCodDgiSuc], [SucursalId], [EmpresaId] FROM [Sucursal] WITH (NOLOCK) ORDER BY [EmpresaId], [SucursalId] ", false, GxErrorMask.GX_NOMASK | GxErrorMask.GX_MASKLOOPLOCK, false, this,prmP00CE2,100,0,true,false )
            };
         }
      }

      /// <summary>
      /// Column ordinals are 1-based and follow the SELECT list: 1 is SucursalCodDgiSuc, 2 is
      /// SucursalId and 3 is EmpresaId. The buffers follow the same order.
      /// </summary>
      public void getResults( int cursor ,
                              IFieldGetter rslt ,
                              Object[] buf )
      {
         switch ( cursor )
         {
               // Cursor 0 is the only cursor, so no other case is needed.
               case 0 :
                  ((short[]) buf[0])[0] = rslt.getShort(1);
                  ((short[]) buf[1])[0] = rslt.getShort(2);
                  ((long[]) buf[2])[0] = rslt.getLong(3);
                  break;
         }
      }

      /// <summary>
      /// Empty, because the Sucursal query has no parameters to bind.
      /// </summary>
      public void setParameters( int cursor ,
                                 IFieldSetter stmt ,
                                 Object[] parms )
      {
      }

   }

}
