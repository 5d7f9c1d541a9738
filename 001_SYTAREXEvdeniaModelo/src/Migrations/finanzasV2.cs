/*
 * Creates three finance tables tied to the existing Iglesias and Personas tables. Concepts and
 * movements each belong to one Iglesias row, and each detail row links a Personas row to a concept
 * with an integer paid value. Down undoes Up by dropping the foreign keys first, then the indexes,
 * then the tables.
 */
namespace SYTAREX.Evdenia.Modelo.Migrations
{
    using System;
    using System.Data.Entity.Migrations;
    
    public partial class finanzasV2 : DbMigration
    {
        public override void Up()
        {
            // Created first because DetalleMovimientoFinanzas references it. Deleting an Iglesias
            // row cascades to its concepts, and from them to their detail rows.
            CreateTable(
                "dbo.ConceptosFinanzas",
                c => new
                    {
                        ConceptosFinanzasId = c.Int(nullable: false, identity: true),
                        NumeroConcepto = c.String(nullable: false, maxLength: 5),
                        NombreConcepto = c.String(nullable: false, maxLength: 10),
                        IvaCobrable = c.Boolean(nullable: false),
                        IglesiaId = c.Int(nullable: false),
                    })
                .PrimaryKey(t => t.ConceptosFinanzasId)
                .ForeignKey("dbo.Iglesias", t => t.IglesiaId, cascadeDelete: true)
                .Index(t => t.IglesiaId);
            
            // ValorPagado is an integer, so amounts carry no fractional part. Deleting either the
            // referenced person or the referenced concept also removes the detail row.
            CreateTable(
                "dbo.DetalleMovimientoFinanzas",
                c => new
                    {
                        DetalleMovimientoFinanzasId = c.Int(nullable: false, identity: true),
                        ValorPagado = c.Int(nullable: false),
                        PersonaId = c.Int(nullable: false),
                        ConceptosFinanzasId = c.Int(nullable: false),
                    })
                .PrimaryKey(t => t.DetalleMovimientoFinanzasId)
                .ForeignKey("dbo.ConceptosFinanzas", t => t.ConceptosFinanzasId, cascadeDelete: true)
                .ForeignKey("dbo.Personas", t => t.PersonaId, cascadeDelete: true)
                .Index(t => t.PersonaId)
                .Index(t => t.ConceptosFinanzasId);
            
            // Comentario is the only nullable column among the three tables, and it is capped at
            // 200 characters.
            CreateTable(
                "dbo.MovimientoFinanzas",
                c => new
                    {
                        MovimientoFinanzasId = c.Int(nullable: false, identity: true),
                        Fecha = c.DateTime(nullable: false),
                        Comentario = c.String(maxLength: 200),
                        IglesiaId = c.Int(nullable: false),
                    })
                .PrimaryKey(t => t.MovimientoFinanzasId)
                .ForeignKey("dbo.Iglesias", t => t.IglesiaId, cascadeDelete: true)
                .Index(t => t.IglesiaId);
            
        }
        
        public override void Down()
        {
            // Constraints go before the tables so that dropping ConceptosFinanzas is not blocked
            // by the reference from DetalleMovimientoFinanzas.
            DropForeignKey("dbo.MovimientoFinanzas", "IglesiaId", "dbo.Iglesias");
            DropForeignKey("dbo.DetalleMovimientoFinanzas", "PersonaId", "dbo.Personas");
            DropForeignKey("dbo.DetalleMovimientoFinanzas", "ConceptosFinanzasId", "dbo.ConceptosFinanzas");
            DropForeignKey("dbo.ConceptosFinanzas", "IglesiaId", "dbo.Iglesias");
            // The indexes that Up created on each foreign key column are removed explicitly here.
            DropIndex("dbo.MovimientoFinanzas", new[] { "IglesiaId" });
            DropIndex("dbo.DetalleMovimientoFinanzas", new[] { "ConceptosFinanzasId" });
            DropIndex("dbo.DetalleMovimientoFinanzas", new[] { "PersonaId" });
            DropIndex("dbo.ConceptosFinanzas", new[] { "IglesiaId" });
            // Tables are dropped in reverse of their creation order, and their data is lost.
            DropTable("dbo.MovimientoFinanzas");
            DropTable("dbo.DetalleMovimientoFinanzas");
            DropTable("dbo.ConceptosFinanzas");
        }
    }
}
