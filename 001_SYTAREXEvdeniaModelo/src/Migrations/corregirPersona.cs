/*
 * Moves two relationships on dbo.Personas onto shorter column names. It drops the integer columns
 * that already use those names, then renames the generated foreign-key columns and their indexes
 * to take those names. Down reverses each step in the opposite order.
 */
namespace SYTAREX.Evdenia.Modelo.Migrations
{
    using System.Data.Entity.Migrations;
    
    public partial class corregirPersona : DbMigration
    {
        public override void Up()
        {
            // The columns are dropped first so the renames below have free names; any data held in
            // them is lost.
            DropColumn("dbo.Personas", "PersonaInvitaId");
            DropColumn("dbo.Personas", "TipoReunionPrimeraVezId");
            RenameColumn(table: "dbo.Personas", name: "Persona_PersonaInvitaId_PersonaId", newName: "PersonaInvitaId");
            RenameColumn(table: "dbo.Personas", name: "TiposReunione_TipoReunionId", newName: "TipoReunionPrimeraVezId");
            RenameIndex(table: "dbo.Personas", name: "IX_Persona_PersonaInvitaId_PersonaId", newName: "IX_PersonaInvitaId");
            RenameIndex(table: "dbo.Personas", name: "IX_TiposReunione_TipoReunionId", newName: "IX_TipoReunionPrimeraVezId");
        }
        
        public override void Down()
        {
            RenameIndex(table: "dbo.Personas", name: "IX_TipoReunionPrimeraVezId", newName: "IX_TiposReunione_TipoReunionId");
            RenameIndex(table: "dbo.Personas", name: "IX_PersonaInvitaId", newName: "IX_Persona_PersonaInvitaId_PersonaId");
            RenameColumn(table: "dbo.Personas", name: "TipoReunionPrimeraVezId", newName: "TiposReunione_TipoReunionId");
            RenameColumn(table: "dbo.Personas", name: "PersonaInvitaId", newName: "Persona_PersonaInvitaId_PersonaId");
            // The columns are added last because those names stay taken until the renames above
            // run.
            AddColumn("dbo.Personas", "TipoReunionPrimeraVezId", c => c.Int(nullable: false));
            AddColumn("dbo.Personas", "PersonaInvitaId", c => c.Int(nullable: false));
        }
    }
}
