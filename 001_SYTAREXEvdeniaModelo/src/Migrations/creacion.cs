/*
 * Builds and tears down the initial relational schema for cells, churches, places, people,
 * attendance and meeting types, as an Entity Framework 6 code-first migration. Up creates ten
 * tables, each with an identity primary key, and attaches foreign keys and an index on each
 * foreign-key column. Down undoes the same schema in dependency order: first the foreign keys,
 * then the indexes, then the tables. The other half of this partial class supplies the migration
 * id that Entity Framework records once Up has run.
 */
namespace SYTAREX.Evdenia.Modelo.Migrations
{
    using System;
    using System.Data.Entity.Migrations;
    
    public partial class creacion : DbMigration
    {
        /// <summary>
        /// Applies the schema. Tables are created in the order written, and each CreateTable chain
        /// declares that table's foreign keys and indexes.
        /// </summary>
        public override void Up()
        {
            // Attendance header per cell meeting. CelulaId is required, while Persona_PersonaId is
            // a nullable int, so a header may exist with no linked person.
            CreateTable(
                "dbo.AsistenciasCelulas",
                c => new
                    {
                        AsistenciasCelulaId = c.Int(nullable: false, identity: true),
                        CelulaId = c.Int(nullable: false),
                        Fecha = c.DateTime(nullable: false),
                        Resumen = c.String(maxLength: 50),
                        Persona_PersonaId = c.Int(),
                        TotalAsistentes = c.Int(),
                    })
                .PrimaryKey(t => t.AsistenciasCelulaId)
                .ForeignKey("dbo.Celulas", t => t.CelulaId)
                .ForeignKey("dbo.Personas", t => t.Persona_PersonaId)
                .Index(t => t.CelulaId)
                .Index(t => t.Persona_PersonaId);
            
            // Every cell must belong to one church and one municipality, because both IglesiaId
            // and MunicipioId are non-nullable. Fecha is nullable here, unlike the attendance
            // date.
            CreateTable(
                "dbo.Celulas",
                c => new
                    {
                        CelulaId = c.Int(nullable: false, identity: true),
                        IglesiaId = c.Int(nullable: false),
                        Nombre = c.String(maxLength: 50),
                        Direccion = c.String(maxLength: 50),
                        Fecha = c.DateTime(),
                        Red = c.String(maxLength: 50),
                        MunicipioId = c.Int(nullable: false),
                    })
                .PrimaryKey(t => t.CelulaId)
                .ForeignKey("dbo.Iglesias", t => t.IglesiaId)
                .ForeignKey("dbo.Municipios", t => t.MunicipioId)
                .Index(t => t.IglesiaId)
                .Index(t => t.MunicipioId);
            
            // Nombre is the only required text column. Telefono allows at most 10 characters, so
            // an 11-digit number is rejected by the database instead of being cut short.
            CreateTable(
                "dbo.Iglesias",
                c => new
                    {
                        IglesiaId = c.Int(nullable: false, identity: true),
                        Nombre = c.String(nullable: false, maxLength: 50),
                        MunicipioId = c.Int(nullable: false),
                        Direccion = c.String(maxLength: 50),
                        Telefono = c.String(maxLength: 10),
                        Observaciones = c.String(maxLength: 50),
                    })
                .PrimaryKey(t => t.IglesiaId)
                .ForeignKey("dbo.Municipios", t => t.MunicipioId)
                .Index(t => t.MunicipioId);
            
            // DepartamentoId is a required int, but no foreign key or index is declared for it in
            // this migration. The database therefore does not check it against Departamentoes.
            CreateTable(
                "dbo.Municipios",
                c => new
                    {
                        MunicipioId = c.Int(nullable: false, identity: true),
                        DepartamentoId = c.Int(nullable: false),
                        Nombre = c.String(nullable: false, maxLength: 50),
                    })
                .PrimaryKey(t => t.MunicipioId);
            
            // Only PrimerNombre and SegundoNombre are required strings, each up to 150 characters,
            // so a 151-character first name fails on insert. Persona_PersonaInvitaId_PersonaId is
            // a foreign key back to this same table. PersonaInvitaId, SexoPersonaId and
            // EstadoCivilId are plain nullable ints with no foreign key here. Contraceptivo and
            // FechaEnRed are non-nullable, so every inserted row must carry a value for them.
            CreateTable(
                "dbo.Personas",
                c => new
                    {
                        PersonaId = c.Int(nullable: false, identity: true),
                        PrimerNombre = c.String(nullable: false, maxLength: 150),
                        SegundoNombre = c.String(nullable: false, maxLength: 150),
                        TercerNombre = c.String(maxLength: 50),
                        PrimerApellido = c.String(maxLength: 50),
                        FechaCumpleaneos = c.DateTime(),
                        Direccion = c.String(maxLength: 200),
                        Telefono = c.String(maxLength: 100),
                        CorreoElectronico = c.String(maxLength: 50),
                        Celular = c.String(maxLength: 50),
                        Ocupacion = c.String(maxLength: 100),
                        MunicipioId = c.Int(nullable: false),
                        PersonaInvitaId = c.Int(),
                        Instagram = c.String(maxLength: 200),
                        Facebook = c.String(maxLength: 200),
                        Twitter = c.String(maxLength: 200),
                        Contraceptivo = c.Boolean(nullable: false),
                        FechaSalvacion = c.DateTime(),
                        FechaEnRed = c.DateTime(nullable: false),
                        SexoPersonaId = c.Int(),
                        EstadoCivilId = c.Int(),
                        Persona_PersonaInvitaId_PersonaId = c.Int(),
                        TiposReunione_TipoReunionId = c.Int(),
                    })
                .PrimaryKey(t => t.PersonaId)
                .ForeignKey("dbo.Municipios", t => t.MunicipioId)
                .ForeignKey("dbo.Personas", t => t.Persona_PersonaInvitaId_PersonaId)
                .ForeignKey("dbo.TiposReuniones", t => t.TiposReunione_TipoReunionId)
                .Index(t => t.MunicipioId)
                .Index(t => t.Persona_PersonaInvitaId_PersonaId)
                .Index(t => t.TiposReunione_TipoReunionId);
            
            // One row per person per attendance header. Both AsistenciasCelulaId and PersonaId are
            // required, and PresenciaVirtual must be set on each row.
            CreateTable(
                "dbo.DetallesAsistenciasCelulas",
                c => new
                    {
                        DetallesAsistenciasCelulaId = c.Int(nullable: false, identity: true),
                        AsistenciasCelulaId = c.Int(nullable: false),
                        PresenciaVirtual = c.Boolean(nullable: false),
                        PersonaId = c.Int(nullable: false),
                    })
                .PrimaryKey(t => t.DetallesAsistenciasCelulaId)
                .ForeignKey("dbo.AsistenciasCelulas", t => t.AsistenciasCelulaId)
                .ForeignKey("dbo.Personas", t => t.PersonaId)
                .Index(t => t.PersonaId)
                .Index(t => t.AsistenciasCelulaId);
            
            // Links a person to a responsible-for-cell record with a required Estado flag. No cell
            // column exists in this table, so the record is tied only to the person.
            CreateTable(
                "dbo.ResponsablesCelulas",
                c => new
                    {
                        ResponsablesCelulaId = c.Int(nullable: false, identity: true),
                        PersonaId = c.Int(nullable: false),
                        Estado = c.Boolean(nullable: false),
                    })
                .PrimaryKey(t => t.ResponsablesCelulaId)
                .ForeignKey("dbo.Personas", t => t.PersonaId)
                .Index(t => t.PersonaId);
            
            // Referenced from Personas through the nullable TiposReunione_TipoReunionId column.
            // Descripcion allows up to 500 characters, the longest text column in this schema.
            CreateTable(
                "dbo.TiposReuniones",
                c => new
                    {
                        TipoReunionId = c.Int(nullable: false, identity: true),
                        Nombre = c.String(nullable: false, maxLength: 50),
                        Descripcion = c.String(maxLength: 500),
                    })
                .PrimaryKey(t => t.TipoReunionId);
            
            // Table name keeps the generated plural spelling "Departamentoes", and Down must use
            // that same name. Every department row needs an existing country through PaisId.
            CreateTable(
                "dbo.Departamentoes",
                c => new
                    {
                        DepartamentoId = c.Int(nullable: false, identity: true),
                        PaisId = c.Int(nullable: false),
                        Nombre = c.String(nullable: false, maxLength: 50),
                    })
                .PrimaryKey(t => t.DepartamentoId)
                .ForeignKey("dbo.Paises", t => t.PaisId)
                .Index(t => t.PaisId);
            
            // Top of the place hierarchy, with no foreign keys of its own, so it can be dropped
            // last.
            CreateTable(
                "dbo.Paises",
                c => new
                    {
                        PaisId = c.Int(nullable: false, identity: true),
                        Nombre = c.String(nullable: false, maxLength: 50),
                    })
                .PrimaryKey(t => t.PaisId);
            
        }
        
        /// <summary>
        /// Reverses Up. SQL Server will not drop a table while a foreign key from another table
        /// still points at it, so all constraints are removed before any DropTable.
        /// </summary>
        public override void Down()
        {
            // Each of the twelve foreign keys that Up declares is dropped here, identified by the
            // dependent table, its column and the principal table.
            DropForeignKey("dbo.Departamentoes", "PaisId", "dbo.Paises");
            DropForeignKey("dbo.Personas", "TiposReunione_TipoReunionId", "dbo.TiposReuniones");
            DropForeignKey("dbo.ResponsablesCelulas", "PersonaId", "dbo.Personas");
            // Removes the self-reference on Personas so the Personas table can later be dropped
            // without a constraint pointing at itself.
            DropForeignKey("dbo.Personas", "Persona_PersonaInvitaId_PersonaId", "dbo.Personas");
            DropForeignKey("dbo.Personas", "MunicipioId", "dbo.Municipios");
            DropForeignKey("dbo.DetallesAsistenciasCelulas", "PersonaId", "dbo.Personas");
            DropForeignKey("dbo.DetallesAsistenciasCelulas", "AsistenciasCelulaId", "dbo.AsistenciasCelulas");
            DropForeignKey("dbo.AsistenciasCelulas", "Persona_PersonaId", "dbo.Personas");
            DropForeignKey("dbo.Iglesias", "MunicipioId", "dbo.Municipios");
            DropForeignKey("dbo.Celulas", "MunicipioId", "dbo.Municipios");
            DropForeignKey("dbo.Celulas", "IglesiaId", "dbo.Iglesias");
            DropForeignKey("dbo.AsistenciasCelulas", "CelulaId", "dbo.Celulas");
            // Drops the twelve indexes that Up created on foreign-key columns. Each one is named
            // by its table and the column list it covers.
            DropIndex("dbo.Departamentoes", new[] { "PaisId" });
            DropIndex("dbo.ResponsablesCelulas", new[] { "PersonaId" });
            DropIndex("dbo.DetallesAsistenciasCelulas", new[] { "AsistenciasCelulaId" });
            DropIndex("dbo.DetallesAsistenciasCelulas", new[] { "PersonaId" });
            DropIndex("dbo.Personas", new[] { "TiposReunione_TipoReunionId" });
            DropIndex("dbo.Personas", new[] { "Persona_PersonaInvitaId_PersonaId" });
            DropIndex("dbo.Personas", new[] { "MunicipioId" });
            DropIndex("dbo.Iglesias", new[] { "MunicipioId" });
            DropIndex("dbo.Celulas", new[] { "MunicipioId" });
            DropIndex("dbo.Celulas", new[] { "IglesiaId" });
            DropIndex("dbo.AsistenciasCelulas", new[] { "Persona_PersonaId" });
            DropIndex("dbo.AsistenciasCelulas", new[] { "CelulaId" });
            // With no constraints left, the tables can go in any order. Here they are dropped in
            // the reverse of their creation order.
            DropTable("dbo.Paises");
            DropTable("dbo.Departamentoes");
            DropTable("dbo.TiposReuniones");
            DropTable("dbo.ResponsablesCelulas");
            DropTable("dbo.DetallesAsistenciasCelulas");
            DropTable("dbo.Personas");
            DropTable("dbo.Municipios");
            DropTable("dbo.Iglesias");
            DropTable("dbo.Celulas");
            DropTable("dbo.AsistenciasCelulas");
        }
    }
}
