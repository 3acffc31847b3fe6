// Stand-in for the GeneXus runtime: text, number and date helpers, collections and the event log,
// written from the calls in src/.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Xml.Linq;
using GeneXus.Application;

namespace GeneXus.Utils
{
   public static class StringUtil
   {
      public static string Trim( string text ) => text.Trim();

      public static string RTrim( string text ) => text.TrimEnd();

      /// <summary>The number with that many decimals, right-aligned in length characters.</summary>
      public static string Str( decimal value, int length, int decimals ) =>
         value.ToString("F" + decimals, CultureInfo.InvariantCulture).PadLeft(length);

      public static int StrCmp( string left, string right ) => string.CompareOrdinal(left, right);

      public static string StringReplace( string text, string oldValue, string newValue ) => text.Replace(oldValue, newValue);
   }

   public static class NumberUtil
   {
      /// <summary>The number that the text holds, or 0 when it holds none.</summary>
      public static decimal Val( string text, string decimalPoint ) =>
         decimal.TryParse(text.Trim().Replace(decimalPoint, "."), NumberStyles.Float, CultureInfo.InvariantCulture, out decimal value) ? value : 0;
   }

   public static class DateTimeUtil
   {
      public static DateTime ServerNow( IGxContext context, string dataStore ) => DateTime.Now;
   }

   public class LocalUtil
   {
      /// <summary>Day, month and two-digit year joined by the separator, as in 05/03/21.</summary>
      public string DToC( DateTime date, int dateFormat, string separator ) =>
         string.Join(separator, date.Day.ToString("00"), date.Month.ToString("00"), (date.Year % 100).ToString("00"));
   }

   public static class GXUtil
   {
      public static void SaveToEventLog( string source, Exception exception ) => Console.Error.WriteLine(source + ": " + exception);
   }

   public interface IGxCollection
   {
      void Add( object item, int index );
      string ToXml( bool includeHeader, bool includeState, string name, string nameSpace );
   }

   public class GxSimpleCollection : List<object>, IGxCollection
   {
      /// <summary>Index 0 appends; any other index is the 1-based position to insert at.</summary>
      public void Add( object item, int index )
      {
         if ( index == 0 )
            Add(item);
         else
            Insert(index - 1, item);
      }

      /// <summary>&lt;name xmlns="nameSpace"&gt;&lt;item&gt;value&lt;/item&gt;...&lt;/name&gt;</summary>
      public string ToXml( bool includeHeader, bool includeState, string name, string nameSpace )
      {
         XNamespace ns = nameSpace;
         return new XElement(ns + name, this.Select(item => new XElement(ns + "item", item))).ToString(SaveOptions.DisableFormatting);
      }
   }

   [AttributeUsage(AttributeTargets.Field)]
   public class ObjectCollectionAttribute : Attribute
   {
      public Type ItemType { get; set; }
   }
}
