/*
 * Adds a required integer member-count column to the Iglesias table, and removes it again when the
 * migration is reverted.
 */
namespace SYTAREX.Evdenia.Modelo.Migrations
{
    using System.Data.Entity.Migrations;
    
    public partial class cantidadMiembros : DbMigration
    {
        public override void Up()
        {
            AddColumn("dbo.Iglesias", "CantidadMiembros", c => c.Int(nullable: false));
        }
        
        public override void Down()
        {
            DropColumn("dbo.Iglesias", "CantidadMiembros");
        }
    }
}
