/*
 * Renames Grupoes and NotasCursoes to Grupos and NotasCursos and adds a Prerrequisito table, each
 * row linking a Materias row to another through MateriaPrerrequisitoId. Down undoes these steps in
 * reverse order.
 */
namespace SYTAREX.Evdenia.Modelo.Migrations
{
    using System;
    using System.Data.Entity.Migrations;
    
    public partial class prerrequisitos : DbMigration
    {
        public override void Up()
        {
            RenameTable("dbo.Grupoes", "Grupos");
            RenameTable("dbo.NotasCursoes", "NotasCursos");
            // Both keys reference Materias with cascadeDelete off; SQL Server refuses two cascade
            // paths between the same pair of tables, and with cascade off a materia referenced on
            // either side can't be deleted.
            CreateTable(
                "dbo.Prerrequisito",
                c => new
                    {
                        PrerrequisitoId = c.Int(nullable: false, identity: true),
                        MateriaPrerrequisitoId = c.Int(nullable: false),
                        MateriaId = c.Int(nullable: false),
                    })
                .PrimaryKey(t => t.PrerrequisitoId)
                .ForeignKey("dbo.Materias", t => t.MateriaPrerrequisitoId, cascadeDelete: false)
                .ForeignKey("dbo.Materias", t => t.MateriaId, cascadeDelete: false)
                .Index(t => t.MateriaId)
                .Index(t => t.MateriaPrerrequisitoId);
        }
        
        public override void Down()
        {
            DropForeignKey("dbo.Prerrequisito", "MateriaId", "dbo.Materias");
            DropForeignKey("dbo.Prerrequisito", "MateriaPrerrequisitoId", "dbo.Materias");
            DropIndex("dbo.Prerrequisito", new[] { "MateriaPrerrequisitoId" });
            DropIndex("dbo.Prerrequisito", new[] { "MateriaId" });
            DropTable("dbo.Prerrequisito");
            // Renames come last in Down, after the new table is gone, mirroring Up.
            RenameTable("dbo.NotasCursos", "NotasCursoes");
            RenameTable("dbo.Grupos", "Grupoes");
        }
    }
}
