/*
 * Gathers up to ten unsynchronized invoices of one company and branch from FEFactura and builds a
 * single XML envelope string from them, each with its signed XML from getxmlfirmadosinsobre. The
 * envelope comes back through a ref parameter, together with the invoices' unique ids, the company
 * RUC and a flag telling whether any invoice was found. execute and executeUdp do the work on the
 * calling thread through initialize, then executePrivate, which ends in cleanup; executeSubmit
 * runs the same work on a thread-pool worker instead. Data access goes through the nested helper
 * class, whose three cursors are one select and two updates. Rows are read into one-element buffer
 * arrays that initialize hands to the provider in the same order getResults fills them. Invoices
 * lacking a unique id get one built from the installation id, issue date and header id, and every
 * row read has its id written back before the data stores are committed.
 */
using System;
using System.Data;
using System.Threading;
using GeneXus;
using GeneXus.Application;
using GeneXus.Data;
using GeneXus.Data.NTier;
using GeneXus.Data.NTier.ADO;
using GeneXus.Procedure;
using GeneXus.Utils;
namespace GeneXus.Programs {
   public class obtenerfacturasexternasasicnronizar : GXProcedure
   {
      /// <summary>
      /// Standalone use: builds its own context and loads the data stores, and IsMain true makes
      /// cleanup close the connections when the run ends.
      /// </summary>
      public obtenerfacturasexternasasicnronizar( )
      {
         context = new GxContext( ) ;
         DataStoreUtil.LoadDataStores( context);
         dsCouldAPP = context.GetDataStore("CouldAPP");
         dsDefault = context.GetDataStore("Default");
         IsMain = true;
         context.SetDefaultTheme("Classic");
      }

      /// <summary>
      /// Nested use: shares the caller's context and its data stores, and IsMain false keeps
      /// cleanup from closing the caller's connections.
      /// </summary>
      public obtenerfacturasexternasasicnronizar( IGxContext context )
      {
         this.context = context;
         IsMain = false;
         dsCouldAPP = context.GetDataStore("CouldAPP");
         dsDefault = context.GetDataStore("Default");
      }

      public void release( )
      {
      }

      /// <summary>
      /// Copies the arguments into fields, runs synchronously, then copies the fields back. aP3
      /// then holds the finished envelope and aP4 the same collection with ids appended. aP1 holds
      /// the RUC of the last invoice appended and is left as passed when none is found, and aP5
      /// tells whether any invoice was found.
      /// </summary>
      public void execute( long aP0_empresaid ,
                           ref long aP1_EmpresaRUC ,
                           ref short aP2_SucursalCodDgiSuc ,
                           ref string aP3_ContenidoSobre ,
                           ref IGxCollection aP4_ColFEFacturaIdUnico ,
                           ref bool aP5_existe )
      {
         this.AV8empresaid = aP0_empresaid;
         this.AV11EmpresaRUC = aP1_EmpresaRUC;
         this.AV30SucursalCodDgiSuc = aP2_SucursalCodDgiSuc;
         this.AV10ContenidoSobre = aP3_ContenidoSobre;
         this.AV23ColFEFacturaIdUnico = aP4_ColFEFacturaIdUnico;
         this.AV13existe = aP5_existe;
         initialize();
         executePrivate();
         aP1_EmpresaRUC=this.AV11EmpresaRUC;
         aP2_SucursalCodDgiSuc=this.AV30SucursalCodDgiSuc;
         aP3_ContenidoSobre=this.AV10ContenidoSobre;
         aP4_ColFEFacturaIdUnico=this.AV23ColFEFacturaIdUnico;
         aP5_existe=this.AV13existe;
      }

      /// <summary>
      /// Same run as execute without an existe argument; the found flag is returned instead. Its
      /// starting value does not matter, since executePrivate sets it on both outcomes.
      /// </summary>
      public bool executeUdp( long aP0_empresaid ,
                              ref long aP1_EmpresaRUC ,
                              ref short aP2_SucursalCodDgiSuc ,
                              ref string aP3_ContenidoSobre ,
                              ref IGxCollection aP4_ColFEFacturaIdUnico )
      {
         this.AV8empresaid = aP0_empresaid;
         this.AV11EmpresaRUC = aP1_EmpresaRUC;
         this.AV30SucursalCodDgiSuc = aP2_SucursalCodDgiSuc;
         this.AV10ContenidoSobre = aP3_ContenidoSobre;
         this.AV23ColFEFacturaIdUnico = aP4_ColFEFacturaIdUnico;
         this.AV13existe = aP5_existe;
         initialize();
         executePrivate();
         aP1_EmpresaRUC=this.AV11EmpresaRUC;
         aP2_SucursalCodDgiSuc=this.AV30SucursalCodDgiSuc;
         aP3_ContenidoSobre=this.AV10ContenidoSobre;
         aP4_ColFEFacturaIdUnico=this.AV23ColFEFacturaIdUnico;
         aP5_existe=this.AV13existe;
         return AV13existe ;
      }

      public void executeSubmit( long aP0_empresaid ,
                                 ref long aP1_EmpresaRUC ,
                                 ref short aP2_SucursalCodDgiSuc ,
                                 ref string aP3_ContenidoSobre ,
                                 ref IGxCollection aP4_ColFEFacturaIdUnico ,
                                 ref bool aP5_existe )
      {
         // A fresh instance with its own context receives the inputs and the caller's submit
         // settings, is initialized here and then queued; the method returns without waiting for
         // it.
         obtenerfacturasexternasasicnronizar objobtenerfacturasexternasasicnronizar;
         objobtenerfacturasexternasasicnronizar = new obtenerfacturasexternasasicnronizar();
         objobtenerfacturasexternasasicnronizar.AV8empresaid = aP0_empresaid;
         objobtenerfacturasexternasasicnronizar.AV11EmpresaRUC = aP1_EmpresaRUC;
         objobtenerfacturasexternasasicnronizar.AV30SucursalCodDgiSuc = aP2_SucursalCodDgiSuc;
         objobtenerfacturasexternasasicnronizar.AV10ContenidoSobre = aP3_ContenidoSobre;
         objobtenerfacturasexternasasicnronizar.AV23ColFEFacturaIdUnico = aP4_ColFEFacturaIdUnico;
         objobtenerfacturasexternasasicnronizar.AV13existe = aP5_existe;
         objobtenerfacturasexternasasicnronizar.context.SetSubmitInitialConfig(context);
         objobtenerfacturasexternasasicnronizar.initialize();
         ThreadPool.QueueUserWorkItem( new WaitCallback( executePrivateCatch ), objobtenerfacturasexternasasicnronizar);
         // These values are copied from this instance's fields, not from the queued one, so they
         // do not carry the envelope, RUC or flag that the background run produces.
         aP1_EmpresaRUC=this.AV11EmpresaRUC;
         aP2_SucursalCodDgiSuc=this.AV30SucursalCodDgiSuc;
         aP3_ContenidoSobre=this.AV10ContenidoSobre;
         aP4_ColFEFacturaIdUnico=this.AV23ColFEFacturaIdUnico;
         aP5_existe=this.AV13existe;
      }

      /// <summary>
      /// Thread-pool entry point. It runs the queued instance and, on failure, writes the exception
      /// to the event log under "Design" before rethrowing it on the worker thread.
      /// </summary>
      private void executePrivateCatch( object stateInfo )
      {
         try
         {
            ((obtenerfacturasexternasasicnronizar)stateInfo).executePrivate();
         }
         catch ( Exception e )
         {
            GXUtil.SaveToEventLog( "Design", e);
            throw e ;
         }
      }

      private void executePrivate( )
      {
         AV16FechaHoraActual = DateTimeUtil.ServerNow( context, "DEFAULT");
         new prcfechahoraastring(context ).execute(  AV16FechaHoraActual, out  GXt_char1) ;
         // Starts the envelope with a header whose receiver, issuer and count fields are zero and
         // only the date is filled. Each invoice then appends one CFE_Adenda element, and the
         // closing tag is added after the loop.
         AV10ContenidoSobre = "<EnvioCFE_Interno><Caratula><RutReceptor>0</RutReceptor><RUCEmisor>0</RUCEmisor><Idemisor>0</Idemisor><CantCFE>0</CantCFE><Fecha>" + StringUtil.Trim( GXt_char1) + "</Fecha></Caratula>";
         AV16FechaHoraActual = DateTimeUtil.ServerNow( context, "DEFAULT");
         new prcdebugfile(context ).execute(  AV34Pgmname, "Sincronizando Facturas con Servidor") ;
         new prcgetparm(context ).execute(  "SINCRONIZARPARCIALES", out  GXt_char1) ;
         // The parameter text is parsed with "." as the decimal separator and cast to short, so
         // "1" gives 1.
         AV28SincronizarParciales = (short)(NumberUtil.Val( GXt_char1, "."));
         // Set to 1 here, so the FECabId element below is written for every invoice.
         AV29SincronizarFECabId = 1;
         // Stays 0 unless the cursor yields at least one row; it is checked after the loop to
         // choose the not-found outcome.
         AV35GXLvl12 = 0;
         /* Using cursor P00CD2 */
         pr_default.execute(0, new Object[] {AV8empresaid, AV30SucursalCodDgiSuc});
         while ( (pr_default.getStatus(0) != 101) )
         {
            // Copies the current row out of the one-element buffers the provider filled; each
            // n-flag is true when that column was null.
            A542FEFacturaEstacionTrabajo = P00CD2_A542FEFacturaEstacionTrabajo[0];
            n542FEFacturaEstacionTrabajo = P00CD2_n542FEFacturaEstacionTrabajo[0];
            A324FEFacturaSincronizada = P00CD2_A324FEFacturaSincronizada[0];
            n324FEFacturaSincronizada = P00CD2_n324FEFacturaSincronizada[0];
            A310FEFacturaEsExterna = P00CD2_A310FEFacturaEsExterna[0];
            n310FEFacturaEsExterna = P00CD2_n310FEFacturaEsExterna[0];
            A1EmpresaId = P00CD2_A1EmpresaId[0];
            A2FEFechaAlta = P00CD2_A2FEFechaAlta[0];
            A3FECabId = P00CD2_A3FECabId[0];
            A321FEFacturaIdUnico = P00CD2_A321FEFacturaIdUnico[0];
            n321FEFacturaIdUnico = P00CD2_n321FEFacturaIdUnico[0];
            A323EmpresaInstalacionID = P00CD2_A323EmpresaInstalacionID[0];
            A179FEAdenda = P00CD2_A179FEAdenda[0];
            n179FEAdenda = P00CD2_n179FEAdenda[0];
            A180FECorreoReceptor = P00CD2_A180FECorreoReceptor[0];
            n180FECorreoReceptor = P00CD2_n180FECorreoReceptor[0];
            A543FEFacturaUsuarioGenera = P00CD2_A543FEFacturaUsuarioGenera[0];
            n543FEFacturaUsuarioGenera = P00CD2_n543FEFacturaUsuarioGenera[0];
            A103FECabEstadoFactura = P00CD2_A103FECabEstadoFactura[0];
            n103FECabEstadoFactura = P00CD2_n103FECabEstadoFactura[0];
            A225FECabSuperaTope = P00CD2_A225FECabSuperaTope[0];
            n225FECabSuperaTope = P00CD2_n225FECabSuperaTope[0];
            A108FECAEFA = P00CD2_A108FECAEFA[0];
            n108FECAEFA = P00CD2_n108FECAEFA[0];
            A231FEHash = P00CD2_A231FEHash[0];
            n231FEHash = P00CD2_n231FEHash[0];
            A259FEQRLink = P00CD2_A259FEQRLink[0];
            n259FEQRLink = P00CD2_n259FEQRLink[0];
            A169EmpresaRUC = P00CD2_A169EmpresaRUC[0];
            AV35GXLvl12 = 1;
            new prcdebugfile(context ).execute(  AV34Pgmname, "Factura a sincronizar : ") ;
            new prcdebugfile(context ).execute(  AV34Pgmname, "FEFecha Alta") ;
            new prcdebugfile(context ).execute(  AV34Pgmname, context.localUtil.DToC( A2FEFechaAlta, 2, "/")) ;
            new prcdebugfile(context ).execute(  AV34Pgmname, "FECabId") ;
            new prcdebugfile(context ).execute(  AV34Pgmname, StringUtil.Str( A3FECabId, 15, 0)) ;
            // A blank or null id counts as missing. RTrim makes an all-space fixed-width value
            // compare equal to "".
            if ( ( StringUtil.StrCmp(StringUtil.RTrim( A321FEFacturaIdUnico), "") == 0 ) || P00CD2_n321FEFacturaIdUnico[0] )
            {
               new prcdebugfile(context ).execute(  AV34Pgmname, "FEFacturaID Unico no esta asignado") ;
               // Example: installation "7" and header id 15 give "I:7F:", then the issue date as
               // DToC text, then "C:15". Str pads 15 to a 15-wide field and Trim strips the
               // padding. Clearing the null flag makes the update store this text instead of NULL.
               A321FEFacturaIdUnico = "I:" + StringUtil.Trim( A323EmpresaInstalacionID) + "F:" + StringUtil.Trim( context.localUtil.DToC( A2FEFechaAlta, 2, "/")) + "C:" + StringUtil.Trim( StringUtil.Str( A3FECabId, 15, 0));
               n321FEFacturaIdUnico = false ;
               new prcdebugfile(context ).execute(  AV34Pgmname, "Se asigna ID Unico el siguiente valor :") ;
               new prcdebugfile(context ).execute(  AV34Pgmname, A321FEFacturaIdUnico) ;
            }
            else
            {
               new prcdebugfile(context ).execute(  AV34Pgmname, "El Id Unico ya fue asignado previamente") ;
            }
            // The counter is tested before it is incremented. Once ten invoices are in the
            // envelope, the next row only gets its id saved and the loop ends without appending
            // that row.
            if ( AV9cantidadFacturas == 10 )
            {
               /* Using cursor P00CD3 */
               pr_default.execute(1, new Object[] {n321FEFacturaIdUnico, A321FEFacturaIdUnico, A1EmpresaId, A2FEFechaAlta, A3FECabId});
               pr_default.close(1);
               dsDefault.SmartCacheProvider.SetUpdated("FEFactura");
               break;
            }
            AV9cantidadFacturas = (short)(AV9cantidadFacturas+1);
            // Replacing ">" with ")" here and "<" with "(" below keeps adenda text from opening or
            // closing tags in the envelope; for example "<b>x</b>" becomes "(b)x(/b)".
            AV31FEAdenda = StringUtil.StringReplace( A179FEAdenda, ">", ")");
            new getxmlfirmadosinsobre(context ).execute(  A1EmpresaId,  A2FEFechaAlta,  A3FECabId, out  GXt_char1) ;
            // The signed XML, receiver mail and the fields appended below are concatenated as they
            // are, so their text is not escaped.
            AV10ContenidoSobre = AV10ContenidoSobre+"<CFE_Adenda>"+GXt_char1+"<Adenda>"+StringUtil.StringReplace( AV31FEAdenda, "<", "(")+"</Adenda><CorreoReceptor>"+A180FECorreoReceptor+"</CorreoReceptor><FEIDUnico>"+StringUtil.Trim( A321FEFacturaIdUnico)+"</FEIDUnico>";
            if ( AV29SincronizarFECabId == 1 )
            {
               AV10ContenidoSobre = AV10ContenidoSobre+"<FECabId>"+StringUtil.Trim( StringUtil.Str( A3FECabId, 15, 0))+"</FECabId>";
            }
            // FECAEFA uses the same date format as the id. FESuperaTope is written as a single
            // digit (Str with length 1). A null date column was read as DateTime.MinValue, so it
            // is written as whatever DToC yields for that value.
            AV10ContenidoSobre = AV10ContenidoSobre+"<FEQRLink>"+A259FEQRLink+"</FEQRLink><FEHASH>"+A231FEHash+"</FEHASH><FECAEFA>"+context.localUtil.DToC( A108FECAEFA, 2, "/")+"</FECAEFA><FESuperaTope>"+StringUtil.Str( A225FECabSuperaTope, 1, 0)+"</FESuperaTope><Estado>"+A103FECabEstadoFactura+"</Estado><ESTACION>"+A542FEFacturaEstacionTrabajo+"</ESTACION><USUARIO>"+A543FEFacturaUsuarioGenera+"</USUARIO></CFE_Adenda>";
            // Appended to the caller's collection, which this procedure never clears, so earlier
            // items stay in it.
            AV23ColFEFacturaIdUnico.Add(A321FEFacturaIdUnico, 0);
            // Overwritten on each appended row, so it ends as the RUC of the last invoice
            // appended.
            AV11EmpresaRUC = A169EmpresaRUC;
            AV13existe = true;
            /* Using cursor P00CD4 */
            pr_default.execute(2, new Object[] {n321FEFacturaIdUnico, A321FEFacturaIdUnico, A1EmpresaId, A2FEFechaAlta, A3FECabId});
            pr_default.close(2);
            // Marks FEFactura as changed in the smart cache so cached results for that table are
            // not reused after the update.
            dsDefault.SmartCacheProvider.SetUpdated("FEFactura");
            // Fetches the next row into the same buffers, overwriting index 0.
            pr_default.readNext(0);
         }
         pr_default.close(0);
         // No row came back, so the flag is forced false whatever the caller passed in.
         if ( AV35GXLvl12 == 0 )
         {
            AV13existe = false ;
            new prcdebugfile(context ).execute(  AV34Pgmname, "No hay registros a procesar") ;
         }
         if ( AV13existe )
         {
            new prcdebugfile(context ).execute(  AV34Pgmname, "existe") ;
         }
         // Commits the id updates made through cursors 1 and 2 on the context's data stores.
         context.CommitDataStores("ObtenerFacturasExternasASicnronizar");
         // Appended even when no invoice was found, in which case the envelope holds only the
         // header.
         AV10ContenidoSobre = AV10ContenidoSobre+"</EnvioCFE_Interno>";
         // Runs on the success path only, since an exception leaves executePrivate before reaching
         // it.
         cleanup();
      }

      public void cleanup( )
      {
         CloseOpenCursors();
         // Only the instance that built its own context closes the connections; a shared context
         // stays open for its caller.
         if (IsMain)
         {
            context.CloseConnections();
         }
         exitApplication();
      }

      protected void CloseOpenCursors( )
      {
      }

      /// <summary>
      /// Must run before executePrivate. It resets the row fields, creates the one-element buffers
      /// and builds the data store provider over the helper's cursor definitions.
      /// </summary>
      public override void initialize( )
      {
         AV16FechaHoraActual = DateTime.MinValue;
         AV34Pgmname = "";
         // Each buffer holds one value; the provider writes the current row's column into index 0
         // on every fetch.
         P00CD2_A542FEFacturaEstacionTrabajo = new string[] {""} ;
         P00CD2_n542FEFacturaEstacionTrabajo = new bool[] {false} ;
         P00CD2_A324FEFacturaSincronizada = new short[1] ;
         P00CD2_n324FEFacturaSincronizada = new bool[] {false} ;
         P00CD2_A310FEFacturaEsExterna = new short[1] ;
         P00CD2_n310FEFacturaEsExterna = new bool[] {false} ;
         P00CD2_A1EmpresaId = new long[1] ;
         P00CD2_A2FEFechaAlta = new DateTime[] {DateTime.MinValue} ;
         P00CD2_A3FECabId = new long[1] ;
         P00CD2_A321FEFacturaIdUnico = new string[] {""} ;
         P00CD2_n321FEFacturaIdUnico = new bool[] {false} ;
         P00CD2_A323EmpresaInstalacionID = new string[] {""} ;
         P00CD2_A179FEAdenda = new string[] {""} ;
         P00CD2_n179FEAdenda = new bool[] {false} ;
         P00CD2_A180FECorreoReceptor = new string[] {""} ;
         P00CD2_n180FECorreoReceptor = new bool[] {false} ;
         P00CD2_A543FEFacturaUsuarioGenera = new string[] {""} ;
         P00CD2_n543FEFacturaUsuarioGenera = new bool[] {false} ;
         P00CD2_A103FECabEstadoFactura = new string[] {""} ;
         P00CD2_n103FECabEstadoFactura = new bool[] {false} ;
         P00CD2_A225FECabSuperaTope = new short[1] ;
         P00CD2_n225FECabSuperaTope = new bool[] {false} ;
         P00CD2_A108FECAEFA = new DateTime[] {DateTime.MinValue} ;
         P00CD2_n108FECAEFA = new bool[] {false} ;
         P00CD2_A231FEHash = new string[] {""} ;
         P00CD2_n231FEHash = new bool[] {false} ;
         P00CD2_A259FEQRLink = new string[] {""} ;
         P00CD2_n259FEQRLink = new bool[] {false} ;
         P00CD2_A169EmpresaRUC = new long[1] ;
         A542FEFacturaEstacionTrabajo = "";
         A2FEFechaAlta = DateTime.MinValue;
         A321FEFacturaIdUnico = "";
         A323EmpresaInstalacionID = "";
         A179FEAdenda = "";
         A180FECorreoReceptor = "";
         A543FEFacturaUsuarioGenera = "";
         A103FECabEstadoFactura = "";
         A108FECAEFA = DateTime.MinValue;
         A231FEHash = "";
         A259FEQRLink = "";
         AV31FEAdenda = "";
         GXt_char1 = "";
         // The buffer order must match the buf indexes used in getResults case 0. The two empty
         // arrays belong to the update cursors, which return no rows.
         pr_default = new DataStoreProvider(context, new obtenerfacturasexternasasicnronizar__default(),
            new Object[][] {
                new Object[] {
               P00CD2_A542FEFacturaEstacionTrabajo, P00CD2_n542FEFacturaEstacionTrabajo, P00CD2_A324FEFacturaSincronizada, P00CD2_n324FEFacturaSincronizada, P00CD2_A310FEFacturaEsExterna, P00CD2_n310FEFacturaEsExterna, P00CD2_A1EmpresaId, P00CD2_A2FEFechaAlta, P00CD2_A3FECabId, P00CD2_A321FEFacturaIdUnico,
               P00CD2_n321FEFacturaIdUnico, P00CD2_A323EmpresaInstalacionID, P00CD2_A179FEAdenda, P00CD2_n179FEAdenda, P00CD2_A180FECorreoReceptor, P00CD2_n180FECorreoReceptor, P00CD2_A543FEFacturaUsuarioGenera, P00CD2_n543FEFacturaUsuarioGenera, P00CD2_A103FECabEstadoFactura, P00CD2_n103FECabEstadoFactura,
               P00CD2_A225FECabSuperaTope, P00CD2_n225FECabSuperaTope, P00CD2_A108FECAEFA, P00CD2_n108FECAEFA, P00CD2_A231FEHash, P00CD2_n231FEHash, P00CD2_A259FEQRLink, P00CD2_n259FEQRLink, P00CD2_A169EmpresaRUC
               }
               , new Object[] {
               }
               , new Object[] {
               }
            }
         );
         // Used as the source tag of every debug-file line this run writes.
         AV34Pgmname = "ObtenerFacturasExternasASicnronizar";
         context.Gx_err = 0;
      }

      private short AV30SucursalCodDgiSuc ;
      private short AV28SincronizarParciales ;
      /// <summary>
      /// Set to 1 inside the loop as a found-at-least-one marker.
      /// </summary>
      private short AV35GXLvl12 ;
      private short A324FEFacturaSincronizada ;
      private short A310FEFacturaEsExterna ;
      private short A225FECabSuperaTope ;
      /// <summary>
      /// Counts the invoices appended to the envelope; the loop compares it with 10 before each
      /// append.
      /// </summary>
      private short AV9cantidadFacturas ;
      private long AV8empresaid ;
      private long AV11EmpresaRUC ;
      private long AV29SincronizarFECabId ;
      private long A1EmpresaId ;
      private long A3FECabId ;
      private long A169EmpresaRUC ;
      private string AV34Pgmname ;
      private string A103FECabEstadoFactura ;
      private string GXt_char1 ;
      private DateTime AV16FechaHoraActual ;
      private DateTime A2FEFechaAlta ;
      private DateTime A108FECAEFA ;
      private bool AV13existe ;
      private bool n542FEFacturaEstacionTrabajo ;
      private bool n324FEFacturaSincronizada ;
      private bool n310FEFacturaEsExterna ;
      private bool n321FEFacturaIdUnico ;
      private bool n179FEAdenda ;
      private bool n180FECorreoReceptor ;
      private bool n543FEFacturaUsuarioGenera ;
      private bool n103FECabEstadoFactura ;
      private bool n225FECabSuperaTope ;
      private bool n108FECAEFA ;
      private bool n231FEHash ;
      private bool n259FEQRLink ;
      /// <summary>
      /// Envelope text, grown row by row and returned through aP3.
      /// </summary>
      private string AV10ContenidoSobre ;
      private string A542FEFacturaEstacionTrabajo ;
      private string A321FEFacturaIdUnico ;
      private string A323EmpresaInstalacionID ;
      private string A179FEAdenda ;
      private string A180FECorreoReceptor ;
      private string A543FEFacturaUsuarioGenera ;
      private string A231FEHash ;
      private string A259FEQRLink ;
      private string AV31FEAdenda ;
      private IGxDataStore dsCouldAPP ;
      private IGxDataStore dsDefault ;
      private bool aP5_existe ;
      private IDataStoreProvider pr_default ;
      private string[] P00CD2_A542FEFacturaEstacionTrabajo ;
      private bool[] P00CD2_n542FEFacturaEstacionTrabajo ;
      private short[] P00CD2_A324FEFacturaSincronizada ;
      private bool[] P00CD2_n324FEFacturaSincronizada ;
      private short[] P00CD2_A310FEFacturaEsExterna ;
      private bool[] P00CD2_n310FEFacturaEsExterna ;
      private long[] P00CD2_A1EmpresaId ;
      private DateTime[] P00CD2_A2FEFechaAlta ;
      private long[] P00CD2_A3FECabId ;
      private string[] P00CD2_A321FEFacturaIdUnico ;
      private bool[] P00CD2_n321FEFacturaIdUnico ;
      private string[] P00CD2_A323EmpresaInstalacionID ;
      private string[] P00CD2_A179FEAdenda ;
      private bool[] P00CD2_n179FEAdenda ;
      private string[] P00CD2_A180FECorreoReceptor ;
      private bool[] P00CD2_n180FECorreoReceptor ;
      private string[] P00CD2_A543FEFacturaUsuarioGenera ;
      private bool[] P00CD2_n543FEFacturaUsuarioGenera ;
      private string[] P00CD2_A103FECabEstadoFactura ;
      private bool[] P00CD2_n103FECabEstadoFactura ;
      private short[] P00CD2_A225FECabSuperaTope ;
      private bool[] P00CD2_n225FECabSuperaTope ;
      private DateTime[] P00CD2_A108FECAEFA ;
      private bool[] P00CD2_n108FECAEFA ;
      private string[] P00CD2_A231FEHash ;
      private bool[] P00CD2_n231FEHash ;
      private string[] P00CD2_A259FEQRLink ;
      private bool[] P00CD2_n259FEQRLink ;
      private long[] P00CD2_A169EmpresaRUC ;
      /// <summary>
      /// Holds the unique ids of the invoices appended; it is the caller's collection, not a copy.
      /// </summary>
      [ObjectCollection(ItemType=typeof( string ))]
      private IGxCollection AV23ColFEFacturaIdUnico ;
   }

   /// <summary>
   /// Supplies the SQL, parameter binding and result mapping for the three cursors. Index 0 is the
   /// select and 1 and 2 are the updates, matching the indexes passed to pr_default in
   /// executePrivate.
   /// </summary>
   public class obtenerfacturasexternasasicnronizar__default : DataStoreHelperBase, IDataStoreHelper
   {
      public ICursor[] getCursors( )
      {
         cursorDefinitions();
         return new Cursor[] {
          new ForEachCursor(def[0])
         ,new UpdateCursor(def[1])
         ,new UpdateCursor(def[2])
       };
    }

    /// <summary>
    /// Static, so the definitions are built once by the first cursorDefinitions call and then
    /// shared by every instance.
    /// </summary>
    private static CursorDef[] def;
    private void cursorDefinitions( )
    {
       if ( def == null )
       {
          Object[] prmP00CD2;
          prmP00CD2 = new Object[] {
          new ParDef("AV8empresaid",GXType.Int64,10,0) ,
          new ParDef("AV30SucursalCodDgiSuc",GXType.Int16,4,0)
          };
          // Four SQL parameters, but executePrivate passes five values; the extra first value is
          // the id's null flag that setParameters checks.
          Object[] prmP00CD3;
          prmP00CD3 = new Object[] {
          new ParDef("FEFacturaIdUnico",GXType.Char,40,0){Nullable=true} ,
          new ParDef("EmpresaId",GXType.Int64,10,0) ,
          new ParDef("FEFechaAlta",GXType.DateTime,8,5) ,
          new ParDef("FECabId",GXType.Int64,15,0)
          };
          Object[] prmP00CD4;
          prmP00CD4 = new Object[] {
          new ParDef("FEFacturaIdUnico",GXType.Char,40,0){Nullable=true} ,
          new ParDef("EmpresaId",GXType.Int64,10,0) ,
          new ParDef("FEFechaAlta",GXType.DateTime,8,5) ,
          new ParDef("FECabId",GXType.Int64,15,0)
          };
          // The select admits issue dates from 1980-01-01 onward. Both UPDATE statements have the
          // same text and change only FEFacturaIdUnico, matching on EmpresaId, FEFechaAlta and
          // FECabId.
          def = new CursorDef[] {
          new CursorDef("P00CD2", "SELECT FEFacturaEstacionTrabajo, FEFacturaSincronizada, FEFacturaEsExterna, EmpresaId, FEFechaAlta, FECabId, FEFacturaIdUnico, EmpresaInstalacionID, FEAdenda, FECorreoReceptor, FEFacturaUsuarioGenera, FECabEstadoFactura, FECabSuperaTope, FECAEFA, FEHash, FEQRLink, EmpresaRUC FROM FEFactura WHERE (EmpresaId = ( :AV8empresaid) AND FEFechaAlta >= DATE_TRUNC('day', TIMESTAMP '1980-01-01') AND FEFacturaSincronizada = ( 0)) AND (FECabSucursalCodDgiSuc = :AV30SucursalCodDgiSuc) ORDER BY EmpresaId, FEFacturaEsExterna, FEFechaAlta, FECabId LIMIT 10 ",true, GxErrorMask.GX_NOMASK, false, this,prmP00CD2,10, GxCacheFrequency.OFF ,false,false )
             ,new CursorDef("P00CD3", "UPDATE FEFactura SET FEFacturaIdUnico=:FEFacturaIdUnico  WHERE EmpresaId = :EmpresaId AND FEFechaAlta = :FEFechaAlta AND FECabId = :FECabId", GxErrorMask.GX_NOMASK,prmP00CD3)
             ,new CursorDef("P00CD4", "UPDATE FEFactura SET FEFacturaIdUnico=:FEFacturaIdUnico  WHERE EmpresaId = :EmpresaId AND FEFechaAlta = :FEFechaAlta AND FECabId = :FECabId", GxErrorMask.GX_NOMASK,prmP00CD4)
          };
       }
    }

    public void getResults( int cursor ,
                            IFieldGetter rslt ,
                            Object[] buf )
    {
       switch ( cursor )
       {
             // Columns are read by their 1-based SELECT position. wasNull reports on the read just
             // before it, so each null flag must directly follow its value; EmpresaId,
             // FEFechaAlta, FECabId, EmpresaInstalacionID and EmpresaRUC have no flag.
             case 0 :
                ((string[]) buf[0])[0] = rslt.getString(1, 10);
                ((bool[]) buf[1])[0] = rslt.wasNull();
                ((short[]) buf[2])[0] = rslt.getShort(2);
                ((bool[]) buf[3])[0] = rslt.wasNull();
                ((short[]) buf[4])[0] = rslt.getShort(3);
                ((bool[]) buf[5])[0] = rslt.wasNull();
                ((long[]) buf[6])[0] = rslt.getLong(4);
                ((DateTime[]) buf[7])[0] = rslt.getGXDateTime(5);
                ((long[]) buf[8])[0] = rslt.getLong(6);
                ((string[]) buf[9])[0] = rslt.getString(7, 40);
                ((bool[]) buf[10])[0] = rslt.wasNull();
                ((string[]) buf[11])[0] = rslt.getString(8, 40);
                ((string[]) buf[12])[0] = rslt.getLongVarchar(9);
                ((bool[]) buf[13])[0] = rslt.wasNull();
                ((string[]) buf[14])[0] = rslt.getLongVarchar(10);
                ((bool[]) buf[15])[0] = rslt.wasNull();
                ((string[]) buf[16])[0] = rslt.getString(11, 15);
                ((bool[]) buf[17])[0] = rslt.wasNull();
                ((string[]) buf[18])[0] = rslt.getString(12, 20);
                ((bool[]) buf[19])[0] = rslt.wasNull();
                ((short[]) buf[20])[0] = rslt.getShort(13);
                ((bool[]) buf[21])[0] = rslt.wasNull();
                ((DateTime[]) buf[22])[0] = rslt.getGXDateTime(14);
                ((bool[]) buf[23])[0] = rslt.wasNull();
                ((string[]) buf[24])[0] = rslt.getString(15, 500);
                ((bool[]) buf[25])[0] = rslt.wasNull();
                ((string[]) buf[26])[0] = rslt.getString(16, 500);
                ((bool[]) buf[27])[0] = rslt.wasNull();
                ((long[]) buf[28])[0] = rslt.getLong(17);
                return;
             // The update cursors return nothing to map.
             case 1 :
                return;
             case 2 :
                return;
       }
    }

    public void setParameters( int cursor ,
                               IFieldSetter stmt ,
                               Object[] parms )
    {
       switch ( cursor )
       {
             case 0 :
                // Binds the company id and branch code in the order of the select's placeholders.
                stmt.SetParameter(1, (long)parms[0]);
                stmt.SetParameter(2, (short)parms[1]);
                return;
             case 1 :
                // parms[0] is the id's null flag from executePrivate. When it is true the id is
                // bound as SQL NULL, otherwise parms[1] is bound; the key values follow in
                // parms[2] to parms[4].
                if ( (bool)parms[0] )
                {
                   stmt.setNull( 1 , SqlDbType.Char );
                }
                else
                {
                   stmt.SetParameter(1, (string)parms[1]);
                }
                stmt.SetParameter(2, (long)parms[2]);
                stmt.SetParameterDatetime(3, (DateTime)parms[3]);
                stmt.SetParameter(4, (long)parms[4]);
                return;
             case 2 :
                if ( (bool)parms[0] )
                {
                   stmt.setNull( 1 , SqlDbType.Char );
                }
                else
                {
                   stmt.SetParameter(1, (string)parms[1]);
                }
                stmt.SetParameter(2, (long)parms[2]);
                stmt.SetParameterDatetime(3, (DateTime)parms[3]);
                stmt.SetParameter(4, (long)parms[4]);
                return;
       }
    }
 }

}
