/*
 * Makes Materias.AreaId optional, rebuilding its index and foreign key to Areas around the change;
 * Down makes it required again.
 */
namespace SYTAREX.Evdenia.Modelo.Migrations
{
    using System.Data.Entity.Migrations;
    
    public partial class requiredArea : DbMigration
    {
        public override void Up()
        {
            DropForeignKey("dbo.Materias", "AreaId", "dbo.Areas");
            DropIndex("dbo.Materias", new[] { "AreaId" });
            AlterColumn("dbo.Materias", "AreaId", c => c.Int());
            CreateIndex("dbo.Materias", "AreaId");
            // There is no cascade delete here, unlike in Down, so an Area that Materias rows still
            // reference cannot be deleted.
            AddForeignKey("dbo.Materias", "AreaId", "dbo.Areas", "AreaId");
        }
        
        public override void Down()
        {
            DropForeignKey("dbo.Materias", "AreaId", "dbo.Areas");
            DropIndex("dbo.Materias", new[] { "AreaId" });
            // Fails while any Materias row has a null AreaId.
            AlterColumn("dbo.Materias", "AreaId", c => c.Int(nullable: false));
            CreateIndex("dbo.Materias", "AreaId");
            AddForeignKey("dbo.Materias", "AreaId", "dbo.Areas", "AreaId", cascadeDelete: true);
        }
    }
}
