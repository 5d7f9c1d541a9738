/*
 * Adds HoraInicio and HoraFin text columns of up to 12 characters to Grupos, and a required
 * PeriodoId on Matriculas, indexed and keyed to Periodos.
 */
namespace SYTAREX.Evdenia.Modelo.Migrations
{
    using System;
    using System.Data.Entity.Migrations;
    
    public partial class matriculas : DbMigration
    {
        public override void Up()
        {
            AddColumn("dbo.Grupos", "HoraInicio", c => c.String(maxLength: 12));
            AddColumn("dbo.Grupos", "HoraFin", c => c.String(maxLength: 12));
            AddColumn("dbo.Matriculas", "PeriodoId", c => c.Int(nullable: false));
            CreateIndex("dbo.Matriculas", "PeriodoId");
            AddForeignKey("dbo.Matriculas", "PeriodoId", "dbo.Periodos", "PeriodoId");
        }
        
        public override void Down()
        {
            // Reverses Up: the key and index go before PeriodoId, and the Grupos columns are
            // dropped last.
            DropForeignKey("dbo.Matriculas", "PeriodoId", "dbo.Periodos");
            DropIndex("dbo.Matriculas", new[] { "PeriodoId" });
            DropColumn("dbo.Matriculas", "PeriodoId");
            DropColumn("dbo.Grupos", "HoraFin");
            DropColumn("dbo.Grupos", "HoraInicio");
        }
    }
}
