/*
 * Adds a required Nombre column of up to 100 characters to Grupos, and drops it on rollback.
 */
namespace SYTAREX.Evdenia.Modelo.Migrations
{
    using System;
    using System.Data.Entity.Migrations;
    
    public partial class grupo : DbMigration
    {
        public override void Up()
        {
            AddColumn("dbo.Grupos", "Nombre", c => c.String(nullable: false, maxLength: 100));
        }
        
        public override void Down()
        {
            // Dropping the column discards every stored group name.
            DropColumn("dbo.Grupos", "Nombre");
        }
    }
}
