/*
 * Replaces the NotasCursos link to GruposMatriculas through MateriasMatriculaId with links to
 * Materias and Periodos through MateriaId and PeriodoId, and Down restores the old link. In Up the
 * old key and index are dropped before the column they use, and each new index is created before
 * the key on the same column.
 */
namespace SYTAREX.Evdenia.Modelo.Migrations
{
    using System.Data.Entity.Migrations;
    
    public partial class _as : DbMigration
    {
        public override void Up()
        {
            DropForeignKey("dbo.NotasCursos", "MateriasMatriculaId", "dbo.GruposMatriculas");
            DropIndex("dbo.NotasCursos", new[] { "MateriasMatriculaId" });
            CreateIndex("dbo.NotasCursos", "PeriodoId");
            CreateIndex("dbo.NotasCursos", "MateriaId");
            // With cascadeDelete, removing a Materias or Periodos row also removes the NotasCursos
            // rows that point to it.
            AddForeignKey("dbo.NotasCursos", "MateriaId", "dbo.Materias", "MateriaId", cascadeDelete: true);
            AddForeignKey("dbo.NotasCursos", "PeriodoId", "dbo.Periodos", "PeriodoId", cascadeDelete: true);
            DropColumn("dbo.NotasCursos", "MateriasMatriculaId");
        }
        
        public override void Down()
        {
            // The column is added back first so that the index and key at the end of Down have it
            // to refer to.
            AddColumn("dbo.NotasCursos", "MateriasMatriculaId", c => c.Int(nullable: false));
            DropForeignKey("dbo.NotasCursos", "PeriodoId", "dbo.Periodos");
            DropForeignKey("dbo.NotasCursos", "MateriaId", "dbo.Materias");
            DropIndex("dbo.NotasCursos", new[] { "MateriaId" });
            DropIndex("dbo.NotasCursos", new[] { "PeriodoId" });
            DropColumn("dbo.NotasCursos", "MateriaId");
            DropColumn("dbo.NotasCursos", "PeriodoId");
            CreateIndex("dbo.NotasCursos", "MateriasMatriculaId");
            AddForeignKey("dbo.NotasCursos", "MateriasMatriculaId", "dbo.GruposMatriculas", "MateriasMatriculaId", cascadeDelete: true);
        }
    }
}
