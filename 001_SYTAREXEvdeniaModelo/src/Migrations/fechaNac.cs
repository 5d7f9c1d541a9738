/*
 * Makes Personas.FechaNacimiento required; Up fails if any existing row still holds NULL there,
 * and Down makes the column nullable again.
 */
namespace SYTAREX.Evdenia.Modelo.Migrations
{
    using System;
    using System.Data.Entity.Migrations;
    
    public partial class fechaNac : DbMigration
    {
        public override void Up()
        {
            AlterColumn("dbo.Personas", "FechaNacimiento", c => c.DateTime(nullable: false));
        }
        
        public override void Down()
        {
            AlterColumn("dbo.Personas", "FechaNacimiento", c => c.DateTime());
        }
    }
}
