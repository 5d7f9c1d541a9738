/*
 * Adds a required EnLiderazgo flag to Personas, and Down drops it; perfiles, whose Id sorts later,
 * removes the same column.
 */
namespace SYTAREX.Evdenia.Modelo.Migrations
{
    using System;
    using System.Data.Entity.Migrations;
    
    public partial class liderazgo : DbMigration
    {
        public override void Up()
        {
            AddColumn("dbo.Personas", "EnLiderazgo", c => c.Boolean(nullable: false));
        }
        
        public override void Down()
        {
            DropColumn("dbo.Personas", "EnLiderazgo");
        }
    }
}
