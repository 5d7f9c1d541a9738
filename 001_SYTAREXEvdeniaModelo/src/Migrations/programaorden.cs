/*
 * Adds an optional Descripcion text column of up to 500 characters to Materias and an optional
 * integer Orden to Niveles; Down drops both in reverse order.
 */
namespace SYTAREX.Evdenia.Modelo.Migrations
{
    using System;
    using System.Data.Entity.Migrations;
    
    public partial class programaorden : DbMigration
    {
        public override void Up()
        {
            AddColumn("dbo.Materias", "Descripcion", c => c.String(maxLength: 500));
            AddColumn("dbo.Niveles", "Orden", c => c.Int());
        }
        
        public override void Down()
        {
            DropColumn("dbo.Niveles", "Orden");
            DropColumn("dbo.Materias", "Descripcion");
        }
    }
}
