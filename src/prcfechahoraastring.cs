/*
 * Formats a DateTime as fixed text, with no fractional seconds and no offset.
 */
using System;
using System.Globalization;
using GeneXus.Application;
using GeneXus.Procedure;
namespace GeneXus.Programs {
   /// <summary>
   /// The date and time as text, yyyy-MM-ddTHH:mm:ss, for the envelope's Fecha.
   /// </summary>
   public class prcfechahoraastring : GXProcedure
   {
      public prcfechahoraastring( IGxContext context )
      {
         this.context = context;
         IsMain = false;
      }

      public void execute( DateTime aP0_FechaHora ,
                           out string aP1_Texto )
      {
         this.AV8FechaHora = aP0_FechaHora;
         initialize();
         executePrivate();
         aP1_Texto=this.AV9Texto;
      }

      void executePrivate( )
      {
         // Invariant culture keeps the separators and digits fixed whatever the thread's culture.
         // HH is the 0–23 hour. Milliseconds and Kind are dropped, so UTC and local times format
         // alike.
         AV9Texto = AV8FechaHora.ToString("yyyy-MM-ddTHH:mm:ss", CultureInfo.InvariantCulture);
         exitApplication();
      }

      public override void initialize( )
      {
         AV9Texto = "";
      }

      private DateTime AV8FechaHora ;
      private string AV9Texto ;
   }

}
