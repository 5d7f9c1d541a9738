/*
 * Replaces the separate Horarios table with up to two day and time slots stored directly on each
 * Grupos row. Up adds the new columns, then detaches and drops Horarios; Down recreates that table
 * and links it to Grupos again.
 */
namespace SYTAREX.Evdenia.Modelo.Migrations
{
    using System;
    using System.Data.Entity.Migrations;
    
    public partial class undoHorario : DbMigration
    {
        public override void Up()
        {
            // The foreign key and index on Horarios are removed explicitly before the table itself
            // is dropped.
            DropForeignKey("dbo.Horarios", "GrupoId", "dbo.Grupos");
            DropIndex("dbo.Horarios", new[] { "GrupoId" });
            AddColumn("dbo.Grupos", "HoraInicio", c => c.String(maxLength: 12));
            AddColumn("dbo.Grupos", "HoraFin", c => c.String(maxLength: 12));
            AddColumn("dbo.Grupos", "Dia", c => c.String(maxLength: 20));
            AddColumn("dbo.Grupos", "HoraInicio2", c => c.String(maxLength: 12));
            AddColumn("dbo.Grupos", "HoraFin2", c => c.String(maxLength: 12));
            AddColumn("dbo.Grupos", "Dia2", c => c.String(maxLength: 20));
            // No rows are copied from Horarios into the new Grupos columns before this drop.
            DropTable("dbo.Horarios");
        }
        
        public override void Down()
        {
            CreateTable(
                "dbo.Horarios",
                c => new
                    {
                        HorarioId = c.Int(nullable: false, identity: true),
                        GrupoId = c.Int(nullable: false),
                        Dia = c.String(nullable: false, maxLength: 20),
                        Desde = c.String(nullable: false, maxLength: 20),
                        Hasta = c.String(nullable: false, maxLength: 20),
                    })
                .PrimaryKey(t => t.HorarioId);
            
            DropColumn("dbo.Grupos", "Dia2");
            DropColumn("dbo.Grupos", "HoraFin2");
            DropColumn("dbo.Grupos", "HoraInicio2");
            DropColumn("dbo.Grupos", "Dia");
            DropColumn("dbo.Grupos", "HoraFin");
            DropColumn("dbo.Grupos", "HoraInicio");
            // The index and foreign key are added last, once Horarios exists again; cascadeDelete
            // means deleting a group also deletes its schedule rows.
            CreateIndex("dbo.Horarios", "GrupoId");
            AddForeignKey("dbo.Horarios", "GrupoId", "dbo.Grupos", "GrupoId", cascadeDelete: true);
        }
    }
}
