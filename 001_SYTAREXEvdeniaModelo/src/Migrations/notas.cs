/*
 * Adds a required MateriasMatriculaId column to NotasCursos that links it to GruposMatriculas.
 * Down removes that link and puts back MateriaId and PeriodoId, with their indexes and cascading
 * keys to Materias and Periodos.
 */
namespace SYTAREX.Evdenia.Modelo.Migrations
{
    using System.Data.Entity.Migrations;
    
    public partial class notas : DbMigration
    {
        public override void Up()
        {
            AddColumn("dbo.NotasCursos", "MateriasMatriculaId", c => c.Int(nullable: false));
            CreateIndex("dbo.NotasCursos", "MateriasMatriculaId");
            // The key is created after the index on the same column and has no cascadeDelete, so a
            // referenced GruposMatriculas row can't be deleted.
            AddForeignKey("dbo.NotasCursos", "MateriasMatriculaId", "dbo.GruposMatriculas", "MateriasMatriculaId");
        }
        
        public override void Down()
        {
            AddColumn("dbo.NotasCursos", "MateriaId", c => c.Int(nullable: false));
            AddColumn("dbo.NotasCursos", "PeriodoId", c => c.Int(nullable: false));
            DropForeignKey("dbo.NotasCursos", "MateriasMatriculaId", "dbo.GruposMatriculas");
            DropIndex("dbo.NotasCursos", new[] { "MateriasMatriculaId" });
            DropColumn("dbo.NotasCursos", "MateriasMatriculaId");
            CreateIndex("dbo.NotasCursos", "MateriaId");
            CreateIndex("dbo.NotasCursos", "PeriodoId");
            AddForeignKey("dbo.NotasCursos", "PeriodoId", "dbo.Periodos", "PeriodoId", cascadeDelete: true);
            AddForeignKey("dbo.NotasCursos", "MateriaId", "dbo.Materias", "MateriaId", cascadeDelete: true);
        }
    }
}
