/*
 * Adds a nullable IglesiaId foreign key to dbo.Iglesias on Personas, Municipios, Departamentos,
 * Paises, Seguimientos, TiposReuniones and Ministerios. The Iglesias-to-Municipios link also moves
 * from MunicipioId to a new nullable Municipio_MunicipioId column, and MunicipioId becomes a
 * required string with no index or key. Down removes keys first, then indexes, then columns, and
 * restores the cascading MunicipioId key.
 */
namespace SYTAREX.Evdenia.Modelo.Migrations
{
    using System;
    using System.Data.Entity.Migrations;
    
    public partial class iglesia : DbMigration
    {
        public override void Up()
        {
            // The old key and index go first because SQL Server will not change the type of
            // MunicipioId while a constraint or index depends on it.
            DropForeignKey("dbo.Iglesias", "MunicipioId", "dbo.Municipios");
            DropIndex("dbo.Iglesias", new[] { "MunicipioId" });
            // Every new IglesiaId column is a nullable int, so existing rows need no value and are
            // left null.
            AddColumn("dbo.Personas", "IglesiaId", c => c.Int());
            AddColumn("dbo.Iglesias", "Municipio_MunicipioId", c => c.Int());
            AddColumn("dbo.Municipios", "IglesiaId", c => c.Int());
            AddColumn("dbo.Departamentos", "IglesiaId", c => c.Int());
            AddColumn("dbo.Paises", "IglesiaId", c => c.Int());
            AddColumn("dbo.Seguimientos", "IglesiaId", c => c.Int());
            AddColumn("dbo.TiposReuniones", "IglesiaId", c => c.Int());
            AddColumn("dbo.Ministerios", "IglesiaId", c => c.Int());
            // MunicipioId changes from int to a required string and is no longer tied to
            // Municipios; Municipio_MunicipioId carries that relation from here on.
            AlterColumn("dbo.Iglesias", "MunicipioId", c => c.String(nullable: false));
            CreateIndex("dbo.Personas", "IglesiaId");
            CreateIndex("dbo.Iglesias", "Municipio_MunicipioId");
            CreateIndex("dbo.Municipios", "IglesiaId");
            CreateIndex("dbo.Departamentos", "IglesiaId");
            CreateIndex("dbo.Paises", "IglesiaId");
            CreateIndex("dbo.Seguimientos", "IglesiaId");
            CreateIndex("dbo.TiposReuniones", "IglesiaId");
            CreateIndex("dbo.Ministerios", "IglesiaId");
            // None of these keys passes cascadeDelete, so an Iglesias row that is still referenced
            // cannot be deleted.
            AddForeignKey("dbo.Departamentos", "IglesiaId", "dbo.Iglesias", "IglesiaId");
            AddForeignKey("dbo.Paises", "IglesiaId", "dbo.Iglesias", "IglesiaId");
            AddForeignKey("dbo.Municipios", "IglesiaId", "dbo.Iglesias", "IglesiaId");
            AddForeignKey("dbo.Personas", "IglesiaId", "dbo.Iglesias", "IglesiaId");
            AddForeignKey("dbo.Seguimientos", "IglesiaId", "dbo.Iglesias", "IglesiaId");
            AddForeignKey("dbo.TiposReuniones", "IglesiaId", "dbo.Iglesias", "IglesiaId");
            AddForeignKey("dbo.Ministerios", "IglesiaId", "dbo.Iglesias", "IglesiaId");
            AddForeignKey("dbo.Iglesias", "Municipio_MunicipioId", "dbo.Municipios", "MunicipioId");
        }
        
        public override void Down()
        {
            // Keys are dropped before indexes and columns because SQL Server refuses to drop a
            // column that a constraint or index still uses.
            DropForeignKey("dbo.Iglesias", "Municipio_MunicipioId", "dbo.Municipios");
            DropForeignKey("dbo.Ministerios", "IglesiaId", "dbo.Iglesias");
            DropForeignKey("dbo.TiposReuniones", "IglesiaId", "dbo.Iglesias");
            DropForeignKey("dbo.Seguimientos", "IglesiaId", "dbo.Iglesias");
            DropForeignKey("dbo.Personas", "IglesiaId", "dbo.Iglesias");
            DropForeignKey("dbo.Municipios", "IglesiaId", "dbo.Iglesias");
            DropForeignKey("dbo.Paises", "IglesiaId", "dbo.Iglesias");
            DropForeignKey("dbo.Departamentos", "IglesiaId", "dbo.Iglesias");
            DropIndex("dbo.Ministerios", new[] { "IglesiaId" });
            DropIndex("dbo.TiposReuniones", new[] { "IglesiaId" });
            DropIndex("dbo.Seguimientos", new[] { "IglesiaId" });
            DropIndex("dbo.Paises", new[] { "IglesiaId" });
            DropIndex("dbo.Departamentos", new[] { "IglesiaId" });
            DropIndex("dbo.Municipios", new[] { "IglesiaId" });
            DropIndex("dbo.Iglesias", new[] { "Municipio_MunicipioId" });
            DropIndex("dbo.Personas", new[] { "IglesiaId" });
            // Turning MunicipioId back into an int works only if every stored string converts to
            // an integer.
            AlterColumn("dbo.Iglesias", "MunicipioId", c => c.Int(nullable: false));
            DropColumn("dbo.Ministerios", "IglesiaId");
            DropColumn("dbo.TiposReuniones", "IglesiaId");
            DropColumn("dbo.Seguimientos", "IglesiaId");
            DropColumn("dbo.Paises", "IglesiaId");
            DropColumn("dbo.Departamentos", "IglesiaId");
            DropColumn("dbo.Municipios", "IglesiaId");
            DropColumn("dbo.Iglesias", "Municipio_MunicipioId");
            DropColumn("dbo.Personas", "IglesiaId");
            // The original index and cascading key are rebuilt last, once MunicipioId is an int
            // again, so deleting a Municipios row again deletes its Iglesias rows.
            CreateIndex("dbo.Iglesias", "MunicipioId");
            AddForeignKey("dbo.Iglesias", "MunicipioId", "dbo.Municipios", "MunicipioId", cascadeDelete: true);
        }
    }
}
