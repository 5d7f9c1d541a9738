/*
 * Adds an optional IglesiaId column to Ocupaciones, indexed and keyed to Iglesias; Down undoes the
 * three steps in reverse.
 */
namespace SYTAREX.Evdenia.Modelo.Migrations
{
    using System.Data.Entity.Migrations;
    
    public partial class iglesiaOcupacion : DbMigration
    {
        public override void Up()
        {
            AddColumn("dbo.Ocupaciones", "IglesiaId", c => c.Int());
            CreateIndex("dbo.Ocupaciones", "IglesiaId");
            AddForeignKey("dbo.Ocupaciones", "IglesiaId", "dbo.Iglesias", "IglesiaId");
        }
        
        public override void Down()
        {
            // The key and index depend on the column, so they are dropped before it.
            DropForeignKey("dbo.Ocupaciones", "IglesiaId", "dbo.Iglesias");
            DropIndex("dbo.Ocupaciones", new[] { "IglesiaId" });
            DropColumn("dbo.Ocupaciones", "IglesiaId");
        }
    }
}
