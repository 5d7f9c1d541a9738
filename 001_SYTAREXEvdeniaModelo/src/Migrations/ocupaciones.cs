/*
 * Creates dbo.Ocupaciones, a list of required names of up to 50 characters with an identity key,
 * and ties the existing OcupacionId column of dbo.Personas to it.
 */
namespace SYTAREX.Evdenia.Modelo.Migrations
{
    using System;
    using System.Data.Entity.Migrations;
    
    public partial class ocupaciones : DbMigration
    {
        public override void Up()
        {
            CreateTable(
                "dbo.Ocupaciones",
                c => new
                    {
                        OcupacionId = c.Int(nullable: false, identity: true),
                        Nombre = c.String(nullable: false, maxLength: 50),
                    })
                .PrimaryKey(t => t.OcupacionId);
            
            // Up does not add OcupacionId, so the column must already exist. Any non-null values
            // in it must match rows of the new, empty table for the key to be added.
            CreateIndex("dbo.Personas", "OcupacionId");
            // With cascade delete, removing an occupation also removes the persons holding it.
            AddForeignKey("dbo.Personas", "OcupacionId", "dbo.Ocupaciones", "OcupacionId", cascadeDelete: true);
        }
        
        public override void Down()
        {
            // The key and index go before the table they reference.
            DropForeignKey("dbo.Personas", "OcupacionId", "dbo.Ocupaciones");
            DropIndex("dbo.Personas", new[] { "OcupacionId" });
            DropTable("dbo.Ocupaciones");
        }
    }
}
