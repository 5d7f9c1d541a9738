/*
 * Adds a nullable integer Orden column to Materias, so existing rows need no value; Down drops it.
 */
namespace SYTAREX.Evdenia.Modelo.Migrations
{
    using System.Data.Entity.Migrations;
    
    public partial class orden_materia : DbMigration
    {
        public override void Up()
        {
            AddColumn("dbo.Materias", "Orden", c => c.Int());
        }
        
        public override void Down()
        {
            DropColumn("dbo.Materias", "Orden");
        }
    }
}
