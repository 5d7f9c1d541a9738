/*
 * Adds four optional columns to the Iglesias table for country, pastor, registration date and
 * plan; Down drops them in reverse order.
 */
namespace SYTAREX.Evdenia.Modelo.Migrations
{
    using System;
    using System.Data.Entity.Migrations;
    
    public partial class datosIglesia : DbMigration
    {
        public override void Up()
        {
            AddColumn("dbo.Iglesias", "Pais", c => c.String(maxLength: 200));
            // Pastor has no maxLength, so unlike Pais and Plan it gets the provider's unbounded
            // string type.
            AddColumn("dbo.Iglesias", "Pastor", c => c.String());
            AddColumn("dbo.Iglesias", "FechaRegistro", c => c.DateTime());
            AddColumn("dbo.Iglesias", "Plan", c => c.String(maxLength: 50));
        }
        
        public override void Down()
        {
            DropColumn("dbo.Iglesias", "Plan");
            DropColumn("dbo.Iglesias", "FechaRegistro");
            DropColumn("dbo.Iglesias", "Pastor");
            DropColumn("dbo.Iglesias", "Pais");
        }
    }
}
