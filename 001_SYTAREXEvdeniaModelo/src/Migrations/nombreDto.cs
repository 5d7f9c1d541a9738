/*
 * Renames table dbo.Departamentoes to dbo.Departamentos, and Down renames it back; the columns and
 * rows are kept.
 */
namespace SYTAREX.Evdenia.Modelo.Migrations
{
    using System.Data.Entity.Migrations;
    
    public partial class nombreDto : DbMigration
    {
        public override void Up()
        {
            RenameTable(name: "dbo.Departamentoes", newName: "Departamentos");
        }
        
        public override void Down()
        {
            RenameTable(name: "dbo.Departamentos", newName: "Departamentoes");
        }
    }
}
