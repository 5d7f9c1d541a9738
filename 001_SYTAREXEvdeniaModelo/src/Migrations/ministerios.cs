/*
 * Creates the Ministerios table and a LideresMinisterios link table that ties a person to a
 * ministry with an EsEncargado flag. Down removes the link table's foreign keys and indexes first,
 * then both tables.
 */
namespace SYTAREX.Evdenia.Modelo.Migrations
{
    using System;
    using System.Data.Entity.Migrations;
    
    public partial class ministerios : DbMigration
    {
        public override void Up()
        {
            // Both foreign keys have cascadeDelete false, so a Ministerios or Personas row can't
            // be deleted while a link row still points to it; each key column gets its own index.
            CreateTable(
                "dbo.LideresMinisterios",
                c => new
                    {
                        EncargadosMinisterioId = c.Int(nullable: false, identity: true),
                        MinisterioId = c.Int(nullable: false),
                        PersonaId = c.Int(nullable: false),
                        EsEncargado = c.Boolean(nullable: false),
                    })
                .PrimaryKey(t => t.EncargadosMinisterioId)
                .ForeignKey("dbo.Ministerios", t => t.MinisterioId, cascadeDelete: false)
                .ForeignKey("dbo.Personas", t => t.PersonaId, cascadeDelete: false)
                .Index(t => t.MinisterioId)
                .Index(t => t.PersonaId);
            
            CreateTable(
                "dbo.Ministerios",
                c => new
                    {
                        MinisterioId = c.Int(nullable: false, identity: true),
                        MinisterioTexto = c.String(nullable: false, maxLength: 100),
                    })
                .PrimaryKey(t => t.MinisterioId);
            
        }
        
        public override void Down()
        {
            // Keys go before the tables, since Ministerios can't be dropped while
            // LideresMinisterios still references it.
            DropForeignKey("dbo.LideresMinisterios", "PersonaId", "dbo.Personas");
            DropForeignKey("dbo.LideresMinisterios", "MinisterioId", "dbo.Ministerios");
            DropIndex("dbo.LideresMinisterios", new[] { "PersonaId" });
            DropIndex("dbo.LideresMinisterios", new[] { "MinisterioId" });
            DropTable("dbo.Ministerios");
            DropTable("dbo.LideresMinisterios");
        }
    }
}
