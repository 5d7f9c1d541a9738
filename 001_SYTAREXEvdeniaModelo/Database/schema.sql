CREATE SCHEMA IF NOT EXISTS dbo;

CREATE TABLE "dbo"."Areas" (
    "AreaId" serial NOT NULL,
    "Nombre" varchar(100) NOT NULL,
    "Color" text,
    PRIMARY KEY ("AreaId")
);

CREATE TABLE "dbo"."Materias" (
    "MateriaId" serial NOT NULL,
    "Nombre" varchar(100) NOT NULL,
    "Descripcion" varchar(500),
    "NivelId" int4 NOT NULL,
    "AreaId" int4,
    "Orden" int4 NOT NULL,
    PRIMARY KEY ("MateriaId")
);

CREATE TABLE "dbo"."Grupos" (
    "GrupoId" serial NOT NULL,
    "Nombre" varchar(100) NOT NULL,
    "MateriaId" int4 NOT NULL,
    "PeriodoId" int4 NOT NULL,
    "TutorId" int4 NOT NULL,
    "HoraInicio" varchar(12) NOT NULL,
    "HoraFin" varchar(12) NOT NULL,
    "Dia" varchar(20) NOT NULL,
    "HoraInicio2" varchar(12),
    "HoraFin2" varchar(12),
    "Dia2" varchar(20),
    PRIMARY KEY ("GrupoId")
);

CREATE TABLE "dbo"."Periodos" (
    "PeriodoId" serial NOT NULL,
    "Nombre" varchar(100) NOT NULL,
    "FechaInicio" timestamp NOT NULL,
    "FechaFin" timestamp NOT NULL,
    "ProgramaId" int4 NOT NULL,
    PRIMARY KEY ("PeriodoId")
);

CREATE TABLE "dbo"."Programas" (
    "ProgramaId" serial NOT NULL,
    "Nombre" varchar(100) NOT NULL,
    "CoordinadorId" int4 NOT NULL,
    "IglesiaId" int4,
    PRIMARY KEY ("ProgramaId")
);

CREATE TABLE "dbo"."Coordinadores" (
    "CoordinadorId" serial NOT NULL,
    "PersonaId" int4 NOT NULL,
    PRIMARY KEY ("CoordinadorId")
);

CREATE TABLE "dbo"."Personas" (
    "PersonaId" serial NOT NULL,
    "Nombre" varchar(150) NOT NULL,
    "Apellidos" varchar(150) NOT NULL,
    "Identificacion" varchar(50),
    "TipoIdentificacion" varchar(50),
    "FechaNacimiento" timestamp NOT NULL,
    "Direccion" varchar(200),
    "Barrio" varchar(100),
    "Telefono" varchar(50),
    "Celular" varchar(50),
    "Email" varchar(100),
    "MunicipioId" int4,
    "OcupacionId" int4,
    "Facebook" varchar(200),
    "Twitter" varchar(200),
    "Instagram" varchar(200),
    "Convertido" bool NOT NULL,
    "FechaBaja" timestamp,
    "FechaRegistro" timestamp NOT NULL,
    "InvitadoPor" text,
    "PersonaInvitaId" int4,
    "Clasificacion" text,
    "Peticiones" text,
    "Bautizado" bool NOT NULL,
    "FechaBautismo" timestamp,
    "TipoReunionPrimeraVezId" int4,
    "EnSeguimiento" bool NOT NULL,
    "FechaIngreso" timestamp,
    "Masculino" bool NOT NULL,
    "Perfil" text,
    "IglesiaId" int4 NOT NULL,
    PRIMARY KEY ("PersonaId")
);

CREATE TABLE "dbo"."AsistenciasCelulas" (
    "AsistenciasCelulaId" serial NOT NULL,
    "CelulaId" int4 NOT NULL,
    "Fecha" timestamp NOT NULL,
    "Tema" varchar(50),
    "ExpositorId" int4,
    PRIMARY KEY ("AsistenciasCelulaId")
);

CREATE TABLE "dbo"."Celulas" (
    "CelulaId" serial NOT NULL,
    "IglesiaId" int4 NOT NULL,
    "Direccion" varchar(100),
    "Telefono" varchar(50),
    "FechaBaja" timestamp,
    "Nombre" varchar(50),
    "MunicipioId" int4 NOT NULL,
    PRIMARY KEY ("CelulaId")
);

CREATE TABLE "dbo"."Iglesias" (
    "IglesiaId" serial NOT NULL,
    "Nombre" varchar(50) NOT NULL,
    "MunicipioId" text NOT NULL,
    "Pais" varchar(200),
    "Pastor" text,
    "FechaRegistro" timestamp,
    "Plan" varchar(50),
    "CantidadMiembros" int4,
    "Direccion" varchar(50),
    "Telefono" varchar(10),
    "CorreoContacto" varchar(50),
    "Municipio_MunicipioId" int4,
    PRIMARY KEY ("IglesiaId")
);

CREATE TABLE "dbo"."UsuariosIglesias" (
    "UsuariosIglesiaId" serial NOT NULL,
    "UsuarioId" text NOT NULL,
    "IglesiaId" int4 NOT NULL,
    PRIMARY KEY ("UsuariosIglesiaId")
);

CREATE TABLE "dbo"."Municipios" (
    "MunicipioId" serial NOT NULL,
    "DepartamentoId" int4 NOT NULL,
    "Nombre" varchar(50) NOT NULL,
    "IglesiaId" int4,
    PRIMARY KEY ("MunicipioId")
);

CREATE TABLE "dbo"."Departamentos" (
    "DepartamentoId" serial NOT NULL,
    "PaisId" int4 NOT NULL,
    "Nombre" varchar(50) NOT NULL,
    "IglesiaId" int4,
    PRIMARY KEY ("DepartamentoId")
);

CREATE TABLE "dbo"."Paises" (
    "PaisId" serial NOT NULL,
    "Nombre" varchar(50) NOT NULL,
    "IglesiaId" int4,
    PRIMARY KEY ("PaisId")
);

CREATE TABLE "dbo"."ResponsablesCelulas" (
    "ResponsablesCelulaId" serial NOT NULL,
    "PersonaId" int4 NOT NULL,
    "CelulaId" int4 NOT NULL,
    "Encargado" bool NOT NULL,
    PRIMARY KEY ("ResponsablesCelulaId")
);

CREATE TABLE "dbo"."DetallesAsistenciasCelulas" (
    "DetallesAsistenciasCelulaId" serial NOT NULL,
    "PersonaId" int4 NOT NULL,
    "PrimeraVez" bool NOT NULL,
    "AsistenciasCelulaId" int4 NOT NULL,
    PRIMARY KEY ("DetallesAsistenciasCelulaId")
);

CREATE TABLE "dbo"."Ocupaciones" (
    "OcupacionId" serial NOT NULL,
    "Nombre" varchar(50) NOT NULL,
    "IglesiaId" int4 NOT NULL,
    PRIMARY KEY ("OcupacionId")
);

CREATE TABLE "dbo"."SeguimientosPersonas" (
    "SeguimientosPersonaId" serial NOT NULL,
    "SeguimientoId" int4 NOT NULL,
    "PersonaId" int4 NOT NULL,
    "EncargadoId" int4 NOT NULL,
    "Estado" varchar(20) NOT NULL,
    "Observaciones" varchar(1000),
    "FechaSeguimiento" timestamp,
    PRIMARY KEY ("SeguimientosPersonaId")
);

CREATE TABLE "dbo"."Seguimientos" (
    "SeguimientoId" serial NOT NULL,
    "Nombre" varchar(50) NOT NULL,
    "Descripcion" varchar(200) NOT NULL,
    "EncargadoId" int4 NOT NULL,
    "Dias" int4 NOT NULL,
    "IglesiaId" int4 NOT NULL,
    PRIMARY KEY ("SeguimientoId")
);

CREATE TABLE "dbo"."TiposReuniones" (
    "TipoReunionId" serial NOT NULL,
    "Nombre" varchar(50) NOT NULL,
    "Descripcion" varchar(500),
    "IglesiaId" int4 NOT NULL,
    PRIMARY KEY ("TipoReunionId")
);

CREATE TABLE "dbo"."Niveles" (
    "NivelId" serial NOT NULL,
    "Nombre" varchar(100) NOT NULL,
    "ProgramaId" int4 NOT NULL,
    "Orden" int4 NOT NULL,
    PRIMARY KEY ("NivelId")
);

CREATE TABLE "dbo"."Tutores" (
    "TutorId" serial NOT NULL,
    "PersonaId" int4 NOT NULL,
    PRIMARY KEY ("TutorId")
);

CREATE TABLE "dbo"."Prerrequisitos" (
    "PrerrequisitoId" serial NOT NULL,
    "MateriaId" int4 NOT NULL,
    "MateriaPrerrequisitoId" int4 NOT NULL,
    PRIMARY KEY ("PrerrequisitoId")
);

CREATE TABLE "dbo"."ConceptosFinanzas" (
    "ConceptosFinanzasId" serial NOT NULL,
    "CodigoConcepto" varchar(50) NOT NULL,
    "NombreConcepto" varchar(100) NOT NULL,
    "TipoConcepto" text NOT NULL,
    "IglesiaId" int4 NOT NULL,
    PRIMARY KEY ("ConceptosFinanzasId")
);

CREATE TABLE "dbo"."DetalleMovimientoFinanzas" (
    "DetalleMovimientoFinanzasId" serial NOT NULL,
    "ValorMovimiento" int4 NOT NULL,
    "PersonaId" int4 NOT NULL,
    "ConceptosFinanzasId" int4 NOT NULL,
    PRIMARY KEY ("DetalleMovimientoFinanzasId")
);

CREATE TABLE "dbo"."Estudiantes" (
    "EstudianteId" serial NOT NULL,
    "PersonaId" int4 NOT NULL,
    PRIMARY KEY ("EstudianteId")
);

CREATE TABLE "dbo"."Matriculas" (
    "MatriculaId" serial NOT NULL,
    "EstudianteId" int4 NOT NULL,
    "ProgramaId" int4 NOT NULL,
    "FechaInicio" timestamp NOT NULL,
    "Estado" text NOT NULL,
    "FechaFin" timestamp,
    "PeriodoId" int4 NOT NULL,
    PRIMARY KEY ("MatriculaId")
);

CREATE TABLE "dbo"."GruposMatriculas" (
    "MateriasMatriculaId" serial NOT NULL,
    "MatriculaId" int4 NOT NULL,
    "GrupoId" int4 NOT NULL,
    PRIMARY KEY ("MateriasMatriculaId")
);

CREATE TABLE "dbo"."Notas" (
    "NotaId" serial NOT NULL,
    "GruposMatriculaId" int4 NOT NULL,
    "Valor" float8 NOT NULL,
    "Porcetaje" float8 NOT NULL,
    PRIMARY KEY ("NotaId")
);

CREATE TABLE "dbo"."LideresMinisterios" (
    "EncargadosMinisterioId" serial NOT NULL,
    "MinisterioId" int4 NOT NULL,
    "PersonaId" int4 NOT NULL,
    "LiderGeneral" bool NOT NULL,
    PRIMARY KEY ("EncargadosMinisterioId")
);

CREATE TABLE "dbo"."Ministerios" (
    "MinisterioId" serial NOT NULL,
    "Nombre" varchar(100) NOT NULL,
    "IglesiaId" int4 NOT NULL,
    PRIMARY KEY ("MinisterioId")
);

CREATE TABLE "dbo"."MovimientoFinanzas" (
    "MovimientoFinanzasId" serial NOT NULL,
    "FechaMovimiento" timestamp NOT NULL,
    "DescripcionMovimiento" varchar(200),
    "IglesiaId" int4 NOT NULL,
    PRIMARY KEY ("MovimientoFinanzasId")
);

CREATE TABLE "dbo"."NotasCursos" (
    "NotasCursoId" serial NOT NULL,
    "PeriodoId" int4 NOT NULL,
    "MateriaId" int4 NOT NULL,
    "Valor" float8 NOT NULL,
    "Porcetaje" float8 NOT NULL,
    PRIMARY KEY ("NotasCursoId")
);

ALTER TABLE "dbo"."Celulas" ADD FOREIGN KEY ("IglesiaId") REFERENCES "dbo"."Iglesias" ("IglesiaId");
CREATE INDEX ON "dbo"."Celulas" ("IglesiaId");
ALTER TABLE "dbo"."UsuariosIglesias" ADD FOREIGN KEY ("IglesiaId") REFERENCES "dbo"."Iglesias" ("IglesiaId");
CREATE INDEX ON "dbo"."UsuariosIglesias" ("IglesiaId");
ALTER TABLE "dbo"."Celulas" ADD FOREIGN KEY ("MunicipioId") REFERENCES "dbo"."Municipios" ("MunicipioId");
CREATE INDEX ON "dbo"."Celulas" ("MunicipioId");
ALTER TABLE "dbo"."Departamentos" ADD FOREIGN KEY ("IglesiaId") REFERENCES "dbo"."Iglesias" ("IglesiaId");
CREATE INDEX ON "dbo"."Departamentos" ("IglesiaId");
ALTER TABLE "dbo"."Municipios" ADD FOREIGN KEY ("DepartamentoId") REFERENCES "dbo"."Departamentos" ("DepartamentoId") ON DELETE CASCADE;
CREATE INDEX ON "dbo"."Municipios" ("DepartamentoId");
ALTER TABLE "dbo"."Departamentos" ADD FOREIGN KEY ("PaisId") REFERENCES "dbo"."Paises" ("PaisId");
CREATE INDEX ON "dbo"."Departamentos" ("PaisId");
ALTER TABLE "dbo"."Paises" ADD FOREIGN KEY ("IglesiaId") REFERENCES "dbo"."Iglesias" ("IglesiaId");
CREATE INDEX ON "dbo"."Paises" ("IglesiaId");
ALTER TABLE "dbo"."Municipios" ADD FOREIGN KEY ("IglesiaId") REFERENCES "dbo"."Iglesias" ("IglesiaId");
CREATE INDEX ON "dbo"."Municipios" ("IglesiaId");
ALTER TABLE "dbo"."Iglesias" ADD FOREIGN KEY ("Municipio_MunicipioId") REFERENCES "dbo"."Municipios" ("MunicipioId");
CREATE INDEX ON "dbo"."Iglesias" ("Municipio_MunicipioId");
ALTER TABLE "dbo"."Personas" ADD FOREIGN KEY ("MunicipioId") REFERENCES "dbo"."Municipios" ("MunicipioId");
CREATE INDEX ON "dbo"."Personas" ("MunicipioId");
ALTER TABLE "dbo"."ResponsablesCelulas" ADD FOREIGN KEY ("CelulaId") REFERENCES "dbo"."Celulas" ("CelulaId");
CREATE INDEX ON "dbo"."ResponsablesCelulas" ("CelulaId");
ALTER TABLE "dbo"."ResponsablesCelulas" ADD FOREIGN KEY ("PersonaId") REFERENCES "dbo"."Personas" ("PersonaId");
CREATE INDEX ON "dbo"."ResponsablesCelulas" ("PersonaId");
ALTER TABLE "dbo"."AsistenciasCelulas" ADD FOREIGN KEY ("CelulaId") REFERENCES "dbo"."Celulas" ("CelulaId");
CREATE INDEX ON "dbo"."AsistenciasCelulas" ("CelulaId");
ALTER TABLE "dbo"."DetallesAsistenciasCelulas" ADD FOREIGN KEY ("AsistenciasCelulaId") REFERENCES "dbo"."AsistenciasCelulas" ("AsistenciasCelulaId");
CREATE INDEX ON "dbo"."DetallesAsistenciasCelulas" ("AsistenciasCelulaId");
ALTER TABLE "dbo"."DetallesAsistenciasCelulas" ADD FOREIGN KEY ("PersonaId") REFERENCES "dbo"."Personas" ("PersonaId");
CREATE INDEX ON "dbo"."DetallesAsistenciasCelulas" ("PersonaId");
ALTER TABLE "dbo"."AsistenciasCelulas" ADD FOREIGN KEY ("ExpositorId") REFERENCES "dbo"."Personas" ("PersonaId");
CREATE INDEX ON "dbo"."AsistenciasCelulas" ("ExpositorId");
ALTER TABLE "dbo"."Personas" ADD FOREIGN KEY ("IglesiaId") REFERENCES "dbo"."Iglesias" ("IglesiaId");
CREATE INDEX ON "dbo"."Personas" ("IglesiaId");
ALTER TABLE "dbo"."Ocupaciones" ADD FOREIGN KEY ("IglesiaId") REFERENCES "dbo"."Iglesias" ("IglesiaId");
CREATE INDEX ON "dbo"."Ocupaciones" ("IglesiaId");
ALTER TABLE "dbo"."Personas" ADD FOREIGN KEY ("OcupacionId") REFERENCES "dbo"."Ocupaciones" ("OcupacionId") ON DELETE CASCADE;
CREATE INDEX ON "dbo"."Personas" ("OcupacionId");
ALTER TABLE "dbo"."Personas" ADD FOREIGN KEY ("PersonaInvitaId") REFERENCES "dbo"."Personas" ("PersonaId");
CREATE INDEX ON "dbo"."Personas" ("PersonaInvitaId");
ALTER TABLE "dbo"."SeguimientosPersonas" ADD FOREIGN KEY ("EncargadoId") REFERENCES "dbo"."Personas" ("PersonaId");
CREATE INDEX ON "dbo"."SeguimientosPersonas" ("EncargadoId");
ALTER TABLE "dbo"."SeguimientosPersonas" ADD FOREIGN KEY ("PersonaId") REFERENCES "dbo"."Personas" ("PersonaId");
CREATE INDEX ON "dbo"."SeguimientosPersonas" ("PersonaId");
ALTER TABLE "dbo"."Seguimientos" ADD FOREIGN KEY ("EncargadoId") REFERENCES "dbo"."Personas" ("PersonaId");
CREATE INDEX ON "dbo"."Seguimientos" ("EncargadoId");
ALTER TABLE "dbo"."Seguimientos" ADD FOREIGN KEY ("IglesiaId") REFERENCES "dbo"."Iglesias" ("IglesiaId");
CREATE INDEX ON "dbo"."Seguimientos" ("IglesiaId");
ALTER TABLE "dbo"."SeguimientosPersonas" ADD FOREIGN KEY ("SeguimientoId") REFERENCES "dbo"."Seguimientos" ("SeguimientoId");
CREATE INDEX ON "dbo"."SeguimientosPersonas" ("SeguimientoId");
ALTER TABLE "dbo"."TiposReuniones" ADD FOREIGN KEY ("IglesiaId") REFERENCES "dbo"."Iglesias" ("IglesiaId");
CREATE INDEX ON "dbo"."TiposReuniones" ("IglesiaId");
ALTER TABLE "dbo"."Personas" ADD FOREIGN KEY ("TipoReunionPrimeraVezId") REFERENCES "dbo"."TiposReuniones" ("TipoReunionId");
CREATE INDEX ON "dbo"."Personas" ("TipoReunionPrimeraVezId");
ALTER TABLE "dbo"."Coordinadores" ADD FOREIGN KEY ("PersonaId") REFERENCES "dbo"."Personas" ("PersonaId");
CREATE INDEX ON "dbo"."Coordinadores" ("PersonaId");
ALTER TABLE "dbo"."Programas" ADD FOREIGN KEY ("CoordinadorId") REFERENCES "dbo"."Coordinadores" ("CoordinadorId");
CREATE INDEX ON "dbo"."Programas" ("CoordinadorId");
ALTER TABLE "dbo"."Programas" ADD FOREIGN KEY ("IglesiaId") REFERENCES "dbo"."Iglesias" ("IglesiaId");
CREATE INDEX ON "dbo"."Programas" ("IglesiaId");
ALTER TABLE "dbo"."Niveles" ADD FOREIGN KEY ("ProgramaId") REFERENCES "dbo"."Programas" ("ProgramaId");
CREATE INDEX ON "dbo"."Niveles" ("ProgramaId");
ALTER TABLE "dbo"."Periodos" ADD FOREIGN KEY ("ProgramaId") REFERENCES "dbo"."Programas" ("ProgramaId");
CREATE INDEX ON "dbo"."Periodos" ("ProgramaId");
ALTER TABLE "dbo"."Grupos" ADD FOREIGN KEY ("PeriodoId") REFERENCES "dbo"."Periodos" ("PeriodoId");
CREATE INDEX ON "dbo"."Grupos" ("PeriodoId");
ALTER TABLE "dbo"."Tutores" ADD FOREIGN KEY ("PersonaId") REFERENCES "dbo"."Personas" ("PersonaId");
CREATE INDEX ON "dbo"."Tutores" ("PersonaId");
ALTER TABLE "dbo"."Grupos" ADD FOREIGN KEY ("TutorId") REFERENCES "dbo"."Tutores" ("TutorId");
CREATE INDEX ON "dbo"."Grupos" ("TutorId");
ALTER TABLE "dbo"."Grupos" ADD FOREIGN KEY ("MateriaId") REFERENCES "dbo"."Materias" ("MateriaId");
CREATE INDEX ON "dbo"."Grupos" ("MateriaId");
ALTER TABLE "dbo"."Materias" ADD FOREIGN KEY ("NivelId") REFERENCES "dbo"."Niveles" ("NivelId");
CREATE INDEX ON "dbo"."Materias" ("NivelId");
ALTER TABLE "dbo"."Prerrequisitos" ADD FOREIGN KEY ("MateriaPrerrequisitoId") REFERENCES "dbo"."Materias" ("MateriaId");
CREATE INDEX ON "dbo"."Prerrequisitos" ("MateriaPrerrequisitoId");
ALTER TABLE "dbo"."Prerrequisitos" ADD FOREIGN KEY ("MateriaId") REFERENCES "dbo"."Materias" ("MateriaId");
CREATE INDEX ON "dbo"."Prerrequisitos" ("MateriaId");
ALTER TABLE "dbo"."Materias" ADD FOREIGN KEY ("AreaId") REFERENCES "dbo"."Areas" ("AreaId");
CREATE INDEX ON "dbo"."Materias" ("AreaId");
ALTER TABLE "dbo"."ConceptosFinanzas" ADD FOREIGN KEY ("IglesiaId") REFERENCES "dbo"."Iglesias" ("IglesiaId") ON DELETE CASCADE;
CREATE INDEX ON "dbo"."ConceptosFinanzas" ("IglesiaId");
ALTER TABLE "dbo"."DetalleMovimientoFinanzas" ADD FOREIGN KEY ("ConceptosFinanzasId") REFERENCES "dbo"."ConceptosFinanzas" ("ConceptosFinanzasId") ON DELETE CASCADE;
CREATE INDEX ON "dbo"."DetalleMovimientoFinanzas" ("ConceptosFinanzasId");
ALTER TABLE "dbo"."DetalleMovimientoFinanzas" ADD FOREIGN KEY ("PersonaId") REFERENCES "dbo"."Personas" ("PersonaId") ON DELETE CASCADE;
CREATE INDEX ON "dbo"."DetalleMovimientoFinanzas" ("PersonaId");
ALTER TABLE "dbo"."GruposMatriculas" ADD FOREIGN KEY ("GrupoId") REFERENCES "dbo"."Grupos" ("GrupoId");
CREATE INDEX ON "dbo"."GruposMatriculas" ("GrupoId");
ALTER TABLE "dbo"."GruposMatriculas" ADD FOREIGN KEY ("MatriculaId") REFERENCES "dbo"."Matriculas" ("MatriculaId");
CREATE INDEX ON "dbo"."GruposMatriculas" ("MatriculaId");
ALTER TABLE "dbo"."Notas" ADD FOREIGN KEY ("GruposMatriculaId") REFERENCES "dbo"."GruposMatriculas" ("MateriasMatriculaId");
CREATE INDEX ON "dbo"."Notas" ("GruposMatriculaId");
ALTER TABLE "dbo"."Matriculas" ADD FOREIGN KEY ("PeriodoId") REFERENCES "dbo"."Periodos" ("PeriodoId");
CREATE INDEX ON "dbo"."Matriculas" ("PeriodoId");
ALTER TABLE "dbo"."Matriculas" ADD FOREIGN KEY ("ProgramaId") REFERENCES "dbo"."Programas" ("ProgramaId");
CREATE INDEX ON "dbo"."Matriculas" ("ProgramaId");
ALTER TABLE "dbo"."Matriculas" ADD FOREIGN KEY ("EstudianteId") REFERENCES "dbo"."Estudiantes" ("EstudianteId");
CREATE INDEX ON "dbo"."Matriculas" ("EstudianteId");
ALTER TABLE "dbo"."Estudiantes" ADD FOREIGN KEY ("PersonaId") REFERENCES "dbo"."Personas" ("PersonaId");
CREATE INDEX ON "dbo"."Estudiantes" ("PersonaId");
ALTER TABLE "dbo"."Ministerios" ADD FOREIGN KEY ("IglesiaId") REFERENCES "dbo"."Iglesias" ("IglesiaId");
CREATE INDEX ON "dbo"."Ministerios" ("IglesiaId");
ALTER TABLE "dbo"."LideresMinisterios" ADD FOREIGN KEY ("MinisterioId") REFERENCES "dbo"."Ministerios" ("MinisterioId");
CREATE INDEX ON "dbo"."LideresMinisterios" ("MinisterioId");
ALTER TABLE "dbo"."LideresMinisterios" ADD FOREIGN KEY ("PersonaId") REFERENCES "dbo"."Personas" ("PersonaId");
CREATE INDEX ON "dbo"."LideresMinisterios" ("PersonaId");
ALTER TABLE "dbo"."MovimientoFinanzas" ADD FOREIGN KEY ("IglesiaId") REFERENCES "dbo"."Iglesias" ("IglesiaId") ON DELETE CASCADE;
CREATE INDEX ON "dbo"."MovimientoFinanzas" ("IglesiaId");
ALTER TABLE "dbo"."NotasCursos" ADD FOREIGN KEY ("MateriaId") REFERENCES "dbo"."Materias" ("MateriaId") ON DELETE CASCADE;
CREATE INDEX ON "dbo"."NotasCursos" ("MateriaId");
ALTER TABLE "dbo"."NotasCursos" ADD FOREIGN KEY ("PeriodoId") REFERENCES "dbo"."Periodos" ("PeriodoId") ON DELETE CASCADE;
CREATE INDEX ON "dbo"."NotasCursos" ("PeriodoId");
