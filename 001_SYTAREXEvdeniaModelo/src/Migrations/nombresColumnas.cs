/*
 * Moves the expositor link on dbo.AsistenciasCelulas onto the name ExpositorId by renaming the
 * foreign-key column Persona_PersonaId and its index onto that name.
 */
namespace SYTAREX.Evdenia.Modelo.Migrations
{
    using System.Data.Entity.Migrations;
    
    public partial class nombresColumnas : DbMigration
    {
        public override void Up()
        {
            // The existing ExpositorId is dropped first so the rename has a free name; its data is
            // lost.
            DropColumn("dbo.AsistenciasCelulas", "ExpositorId");
            RenameColumn(table: "dbo.AsistenciasCelulas", name: "Persona_PersonaId", newName: "ExpositorId");
            RenameIndex(table: "dbo.AsistenciasCelulas", name: "IX_Persona_PersonaId", newName: "IX_ExpositorId");
        }
        
        public override void Down()
        {
            RenameIndex(table: "dbo.AsistenciasCelulas", name: "IX_ExpositorId", newName: "IX_Persona_PersonaId");
            RenameColumn(table: "dbo.AsistenciasCelulas", name: "ExpositorId", newName: "Persona_PersonaId");
            // Re-added as a non-null integer once the rename has freed the name.
            AddColumn("dbo.AsistenciasCelulas", "ExpositorId", c => c.Int(nullable: false));
        }
    }
}
