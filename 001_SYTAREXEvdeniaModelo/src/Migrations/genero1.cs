namespace SYTAREX.Evdenia.Modelo.Migrations
{
    using System;
    using System.Data.Entity.Migrations;
    
    public partial class genero1 : DbMigration
    {
        public override void Up()
        {
            // The default value fills the rows that still hold NULL from the earlier nullable
            // step before the column is made NOT NULL.
            AlterColumn("dbo.Personas", "Masculino", c => c.Boolean(nullable: false, defaultValue: false));
        }
        
        public override void Down()
        {
            AlterColumn("dbo.Personas", "Masculino", c => c.Boolean());
        }
    }
}
