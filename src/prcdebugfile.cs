using System;
using System.IO;
using GeneXus.Application;
using GeneXus.Procedure;
namespace GeneXus.Programs {
   /// <summary>
   /// Appends one line, the program name and the text, to debug.log beside the program.
   /// </summary>
   public class prcdebugfile : GXProcedure
   {
      public prcdebugfile( IGxContext context )
      {
         this.context = context;
         IsMain = false;
      }

      public void execute( string aP0_Pgmname ,
                           string aP1_Texto )
      {
         this.AV8Pgmname = aP0_Pgmname;
         this.AV9Texto = aP1_Texto;
         initialize();
         executePrivate();
      }

      void executePrivate( )
      {
         // Submitted runs write from pool threads: one line at a time.
         lock ( AV11Bloqueo )
         {
            File.AppendAllText( AV10Archivo, AV8Pgmname + ": " + AV9Texto + Environment.NewLine);
         }
         exitApplication();
      }

      public override void initialize( )
      {
      }

      private static readonly object AV11Bloqueo = new object();
      private static readonly string AV10Archivo = Path.Combine( AppContext.BaseDirectory, "debug.log");
      private string AV8Pgmname ;
      private string AV9Texto ;
   }

}
