/*
 * Replaces the HoraInicio and HoraFin columns on Grupos with a Horarios table whose rows each tie
 * a start time, end time and day to one group, allowing several rows per group; rollback reverses
 * this.
 */
namespace SYTAREX.Evdenia.Modelo.Migrations
{
    using System;
    using System.Data.Entity.Migrations;
    
    public partial class horarios : DbMigration
    {
        public override void Up()
        {
            CreateTable(
                "dbo.Horarios",
                c => new
                    {
                        HorarioId = c.Int(nullable: false, identity: true),
                        GrupoId = c.Int(nullable: false),
                        HoraInicio = c.String(nullable: false, maxLength: 20),
                        HoraFin = c.String(nullable: false, maxLength: 20),
                        Dia = c.String(nullable: false, maxLength: 20),
                    })
                .PrimaryKey(t => t.HorarioId)
                .ForeignKey("dbo.Grupos", t => t.GrupoId)
                .Index(t => t.GrupoId);
            
            // Stored start and end times are lost here, because nothing copies them into Horarios.
            DropColumn("dbo.Grupos", "HoraInicio");
            DropColumn("dbo.Grupos", "HoraFin");
        }
        
        public override void Down()
        {
            // The restored columns are optional, 12 characters long and empty.
            AddColumn("dbo.Grupos", "HoraFin", c => c.String(maxLength: 12));
            AddColumn("dbo.Grupos", "HoraInicio", c => c.String(maxLength: 12));
            DropForeignKey("dbo.Horarios", "GrupoId", "dbo.Grupos");
            DropIndex("dbo.Horarios", new[] { "GrupoId" });
            DropTable("dbo.Horarios");
        }
    }
}
