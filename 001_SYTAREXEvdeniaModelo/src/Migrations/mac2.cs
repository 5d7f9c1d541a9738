/*
 * Alters dbo.SeguimientosPersonas.FechaSeguimiento to a nullable datetime, the same change as mac;
 * Down restores non-null and fails while any row has a null date.
 */
namespace SYTAREX.Evdenia.Modelo.Migrations
{
    using System;
    using System.Data.Entity.Migrations;
    
    public partial class mac2 : DbMigration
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
