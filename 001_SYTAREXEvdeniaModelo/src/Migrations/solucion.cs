/*
 * Restores the index and the self-referencing foreign key from Personas.PersonaInvitaId to
 * Personas.PersonaId; Up fails if any existing value matches no PersonaId, and Down removes both.
 */
namespace SYTAREX.Evdenia.Modelo.Migrations
{
    using System.Data.Entity.Migrations;
    
    public partial class solucion : DbMigration
    {
        public override void Up()
        {
            CreateIndex("dbo.Personas", "PersonaInvitaId");
            AddForeignKey("dbo.Personas", "PersonaInvitaId", "dbo.Personas", "PersonaId");
        }
        
        public override void Down()
        {
            DropForeignKey("dbo.Personas", "PersonaInvitaId", "dbo.Personas");
            DropIndex("dbo.Personas", new[] { "PersonaInvitaId" });
        }
    }
}
