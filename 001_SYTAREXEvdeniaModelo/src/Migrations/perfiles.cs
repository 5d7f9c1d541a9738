/*
 * Adds an optional FechaIngreso date and a free-text Perfil to Personas and drops EnLiderazgo.
 * Down re-creates EnLiderazgo as a required flag, but its earlier values are not restored.
 */
namespace SYTAREX.Evdenia.Modelo.Migrations
{
    using System;
    using System.Data.Entity.Migrations;
    
    public partial class perfiles : DbMigration
    {
        public override void Up()
        {
            AddColumn("dbo.Personas", "FechaIngreso", c => c.DateTime());
            AddColumn("dbo.Personas", "Perfil", c => c.String());
            DropColumn("dbo.Personas", "EnLiderazgo");
        }
        
        public override void Down()
        {
            AddColumn("dbo.Personas", "EnLiderazgo", c => c.Boolean(nullable: false));
            DropColumn("dbo.Personas", "Perfil");
            DropColumn("dbo.Personas", "FechaIngreso");
        }
    }
}
