/*
 * Makes dbo.SeguimientosPersonas.FechaSeguimiento nullable; Down sets it back to non-null, which
 * fails if any row then holds a null date.
 */
namespace SYTAREX.Evdenia.Modelo.Migrations
{
    using System;
    using System.Data.Entity.Migrations;
    
    public partial class mac : DbMigration
    {
        public override void Up()
        {
            AlterColumn("dbo.SeguimientosPersonas", "FechaSeguimiento", c => c.DateTime());
        }
        
        public override void Down()
        {
            AlterColumn("dbo.SeguimientosPersonas", "FechaSeguimiento", c => c.DateTime(nullable: false));
        }
    }
}
