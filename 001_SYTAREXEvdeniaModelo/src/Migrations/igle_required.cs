/*
 * Makes IglesiaId required (a non-null int) in Personas, Seguimientos, TiposReuniones and
 * Ministerios in Up, and optional again in Down. Each of these columns carries a foreign key to
 * Iglesias and an index. Both are dropped before AlterColumn and recreated after it with the same
 * targets, because the column can't be altered while they depend on it. Down repeats the steps
 * over the four tables in reverse order.
 */
namespace SYTAREX.Evdenia.Modelo.Migrations
{
    using System.Data.Entity.Migrations;
    
    public partial class igle_required : DbMigration
    {
        public override void Up()
        {
            DropForeignKey("dbo.Personas", "IglesiaId", "dbo.Iglesias");
            DropForeignKey("dbo.Seguimientos", "IglesiaId", "dbo.Iglesias");
            DropForeignKey("dbo.TiposReuniones", "IglesiaId", "dbo.Iglesias");
            DropForeignKey("dbo.Ministerios", "IglesiaId", "dbo.Iglesias");
            DropIndex("dbo.Personas", new[] { "IglesiaId" });
            DropIndex("dbo.Seguimientos", new[] { "IglesiaId" });
            DropIndex("dbo.TiposReuniones", new[] { "IglesiaId" });
            DropIndex("dbo.Ministerios", new[] { "IglesiaId" });
            // Setting nullable: false fails if any existing row still holds NULL in IglesiaId, so
            // such rows need a value before this runs.
            AlterColumn("dbo.Personas", "IglesiaId", c => c.Int(nullable: false));
            AlterColumn("dbo.Seguimientos", "IglesiaId", c => c.Int(nullable: false));
            AlterColumn("dbo.TiposReuniones", "IglesiaId", c => c.Int(nullable: false));
            AlterColumn("dbo.Ministerios", "IglesiaId", c => c.Int(nullable: false));
            CreateIndex("dbo.Personas", "IglesiaId");
            CreateIndex("dbo.Seguimientos", "IglesiaId");
            CreateIndex("dbo.TiposReuniones", "IglesiaId");
            CreateIndex("dbo.Ministerios", "IglesiaId");
            // These keys are added without cascadeDelete, so deleting an Iglesias row that is
            // still referenced is refused rather than removing the dependent rows.
            AddForeignKey("dbo.Personas", "IglesiaId", "dbo.Iglesias", "IglesiaId");
            AddForeignKey("dbo.Seguimientos", "IglesiaId", "dbo.Iglesias", "IglesiaId");
            AddForeignKey("dbo.TiposReuniones", "IglesiaId", "dbo.Iglesias", "IglesiaId");
            AddForeignKey("dbo.Ministerios", "IglesiaId", "dbo.Iglesias", "IglesiaId");
        }
        
        public override void Down()
        {
            // Down drops the keys and indexes first for the same reason as in Up.
            DropForeignKey("dbo.Ministerios", "IglesiaId", "dbo.Iglesias");
            DropForeignKey("dbo.TiposReuniones", "IglesiaId", "dbo.Iglesias");
            DropForeignKey("dbo.Seguimientos", "IglesiaId", "dbo.Iglesias");
            DropForeignKey("dbo.Personas", "IglesiaId", "dbo.Iglesias");
            DropIndex("dbo.Ministerios", new[] { "IglesiaId" });
            DropIndex("dbo.TiposReuniones", new[] { "IglesiaId" });
            DropIndex("dbo.Seguimientos", new[] { "IglesiaId" });
            DropIndex("dbo.Personas", new[] { "IglesiaId" });
            // Plain c.Int() is nullable, so existing values are kept and NULL is allowed again.
            AlterColumn("dbo.Ministerios", "IglesiaId", c => c.Int());
            AlterColumn("dbo.TiposReuniones", "IglesiaId", c => c.Int());
            AlterColumn("dbo.Seguimientos", "IglesiaId", c => c.Int());
            AlterColumn("dbo.Personas", "IglesiaId", c => c.Int());
            CreateIndex("dbo.Ministerios", "IglesiaId");
            CreateIndex("dbo.TiposReuniones", "IglesiaId");
            CreateIndex("dbo.Seguimientos", "IglesiaId");
            CreateIndex("dbo.Personas", "IglesiaId");
            AddForeignKey("dbo.Ministerios", "IglesiaId", "dbo.Iglesias", "IglesiaId");
            AddForeignKey("dbo.TiposReuniones", "IglesiaId", "dbo.Iglesias", "IglesiaId");
            AddForeignKey("dbo.Seguimientos", "IglesiaId", "dbo.Iglesias", "IglesiaId");
            AddForeignKey("dbo.Personas", "IglesiaId", "dbo.Iglesias", "IglesiaId");
        }
    }
}
