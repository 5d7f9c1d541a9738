/*
 * Makes Niveles.Orden a required integer, failing while any row has a null Orden; Down allows
 * nulls again.
 */
namespace SYTAREX.Evdenia.Modelo.Migrations
{
    using System.Data.Entity.Migrations;
    
    public partial class ordenrequired : DbMigration
    {
        public override void Up()
        {
            AlterColumn("dbo.Niveles", "Orden", c => c.Int(nullable: false));
        }
        
        public override void Down()
        {
            AlterColumn("dbo.Niveles", "Orden", c => c.Int());
        }
    }
}
