/*
 * Makes Materias.Orden required; Down makes it nullable again. Up fails while any row holds a null
 * Orden.
 */
namespace SYTAREX.Evdenia.Modelo.Migrations
{
    using System.Data.Entity.Migrations;
    
    public partial class ordenNotNull : DbMigration
    {
        public override void Up()
        {
            AlterColumn("dbo.Materias", "Orden", c => c.Int(nullable: false));
        }
        
        public override void Down()
        {
            AlterColumn("dbo.Materias", "Orden", c => c.Int());
        }
    }
}
