/*
 * Up removes the NotasCursos foreign keys to Materias and Periodos, then their indexes, while the
 * MateriaId and PeriodoId columns stay; Down does nothing.
 */
namespace SYTAREX.Evdenia.Modelo.Migrations
{
    using System.Data.Entity.Migrations;
    
    public partial class notascol : DbMigration
    {
        public override void Up()
        {
            DropForeignKey("dbo.NotasCursos", "MateriaId", "dbo.Materias");
            DropForeignKey("dbo.NotasCursos", "PeriodoId", "dbo.Periodos");
            DropIndex("dbo.NotasCursos", new[] { "PeriodoId" });
            DropIndex("dbo.NotasCursos", new[] { "MateriaId" });
        }
        
        public override void Down()
        {
        }
    }
}
