/*
 * Adds a nullable boolean Masculino column to Personas, so existing rows get NULL. Down drops the
 * column and discards its values.
 */
namespace SYTAREX.Evdenia.Modelo.Migrations
{
    using System;
    using System.Data.Entity.Migrations;
    
    public partial class genero : DbMigration
    {
        public override void Up()
        {
            AddColumn("dbo.Personas", "Masculino", c => c.Boolean());
        }
        
        public override void Down()
        {
            DropColumn("dbo.Personas", "Masculino");
        }
    }
}
