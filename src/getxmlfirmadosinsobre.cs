/*
 * Reads the stored signed XML of one invoice, found by EmpresaId, FEFechaAlta and FECabId, and
 * returns just its CFE element as text. initialize sets the result to "" and hands the one-slot
 * buffer to the data store. The cursor's getResults fills that slot, and executePrivate parses it
 * only when a row came back with non-blank text.
 */
using System;
using System.Linq;
using System.Xml.Linq;
using GeneXus.Application;
using GeneXus.Data;
using GeneXus.Data.NTier;
using GeneXus.Procedure;
namespace GeneXus.Programs {
   /// <summary>
   /// The signed XML of one invoice as its bare CFE element: no XML declaration and no envelope
   /// around it, so that it nests inside CFE_Adenda; "" when the invoice has none.
   /// </summary>
   public class getxmlfirmadosinsobre : GXProcedure
   {
      public getxmlfirmadosinsobre( IGxContext context )
      {
         this.context = context;
         IsMain = false;
      }

      /// <summary>
      /// The result is "" when no row matches, when the stored text is blank, or when it holds no
      /// element named CFE.
      /// </summary>
      public void execute( long aP0_EmpresaId ,
                           DateTime aP1_FEFechaAlta ,
                           long aP2_FECabId ,
                           out string aP3_XML )
      {
         this.AV8EmpresaId = aP0_EmpresaId;
         this.AV9FEFechaAlta = aP1_FEFechaAlta;
         this.AV10FECabId = aP2_FECabId;
         initialize();
         executePrivate();
         aP3_XML=this.AV11XML;
      }

      void executePrivate( )
      {
         /* Using cursor P00CF2 */
         pr_default.execute(0, new Object[] {AV8EmpresaId, AV9FEFechaAlta, AV10FECabId});
         // Status 101 is the cursor's no-row answer. In that case, as for a blank value, AV11XML
         // keeps the "" from initialize.
         if ( ( pr_default.getStatus(0) != 101 ) && ! string.IsNullOrWhiteSpace( P00CF2_A602FEXMLFirmado[0]) )
         {
            // Whitespace is kept as stored: the signature covers it.
            XElement AV12CFE = XDocument.Parse( P00CF2_A602FEXMLFirmado[0], LoadOptions.PreserveWhitespace).Descendants().FirstOrDefault( e => e.Name.LocalName == "CFE");
            // Takes the first element named CFE in document order, at any depth and in any
            // namespace. Stored text that is not well-formed XML makes Parse throw XmlException
            // out of execute.
            AV11XML = AV12CFE?.ToString( SaveOptions.DisableFormatting) ?? "";
         }
         pr_default.close(0);
         exitApplication();
      }

      public override void initialize( )
      {
         AV11XML = "";
         // One-slot buffer that getResults writes column 1 into. DataStoreProvider gets this same
         // array, so the read lands here.
         P00CF2_A602FEXMLFirmado = new string[] {""} ;
         pr_default = new DataStoreProvider(context, new getxmlfirmadosinsobre__default(),
            new Object[][] {
                new Object[] {
               P00CF2_A602FEXMLFirmado
               }
            }
         );
      }

      private long AV8EmpresaId ;
      private DateTime AV9FEFechaAlta ;
      private long AV10FECabId ;
      private string AV11XML ;
      private IDataStoreProvider pr_default ;
      private string[] P00CF2_A602FEXMLFirmado ;
   }

   public class getxmlfirmadosinsobre__default : DataStoreHelperBase, IDataStoreHelper
   {
      public ICursor[] getCursors( )
      {
         cursorDefinitions();
         return new Cursor[] {
          new ForEachCursor(def[0])
       };
    }

    private static CursorDef[] def;
    private void cursorDefinitions( )
    {
       if ( def == null )
       {
          Object[] prmP00CF2;
          prmP00CF2 = new Object[] {
          new ParDef("EmpresaId",GXType.Int64,10,0) ,
          new ParDef("FEFechaAlta",GXType.DateTime,8,5) ,
          new ParDef("FECabId",GXType.Int64,15,0)
          };
          // Only the first row is read; any further rows sharing the three keys are ignored.
          def = new CursorDef[] {
              new CursorDef("P00CF2", "SELECT FEXMLFirmado FROM FEFactura WHERE EmpresaId = :EmpresaId AND FEFechaAlta = :FEFechaAlta AND FECabId = :FECabId",true, GxErrorMask.GX_NOMASK, false, this,prmP00CF2,1, GxCacheFrequency.OFF ,false,false )
          };
       }
    }

    public void getResults( int cursor ,
                            IFieldGetter rslt ,
                            Object[] buf )
    {
       switch ( cursor )
       {
             case 0 :
                ((string[]) buf[0])[0] = rslt.getLongVarchar(1);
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
                stmt.SetParameter(1, (long)parms[0]);
                // FEFechaAlta is compared with = in the SQL, so the value passed must match the
                // stored date and time exactly.
                stmt.SetParameterDatetime(2, (DateTime)parms[1]);
                stmt.SetParameter(3, (long)parms[2]);
                return;
       }
    }
 }

}
