/*
 * Turns a query service's answer into database state. Each Comprobante marked Existe runs one
 * UPDATE that flags the company's matching invoice as synchronized. All updates are committed
 * together after the loop, and the pendientes flag is cleared only when every listed Comprobante
 * existed. The helper class below holds the one SQL statement and binds its two parameters in the
 * order the SQL names them.
 */
using System;
using GeneXus.Application;
using GeneXus.Data;
using GeneXus.Data.NTier;
using GeneXus.Procedure;
namespace GeneXus.Programs {
   /// <summary>
   /// Marks synchronized the company's invoices that the service's answer says it holds, and
   /// reports no pending documents only when the answer lists documents and it holds them all.
   /// </summary>
   public class actualizarfacturassincronizadas : GXProcedure
   {
      public actualizarfacturassincronizadas( IGxContext context )
      {
         this.context = context;
         IsMain = false;
         dsDefault = context.GetDataStore("Default");
      }

      public void execute( long aP0_empresaid ,
                           ref SdtConsultarDatosCFE aP1_ConsultarDatosCFE ,
                           ref bool aP2_pendientes )
      {
         this.AV8empresaid = aP0_empresaid;
         this.AV9ConsultarDatosCFE = aP1_ConsultarDatosCFE;
         // pendientes is both in and out. This run can only set it to false; otherwise the
         // caller's value comes back unchanged.
         this.AV10pendientes = aP2_pendientes;
         initialize();
         executePrivate();
         aP1_ConsultarDatosCFE=this.AV9ConsultarDatosCFE;
         aP2_pendientes=this.AV10pendientes;
      }

      void executePrivate( )
      {
         AV11Sincronizadas = 0;
         foreach ( SdtConsultarDatosCFE_Comprobante AV12Comprobante in AV9ConsultarDatosCFE.gxTpr_Comprobantes )
         {
            if ( AV12Comprobante.gxTpr_Existe )
            {
               /* Using cursor P00CH2 */
               pr_default.execute(0, new Object[] {AV8empresaid, AV12Comprobante.gxTpr_Feidunico});
               pr_default.close(0);
               // Tells the runtime's cache that FEFactura changed, so cached reads of that table
               // are not reused after the update.
               dsDefault.SmartCacheProvider.SetUpdated("FEFactura");
               // Counts Comprobantes answered Existe, not rows updated. An ID that matches no
               // invoice still counts, and an ID listed twice counts twice.
               AV11Sincronizadas = (short)(AV11Sincronizadas+1);
            }
         }
         // One commit after the loop, so the updates of one run are committed together.
         context.CommitDataStores("ActualizarFacturasSincronizadas");
         // Example: 3 Comprobantes that all exist give 3 == 3 and clear pendientes, while 2 of 3
         // leave it unchanged. An empty list would pass 0 == 0, which the Count > 0 test stops.
         if ( ( AV9ConsultarDatosCFE.gxTpr_Comprobantes.Count > 0 ) && ( AV11Sincronizadas == AV9ConsultarDatosCFE.gxTpr_Comprobantes.Count ) )
         {
            AV10pendientes = false;
         }
         exitApplication();
      }

      public override void initialize( )
      {
         pr_default = new DataStoreProvider(context, new actualizarfacturassincronizadas__default(),
            new Object[][] {
                new Object[] {
               }
            }
         );
      }

      private short AV11Sincronizadas ;
      private long AV8empresaid ;
      private bool AV10pendientes ;
      private SdtConsultarDatosCFE AV9ConsultarDatosCFE ;
      private IGxDataStore dsDefault ;
      private IDataStoreProvider pr_default ;
   }

   public class actualizarfacturassincronizadas__default : DataStoreHelperBase, IDataStoreHelper
   {
      public ICursor[] getCursors( )
      {
         cursorDefinitions();
         return new Cursor[] {
          new UpdateCursor(def[0])
       };
    }

    private static CursorDef[] def;
    private void cursorDefinitions( )
    {
       // def is static: it is built on the first getCursors call and then shared by every instance
       // in the process.
       if ( def == null )
       {
          Object[] prmP00CH2;
          prmP00CH2 = new Object[] {
          new ParDef("EmpresaId",GXType.Int64,10,0) ,
          new ParDef("FEFacturaIdUnico",GXType.Char,40,0)
          };
          def = new CursorDef[] {
              new CursorDef("P00CH2", "UPDATE FEFactura SET FEFacturaSincronizada=1  WHERE EmpresaId = :EmpresaId AND FEFacturaIdUnico = :FEFacturaIdUnico", GxErrorMask.GX_NOMASK,prmP00CH2)
          };
       }
    }

    public void getResults( int cursor ,
                            IFieldGetter rslt ,
                            Object[] buf )
    {
    }

    public void setParameters( int cursor ,
                               IFieldSetter stmt ,
                               Object[] parms )
    {
       switch ( cursor )
       {
             case 0 :
                // Positions follow the SQL's :EmpresaId then :FEFacturaIdUnico, and the object
                // array built in executePrivate.
                stmt.SetParameter(1, (long)parms[0]);
                stmt.SetParameter(2, (string)parms[1]);
                return;
       }
    }
 }

}
