/*
 * Looks up one row of Parametro by name through a single-use cursor and returns its value.
 * initialize clears the result and gives the data store the buffer that getResults fills.
 * executePrivate copies the buffer only when the cursor found a row.
 */
using System;
using GeneXus.Application;
using GeneXus.Data;
using GeneXus.Data.NTier;
using GeneXus.Procedure;
namespace GeneXus.Programs {
   /// <summary>
   /// The value of a named parameter of the Parametro table; "" when the name is not there.
   /// </summary>
   public class prcgetparm : GXProcedure
   {
      public prcgetparm( IGxContext context )
      {
         this.context = context;
         IsMain = false;
      }

      /// <summary>
      /// A name with no row gives "", the same as a row whose value is empty, so callers cannot
      /// tell the two apart.
      /// </summary>
      public void execute( string aP0_ParametroNombre ,
                           out string aP1_ParametroValor )
      {
         this.AV8ParametroNombre = aP0_ParametroNombre;
         initialize();
         executePrivate();
         aP1_ParametroValor=this.AV9ParametroValor;
      }

      void executePrivate( )
      {
         /* Using cursor P00CG2 */
         pr_default.execute(0, new Object[] {AV8ParametroNombre});
         // Status 101 means no row, and the "" from initialize stands; otherwise only the first
         // row's value is taken.
         if ( pr_default.getStatus(0) != 101 )
         {
            AV9ParametroValor = P00CG2_A601ParametroValor[0];
         }
         pr_default.close(0);
         exitApplication();
      }

      public override void initialize( )
      {
         // Reset on every execute, so a second call on the same instance never returns the
         // previous name's value.
         AV9ParametroValor = "";
         P00CG2_A601ParametroValor = new string[] {""} ;
         pr_default = new DataStoreProvider(context, new prcgetparm__default(),
            new Object[][] {
                new Object[] {
               P00CG2_A601ParametroValor
               }
            }
         );
      }

      private string AV8ParametroNombre ;
      private string AV9ParametroValor ;
      private IDataStoreProvider pr_default ;
      private string[] P00CG2_A601ParametroValor ;
   }

   public class prcgetparm__default : DataStoreHelperBase, IDataStoreHelper
   {
      public ICursor[] getCursors( )
      {
         cursorDefinitions();
         return new Cursor[] {
          new ForEachCursor(def[0])
       };
    }

    /// <summary>
    /// Static: the cursor definition is built once, on the first getCursors call, and shared by
    /// every instance.
    /// </summary>
    private static CursorDef[] def;
    private void cursorDefinitions( )
    {
       if ( def == null )
       {
          Object[] prmP00CG2;
          prmP00CG2 = new Object[] {
          new ParDef("ParametroNombre",GXType.Char,40,0)
          };
          def = new CursorDef[] {
              new CursorDef("P00CG2", "SELECT ParametroValor FROM Parametro WHERE ParametroNombre = :ParametroNombre",true, GxErrorMask.GX_NOMASK, false, this,prmP00CG2,1, GxCacheFrequency.OFF ,false,false )
          };
       }
    }

    /// <summary>
    /// Column 1 is read as long varchar into slot 0 of the array given in initialize, which is
    /// P00CG2_A601ParametroValor.
    /// </summary>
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
                stmt.SetParameter(1, (string)parms[0]);
                return;
       }
    }
 }

}
