/*
 * Makes dbo.Personas.MunicipioId nullable, dropping its foreign key and index before the
 * alteration and recreating both afterwards; Down restores non-null and cascade delete.
 */
namespace SYTAREX.Evdenia.Modelo.Migrations
{
    using System.Data.Entity.Migrations;
    
    public partial class disableMunicipio : DbMigration
    {
        public override void Up()
        {
            DropForeignKey("dbo.Personas", "MunicipioId", "dbo.Municipios");
            DropIndex("dbo.Personas", new[] { "MunicipioId" });
            AlterColumn("dbo.Personas", "MunicipioId", c => c.Int());
            CreateIndex("dbo.Personas", "MunicipioId");
            // No cascadeDelete here, so after Up deleting a Municipio does not cascade to its
            // Personas.
            AddForeignKey("dbo.Personas", "MunicipioId", "dbo.Municipios", "MunicipioId");
        }
        
        public override void Down()
        {
            DropForeignKey("dbo.Personas", "MunicipioId", "dbo.Municipios");
            DropIndex("dbo.Personas", new[] { "MunicipioId" });
            // Fails if any Personas row has a null MunicipioId when Down runs.
            AlterColumn("dbo.Personas", "MunicipioId", c => c.Int(nullable: false));
            CreateIndex("dbo.Personas", "MunicipioId");
            AddForeignKey("dbo.Personas", "MunicipioId", "dbo.Municipios", "MunicipioId", cascadeDelete: true);
        }
    }
}
