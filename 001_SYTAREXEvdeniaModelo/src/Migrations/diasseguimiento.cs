/*
 * Adds a Personas follow-up flag and swaps each follow-up's FechaEstimada date for a Dias count.
 * No data is carried between the two columns, so Up loses stored dates and Down loses day counts.
 */
namespace SYTAREX.Evdenia.Modelo.Migrations
{
    using System;
    using System.Data.Entity.Migrations;
    
    public partial class diasseguimiento : DbMigration
    {
        public override void Up()
        {
            AddColumn("dbo.Personas", "EnSeguimiento", c => c.Boolean(nullable: false));
            AddColumn("dbo.Seguimientos", "Dias", c => c.Int(nullable: false));
            DropColumn("dbo.Seguimientos", "FechaEstimada");
        }
        
        public override void Down()
        {
            AddColumn("dbo.Seguimientos", "FechaEstimada", c => c.DateTime(nullable: false));
            DropColumn("dbo.Seguimientos", "Dias");
            DropColumn("dbo.Personas", "EnSeguimiento");
        }
    }
}
