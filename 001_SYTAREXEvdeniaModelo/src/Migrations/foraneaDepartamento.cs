/*
 * Links each row of dbo.Municipios to dbo.Departamentoes through DepartamentoId, indexing the
 * column and adding a foreign key where deleting a department deletes its municipalities.
 */
namespace SYTAREX.Evdenia.Modelo.Migrations
{
    using System.Data.Entity.Migrations;
    
    public partial class foraneaDepartamento : DbMigration
    {
        public override void Up()
        {
            CreateIndex("dbo.Municipios", "DepartamentoId");
            AddForeignKey("dbo.Municipios", "DepartamentoId", "dbo.Departamentoes", "DepartamentoId", cascadeDelete: true);
        }
        
        public override void Down()
        {
            // The key is dropped before the index it uses.
            DropForeignKey("dbo.Municipios", "DepartamentoId", "dbo.Departamentoes");
            DropIndex("dbo.Municipios", new[] { "DepartamentoId" });
        }
    }
}
