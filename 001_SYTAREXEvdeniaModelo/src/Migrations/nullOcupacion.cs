/*
 * Makes Ocupaciones.IglesiaId required; Down makes it optional again, each side rebuilding the
 * index and key around the change.
 */
namespace SYTAREX.Evdenia.Modelo.Migrations
{
    using System.Data.Entity.Migrations;
    
    public partial class nullOcupacion : DbMigration
    {
        public override void Up()
        {
            // SQL Server cannot alter a column used by an index or foreign key, so both are
            // dropped first and rebuilt after.
            DropForeignKey("dbo.Ocupaciones", "IglesiaId", "dbo.Iglesias");
            DropIndex("dbo.Ocupaciones", new[] { "IglesiaId" });
            // Fails if any row still holds a null IglesiaId.
            AlterColumn("dbo.Ocupaciones", "IglesiaId", c => c.Int(nullable: false));
            CreateIndex("dbo.Ocupaciones", "IglesiaId");
            AddForeignKey("dbo.Ocupaciones", "IglesiaId", "dbo.Iglesias", "IglesiaId");
        }
        
        public override void Down()
        {
            DropForeignKey("dbo.Ocupaciones", "IglesiaId", "dbo.Iglesias");
            DropIndex("dbo.Ocupaciones", new[] { "IglesiaId" });
            AlterColumn("dbo.Ocupaciones", "IglesiaId", c => c.Int());
            CreateIndex("dbo.Ocupaciones", "IglesiaId");
            AddForeignKey("dbo.Ocupaciones", "IglesiaId", "dbo.Iglesias", "IglesiaId");
        }
    }
}
