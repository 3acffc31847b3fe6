// Stand-in for the GeneXus runtime: the procedure base class, the context and its settings,
// written from the calls in src/.
using System;
using System.Collections.Generic;
using System.IO;
using System.Text.Json;
using GeneXus.Application;
using GeneXus.Data;
using GeneXus.Utils;

namespace GeneXus.Procedure
{
   public abstract class GXProcedure
   {
      protected IGxContext context;
      protected bool IsMain;

      public virtual void initialize( )
      {
      }

      // The program ends when its Main returns: a procedure holds nothing that cleanup left open.
      protected void exitApplication( )
      {
      }
   }
}

namespace GeneXus.Application
{
   public interface IGxContext
   {
      short Gx_err { get; set; }
      LocalUtil localUtil { get; }
      IGxDataStore GetDataStore( string name );
      void SetDefaultTheme( string theme );
      void SetSubmitInitialConfig( IGxContext context );
      void CommitDataStores( string name );
      void CloseConnections( );
   }

   public class GxContext : IGxContext
   {
      internal readonly Dictionary<string, GxDataStore> dataStores = new Dictionary<string, GxDataStore>();
      string theme;

      public short Gx_err { get; set; }
      public LocalUtil localUtil { get; } = new LocalUtil();

      public IGxDataStore GetDataStore( string name ) => dataStores[name];

      public void SetDefaultTheme( string theme ) => this.theme = theme;

      // A submitted run starts with the configuration of the context that submitted it.
      public void SetSubmitInitialConfig( IGxContext context ) => theme = ((GxContext)context).theme;

      public void CommitDataStores( string name )
      {
         foreach ( GxDataStore dataStore in dataStores.Values )
            dataStore.Commit();
      }

      public void CloseConnections( )
      {
         foreach ( GxDataStore dataStore in dataStores.Values )
            dataStore.Close();
      }
   }

   /// <summary>The settings file, settings.json beside the program.</summary>
   public static class Config
   {
      static readonly Dictionary<string, string> values = JsonSerializer.Deserialize<Dictionary<string, string>>(
         File.ReadAllText(Path.Combine(AppContext.BaseDirectory, "settings.json")));

      public static string GetValue( string name ) => values[name];
   }

   public static class DataStoreUtil
   {
      public static void LoadDataStores( IGxContext context )
      {
         foreach ( string name in new[] { "Default", "CouldAPP" } )
            ((GxContext)context).dataStores[name] = new GxDataStore(Config.GetValue(name));
      }
   }
}
