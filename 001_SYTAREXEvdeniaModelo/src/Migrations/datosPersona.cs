/*
 * Migration on dbo.Personas that removes the self-referencing foreign key and index on
 * PersonaInvitaId, leaving the column in place, and adds InvitadoPor, Clasificacion, Bautizado and
 * FechaBautismo; Down reverses these steps in the opposite order.
 */
namespace SYTAREX.Evdenia.Modelo.Migrations
{
    using System;
    using System.Data.Entity.Migrations;
    
    public partial class datosPersona : DbMigration
    {
        public override void Up()
        {
            DropForeignKey("dbo.Personas", "PersonaInvitaId", "dbo.Personas");
            DropIndex("dbo.Personas", new[] { "PersonaInvitaId" });
            AddColumn("dbo.Personas", "InvitadoPor", c => c.String());
            AddColumn("dbo.Personas", "Clasificacion", c => c.String());
            // Non-nullable with defaultValue false, so existing rows get false instead of the add
            // failing.
            AddColumn("dbo.Personas", "Bautizado", c => c.Boolean(nullable: false, defaultValue: false));
            AddColumn("dbo.Personas", "FechaBautismo", c => c.DateTime());
        }
        
        public override void Down()
        {
            DropColumn("dbo.Personas", "FechaBautismo");
            DropColumn("dbo.Personas", "Bautizado");
            DropColumn("dbo.Personas", "Clasificacion");
            DropColumn("dbo.Personas", "InvitadoPor");
            // Down fails at the foreign key step if PersonaInvitaId holds values with no matching
            // PersonaId.
            CreateIndex("dbo.Personas", "PersonaInvitaId");
            AddForeignKey("dbo.Personas", "PersonaInvitaId", "dbo.Personas", "PersonaId");
        }
    }
}
