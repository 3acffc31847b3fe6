// Stand-in for the GeneXus runtime: data stores and cursors, run on PostgreSQL through Npgsql.
using System;
using System.Collections.Generic;
using System.Data;
using System.Text.RegularExpressions;
using GeneXus.Application;
using GeneXus.Data.NTier.ADO;
using Npgsql;

namespace GeneXus.Data
{
   public interface IGxDataStore
   {
      SmartCacheProvider SmartCacheProvider { get; }
   }

   /// <summary>The stand-in keeps no cache, so there is nothing to mark stale.</summary>
   public class SmartCacheProvider
   {
      public void SetUpdated( string table )
      {
      }
   }

   /// <summary>One connection, opened when first used, and the transaction that updates open.</summary>
   public class GxDataStore : IGxDataStore
   {
      readonly string connectionString;
      NpgsqlConnection connection;
      NpgsqlTransaction transaction;

      public GxDataStore( string connectionString ) => this.connectionString = connectionString;

      public SmartCacheProvider SmartCacheProvider { get; } = new SmartCacheProvider();

      internal NpgsqlCommand Command( string statement, bool update )
      {
         if ( connection == null )
         {
            connection = new NpgsqlConnection(connectionString);
            connection.Open();
         }
         if ( update && transaction == null )
            transaction = connection.BeginTransaction();
         // Statements written with SQL Server's quoting lose the brackets and the NOLOCK hint.
         statement = Regex.Replace(statement, @"\s+WITH\s*\(\s*NOLOCK\s*\)", "", RegexOptions.IgnoreCase);
         return new NpgsqlCommand(Regex.Replace(statement, @"\[(\w+)\]", "$1"), connection, transaction);
      }

      internal void Commit( )
      {
         transaction?.Commit();
         transaction = null;
      }

      internal void Close( )
      {
         transaction?.Dispose();
         connection?.Dispose();
         transaction = null;
         connection = null;
      }
   }

   public enum GXType
   {
      Int16,
      Int64,
      Char,
      DateTime
   }
}

namespace GeneXus.Data.NTier
{
   [Flags]
   public enum GxErrorMask
   {
      GX_NOMASK = 0,
      GX_MASKLOOPLOCK = 1
   }

   public enum GxCacheFrequency
   {
      OFF
   }

   public class ParDef
   {
      /// <summary>
      /// Only the name is kept, so each value is bound without its declared type, length or
      /// decimals, and Npgsql infers the type from the value itself; the GeneXus runtime declares
      /// each parameter from these.
      /// </summary>
      public ParDef( string name, GXType type, int length, int decimals ) => Name = name;

      public string Name { get; }
      public bool Nullable { get; set; }
   }

   /// <summary>A statement, its name and its parameters; the stand-in needs nothing else.</summary>
   public class CursorDef
   {
      /// <summary>
      /// Every argument except the name, statement and parameters is dropped, error mask included,
      /// so fetch size, cache frequency and hold have no effect here, unlike the GeneXus runtime's
      /// CursorDef, which keeps them for the cursor to use.
      /// </summary>
      public CursorDef( string name, string statement, bool readOnly, GxErrorMask errorMask, bool nested, IDataStoreHelper helper,
                        Object[] parameters, int fetchSize, GxCacheFrequency cacheFrequency, bool hold, bool lobs )
         : this(name, statement, errorMask, parameters)
      {
      }

      public CursorDef( string name, string statement, GxErrorMask errorMask, Object[] parameters )
      {
         Name = name;
         Statement = statement;
         Parameters = parameters;
      }

      public string Name { get; }
      public string Statement { get; }
      public Object[] Parameters { get; }
   }

   public interface IFieldGetter
   {
      string getString( int column, int length );
      short getShort( int column );
      long getLong( int column );
      DateTime getGXDateTime( int column );
      string getLongVarchar( int column );
      bool wasNull( );
   }

   public interface IFieldSetter
   {
      void SetParameter( int position, long value );
      void SetParameter( int position, short value );
      void SetParameter( int position, string value );
      void SetParameterDatetime( int position, DateTime value );
      void setNull( int position, SqlDbType type );
   }

   public interface IDataStoreHelper
   {
      ICursor[] getCursors( );
      void getResults( int cursor, IFieldGetter rslt, Object[] buf );
      void setParameters( int cursor, IFieldSetter stmt, Object[] parms );
   }

   public abstract class DataStoreHelperBase
   {
   }

   public interface ICursor
   {
      short Status { get; }
      void execute( GxDataStore dataStore, IDataStoreHelper helper, int cursor, Object[] parms, Object[] buffers );
      void readNext( );
      void close( );
   }

   public abstract class Cursor : ICursor
   {
      protected readonly CursorDef def;

      protected Cursor( CursorDef def ) => this.def = def;

      public short Status { get; protected set; } = 101;

      public abstract void execute( GxDataStore dataStore, IDataStoreHelper helper, int cursor, Object[] parms, Object[] buffers );

      public virtual void readNext( )
      {
      }

      public virtual void close( )
      {
      }

      protected NpgsqlCommand Prepare( GxDataStore dataStore, bool update, IDataStoreHelper helper, int cursor, Object[] parms )
      {
         NpgsqlCommand command = dataStore.Command(def.Statement, update);
         helper.setParameters(cursor, new ParameterSetter(command, def.Parameters), parms);
         return command;
      }
   }

   /// <summary>
   /// Reads all its rows when executed, so that statements run inside its loop find the
   /// connection free; each readNext hands the next row to the helper's getResults.
   /// </summary>
   public class ForEachCursor : Cursor
   {
      readonly List<object[]> rows = new List<object[]>();
      int position;
      IDataStoreHelper helper;
      int cursor;
      Object[] buffers;

      public ForEachCursor( CursorDef def ) : base(def)
      {
      }

      public override void execute( GxDataStore dataStore, IDataStoreHelper helper, int cursor, Object[] parms, Object[] buffers )
      {
         (this.helper, this.cursor, this.buffers) = (helper, cursor, buffers);
         rows.Clear();
         using ( NpgsqlCommand command = Prepare(dataStore, false, helper, cursor, parms) )
         using ( NpgsqlDataReader reader = command.ExecuteReader() )
         {
            while ( reader.Read() )
            {
               object[] row = new object[reader.FieldCount];
               reader.GetValues(row);
               rows.Add(row);
            }
         }
         position = -1;
         readNext();
      }

      public override void readNext( )
      {
         position++;
         Status = (short)(position < rows.Count ? 0 : 101);
         if ( Status == 0 )
            helper.getResults(cursor, new RowGetter(rows[position]), buffers);
      }

      public override void close( )
      {
         rows.Clear();
         Status = 101;
      }
   }

   /// <summary>Runs its statement in the data store's transaction.</summary>
   public class UpdateCursor : Cursor
   {
      public UpdateCursor( CursorDef def ) : base(def)
      {
      }

      public override void execute( GxDataStore dataStore, IDataStoreHelper helper, int cursor, Object[] parms, Object[] buffers )
      {
         using ( NpgsqlCommand command = Prepare(dataStore, true, helper, cursor, parms) )
            command.ExecuteNonQuery();
         Status = 0;
      }
   }

   public interface IDataStoreProvider
   {
      void execute( int cursor );
      void execute( int cursor, Object[] parms );
      short getStatus( int cursor );
      void readNext( int cursor );
      void close( int cursor );
   }

   public class DataStoreProvider : IDataStoreProvider
   {
      readonly IGxContext context;
      readonly IDataStoreHelper helper;
      readonly ICursor[] cursors;
      readonly Object[][] buffers;

      public DataStoreProvider( IGxContext context, IDataStoreHelper helper, Object[][] buffers )
      {
         this.context = context;
         this.helper = helper;
         this.buffers = buffers;
         cursors = helper.getCursors();
      }

      public void execute( int cursor ) => execute(cursor, new Object[0]);

      // The helpers are each procedure's "__default": their cursors run on the Default data store.
      public void execute( int cursor, Object[] parms ) =>
         cursors[cursor].execute((GxDataStore)context.GetDataStore("Default"), helper, cursor, parms, buffers[cursor]);

      public short getStatus( int cursor ) => cursors[cursor].Status;

      public void readNext( int cursor ) => cursors[cursor].readNext();

      public void close( int cursor ) => cursors[cursor].close();
   }
}

namespace GeneXus.Data.NTier.ADO
{
   /// <summary>One row read by a ForEachCursor; columns count from 1.</summary>
   internal class RowGetter : IFieldGetter
   {
      readonly object[] row;
      bool lastWasNull;

      public RowGetter( object[] row ) => this.row = row;

      object get( int column )
      {
         lastWasNull = row[column - 1] is DBNull;
         return lastWasNull ? null : row[column - 1];
      }

      // Char columns come back padded with blanks to their length: the value is read without them.
      public string getString( int column, int length ) => ((string)get(column) ?? "").TrimEnd(' ');

      public short getShort( int column ) => Convert.ToInt16(get(column));

      public long getLong( int column ) => Convert.ToInt64(get(column));

      public DateTime getGXDateTime( int column ) => (DateTime?)get(column) ?? DateTime.MinValue;

      public string getLongVarchar( int column ) => (string)get(column) ?? "";

      public bool wasNull( ) => lastWasNull;
   }

   /// <summary>Binds each value to the :name placeholder that the cursor's ParDef at that position names.</summary>
   internal class ParameterSetter : IFieldSetter
   {
      readonly NpgsqlCommand command;
      readonly Object[] parameters;

      public ParameterSetter( NpgsqlCommand command, Object[] parameters )
      {
         this.command = command;
         this.parameters = parameters;
      }

      void set( int position, object value ) => command.Parameters.AddWithValue(((ParDef)parameters[position - 1]).Name, value);

      public void SetParameter( int position, long value ) => set(position, value);

      public void SetParameter( int position, short value ) => set(position, value);

      public void SetParameter( int position, string value ) => set(position, value);

      public void SetParameterDatetime( int position, DateTime value ) => set(position, value);

      public void setNull( int position, SqlDbType type ) => set(position, DBNull.Value);
   }
}
