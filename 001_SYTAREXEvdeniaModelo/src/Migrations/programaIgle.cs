namespace SYTAREX.Evdenia.Modelo.Migrations
{
    using System.Data.Entity.Migrations;
    
    public partial class programaIgle : DbMigration
    {
        public override void Up()
        {
            // Non-nullable with no default: existing Programas rows get 0, then the church of
            // each programme's coordinator, so the foreign key below finds them.
            AddColumn("dbo.Programas", "IglesiaId", c => c.Int(nullable: false));
            Sql("UPDATE pr SET IglesiaId = p.IglesiaId FROM dbo.Programas pr INNER JOIN dbo.Coordinadores c ON c.CoordinadorId = pr.CoordinadorId INNER JOIN dbo.Personas p ON p.PersonaId = c.PersonaId");
            CreateIndex("dbo.Programas", "IglesiaId");
            // Without cascade delete, an Iglesia still referenced by a Programa cannot be deleted.
            AddForeignKey("dbo.Programas", "IglesiaId", "dbo.Iglesias", "IglesiaId", cascadeDelete: false);
        }
        
        public override void Down()
        {
            // The foreign key and index must go before the column can be dropped.
            DropForeignKey("dbo.Programas", "IglesiaId", "dbo.Iglesias");
            DropIndex("dbo.Programas", new[] { "IglesiaId" });
            DropColumn("dbo.Programas", "IglesiaId");
        }
    }
}
