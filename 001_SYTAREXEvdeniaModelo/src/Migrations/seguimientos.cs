/*
 * Adds follow-up tracking. dbo.Seguimientos holds named follow-ups, each with a person in charge.
 * dbo.SeguimientosPersonas records, for a follow-up, a person and a week, along with a status, an
 * optional observation and its own person in charge. Both tables point into dbo.Personas, and the
 * second also points into the first. Down removes the keys, then the indexes, then the tables,
 * child table first.
 */
namespace SYTAREX.Evdenia.Modelo.Migrations
{
    using System;
    using System.Data.Entity.Migrations;
    
    public partial class seguimientos : DbMigration
    {
        public override void Up()
        {
            // Nombre, with up to 50 characters, and Descripcion, with up to 200, are both
            // required. EncargadoId must name an existing person.
            CreateTable(
                "dbo.Seguimientos",
                c => new
                    {
                        SeguimientoId = c.Int(nullable: false, identity: true),
                        Nombre = c.String(nullable: false, maxLength: 50),
                        Descripcion = c.String(nullable: false, maxLength: 200),
                        EncargadoId = c.Int(nullable: false),
                    })
                .PrimaryKey(t => t.SeguimientoId)
                .ForeignKey("dbo.Personas", t => t.EncargadoId)
                .Index(t => t.EncargadoId);
            
            // Only the identity column is the key, so the same follow-up, person and week can
            // appear more than once. EncargadoId and PersonaId both reference dbo.Personas and may
            // name the same person. Observacion is the only nullable column.
            CreateTable(
                "dbo.SeguimientosPersonas",
                c => new
                    {
                        SeguimientosPersonaId = c.Int(nullable: false, identity: true),
                        SeguimientoId = c.Int(nullable: false),
                        PersonaId = c.Int(nullable: false),
                        EncargadoId = c.Int(nullable: false),
                        Semana = c.Int(nullable: false),
                        Estado = c.String(nullable: false, maxLength: 20),
                        Observacion = c.String(maxLength: 1000),
                    })
                .PrimaryKey(t => t.SeguimientosPersonaId)
                .ForeignKey("dbo.Personas", t => t.EncargadoId)
                .ForeignKey("dbo.Personas", t => t.PersonaId)
                .ForeignKey("dbo.Seguimientos", t => t.SeguimientoId)
                .Index(t => t.SeguimientoId)
                .Index(t => t.PersonaId)
                .Index(t => t.EncargadoId);
        }
        
        public override void Down()
        {
            // The keys are removed first because they depend on the indexes and tables dropped
            // below.
            DropForeignKey("dbo.SeguimientosPersonas", "SeguimientoId", "dbo.Seguimientos");
            DropForeignKey("dbo.SeguimientosPersonas", "PersonaId", "dbo.Personas");
            DropForeignKey("dbo.SeguimientosPersonas", "EncargadoId", "dbo.Personas");
            DropForeignKey("dbo.Seguimientos", "EncargadoId", "dbo.Personas");
            DropIndex("dbo.SeguimientosPersonas", new[] { "EncargadoId" });
            DropIndex("dbo.SeguimientosPersonas", new[] { "PersonaId" });
            DropIndex("dbo.SeguimientosPersonas", new[] { "SeguimientoId" });
            DropIndex("dbo.Seguimientos", new[] { "EncargadoId" });
            // The child table is dropped before dbo.Seguimientos, which it references.
            DropTable("dbo.SeguimientosPersonas");
            DropTable("dbo.Seguimientos");
        }
    }
}
