/*
 * Makes the three schedule columns on Grupos mandatory; Down turns them back into nullable columns
 * with the same lengths.
 */
namespace SYTAREX.Evdenia.Modelo.Migrations
{
    using System;
    using System.Data.Entity.Migrations;
    
    public partial class required : DbMigration
    {
        public override void Up()
        {
            // Changing a column to nullable: false fails if any existing row still holds null in
            // it, so such rows need a value first.
            AlterColumn("dbo.Grupos", "HoraInicio", c => c.String(nullable: false, maxLength: 12));
            AlterColumn("dbo.Grupos", "HoraFin", c => c.String(nullable: false, maxLength: 12));
            AlterColumn("dbo.Grupos", "Dia", c => c.String(nullable: false, maxLength: 20));
        }
        
        public override void Down()
        {
            AlterColumn("dbo.Grupos", "Dia", c => c.String(maxLength: 20));
            AlterColumn("dbo.Grupos", "HoraFin", c => c.String(maxLength: 12));
            AlterColumn("dbo.Grupos", "HoraInicio", c => c.String(maxLength: 12));
        }
    }
}
