/*
 * Adds a nullable string column Peticiones to dbo.Personas, so existing rows start with null; Down
 * drops it along with any stored text.
 */
namespace SYTAREX.Evdenia.Modelo.Migrations
{
    using System;
    using System.Data.Entity.Migrations;
    
    public partial class peticiones : DbMigration
    {
        public override void Up()
        {
            AddColumn("dbo.Personas", "Peticiones", c => c.String());
        }
        
        public override void Down()
        {
            DropColumn("dbo.Personas", "Peticiones");
        }
    }
}
