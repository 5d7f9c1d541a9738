/*
 * Links each dbo.ResponsablesCelulas row to a dbo.Celulas row through a new required CelulaId
 * foreign key and widens Celulas.Direccion from 50 to 100 characters; Down undoes both steps in
 * reverse order.
 */
namespace SYTAREX.Evdenia.Modelo.Migrations
{
    using System;
    using System.Data.Entity.Migrations;
    
    public partial class celulas : DbMigration
    {
        public override void Up()
        {
            AddColumn("dbo.ResponsablesCelulas", "CelulaId", c => c.Int(nullable: false));
            AlterColumn("dbo.Celulas", "Direccion", c => c.String(maxLength: 100));
            CreateIndex("dbo.ResponsablesCelulas", "CelulaId");
            // No cascadeDelete is passed, so SQL Server refuses to delete a Celulas row that is
            // still referenced here.
            AddForeignKey("dbo.ResponsablesCelulas", "CelulaId", "dbo.Celulas", "CelulaId");
        }
        
        public override void Down()
        {
            DropForeignKey("dbo.ResponsablesCelulas", "CelulaId", "dbo.Celulas");
            DropIndex("dbo.ResponsablesCelulas", new[] { "CelulaId" });
            AlterColumn("dbo.Celulas", "Direccion", c => c.String(maxLength: 50));
            DropColumn("dbo.ResponsablesCelulas", "CelulaId");
        }
    }
}
