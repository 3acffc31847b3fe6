-- PostgreSQL schema of the Default data store.
CREATE TABLE IF NOT EXISTS Sucursal (
   EmpresaId bigint NOT NULL,
   SucursalId smallint NOT NULL,
   SucursalCodDgiSuc smallint NOT NULL,
   PRIMARY KEY (EmpresaId, SucursalId)
);

CREATE TABLE IF NOT EXISTS FEFactura (
   EmpresaId bigint NOT NULL,
   FEFechaAlta timestamp NOT NULL,
   FECabId bigint NOT NULL,
   EmpresaRUC bigint NOT NULL,
   EmpresaInstalacionID char(40) NOT NULL,
   FECabSucursalCodDgiSuc smallint NOT NULL,
   FEFacturaEsExterna smallint,
   FEFacturaSincronizada smallint,
   FEFacturaIdUnico char(40),
   FEFacturaEstacionTrabajo char(10),
   FEFacturaUsuarioGenera char(15),
   FECabEstadoFactura char(20),
   FECabSuperaTope smallint,
   FECAEFA timestamp,
   FEHash varchar(500),
   FEQRLink varchar(500),
   FEAdenda text,
   FECorreoReceptor text,
   FEXMLFirmado text,
   PRIMARY KEY (EmpresaId, FEFechaAlta, FECabId)
);

CREATE TABLE IF NOT EXISTS Parametro (
   ParametroNombre char(40) PRIMARY KEY,
   ParametroValor varchar(256) NOT NULL
);
