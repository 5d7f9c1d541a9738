/*
 * Makes Matriculas.FechaFin a nullable DateTime, and required again on rollback.
 */
namespace SYTAREX.Evdenia.Modelo.Migrations
{
    using System;
    using System.Data.Entity.Migrations;
    
    public partial class fechafin : DbMigration
    {
        public override void Up()
        {
            AlterColumn("dbo.Matriculas", "FechaFin", c => c.DateTime());
        }
        
        public override void Down()
        {
            // Every FechaFin must hold a value first, since null rows block the change back to
            // non-nullable.
            AlterColumn("dbo.Matriculas", "FechaFin", c => c.DateTime(nullable: false));
        }
    }
}
