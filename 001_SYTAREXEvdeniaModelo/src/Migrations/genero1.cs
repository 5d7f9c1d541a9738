namespace SYTAREX.Evdenia.Modelo.Migrations
{
    using System;
    using System.Data.Entity.Migrations;
    
    public partial class genero1 : DbMigration
    {
        public override void Up()
        {
            // Making the column NOT NULL fails if any existing row still holds NULL from the
            // earlier nullable step, and no default value is set here.
            AlterColumn("dbo.Personas", "Masculino", c => c.Boolean(nullable: false));
        }
        
        public override void Down()
        {
            AlterColumn("dbo.Personas", "Masculino", c => c.Boolean());
        }
    }
}
