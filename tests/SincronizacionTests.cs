/*
 * Integration tests that load rows into Sucursal, FEFactura and Parametro with raw SQL on the
 * Default connection, run the synchronization procedures, and then check the tables, the envelope
 * XML, the console output and what the BranchServer started on the WebServices setting holds in
 * Held. xUnit builds a new instance for each test, so the constructor empties the three tables and
 * Held before every test. Factura inserts an unsynchronized invoice whose signed XML carries its
 * cab id in eTck, and Id builds the unique id the tests expect that invoice to be given.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Threading;
using System.Xml.Linq;
using BranchServices;
using GeneXus.Application;
using GeneXus.Programs;
using GeneXus.Utils;
using Npgsql;
using Xunit;

// Every test loads its own rows into the one database that the settings name.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

public class SincronizacionTests
{
   const long RucEspecial = 218861920010L, RucOtro = 211111110011L;
   static readonly BranchServer server = new BranchServer(Config.GetValue("WebServices"));

   public SincronizacionTests( )
   {
      Sql("DELETE FROM Sucursal; DELETE FROM FEFactura; DELETE FROM Parametro");
      server.Held.Clear();
   }

   /// <summary>
   /// Opens a fresh connection for each call and binds the values by position to $1, $2 and so on.
   /// It returns every row read, each as an array of column values, and an empty list for
   /// statements that return no rows.
   /// </summary>
   static List<object[]> Sql( string sql, params object[] values )
   {
      using NpgsqlConnection connection = new NpgsqlConnection(Config.GetValue("Default"));
      connection.Open();
      using NpgsqlCommand command = new NpgsqlCommand(sql, connection);
      foreach ( object value in values )
         command.Parameters.Add(new NpgsqlParameter { Value = value });
      using NpgsqlDataReader reader = command.ExecuteReader();
      List<object[]> rows = new List<object[]>();
      while ( reader.Read() )
      {
         rows.Add(new object[reader.FieldCount]);
         // rows[^1] is the array just added, filled in place.
         reader.GetValues(rows[^1]);
      }
      return rows;
   }

   /// <summary>
   /// FEFechaAlta is 9:00 on 5 March 2021 plus cabId minutes, so cab id 42 gives 9:42 and a higher
   /// cab id means a later date. A null idUnico is sent as DBNull, leaving the column SQL NULL.
   /// </summary>
   static void Factura( long empresa, long ruc, short codDgiSuc, long cabId, string idUnico = null, string adenda = "" )
   {
      Sql("INSERT INTO FEFactura (EmpresaId, FEFechaAlta, FECabId, EmpresaRUC, EmpresaInstalacionID, FECabSucursalCodDgiSuc, " +
          "FEFacturaSincronizada, FEFacturaIdUnico, FEAdenda, FEXMLFirmado) VALUES ($1, $2, $3, $4, '7', $5, 0, $6, $7, $8)",
          empresa, new DateTime(2021, 3, 5, 9, 0, 0).AddMinutes(cabId), cabId, ruc, codDgiSuc, (object)idUnico ?? DBNull.Value, adenda,
          $"<?xml version=\"1.0\"?><EnvioCFE><Caratula/><CFE xmlns=\"http://cfe.dgi.gub.uy\"><eTck>{cabId}</eTck></CFE></EnvioCFE>");
   }

   /// <summary>
   /// The unique id is trimmed so that padding on the stored value does not enter comparisons; rows
   /// come back as cab id, id and synchronized flag, in cab id order.
   /// </summary>
   static List<object[]> Ids( ) => Sql("SELECT FECabId, TRIM(FEFacturaIdUnico), FEFacturaSincronizada FROM FEFactura ORDER BY FECabId");

   /// <summary>
   /// Id(42) gives I:7F:05/03/21C:42; the 7 and the 05/03/21 match the installation id and the day
   /// that Factura stores.
   /// </summary>
   static string Id( long cabId ) => "I:7F:05/03/21C:" + cabId;

   [Fact]
   public void EnvelopeHoldsTheBranchsPendingInvoicesInQueryOrder( )
   {
      // Only 41 and 42 match company 1, DGI code 2 and an unsynchronized flag: 40 has code 3, and
      // 39 belongs to company 2 and is then marked synchronized.
      Factura(1, RucOtro, 2, 42, adenda: "<b>nota</b>");
      Factura(1, RucOtro, 2, 41, idUnico: "YA-ASIGNADO");
      Factura(1, RucOtro, 3, 40);
      Factura(2, RucOtro, 2, 39);
      Sql("UPDATE FEFactura SET FEFacturaSincronizada = 1 WHERE FECabId = 39");
      long ruc = 0;
      short codDgiSuc = 2;
      string sobre = "";
      IGxCollection ids = new GxSimpleCollection();
      bool existe = false;

      new obtenerfacturasexternasasicnronizar().execute(1, ref ruc, ref codDgiSuc, ref sobre, ref ids, ref existe);

      Assert.True(existe);
      Assert.Equal(RucOtro, ruc);
      // 41 keeps the id it already had and 42 is given a new one. 41 comes first although it was
      // inserted after 42, which fits its earlier FEFechaAlta.
      Assert.Equal(new object[] { "YA-ASIGNADO", Id(42) }, (GxSimpleCollection)ids);
      Assert.Equal(new object[] { null, null, "YA-ASIGNADO", Id(42) }, Ids().Select( r => r[1] as string));
      List<XElement> adendas = XElement.Parse(sobre).Elements("CFE_Adenda").ToList();
      Assert.Equal(new[] { "YA-ASIGNADO", Id(42) }, adendas.Select( a => (string)a.Element("FEIDUnico")));
      // The adenda's angle brackets are expected as parentheses in the envelope.
      Assert.Equal("(b)nota(/b)", (string)adendas[1].Element("Adenda"));
      XNamespace dgi = "http://cfe.dgi.gub.uy";
      Assert.Equal(new[] { "41", "42" }, adendas.Select( a => (string)a.Element(dgi + "CFE").Element(dgi + "eTck")));

      // No invoice has DGI code 9, so the envelope is expected to hold only the Caratula.
      codDgiSuc = 9;
      new obtenerfacturasexternasasicnronizar().execute(1, ref ruc, ref codDgiSuc, ref sobre, ref ids, ref existe);

      Assert.False(existe);
      Assert.Equal(new[] { "Caratula" }, XElement.Parse(sobre).Elements().Select( e => e.Name.LocalName));
   }

   [Fact]
   public void ProgramSendsEachBranchsInvoicesToItsServiceAndMarksThemSynchronized( )
   {
      // Company 0's branch 5, walked first, has the DGI code of company 1's branch 2.
      Sql("INSERT INTO Sucursal VALUES (0, 5, 2), (1, 2, 2), (1, 15, 15), (2, 1, 2), (2, 2, 3)");
      for ( int cabId = 1; cabId <= 12; cabId++ )
         Factura(1, RucEspecial, 2, cabId);
      Factura(1, RucEspecial, 15, 13);
      Factura(2, RucOtro, 2, 14);
      Factura(2, RucOtro, 3, 15);

      // Only companies 1 and 2 run. Company 0's row serves only to come first with the same DGI
      // code 2.
      new procesosincronizarcomprobantesexternos().execute(1);
      new procesosincronizarcomprobantesexternos().execute(2);

      Assert.All(Ids(), r => Assert.Equal((short)1, r[2]));
      var expected = Enumerable.Range(1, 12).Select( c => ("2", RucEspecial.ToString(), Id(c)))
         .Append(("15", RucEspecial.ToString(), Id(13))).Append(("", RucOtro.ToString(), Id(14))).Append(("2", RucOtro.ToString(), Id(15)));
      // Both sides are sorted, so the order in which the service received the invoices does not
      // matter.
      Assert.Equal(expected.OrderBy( k => k), server.Held.Keys.OrderBy( k => k));
   }

   /// <summary>
   /// Console.Out is process-wide, so it is swapped for a StringWriter for one run and restored in
   /// finally even if the run throws.
   /// </summary>
   static string[] Output( long empresa )
   {
      TextWriter console = Console.Out;
      StringWriter output = new StringWriter();
      Console.SetOut(output);
      try
      {
         new procesosincronizarcomprobantesexternos().execute(empresa);
      }
      finally
      {
         Console.SetOut(console);
      }
      return output.ToString().Split(Environment.NewLine);
   }

   [Fact]
   public void RejectedEnvelopeLeavesTheInvoiceUnsynchronizedAndPrintsTheServicesMessage( )
   {
      Sql("INSERT INTO Sucursal VALUES (3, 1, 2)");
      // The bare ampersand is expected to get the envelope rejected. The message printed on the
      // line after the heading must contain EntityName, the word .NET's XML parser uses for such
      // an error.
      Factura(3, RucOtro, 2, 1, adenda: "pan & manteca");

      string[] lines = Output(3);
      Assert.Contains("EntityName", lines[Array.IndexOf(lines, "Error en sincronización") + 1]);
      Assert.Equal((short)0, Ids()[0][2]);
      Assert.Empty(server.Held);
   }

   [Fact]
   public void BranchWithoutServiceParsesNoEarlierBranchsAnswer( )
   {
      Sql("INSERT INTO Sucursal VALUES (5, 1, 2), (5, 2, 4)");
      Factura(5, RucOtro, 2, 1);
      Factura(5, RucOtro, 4, 2);

      string[] lines = Output(5);

      // Only branch 1's query gets an answer; DGI code 4 has no service.
      Assert.Single(lines.Where( (line, i) => i > 0 && lines[i - 1] == "OUTXML" && line != ""));
      Assert.Equal(new object[] { (short)1, (short)0 }, Ids().Select( r => r[2]));
   }

   /// <summary>
   /// Parses the given answer into an SdtConsultarDatosCFE and runs the update for company 1 with
   /// pending starting as true. It returns the pending value that the procedure leaves.
   /// </summary>
   static bool Actualizar( string respuestaXml )
   {
      GxContext context = new GxContext();
      DataStoreUtil.LoadDataStores(context);
      SdtConsultarDatosCFE respuesta = new SdtConsultarDatosCFE(context);
      respuesta.FromXml(respuestaXml, "");
      bool pendientes = true;
      new actualizarfacturassincronizadas(context).execute(1, ref respuesta, ref pendientes);
      context.CloseConnections();
      return pendientes;
   }

   [Fact]
   public void PendingStaysTrueUnlessTheServiceHoldsEveryDocumentListed( )
   {
      Factura(1, RucOtro, 2, 1, idUnico: "A");
      Factura(1, RucOtro, 2, 2, idUnico: "B");
      Factura(2, RucOtro, 2, 3, idUnico: "B");
      string comprobante = "<Comprobante><FEIDUnico>{0}</FEIDUnico><Existe>{1}</Existe></Comprobante>";

      // An answer with no documents still leaves pending true.
      Assert.True(Actualizar("<ConsultarDatosCFE/>"));
      // A is held but B is not, so pending stays true. Only company 1's A is marked synchronized.
      Assert.True(Actualizar("<ConsultarDatosCFE>" + string.Format(comprobante, "A", "true") + string.Format(comprobante, "B", "false") + "</ConsultarDatosCFE>"));
      Assert.Equal(new object[] { (short)1, (short)0, (short)0 }, Ids().Select( r => r[2]));
      // Every listed document is now held, so pending turns false even though A is not listed
      // again. Company 2's B stays 0 because only company 1 is updated.
      Assert.False(Actualizar("<ConsultarDatosCFE>" + string.Format(comprobante, "B", "true") + "</ConsultarDatosCFE>"));
      Assert.Equal(new object[] { (short)1, (short)1, (short)0 }, Ids().Select( r => r[2]));
   }

   [Fact]
   public void ParameterIsReadByNameAndEmptyWhenMissing( )
   {
      Sql("INSERT INTO Parametro VALUES ('SINCRONIZARPARCIALES', '1')");
      GxContext context = new GxContext();
      DataStoreUtil.LoadDataStores(context);

      new prcgetparm(context).execute("SINCRONIZARPARCIALES", out string valor);
      new prcgetparm(context).execute("OTRO", out string ausente);

      Assert.Equal(("1", ""), (valor, ausente));
   }

   /// <summary>
   /// Polls every 100 ms, up to 300 times (about 30 seconds), while the first column of the first
   /// row is 0. It then asserts the value is exactly 1. count(*) is a bigint in PostgreSQL, hence
   /// the cast to long.
   /// </summary>
   static void Wait( string sql )
   {
      for ( int i = 0; i < 300 && (long)Sql(sql)[0][0] == 0; i++ )
         Thread.Sleep(100);
      Assert.Equal(1L, (long)Sql(sql)[0][0]);
   }

   [Fact]
   public void ExecuteSubmitDoesEitherProceduresWorkInTheBackground( )
   {
      // A company of its own: the submitted run may still walk the branches when the next test loads its rows.
      Sql("INSERT INTO Sucursal VALUES (4, 2, 2)");
      Factura(4, RucEspecial, 2, 1);
      long ruc = 0;
      short codDgiSuc = 2;
      string sobre = "";
      IGxCollection ids = new GxSimpleCollection();
      bool existe = false;

      new obtenerfacturasexternasasicnronizar().executeSubmit(4, ref ruc, ref codDgiSuc, ref sobre, ref ids, ref existe);
      // The submitted run is expected to give invoice 1 its id within the wait.
      Wait("SELECT count(*) FROM FEFactura WHERE TRIM(FEFacturaIdUnico) = '" + Id(1) + "'");
      new procesosincronizarcomprobantesexternos().executeSubmit(4);
      // The second submitted run must mark the invoice synchronized.
      Wait("SELECT count(*) FROM FEFactura WHERE FEFacturaSincronizada = 1");
   }
}
